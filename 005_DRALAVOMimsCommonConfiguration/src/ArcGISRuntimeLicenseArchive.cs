/*
 * Holds licence and portal sign-in values kept in a file under the local application data folder,
 * and judges whether they are complete enough to use. The properties are plain auto-properties
 * with no change tracking. Static helpers read the archive either from the fixed file through
 * FileModelPersistence or from an XML string through DataContractSerializer, and they can delete
 * that file. Nothing here writes the file.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;

    [DataContract(Name = "ArcGISRuntimeLicense", Namespace = "http://vendor.example/schemas/ArcGISRuntimeLicense.xsd")]
    public class ArcGISRuntimeLicenseArchive
    {
        private const string ArcGISRuntimeLicenseFilename = "ArcGISRuntimeLicense.xml";

        public ArcGISRuntimeLicenseArchive()
        {
        }

        [DataMember(Order = 1)]
        public bool UseLicenseString { get; set; }

        [DataMember(Order = 2)]
        public string LicenseString { get; set; }

        [DataMember(Order = 3)]
        public string PortalURI { get; set; }

        [DataMember(Order = 4)]
        public string PortalUserName { get; set; }

        [DataMember(Order = 5)]
        public string PortalPassword { get; set; }

        [DataMember(Order = 6)]
        public string PortalDomain { get; set; }

        [DataMember(Order = 7)]
        public bool UseWindowsAuthentication { get; set; }

        /// <summary>
        /// One of three branches is chosen, in this order. With UseLicenseString set, the string
        /// must be non-empty and must not be "sdk" in any casing. Otherwise Windows authentication
        /// alone is enough. Otherwise PortalURI, PortalUserName and PortalPassword must all be
        /// non-empty. For example, UseLicenseString true with "SDK" gives false, while
        /// UseLicenseString false with UseWindowsAuthentication true gives true even with every
        /// portal field empty.
        /// </summary>
        public bool IsValidLicense
        {
            get
            {
                if (this.UseLicenseString)
                {
                    if (string.IsNullOrEmpty(LicenseString))
                    {
                        return false;
                    }

                    if (LicenseString.Equals("sdk", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    }
                }
                else if (this.UseWindowsAuthentication)
                {
                    return true;
                }
                else
                {
                    if (string.IsNullOrEmpty(PortalURI))
                    {
                        return false;
                    }

                    if (string.IsNullOrEmpty(PortalUserName))
                    {
                        return false;
                    }

                    if (string.IsNullOrEmpty(PortalPassword))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public static ArcGISRuntimeLicenseArchive Deserialize()
        {
            return Deserialize(ArcGISRuntimeLicenseFilename);
        }

        public static ArcGISRuntimeLicenseArchive DeserializeString(string xml)
        {
            // The text is encoded as UTF-8 bytes and handed straight to DataContractSerializer,
            // with no DeserializeEncrypted step as in the file read.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new DataContractSerializer(typeof(ArcGISRuntimeLicenseArchive));
                return (ArcGISRuntimeLicenseArchive)serializer.ReadObject(stream);
            }
        }

        public static bool Delete()
        {
            // Only the file at the fixed path is removed, and whatever SafeDeleteFile returns is
            // passed straight back.
            return DRALAVO.Common.Configuration.Core.Files.SafeDeleteFile(GetArcGISRuntimeLicensePath(ArcGISRuntimeLicenseFilename));
        }

        /// <summary>
        /// Deserializes the specified fileName.
        /// </summary>
        /// <returns>
        /// The instance of <see cref="ArcGISRuntimeLicenseArchive"/> that was deserialized.
        /// </returns>
        private static ArcGISRuntimeLicenseArchive Deserialize(string fileName)
        {
            var filePath = GetArcGISRuntimeLicensePath(fileName);
            var persistor = new FileModelPersistence();
            return persistor.DeserializeEncrypted<ArcGISRuntimeLicenseArchive>(filePath);
        }

        private static string GetArcGISRuntimeLicensePath(string fileName)
        {
            // Builds LocalApplicationData\MIMS\Runtime\Configuration\fileName. The credential
            // classes use this same folder, and they read and remove this same file.
            var appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var appLogFolder = Path.Combine(appDataFolder, @"MIMS\Runtime\Configuration");
            return Path.Combine(appLogFolder, fileName);
        }
    }
}
