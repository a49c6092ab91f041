using System;

namespace DRALAVO.Common.Manifest.Core
{
    /// <summary>
    /// Pairs one manifest entry with the way it differed in a comparison.
    /// </summary>
    public class ComparisonResult : IComparisonResult
    {
        public ComparisonResult(IManifestFile file, Comparison comparison)
        {
            File = file;
            this.Comparison = comparison;
        }

        public IManifestFile File { get; private set; }

        public Comparison Comparison { get; private set; }
    }
}
