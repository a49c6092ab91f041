namespace DRALAVO.Common.Manifest.Core
{
    using System;

    /// <summary>
    /// One manifest entry; FileNameUpper is the key used for case-insensitive matching.
    /// </summary>
    public interface IManifestFile
    {
        string FileName { get; set; }

        string Checksum { get; set; }

        string Crc32 { get; set; }

        DateTime? LastUpdateDate { get; set; }

        string FileNameUpper { get; }
    }
}
