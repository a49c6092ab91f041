namespace DRALAVO.Mims.Common.Configuration
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a single MIMS Add-in
    /// </summary>
    [DataContract(Name = "Metadata", Namespace = "http://soltevo.com/schemas/MimsAddInConfiguration.xsd")]
    public class MimsAddInMetadata
    {
        /// <summary>
        /// Gets or sets the name of the Add-in
        /// </summary>
        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the UUID of the Add-in
        /// </summary>
        [DataMember(Order = 2)]
        public string AddInID { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [DataMember(Order = 3)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the version of the Add-in
        /// </summary>
        [DataMember(Order = 4)]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the path to the image
        /// </summary>
        [DataMember(Order = 5)]
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets the author of the Add-in
        /// </summary>
        [DataMember(Order = 6)]
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the name of the company who created the Add-in
        /// </summary>
        [DataMember(Order = 7)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the date of change
        /// </summary>
        [DataMember(Order = 8)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or sets whether or not the Add-in can be deleted
        /// </summary>
        [DataMember(Order = 9)]
        public bool CanDelete { get; set; }

        /// <summary>
        /// Gets or sets the name of the file containing the add-in
        /// </summary>
        [DataMember(Order = 10)]
        public string Filename { get; set; }
    }
}
