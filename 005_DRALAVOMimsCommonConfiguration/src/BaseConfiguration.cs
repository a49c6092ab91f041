/*
 * Gives configuration classes an observable base, plus generic helpers that turn any data-contract
 * type into XML text and back through DataContractSerializer. Entry and exit of each helper call
 * are logged, and the finally block logs the exit even when the serializer throws.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using DRALAVO.Common.Logging;

    [DataContract]
    public abstract class BaseConfiguration : ObservableConfiguration
    {
        /// <summary>
        /// This field is set in BaseConfiguration's own type initializer, so DeclaringType is
        /// BaseConfiguration and every subclass logs through this one logger.
        /// </summary>
        protected static readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string Serialize<T>(T data)
        {
            try
            {
                Log.Enter("Serialize");
                using (var stream = new MemoryStream())
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(stream, data);
                    // WriteObject leaves the position at the end of the stream. Without rewinding,
                    // ReadToEnd would return an empty string.
                    stream.Seek(0, SeekOrigin.Begin);
                    return new StreamReader(stream).ReadToEnd();
                }
            }
            finally
            {
                Log.Exit("Serialize");
            }
        }

        public static T Deserialize<T>(string xml)
        {
            try
            {
                Log.Enter("Deserialize");
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    return (T)serializer.ReadObject(stream);
                }
            }
            finally
            {
                Log.Exit("Deserialize");
            }
        }
    }
}
