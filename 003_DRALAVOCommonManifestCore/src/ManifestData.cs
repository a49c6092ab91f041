namespace DRALAVO.Common.Manifest.Core
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The contract name and namespace fix the XML element names; changing them makes existing
    /// manifest files unreadable.
    /// </summary>
    [DataContract(Name = "Manifest", Namespace = "http://tctechnology.com/schemas/Manifest.xsd")]
    public class ManifestData : IManifestData
    {
        public ManifestData()
        {
        }

        /// <summary>
        /// Files stored in the Manifest
        /// </summary>
        [DataMember(Order = 1)]
        public IList<ManifestFile> Files { get; set; }
    }
}
