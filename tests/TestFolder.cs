using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRALAVO.Tests
{
    /// <summary>A fresh folder under the temp path, removed on dispose.</summary>
    public sealed class TestFolder : IDisposable
    {
        /// <summary>
        /// Keeps the code's LocalApplicationData files (settings, credentials) out of the user's own,
        /// and the data roots that Paths writes out of the machine's registry (Mono's machine store).
        /// </summary>
        static TestFolder()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dralavo-registry-" + Guid.NewGuid().ToString("N")));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dralavo-appdata-" + Guid.NewGuid().ToString("N")));
        }

        public TestFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dralavo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string File(string name, string text = null)
        {
            var file = System.IO.Path.Combine(Path, name);
            if (text != null)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                System.IO.File.WriteAllText(file, text);
            }

            return file;
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
