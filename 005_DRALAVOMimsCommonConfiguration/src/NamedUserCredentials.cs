/*
 * Keeps portal sign-in details (address, user name, password, authentication mode, app id,
 * redirect URI and OAuth tokens) and saves them through FileModelPersistence to a file under the
 * local application data folder. The password is held twice, plain and encrypted, and each setter
 * refreshes the other, so only the encrypted form is serialized, under the PortalPassword name.
 * Deserialize also carries older data forward: when no credentials file exists but the runtime
 * licence file does, it copies the portal fields across, writes the new file and then reads it
 * back.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using DRALAVO.Common.Configuration.Core;
    using File = System.IO.File;

    [DataContract(Name = "NamedUserCredentials", Namespace = "http://vendor.example/schemas/NamedUserCredentials.xsd")]
    public class NamedUserCredentials : BaseConfiguration
    {
        private const string NamedUserCredentialsFilename = "NamedUserCredentials.xml";
        private const string ArcGISRuntimeLicenseFilename = "ArcGISRuntimeLicense.xml";

        private string portalURI;

        private string portalUserName;

        private string portalPassword;

        private string encryptedPortalPassword;

        private string appId;

        private string redirectUri;

        private string oauthToken;

        private string oauthRefreshToken;

        private UserAuthenticationMode userAuthenticationMode;

        public NamedUserCredentials()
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
                // When Set reports a change, the decrypted text is pushed into PortalPassword,
                // whose setter encrypts it and writes it back here. The exchange stops once a Set
                // call finds its value unchanged, which relies on Encrypt and Decrypt returning
                // each other's input.
                if (Set(() => EncryptedPortalPassword, ref encryptedPortalPassword, value))
                {
                    PortalPassword = Encryption.Decrypt(EncryptedPortalPassword);
                }
            }
        }

        [IgnoreDataMember]
        public string PortalPassword
        {
            get => portalPassword;

            set
            {
                // A change here is encrypted into the serialized field. Assigning this in an
                // object initializer, as Deserialize does, is what fills the encrypted value that
                // gets saved.
                if (Set(() => PortalPassword, ref portalPassword, value))
                {
                    EncryptedPortalPassword = Encryption.Encrypt(PortalPassword);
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
        public string AppId
        {
            get => appId;
            set => Set(() => AppId, ref appId, value);
        }

        [DataMember(Order = 6)]
        public string RedirectUri
        {
            get
            {
                // Whenever the field is null or whitespace, the getter substitutes the out-of-band
                // redirect URN and stores it directly in the field, skipping Set. The serializer
                // reads this getter, so it writes the default out as well.
                if (string.IsNullOrWhiteSpace(redirectUri))
                {
                    redirectUri = "urn:ietf:wg:oauth:2.0:oob";
                }
                return redirectUri;
            }

            set => Set(() => RedirectUri, ref redirectUri, value);
        }

        [DataMember(Order = 7)]
        public string OauthToken
        {
            get => oauthToken;
            set => Set(() => OauthToken, ref oauthToken, value);
        }

        [DataMember(Order = 8)]
        public string OauthRefreshToken
        {
            get => oauthRefreshToken;
            set => Set(() => OauthRefreshToken, ref oauthRefreshToken, value);
        }

        /// <summary>
        /// PortalURI is always required. Default and OAuth modes need nothing more, UserPass also
        /// needs a non-empty user name and password, and any mode not listed passes. For example,
        /// UserPass with a URI and a user name but an empty password gives false.
        /// </summary>
        public bool IsValidLicense
        {
            get
            {
                if (string.IsNullOrEmpty(PortalURI))
                {
                    return false;
                }

                switch (UserAuthenticationMode)
                {
                    case UserAuthenticationMode.Default:
                    case UserAuthenticationMode.OAuth:
                        break;
                    case UserAuthenticationMode.UserPass:
                        if (string.IsNullOrEmpty(PortalUserName))
                        {
                            return false;
                        }

                        if (string.IsNullOrEmpty(PortalPassword))
                        {
                            return false;
                        }

                        break;
                }

                return true;
            }
        }

        /// <summary>
        /// Any exception, whether from the migration or from the final read, is logged and turned
        /// into a null result, so callers must handle null.
        /// </summary>
        public static NamedUserCredentials Deserialize()
        {
            try
            {
                var persistor = new FileModelPersistence();

                var path = GetUserCredentialsPath(NamedUserCredentialsFilename);
                // Migration runs only when the credentials file is missing. If both files are
                // missing, nothing is written and the read below is still attempted.
                if (!File.Exists(path))
                {
                    var licensePath = GetUserCredentialsPath(ArcGISRuntimeLicenseFilename);
                    if (File.Exists(licensePath))
                    {
                        // The licence file sits in the same folder and is read with the same
                        // persistor. Its portal fields become a UserPass entry.
                        var archive = persistor.DeserializeEncrypted<ArcGISRuntimeLicenseArchive>(licensePath);
                        var config = new NamedUserCredentials
                        {
                            UserAuthenticationMode = UserAuthenticationMode.UserPass,
                            PortalURI = archive.PortalURI,
                            PortalUserName = archive.PortalUserName,
                            PortalPassword = archive.PortalPassword
                        };
                        // Serialize deletes the licence file once the new file is written. That is
                        // why the copy above happens only while the older file is still there.
                        config.Serialize();
                    }
                }

                // The object returned is reloaded from the file, even right after a migration, and
                // not the copy built in memory.
                return persistor.DeserializeEncrypted<NamedUserCredentials>(path);
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                return null;
            }
        }

        public static NamedUserCredentials DeserializeString(string xml)
        {
            // Parses plain UTF-8 XML text, without the persistor step that Deserialize uses.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new DataContractSerializer(typeof(NamedUserCredentials));
                return (NamedUserCredentials)serializer.ReadObject(stream);
            }
        }

        public static bool Delete()
        {
            // Only the credentials file is removed; a leftover licence file is untouched.
            return Files.SafeDeleteFile(GetUserCredentialsPath(NamedUserCredentialsFilename));
        }

        public void Serialize()
        {
            Serialize(NamedUserCredentialsFilename);
        }

        /// <summary>
        /// The position is rewound before reading because WriteObject leaves it at the end. The
        /// output carries only the encrypted password.
        /// </summary>
        public string SerializeToXml()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(NamedUserCredentials));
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
        /// so a failing File.Delete throws to the caller.
        /// </summary>
        private void Serialize(string fileName)
        {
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
            // Write failures are swallowed silently; the result tells whether the file was
            // saved.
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
