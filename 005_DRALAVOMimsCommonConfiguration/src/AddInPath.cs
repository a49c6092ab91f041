/*
 * Immutable folder path plus a development flag; AddInManager searches Path recursively and copies
 * Development onto each AddIn it finds.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    public class AddInPath : IAddInPath
    {
        public AddInPath(string path, bool development)
        {
            Path = path;
            Development = development;
        }

        public string Path { get; private set; }
        public bool Development { get; private set; }
    }
}
