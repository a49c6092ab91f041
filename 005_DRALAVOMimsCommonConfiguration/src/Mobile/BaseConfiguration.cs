using System.IO;
using System.Runtime.Serialization;
using System.Text;
using DRALAVO.Common.Configuration;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    /// <summary>
    /// Holds the raw XML of a configuration file. Derived classes turn it into typed objects,
    /// typically inside Initialize.
    /// </summary>
    public class BaseConfiguration
    {
        public string SerializedConfiguration { get; set; }

        public void ReadFromFile(string fileName)
        {
            // The file name is resolved by Paths.GetLocalPath, so callers pass a name and not a
            // full path.
            string fullFileName = Paths.GetLocalPath(fileName);

            if (!File.Exists(fullFileName))
            {
                throw new FileNotFoundException(fullFileName);
            }

            // Only the text is stored here. Parsing is left to Initialize in the derived class,
            // which runs after the text is set.
            SerializedConfiguration = File.ReadAllText(fullFileName);

            Initialize();
        }

        /// <summary>
        /// Overriden by derived classes in order to provide additional initialization 
        /// after the configuration has been loaded.
        /// </summary>
        public virtual void Initialize()
        {
            // do nothing (optional)
        }

        /// <summary>
        /// Overriden by derived classes in order to 
        /// provide an implementation for the save method.
        /// </summary>
        public virtual void Save()
        {
            // do nothing (optional)
        }

        protected string Serialize<T>(T data)
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(stream, data);

                stream.Seek(0, SeekOrigin.Begin);

                // StreamReader detects the encoding from the byte order mark or defaults to UTF-8,
                // which matches what the serializer writes.
                var reader = new StreamReader(stream);

                return reader.ReadToEnd();
            }
        }

        protected T Deserialize<T>(string xml)
        {
            // Encodes the text as UTF-8 bytes for the serializer. Malformed or mismatched XML
            // raises a SerializationException.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
