/*
 * Tests the common library: logging through a file appender whose path uses a folder token,
 * expansion of path tokens and detection of entity connection strings, file move and delete
 * helpers, and the file manifest that inventories a folder, compares it with an older list and
 * appends entries. Each test works in a throwaway TestFolder and points the data root token at it,
 * so token paths resolve inside that folder. The data root and application root are static
 * settings that outlast each test.
 */
using System;
using System.IO;
using System.Linq;
using DRALAVO.Common.Configuration;
using DRALAVO.Common.Configuration.Core;
using DRALAVO.Common.Logging;
using DRALAVO.Common.Manifest.Core;
using Xunit;

namespace DRALAVO.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Two nested types share the simple name Named, so the log shows whether loggers keep them
        /// apart by full name.
        /// </summary>
        private class Left { public class Named { } }

        private class Right { public class Named { } }

        [Fact]
        public void LoggerWritesThroughFileAppenderWithTokenPath()
        {
            using (var folder = new TestFolder())
            {
                // Points the $data token at the test folder so the appender's "$data/out.log" path
                // resolves inside it.
                Paths.SetLocalPath(ConfigurationWords.DataRoot, folder.Path);
                var config = folder.File("log.config",
                    "<log4net><appender name=\"f\" type=\"DRALAVO.Common.Logging.FileAppender, DRALAVO.Common.Logging\">" +
                    "<file value=\"$data/out.log\" /><layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%logger %message%newline\" /></layout></appender>" +
                    "<root><level value=\"DEBUG\" /><appender-ref ref=\"f\" /></root></log4net>");
                var log = LogManager.GetLogger(typeof(CommonTests), config, false);
                log.Info("hello from the test");
                // Enter logs "Enter - " plus the calling method's name, as the assertion below
                // expects.
                log.Enter();
                LogManager.GetLogger(typeof(Left.Named)).Info("left");
                LogManager.GetLogger(typeof(Right.Named)).Info("right");
                // Shutting log4net down closes its appenders, so the log file is complete and free
                // to read.
                log4net.LogManager.Shutdown();
                var text = File.ReadAllText(folder.File("out.log"));
                Assert.Contains("hello from the test", text);
                Assert.Contains("Enter - LoggerWritesThroughFileAppenderWithTokenPath", text);
                // The logger name is the full nested type name with '+' separators, which tells
                // Right.Named apart from Left.Named.
                Assert.Contains("CommonTests+Right+Named right", text);
            }
        }

        [Fact]
        public void PathsExpandTheDataRootAndRecogniseEntityStrings()
        {
            using (var folder = new TestFolder())
            {
                Paths.SetLocalPath(ConfigurationWords.DataRoot, folder.Path);
                // Only the token is replaced and the rest of the string is kept: the folder path
                // followed by "\x".
                Assert.Equal(folder.Path + "\\x", Paths.GetLocalPath("$data\\x"));
                Assert.Equal(folder.Path, Paths.LocalPathValueFromEnum(ConfigurationWords.DataRoot));
                // $app is the entry assembly's folder, which only a domain that runs a program has.
                var program = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
                // Run with no arguments, the gateway program's Main prints its usage and returns 2
                // at once; the run only gives the new domain an entry assembly.
                program.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MimsGateway.exe"));
                // The $app token is expanded inside the other domain and handed back through
                // domain data, since it depends on that domain's entry assembly.
                program.DoCallBack(() => AppDomain.CurrentDomain.SetData("app", Paths.GetLocalPath("$app")));
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), program.GetData("app"));
                AppDomain.Unload(program);
                // Once set explicitly, the application root replaces the entry-assembly folder;
                // the remainder is appended as it stands, so the separators mix.
                Paths.SetLocalPath(ConfigurationWords.ApplicationRoot, "/opt/mims");
                Assert.Equal("/opt/mims\\plugins", Paths.GetLocalPath("$app\\plugins"));
                Assert.Equal("/opt/mims", Paths.LocalPathValueFromEnum(ConfigurationWords.ApplicationRoot));
                // A string without a token comes back unchanged.
                Assert.Equal("plain", Paths.GetLocalPath("plain"));
                // Only the entity-style string with a metadata part counts; a plain connection
                // string and null both give false.
                Assert.True(Paths.IsStringContext("metadata=res://*/M.csdl;provider connection string=&quot;data source=x;Journal Mode=WAL&quot;"));
                Assert.False(Paths.IsStringContext("data source=x"));
                Assert.False(Paths.IsStringContext(null));
            }
        }

        [Fact]
        public void FilesDeleteAndMoveOverAnExistingTarget()
        {
            using (var folder = new TestFolder())
            {
                var source = folder.File("a.txt", "new");
                // The target already exists with other content in a subfolder, so the move has to
                // replace it.
                var target = folder.File("sub/b.txt", "old");
                Assert.True(Files.SafeMoveFile(source, target));
                Assert.False(File.Exists(source));
                Assert.Equal("new", File.ReadAllText(target));
                Assert.True(Files.SafeDeleteFile(target));
                Assert.False(File.Exists(target));
                // Deleting a file that is already gone still reports success.
                Assert.True(Files.SafeDeleteFile(target));
                // With one argument File is used here only as a path, in this case to the
                // subfolder.
                Assert.Empty(Directory.GetFiles(folder.File("sub")));
            }
        }

        [Fact]
        public void ManifestInventoriesComparesAndAppends()
        {
            using (var folder = new TestFolder())
            {
                var a = folder.File("a.txt", "alpha");
                folder.File("b.txt", "beta");
                // CreateIfNotExist lets UpdateManifest write ManifestV2.xml in the root when no
                // manifest exists there yet.
                var manager = new ManifestManager { RootFolder = folder.Path, CreateIfNotExist = true };
                manager.UpdateManifest();
                var manifest = folder.File("ManifestV2.xml");
                Assert.True(File.Exists(manifest));
                var first = manager.Files.Single(f => f.FileName == "a.txt");
                Assert.Equal(64, first.Checksum.Length);
                Assert.Equal("D0E0396A", first.Crc32); // CRC-32 of "alpha"
                Assert.Equal(new[] { "a.txt", "b.txt" }, manager.Files.Select(f => f.FileName).OrderBy(n => n));

                var snapshot = manager.Files.Select(f => new ManifestFile { FileName = f.FileName, Checksum = f.Checksum, Crc32 = f.Crc32 }).ToList();
                File.WriteAllText(a, "changed");
                // Moves the write time forward as well as changing the content, so the file
                // differs from its record both ways.
                File.SetLastWriteTimeUtc(a, File.GetLastWriteTimeUtc(a).AddMinutes(5));
                File.Delete(folder.File("b.txt"));
                folder.File("c.txt", "gamma");
                // Without CreateIfNotExist this manager works from the manifest already written in
                // the folder.
                var reloaded = new ManifestManager { RootFolder = folder.Path };
                reloaded.UpdateManifest();
                Assert.NotEqual(snapshot[0].Checksum, reloaded.Files.Single(f => f.FileName == "a.txt").Checksum);
                Assert.DoesNotContain(reloaded.Files, f => f.FileName == "b.txt");

                // Results are seen from the snapshot: c.txt, which only the folder has, is
                // Missing; b.txt, which only the snapshot has, is Additional; a.txt is in both but
                // with another checksum.
                var results = reloaded.Compare(snapshot);
                Assert.Contains(results.Results, r => r.File.FileName == "c.txt" && r.Comparison == Comparison.Missing);
                Assert.Contains(results.Results, r => r.File.FileName == "b.txt" && r.Comparison == Comparison.Additional);
                Assert.Contains(results.Results, r => r.File.FileName == "a.txt" && r.Comparison == Comparison.DifferentChecksum);

                // Entries are recorded under the given subfolder name, so c.txt appears as
                // "extra\c.txt".
                reloaded.AddFiles(manifest, "extra", new[] { folder.File("c.txt") });
                Assert.Contains("extra\\c.txt", File.ReadAllText(manifest));
                var directory = Environment.CurrentDirectory;
                // The manifest is named by a relative path in the next call, so the current
                // directory must be the test folder; it is restored just after.
                Environment.CurrentDirectory = folder.Path;
                reloaded.AddFiles("ManifestV2.xml", "more", new[] { a });
                Environment.CurrentDirectory = directory;
                Assert.Contains("more\\a.txt", File.ReadAllText(manifest));

                // With no manifest in the root and CreateIfNotExist unset, Initialize throws
                // rather than building one.
                Assert.Throws<ManifestMissingException>(() => new ManifestManager { RootFolder = folder.File("none") }.Initialize());
            }
        }
    }
}
