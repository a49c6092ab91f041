namespace DRALAVO.Common.Manifest.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// The manifest contents; Files must be a mutable list for inventory updates.
    /// </summary>
    public interface IManifestData
    {
        IList<ManifestFile> Files { get; set; }
    }
}
