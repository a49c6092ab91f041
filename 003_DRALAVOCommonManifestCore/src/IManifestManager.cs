namespace DRALAVO.Common.Manifest.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Call Initialize or RefreshManifest before Compare or Files; until then Files is null.
    /// </summary>
    public interface IManifestManager
    {
        string RootFolder { get; set; }

        bool IncludeSubdirectories { get; set; }

        bool CreateIfNotExist { get; set; }

        IEnumerable<ManifestFile> Files { get; }

        string ManifestFilename { get; set; }

        bool Crc32Only { get; set; }

        /// <summary>
        /// Loads the manifest file from the root folder
        /// </summary>
        void Initialize();

        /// <summary>
        /// Update the manifest list with files found
        /// </summary>
        void RefreshManifest();

        /// <summary>
        /// Call this method to inventory your folder and update the manifest file
        /// </summary>
        void UpdateManifest();

        /// <summary>
        /// Reports Missing, Additional and DifferentChecksum entries against the loaded manifest.
        /// </summary>
        IComparisonResults Compare(IEnumerable<IManifestFile> files);

        /// <summary>
        /// Appends entries to the given manifest file on disk, apart from Configuration.
        /// </summary>
        void AddFiles(string manifestFilename, string relativePath, string[] files);
    }
}
