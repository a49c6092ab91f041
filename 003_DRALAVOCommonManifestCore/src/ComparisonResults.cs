namespace DRALAVO.Common.Manifest.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Collects comparison results in the order they are added; duplicates are kept.
    /// </summary>
    public class ComparisonResults : IComparisonResults
    {
        private readonly IList<IComparisonResult> results;

        public ComparisonResults()
        {
            results = new List<IComparisonResult>();
        }

        public IEnumerable<IComparisonResult> Results => results;

        public void Add(IComparisonResult result)
        {
            results.Add(result);
        }
    }
}
