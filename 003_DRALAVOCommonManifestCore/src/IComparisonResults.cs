using System.Collections.Generic;

namespace DRALAVO.Common.Manifest.Core
{
    /// <summary>
    /// A growable set of comparison results.
    /// </summary>
    public interface IComparisonResults
    {
        IEnumerable<IComparisonResult> Results { get; }

        void Add(IComparisonResult result);
    }
}
