/*
 * Stores server sign-in details much like the named-user credentials, but adds a token string and
 * a portal authentication mode. It saves them through FileModelPersistence to its own file in the
 * shared configuration folder. The plain and encrypted passwords mirror each other, and a null or
 * empty password maps to an empty string on both sides without calling Encryption.
 * OAuthTokenCredentials is a typed view over Token, converted through JsonSerializerEncryptor.
 * Deserialize migrates from the runtime licence file in the same way. Either credentials class
 * deletes that file after its own write, so only the first one to migrate finds it.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using DRALAVO.Common.Configuration.Core;
    using File = System.IO.File;

    [DataContract(Name = "ServerNamedUserCredentials", Namespace = "http://vendor.example/schemas/ServerNamedUserCredentials.xsd")]
    public class ServerNamedUserCredentials : BaseConfiguration
    {
        private string token;
        private const string NamedUserCredentialsFilename = "NamedUserCredentials.xml";
        private const string ServerNamedUserCredentialsFilename = "ServerNamedUserCredentials.xml";
        private const string ArcGISRuntimeLicenseFilename = "ArcGISRuntimeLicense.xml";

        private string portalURI;

        private string portalUserName;

        private string portalPassword;

        private string encryptedPortalPassword;

        private string appId;
        private string redirectUri;

        private UserAuthenticationMode userAuthenticationMode;

        private PortalAuthenticationMode portalAuthenticationMode;

        public ServerNamedUserCredentials()
        {
            UserAuthenticationMode = UserAuthenticationMode.Default;
        }

        [DataMember(Order = 1)]
        public string PortalURI
        {
            get => portalURI;
            set => Set(() => PortalURI, ref portalURI, value);
        }

        [DataMember(Order = 2)]
        public string PortalUserName
        {
            get => portalUserName;
            set => Set(() => PortalUserName, ref portalUserName, value);
        }

        [DataMember(Order = 3, Name = "PortalPassword")]
        public string EncryptedPortalPassword
        {
            get => encryptedPortalPassword;

            set
            {
                if (Set(() => EncryptedPortalPassword, ref encryptedPortalPassword, value))
                {
                    // Empty or null input skips Decrypt. For example, assigning null here stores
                    // null and sets PortalPassword to empty, which sets this field to empty. The
                    // next PortalPassword assignment then finds no change and stops, leaving both
                    // fields empty.
                    if (string.IsNullOrEmpty(encryptedPortalPassword))
                    {
                        PortalPassword = string.Empty;
                    }
                    else
                    {
                        PortalPassword = Encryption.Decrypt(EncryptedPortalPassword);
                    }
                }
            }
        }

        [IgnoreDataMember]
        public string PortalPassword
        {
            get => portalPassword;

            set
            {
                if (Set(() => PortalPassword, ref portalPassword, value))
                {
                    // An empty or null password skips Encrypt and stores an empty encrypted value,
                    // so the saved data holds an empty PortalPassword.
                    if (string.IsNullOrEmpty(portalPassword))
                    {
                        EncryptedPortalPassword = string.Empty;
                    }
                    else
                    {
                        EncryptedPortalPassword = Encryption.Encrypt(PortalPassword);
                    }
                }
            }
        }

        [DataMember(Order = 4)]
        public UserAuthenticationMode UserAuthenticationMode
        {
            get => userAuthenticationMode;
            set => Set(() => UserAuthenticationMode, ref userAuthenticationMode, value);
        }

        [DataMember(Order = 5)]
        public string Token
        {
            get => token;
            set => Set(() => Token, ref token, value);
        }

        [DataMember(Order = 6)]
        public string AppId
        {
            get => appId;
            set => Set(() => AppId, ref appId, value);
        }

        [DataMember(Order = 7)]
        public string RedirectUri
        {
            get
            {
                // Null or whitespace is replaced by the out-of-band URN in the field itself,
                // bypassing Set, so this default is also what gets serialized.
                if (string.IsNullOrWhiteSpace(redirectUri))
                {
                    redirectUri = "urn:ietf:wg:oauth:2.0:oob";
                }
                return redirectUri;
            }

            set => Set(() => RedirectUri, ref redirectUri, value);
        }

        [DataMember(Order = 8)]
        public PortalAuthenticationMode PortalAuthenticationMode
        {
            get => portalAuthenticationMode;

            set
            {
                Set(() => PortalAuthenticationMode, ref portalAuthenticationMode, value);
            }
        }

        /// <summary>
        /// This is not a data member, so only the encrypted Token string is stored. The getter
        /// decrypts Token on every read and turns any failure into a logged null.
        /// </summary>
        public ArcGISOAuthTokenCredential OAuthTokenCredentials
        {
            get
            {
                try
                {
                    var encryptor = new JsonSerializerEncryptor();
                    return encryptor.DecryptString<ArcGISOAuthTokenCredential>(token);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                    return null;
                }
            }

            set
            {
                // The setter writes through Token, so the change goes through Set. If encryption
                // throws, the failure is only logged and Token keeps its old value.
                try
                {
                    var encryptor = new JsonSerializerEncryptor();
                    Token = encryptor.Encrypt(value);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }
        }

        /// <summary>
        /// PortalURI is required first. Default mode then passes at once. UserPass needs a
        /// non-empty user name and password, OAuth needs a Token that is not blank, and any other
        /// mode passes. For example, OAuth with a URI and a Token of only spaces gives false, and
        /// the same object in Default mode gives true.
        /// </summary>
        public bool IsValidLicense
        {
            get
            {
                if (string.IsNullOrEmpty(PortalURI))
                {
                    return false;
                }

                if (this.UserAuthenticationMode == UserAuthenticationMode.Default)
                {
                    return true;
                }

                if (this.UserAuthenticationMode == UserAuthenticationMode.UserPass)
                {
                    if (string.IsNullOrEmpty(PortalUserName))
                    {
                        return false;
                    }

                    if (string.IsNullOrEmpty(PortalPassword))
                    {
                        return false;
                    }
                }

                if (this.UserAuthenticationMode == UserAuthenticationMode.OAuth
                    && string.IsNullOrWhiteSpace(this.Token))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Any exception from the migration or the read is logged and null is returned. Otherwise
        /// the result is the object reloaded from this class's file.
        /// </summary>
        public static ServerNamedUserCredentials Deserialize()
        {
            try
            {
                var persistor = new FileModelPersistence();

                var path = GetUserCredentialsPath(ServerNamedUserCredentialsFilename);
                // Migration runs only when this class's own file is missing and the licence file
                // is present. The migrated entry is UserPass, with Token and
                // PortalAuthenticationMode left at their defaults.
                if (!File.Exists(path))
                {
                    var licensePath = GetUserCredentialsPath(ArcGISRuntimeLicenseFilename);
                    if (File.Exists(licensePath))
                    {
                        var archive = persistor.DeserializeEncrypted<ArcGISRuntimeLicenseArchive>(licensePath);
                        var config = new ServerNamedUserCredentials
                        {
                            UserAuthenticationMode = UserAuthenticationMode.UserPass,
                            PortalURI = archive.PortalURI,
                            PortalUserName = archive.PortalUserName,
                            PortalPassword = archive.PortalPassword
                        };
                        // Serialize writes the file and deletes the licence file only if that
                        // write succeeded. A failed write therefore leaves the migration to run
                        // again on the next call.
                        config.Serialize();
                    }
                }

                return persistor.DeserializeEncrypted<ServerNamedUserCredentials>(path);
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                return null;
            }
        }

        public static ServerNamedUserCredentials DeserializeString(string xml)
        {
            // Reads plain UTF-8 XML text, with none of the persistor's step.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new DataContractSerializer(typeof(ServerNamedUserCredentials));
                return (ServerNamedUserCredentials)serializer.ReadObject(stream);
            }
        }

        public static bool Delete()
        {
            // Only this class's file is deleted; the named-user and licence files are left as they
            // are.
            return Files.SafeDeleteFile(GetUserCredentialsPath(ServerNamedUserCredentialsFilename));
        }

        public void Serialize()
        {
            Serialize(ServerNamedUserCredentialsFilename);
        }

        /// <summary>
        /// The stream is rewound before reading because WriteObject leaves it at its end. The
        /// password appears only in encrypted form, and Token appears as stored.
        /// </summary>
        public string SerializeToXml()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(ServerNamedUserCredentials));
                serializer.WriteObject(stream, this);
                stream.Seek(0, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private static string GetUserCredentialsPath(string fileName)
        {
            var appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var appLogFolder = Path.Combine(appDataFolder, @"MIMS\Runtime\Configuration");
            return Path.Combine(appLogFolder, fileName);
        }

        /// <summary>
        /// The licence file is deleted only after the new file is written, outside SafeSerialize,
        /// so a failing File.Delete throws.
        /// </summary>
        private void Serialize(string fileName)
        {
            // Both paths are in the shared configuration folder. This class's file name differs
            // from the named-user one, so the two classes never write to each other's file.
            var serializePath = GetUserCredentialsPath(fileName);
            var licensePath = GetUserCredentialsPath(ArcGISRuntimeLicenseFilename);

            // If the ArcGisRuntimeLicense.xml file exists, remove it so that both configuration files are not present.
            if (SafeSerialize(serializePath) && File.Exists(licensePath))
            {
                File.Delete(licensePath);
            }
        }

        /// <summary>
        /// Serializes the specified data to the specified file path without throwing any exceptions.
        /// </summary>
        /// <param name="path">The file path to serialize the specified data to.</param>
        /// <returns>True if the file was written.</returns>
        private bool SafeSerialize(string path)
        {
            // Write failures are swallowed without logging; the result tells whether the save
            // succeeded.
            try
            {
                var serializer = new FileModelPersistence();
                serializer.SerializeEncrypted(this, path);
                return true;
            }
            catch
            {
                // ignore all exceptions on serializing but don't log
                return false;
            }
        }
    }
}
