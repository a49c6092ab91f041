using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace DRALAVO.Mims.Common
{
    /// <summary>
    /// Reads DataContract objects from encrypted files; a missing file gives the default value.
    /// </summary>
    public class ModelPersistence
    {
        public T DeserializeEncrypted<T>(string file)
        {
            var path = this.GetPath(file);
            if (!File.Exists(path))
            {
                return default(T);
            }

            var xml = Encryption.Decrypt(File.ReadAllText(path));
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        /// <summary>
        /// The full path of a file given to this persistence.
        /// </summary>
        protected virtual string GetPath(string file)
        {
            return file;
        }
    }

    /// <summary>
    /// Writes DataContract objects to encrypted files, creating the folder, in the format that
    /// <see cref="ModelPersistence"/> reads.
    /// </summary>
    public class FileModelPersistence : ModelPersistence
    {
        public void SerializeEncrypted<T>(T data, string path)
        {
            path = this.GetPath(path);
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, data);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, Encryption.Encrypt(Encoding.UTF8.GetString(stream.ToArray())));
            }
        }
    }

    /// <summary>
    /// Encrypted files given by bare name, kept in the application's local data folder
    /// (LocalApplicationData\MIMS\Configuration).
    /// </summary>
    public class ApplicationFileModelPersistence : FileModelPersistence
    {
        protected override string GetPath(string fileName)
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "MIMS\\Configuration", fileName);
        }
    }
}
