namespace DRALAVO.Common.Manifest.Core
{
    using System;

    /// <summary>
    /// One file's comparison outcome and the entry it concerns.
    /// </summary>
    public interface IComparisonResult
    {
        IManifestFile File { get; }

        Comparison Comparison { get; }
    }
}
