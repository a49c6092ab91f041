using System.Runtime.Serialization;
using DRALAVO.Mims.Common;

namespace DRALAVO.Mims.Client.RestAPI
{
    /// <summary>
    /// The settings of a connection to the gateway, saved encrypted as MimsGatewayConnection.xml.
    /// </summary>
    [DataContract(Name = "MimsGatewayConnection", Namespace = "http://soltevo.com/schemas/MimsGatewayConnection.xsd")]
    public class MimsGatewayConnection
    {
        [DataMember]
        public string ServerName { get; set; }

        /// <summary>
        /// The gateway's base address, ending in '/'.
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public int TimeoutInMinutes { get; set; }

        [DataMember]
        public string JwtToken { get; set; }

        [DataMember]
        public string OAuthToken { get; set; }

        [DataMember]
        public string OAuthRefreshToken { get; set; }

        [DataMember]
        public string PortalURL { get; set; }

        [DataMember]
        public string ClientAppID { get; set; }

        /// <summary>
        /// The out-of-band redirect of an OAuth sign-in without a web page.
        /// </summary>
        public string RedirectUri => "urn:ietf:wg:oauth:2.0:oob";

        [DataMember]
        public MimsAuthenticationType MimsAuthenticationType { get; set; }

        [DataMember]
        public PortalAuthenticationMode PortalAuthenticationMode { get; set; }
    }
}
