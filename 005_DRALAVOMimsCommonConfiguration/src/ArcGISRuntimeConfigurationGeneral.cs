/*
 * Holds the general section of a runtime configuration as observable, serializable properties and
 * derives a portal address from three of them. Every property writes through the inherited Set
 * helper. HostName, InstanceName and UseSSL also call UpdatePortalURI whenever Set reports a
 * change, so PortalURI follows those three. PortalURI has no DataMember attribute and is not
 * written out. After deserialization it is rebuilt by those same setters as the serializer assigns
 * them.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    [DataContract(Name = "General", Namespace = "http://vendor.example/schemas/mobile/ArcGISRuntimeConfiguration.xsd")]
    public class ArcGISRuntimeConfigurationGeneral : ObservableConfiguration
    {
        public ArcGISRuntimeConfigurationGeneral()
        {
            // This goes through the setter, so UpdatePortalURI runs here too and leaves PortalURI
            // null while HostName is still empty. The data contract serializer does not run
            // constructors, so a deserialized object takes UseSSL from the data and not from this
            // default.
            UseSSL = true;
        }

        public ArcGISRuntimeConfigurationGeneral(string licenseString)
            : this()
        {
            // Chaining to the default constructor first means UseSSL is already true here.
            // UseLicenseString is left false.
            LicenseString = licenseString;
        }

        [DataMember(Order = 1)]
        public bool UseLicenseString
        {
            get => useLicenseString;
            set => Set(() => UseLicenseString, ref useLicenseString, value);
        }

        private bool useLicenseString;

        [DataMember(Order = 2)]
        public string LicenseString
        {
            get => licenseString;
            set => Set(() => LicenseString, ref licenseString, value);
        }

        [DataMember(Order = 3)]
        public string HostName
        {
            get => hostName;
            set
            {
                if (Set(() => HostName, ref hostName, value))
                {
                    UpdatePortalURI();
                }
            }
        }

        [DataMember(Order = 4)]
        public string InstanceName
        {
            get => instanceName;
            set
            {
                if (Set(() => InstanceName, ref instanceName, value))
                {
                    UpdatePortalURI();
                }
            }
        }

        private string licenseString;
        private string portalURI;
        private string hostName;
        private string instanceName;

        [DataMember(Order = 5)]
        public bool UseSSL
        {
            get => useSSL;
            set
            {
                if (Set(() => UseSSL, ref useSSL, value))
                {
                    UpdatePortalURI();
                }
            }
        }

        [DataMember(Order = 6)]
        public PortalAuthenticationMode AuthenticationMode
        {
            get => authenticationMode;
            set => Set(() => AuthenticationMode, ref authenticationMode, value);
        }

        [DataMember(Order = 7)]
        public ArcGISRuntimeExtensions Extensions
        {
            get => extensions;
            set => Set(() => Extensions, ref extensions, value);
        }

        [DataMember(Order = 8)]
        public string AppId
        {
            get => appId;
            set => Set(() => AppId, ref appId, value);
        }

        [DataMember(Order = 9)]
        public string RedirectUri
        {
            get => redirectUri;
            set => Set(() => RedirectUri, ref redirectUri, value);
        }

        public string PortalURI
        {
            get => portalURI;
            private set => Set(() => PortalURI, ref portalURI, value);
        }

        private bool useSSL;
        private PortalAuthenticationMode authenticationMode;
        private ArcGISRuntimeExtensions extensions;
        private string appId;
        private string redirectUri;

        private void UpdatePortalURI()
        {
            if (string.IsNullOrEmpty(HostName))
            {
                PortalURI = null;
                return;
            }

            var baseUri = UseSSL ? "https://" : "http://";
            baseUri = $"{baseUri}{HostName}/";

            if (!string.IsNullOrEmpty(InstanceName))
            {
                baseUri = $"{baseUri}{InstanceName}/";
            }

            baseUri = $"{baseUri}sharing/rest";
            PortalURI = baseUri;
        }
    }
}
