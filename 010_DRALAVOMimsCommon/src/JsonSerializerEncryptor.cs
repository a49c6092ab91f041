using Newtonsoft.Json;

namespace DRALAVO.Mims.Common
{
    /// <summary>
    /// Json.NET serialization followed by <see cref="Encryption"/>, and the reverse.
    /// </summary>
    public class JsonSerializerEncryptor
    {
        public string Encrypt<T>(T data)
        {
            return Encryption.Encrypt(JsonConvert.SerializeObject(data));
        }

        public T DecryptString<T>(string cipher)
        {
            return JsonConvert.DeserializeObject<T>(Encryption.Decrypt(cipher));
        }
    }
}
