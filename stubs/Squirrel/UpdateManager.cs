// Stand-in for the Squirrel updater, which is not served: it reads the RELEASES list at the
// update location and returns the newest release, installing nothing.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SemanticVersion = NuGet.SemanticVersion;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        public UpdateManager(string urlOrPath)
        {
            UrlOrPath = urlOrPath;
        }

        public string UrlOrPath { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One line of a RELEASES list: "SHA1 PackageName-1.2.3-full.nupkg size".
    /// </summary>
    public class ReleaseEntry
    {
        private static readonly Regex VersionInName = new Regex(@"-(\d+(\.\d+)*(-[0-9A-Za-z.]+)?)-(full|delta)\.nupkg$", RegexOptions.IgnoreCase);

        public string Filename { get; private set; }

        public SemanticVersion Version { get; private set; }

        public static ReleaseEntry ParseReleaseEntry(string line)
        {
            var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var match = parts.Length == 3 ? VersionInName.Match(parts[1]) : Match.Empty;
            return match.Success ? new ReleaseEntry { Filename = parts[1], Version = SemanticVersion.Parse(match.Groups[1].Value) } : null;
        }
    }

    public static class EasyModeMixin
    {
        /// <summary>
        /// The newest release in the RELEASES list at the manager's location, or null when it
        /// lists none.
        /// </summary>
        public static async Task<ReleaseEntry> UpdateApp(this UpdateManager manager)
        {
            string releases;
            if (Uri.TryCreate(manager.UrlOrPath, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                using (var client = new HttpClient())
                {
                    releases = await client.GetStringAsync(manager.UrlOrPath.TrimEnd('/') + "/RELEASES");
                }
            }
            else
            {
                releases = File.ReadAllText(Path.Combine(manager.UrlOrPath, "RELEASES"));
            }

            return releases.Split('\n').Select(ReleaseEntry.ParseReleaseEntry).Where(e => e != null).OrderByDescending(e => e.Version).FirstOrDefault();
        }
    }
}
