using System.Runtime.Serialization;

namespace DRALAVO.Mims.Office.Configuration.Application.ViewModel
{
    /// <summary>
    /// The login settings the application keeps between runs, saved encrypted as
    /// PersistedSettings.xml in its configuration folder.
    /// </summary>
    [DataContract(Name = "PersistedSettings", Namespace = "http://soltevo.com/schemas/PersistedSettings.xsd")]
    public class PersistedSettings
    {
        [DataMember]
        public string ServerName { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public bool UseSSL { get; set; }

        [DataMember]
        public bool UseWindowsAuth { get; set; }

        [DataMember]
        public bool UseBasicAuth { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool SaveUserNameAndPassword { get; set; }
    }
}
