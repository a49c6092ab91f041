namespace DRALAVO.Common.Manifest.Core
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The contract name, namespace and member order define the saved XML layout; keep them stable
    /// for existing files.
    /// </summary>
    [DataContract(Name = "File", Namespace = "http://tctechnology.com/schemas/Manifest.xsd")]
    public class ManifestFile : IManifestFile
    {
        private string fileName;

        public ManifestFile()
        {
        }

        /// <summary>
        /// Holds the file name of the file
        /// </summary>
        [DataMember(Order = 1)]
        public string FileName
        {
            get => fileName;

            // Setting null throws, because ToUpper runs on the value. FileNameUpper has no
            // DataMember, so deserialization must go through this setter to fill it.
            set
            {
                fileName = value;
                this.FileNameUpper = this.fileName.ToUpper();
            }
        }

        /// <summary>
        /// Holds the file SHA256 Checksum
        /// </summary>
        [DataMember(Order = 2)]
        public string Checksum { get; set; }

        /// <summary>
        /// Holds the last updated date from the file
        /// </summary>
        [DataMember(Order = 3)]
        public DateTime? LastUpdateDate { get; set; }

        /// <summary>
        /// Holds the Crc32 for the file
        /// </summary>
        [DataMember(Order = 4)]
        public string Crc32 { get; set; }

        /// <summary>
        /// This holds the FileName value in upper case for comparison checks.  The
        /// value gets updated when the FileName property is set.
        /// </summary>
        public string FileNameUpper { get; private set; }
    }
}
