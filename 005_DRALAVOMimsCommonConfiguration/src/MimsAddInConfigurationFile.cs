/*
 * Data-contract root of a package's MimsAddIn.xml: one metadata block plus a list of add-in
 * entries. Static methods read it from a file and write it to a string, and AddInManager treats a
 * null from Load as an invalid file.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;

    using DRALAVO.Common.Logging;
    using DRALAVO.Mims.Common.Model;


    /// <summary>
    /// Root for the MimsAddIn configuration file
    /// </summary>
    [DataContract(Name = "MimsAddInConfiguration", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInConfigurationFile
    {
        private static readonly ILogger2 log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DataContractSerializer does not run this constructor when reading, so these defaults
        /// apply only to objects made with new; a loaded file without an AddIns element leaves that
        /// property null.
        /// </summary>
        public MimsAddInConfigurationFile()
        {
            this.Metadata = new MimsAddInMetadata();
            this.AddIns = new List<MimsAddIn>();
        }

        /// <summary>
        /// Gets or sets the metada for this file
        /// </summary>
        [DataMember(Order = 1)]
        public MimsAddInMetadata Metadata { get; set; }

        /// <summary>
        /// Gets or sets the list of add-ins in this file
        /// </summary>
        [DataMember(Order = 2)]
        public IList<MimsAddIn> AddIns { get; set; }

        public static MimsAddInConfigurationFile Load(string fileName)
        {
            try
            {
                // create reader & load xml file
                log.Enter("Deserialize");

                // A missing file returns null before any read, the same result as a parse failure,
                // so callers cannot tell the two apart.
                if (File.Exists(fileName) == false)
                {
                    return null;
                }
                string fileContent = System.IO.File.ReadAllText(fileName);

                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(fileContent)))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(MimsAddInConfigurationFile));
                    // Elements must match the contract name, namespace and DataMember order; any
                    // mismatch or malformed XML is logged by the catch and turned into null.
                    return (MimsAddInConfigurationFile)serializer.ReadObject(ms);
                }
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                return null;
            }
            finally
            {
                log.Exit("Deserialize");
            }
        }

        /// <summary>
        /// Unlike Load, this has no catch, so serializer errors reach the caller.
        /// </summary>
        public static string Serialize(MimsAddInConfigurationFile data)
        {
            try
            {
                log.Enter("Serialize");
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(MimsAddInConfigurationFile));
                    serializer.WriteObject(memoryStream, data);
                    // The rewind is needed because without it ReadToEnd would start at the end and
                    // return an empty string.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    return new StreamReader(memoryStream).ReadToEnd();
                }
            }
            finally
            {
                log.Exit("Serialize");
            }
        }

        /// <summary>
        /// Main entry point to determine if the file contains a given product add-in
        /// </summary>
        public bool HasProductAddIn(MimsAddInType addInType)
        {
            // Returns true for any addInType, so every loaded file counts as containing the
            // product.
            return true;
        }
    }
}
