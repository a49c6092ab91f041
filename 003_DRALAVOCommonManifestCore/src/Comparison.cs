namespace DRALAVO.Common.Manifest.Core
{
    /// <summary>
    /// The kind of difference a comparison reports for a file.
    /// </summary>
    public enum Comparison
    {
        Missing,

        DifferentChecksum,

        Additional
    }
}
