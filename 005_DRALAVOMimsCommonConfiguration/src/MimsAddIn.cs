namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Representation of an add-in class
    /// </summary>
    [DataContract(Name = "AddIn", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddIn
    {
        /// <summary>
        /// Gets or sets configuration properties needed to configure an instance
        /// </summary>
        [DataMember(Order = 1)]
        public MimsAddInConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets or sets configuration properties needed to configure a mobile instance
        /// </summary>
        [DataMember(Order = 2)]
        public MimsAddInMobileConfiguration MobileConfiguration { get; set; }

        /// <summary>
        /// Gets or sets configuration properties needed to configure a mobile edit instance
        /// </summary>
        [DataMember(Order = 3)]
        public MimsAddInMobileEditConfiguration MobileEditConfiguration { get; set; }

        /// <summary>
        /// Gets or sets mobile representation of the add-in
        /// </summary>
        [DataMember(Order = 4)]
        public MimsAddInMobile Mobile { get; set; }

        /// <summary>
        /// Gets or sets controlled task representation of the add-in
        /// </summary>
        [DataMember(Order = 5)]
        public MimsAddinControlledTask ControlledTask { get; set; }
        
        /// <summary>
        /// Gets or sets configuration properties needed to configure a mobile snapshot instance
        /// </summary>
        [DataMember(Order = 6)]
        public MimsAddInSnapshot Snapshot { get; set; }
    }
}
