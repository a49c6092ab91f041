using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

using DRALAVO.Common.Logging;

namespace DRALAVO.Common.Manifest.Core
{
    /// <summary>
    /// Loads, refreshes, saves and compares a folder's file manifest; Initialize must run before
    /// Configuration is used.
    /// </summary>
    public class ManifestManager : IManifestManager
    {
        /// <summary>
        /// Both the current and the old manifest names are skipped during inventory so the manifest
        /// never lists itself.
        /// </summary>
        private const string OLDMANIFESTFILENAME = "Manifest.xml";

        private const string MANIFESTFILENAME = "ManifestV2.xml";

        private static readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ManifestManager()
        {
            this.Initialized = false;
            this.Crc32Only = false;
        }

        public bool Initialized { get; private set; }

        public ManifestData Configuration { get; set; }

        public string RootFolder { get; set; }
        
        public bool IncludeSubdirectories { get; set; }

        public bool CreateIfNotExist { get; set; }

        public IEnumerable<ManifestFile> Files => Configuration?.Files;

        public string ManifestFilename { get; set; }

        public bool Crc32Only { get; set; }

        /// <summary>
        /// Runs only once; later calls return at once even if RootFolder has changed.
        /// </summary>
        public void Initialize()
        {
            try
            {
                Log.Enter();
                if (this.Initialized)
                {
                    return;
                }

                if (string.IsNullOrEmpty(this.RootFolder))
                {
                    throw new ArgumentNullException("RootFolder", "Root Folder cannot be null or empty");
                }

                this.LoadManifest();
                this.Initialized = true;
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Requires Initialize to have run, since Configuration is read directly. The first pass
        /// finds entries absent from the given list (Missing) and checksum differences; the second
        /// finds given files not in the manifest (Additional) and reports differences again, from
        /// the given list's side.
        /// </summary>
        public IComparisonResults Compare(IEnumerable<IManifestFile> compareFiles)
        {
            try
            {
                Log.Enter();
                var results = new ComparisonResults();
                this.CompareManifestFiles(this.Configuration.Files, compareFiles, results, Comparison.Missing);
                this.CompareManifestFiles(compareFiles, this.Configuration.Files, results, Comparison.Additional);
                return results;
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Update the manifest list with files found
        /// </summary>
        public void RefreshManifest()
        {
            try
            {
                Log.Enter();
                if (string.IsNullOrEmpty(this.RootFolder))
                {
                    throw new ArgumentNullException("RootFolder", "Root Folder cannot be null or empty");
                }

                // This will load if it hasn't already
                this.Initialize();

                if (Directory.Exists(this.RootFolder) == false)
                {
                    Log.InfoFormat("Folder '{0}' does not exist during manifest update", this.RootFolder);
                    return;
                }

                // Determine what files need to be updated
                this.InventoryFolder(this.RootFolder);

                // Remove file entries from the manifest if the files no longer exist
                this.RemoveDeletedFiles();
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Call this method to inventory your folder and update the manifest file
        /// </summary>
        public void UpdateManifest()
        {
            try
            {
                Log.Enter();
                // Inventory the Files
                this.RefreshManifest();
                // Saving always follows the refresh so the written manifest reflects the current
                // disk state.
                this.SaveManifest();
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Works on the given manifest file, not on Configuration. Entries are appended without a
        /// duplicate check, so adding an existing name gives two entries.
        /// </summary>
        public void AddFiles(string manifestFilename, string relativePath, string[] files)
        {
            try
            {
                Log.Enter();

                var contents = File.ReadAllText(manifestFilename);
                var manifest = this.LoadXML(contents);
                foreach (var file in files)
                {
                    Log.Debug("Adding file '" + file + "'");
                    var fileManifest = new ManifestFile
                        {
                            Checksum = FileChecksum.GetChecksum(file),
                            Crc32 = Crc32.GetChecksum(file),
                            FileName = $"{relativePath}\\{Path.GetFileName(file)}",
                            LastUpdateDate = this.GetModifiedDate(file)
                        };
                    manifest.Files.Add(fileManifest);
                }

                this.Save(manifestFilename, manifest as ManifestData);
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Throws if the XML lacks a Files element, because the list copy needs a non-null source.
        /// </summary>
        public IManifestData LoadXML(string text)
        {
            try
            {
                Log.Enter();

                var manifest = Deserialize<ManifestData>(text);

                // Override the default Files property because by default it converts
                // it to an array which doesn't work for us.
                manifest.Files = new List<ManifestFile>(manifest.Files);

                return manifest;
            }
            finally
            {
                Log.Exit();
            }
        }
        
        /// <summary>
        /// Serialize the data into an xml string
        /// </summary>
        protected static string Serialize<T>(T data)
        {
            try
            {
                Log.Enter();
                // The StreamReader is not disposed; the MemoryStream's using block releases the
                // buffer.
                using (var ms = new MemoryStream())
                {
                    var serializer = new DataContractSerializer(typeof(T));

                    serializer.WriteObject(ms, data);
                    // Rewind is needed because WriteObject leaves the position at the end, which
                    // would make ReadToEnd return an empty string.
                    ms.Seek(0, SeekOrigin.Begin);

                    var reader = new StreamReader(ms);
                    return reader.ReadToEnd();
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Deserialize the xml into an object
        /// </summary>
        /// <param name="xml">The xml to deserialize</param>
        protected static T Deserialize<T>(string xml)
        {
            try
            {
                Log.Enter();
                Log.Debug(xml);
                // The text is re-encoded as UTF-8 bytes before parsing.
                using (MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(xml)))
                {
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(ms);
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Save the data
        /// </summary>
        private void Save(string filename, ManifestData data)
        {
            try
            {
                Log.Enter();
                Log.Debug("Saving to file '" + filename + "'");
                // Write the data out
                var xml = Serialize(data);
                // Creates the target folder first so saving into a new folder does not fail.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
                File.WriteAllText(filename, xml);
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// For each entry in compare1, matches by uppercase name in compare2; no match gives the
        /// supplied kind, a match with a different value gives DifferentChecksum. Two nulls count
        /// as equal.
        /// </summary>
        private void CompareManifestFiles(
            IEnumerable<IManifestFile> compare1, 
            IEnumerable<IManifestFile> compare2, 
            IComparisonResults results, 
            Comparison comparison)
        {
            try
            {
                Log.Enter();
                // The cast to ManifestFile throws if compare1 holds another IManifestFile
                // implementation.
                foreach (ManifestFile manifestFile in compare1)
                {
                    var fileName = manifestFile.FileName.ToUpper();
                    var result = compare2.FirstOrDefault(p => p.FileNameUpper == fileName);
                    if (result == null)
                    {
                        results.Add(new ComparisonResult(manifestFile, comparison));
                    }
                    else
                    {
                        // With Crc32Only set, only the CRC is compared, since the SHA-256 is not
                        // computed in that mode.
                        if (this.Crc32Only == false)
                        {
                            if (!string.Equals(manifestFile.Checksum, result.Checksum))
                            {
                                results.Add(new ComparisonResult(manifestFile, Comparison.DifferentChecksum));
                            }
                        }
                        else
                        {
                            if (!string.Equals(manifestFile.Crc32, result.Crc32))
                            {
                                results.Add(new ComparisonResult(manifestFile, Comparison.DifferentChecksum));
                            }
                        }
                    }
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Gets the manifest file name
        /// </summary>
        private string GetManifestFilename()
        {
            try
            {
                Log.Enter();
                // ManifestFilename overrides the default name, and is taken relative to
                // RootFolder.
                var filename = MANIFESTFILENAME;
                if (string.IsNullOrEmpty(this.ManifestFilename) == false)
                {
                    filename = this.ManifestFilename;
                }

                var path = Path.Combine(this.RootFolder, filename);
                Log.Debug("Manifest Filename: " + path);

                return path;
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Saves the manifest to disk
        /// </summary>
        private void SaveManifest()
        {
            try
            {
                Log.Enter();
                var filename = this.GetManifestFilename();
                this.Save(filename, this.Configuration);
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Loads the manifest from disk
        /// </summary>
        private void LoadManifest()
        {
            try
            {
                Log.Enter();
                var filename = this.GetManifestFilename();
                if (File.Exists(filename))
                {
                    var xml = File.ReadAllText(filename);
                    this.Configuration = this.LoadXML(xml) as ManifestData;
                }
                else
                {
                    Log.Info("Manifest file '" + filename + "' does not exist");
                    if (this.CreateIfNotExist == false)
                    {
                        throw new ManifestMissingException(filename);
                    }

                    // A new empty manifest exists only in memory until it is saved.
                    this.Configuration = new ManifestData { Files = new List<ManifestFile>() };
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        private void InventoryFolder(string folderName)
        {
            try
            {
                Log.Enter();
                Log.Debug("Folder name: " + folderName);
                if (Directory.Exists(folderName) == false)
                {
                    Log.LogFormat("Folder '{0}' does not exist", folderName);
                    return;
                }

                var files = Directory.GetFiles(folderName);
                foreach (var file in files)
                {
                    this.InventoryFile(file);
                }

                // Recursion happens only when IncludeSubdirectories is set; otherwise only
                // top-level files are listed.
                if (this.IncludeSubdirectories)
                {
                    var subFolders = Directory.GetDirectories(folderName);
                    foreach (var folder in subFolders)
                    {
                        this.InventoryFolder(folder);
                    }
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Once all files have been inventoried in the file system, this method
        /// will search for file entries that reference a file that does not exist
        /// on disk and remove it.
        /// </summary>
        private void RemoveDeletedFiles()
        {
            try
            {
                Log.Enter();
                // Removals are collected first, because removing inside the foreach would change
                // the list being enumerated and throw.
                IList<ManifestFile> removeFiles = new List<ManifestFile>();
                foreach (var manifestFile in this.Configuration.Files)
                {
                    // Stored names are relative, so they are combined with RootFolder to test the
                    // real path.
                    if (File.Exists(Path.Combine(this.RootFolder, manifestFile.FileName)) == false)
                    {
                        removeFiles.Add(manifestFile);
                    }
                }

                foreach (var file in removeFiles)
                {
                    Log.Debug("Removing file " + file?.FileName);
                    this.Configuration.Files.Remove(file);
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Gets the relative path of a file.  This will trim off the root folder path and
        /// return just the file name and the sub folder within the root folder that the
        /// file is contained with.
        /// </summary>
        /// <param name="fileName">File to get relative path from.</param>
        /// <returns>Path from root to the file.</returns>
        private string GetFileRelativePath(string fileName)
        {
            try
            {
                Log.Enter();
                // Removes the root prefix and leading backslashes, slashes or spaces, e.g.
                // "C:\Data\sub\a.txt" with root "C:\Data" gives "sub\a.txt". Replace removes every
                // occurrence and is case-sensitive.
                return fileName.Replace(this.RootFolder, null).TrimStart('\\', '/', ' ');
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Inventory a file and update/create the manifest information
        /// </summary>
        private void InventoryFile(string file)
        {
            try
            {
                Log.Enter();
                Log.Debug("Processing file '" + file + "'");
                if (this.IsSyncTemporaryFile(file))
                {
                    return;
                }

                if (this.IsManifestFile(file))
                {
                    return;
                }

                if (File.Exists(file) == false)
                {
                    return;
                }

                var fileShort = this.GetFileRelativePath(file);
                var fileShortUpper = fileShort.ToUpper();
                var checksumGather = false;
                // Matching ignores case, so renaming a file by case alone reuses the existing
                // entry.
                var fileState = this.Configuration.Files.FirstOrDefault(item => item.FileNameUpper == fileShortUpper);
                if (fileState == null)
                {
                    checksumGather = true;
                    Log.LogFormat("New file '{0}'", file);
                }
                else if (fileState.LastUpdateDate.HasValue == false)
                {
                    checksumGather = true;
                    Log.LogFormat("File did not have Modified date '{0}'", file);
                }
                else if (!this.SameModifiedDate(this.GetModifiedDate(file), fileState.LastUpdateDate))
                {
                    checksumGather = true;
                    Log.LogFormat("File changed '{0}'", file);
                }
                else if (string.IsNullOrEmpty(fileState.Crc32))
                {
                    checksumGather = true;
                    Log.LogFormat("File does not have Crc32 '{0}'", file);
                }
                else
                {
                    Log.LogFormat("No change in file '{0}'", file);
                }

                string checksum = null;
                string crc = null;
                if (checksumGather)
                {
                    Log.Log("Retrieving checksum");
                    if (this.Crc32Only == false)
                    {
                        checksum = FileChecksum.GetChecksum(file);
                    }

                    crc = Crc32.GetChecksum(file);
                    Log.Debug("Checksum retrieved: " + crc);
                    // A null SHA-256 means the file vanished between the listing and hashing; in
                    // Crc32Only mode this check is skipped.
                    if (checksum == null && this.Crc32Only == false)
                    {
                        // The file no longer exists, ignore it
                        Log.LogFormat("File '{0}' no longer exists, ignoring", file);
                        return;
                    }
                }

                // A new entry already holds the fresh values; the update below writes them again,
                // which is harmless.
                if (fileState == null)
                {
                    Log.Log("Creating manifest file state");
                    fileState = new ManifestFile { FileName = fileShort, Checksum = checksum, Crc32 = crc, LastUpdateDate = this.GetModifiedDate(file) };
                    this.Configuration.Files.Add(fileState);
                    Log.Log("File state created");
                }

                if (checksumGather)
                {
                    Log.Debug("Updating manifest information");
                    fileState.Checksum = checksum;
                    fileState.Crc32 = crc;
                    fileState.LastUpdateDate = this.GetModifiedDate(file);
                }
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Determine if the file passed in is one of the manifest files we utilize
        /// </summary>
        /// <param name="file">File name</param>
        private bool IsManifestFile(string file)
        {
            try
            {
                Log.Enter();
                // Comparison ignores case, matching the default and old names plus any configured
                // name under RootFolder.
                var fileUpper = file.ToUpper();
                var manifestCurrent = Path.Combine(this.RootFolder, MANIFESTFILENAME).ToUpper();
                if (fileUpper == manifestCurrent)
                {
                    return true;
                }

                var manifestOld = Path.Combine(this.RootFolder, OLDMANIFESTFILENAME).ToUpper();
                if (fileUpper == manifestOld)
                {
                    return true;
                }

                if (string.IsNullOrEmpty(this.ManifestFilename) == false && fileUpper == Path.Combine(this.RootFolder, this.ManifestFilename).ToUpper())
                {
                    return true;
                }

                return false;
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Determines if the file is a DRALAVO DataManager synchronization in-progress file
        /// that won't yet exist in the parent folder.
        /// </summary>
        /// <param name="file">File to determine</param>
        /// <returns>True if a synchronization file.</returns>
        private bool IsSyncTemporaryFile(string file)
        {
            try
            {   
                Log.Enter();
                var extension = Path.GetExtension(file);
                // Extension matching is case-sensitive, so ".in_progress" would not be skipped.
                var syncExtensions = new List<string> { ".IN_PROGRESS", ".file", ".del" };
                return syncExtensions.Contains(extension);
            }
            finally
            {
                Log.Exit();
            }
        }

        private DateTime GetModifiedDate(string file)
        {
            try
            {
                Log.Enter();
                // UTC is used so stored times do not shift with the machine's time zone.
                return File.GetLastWriteTimeUtc(file);
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Since the .net framework does not hold milliseconds when
        /// serializing/deserializing and doesn't accept milliseconds
        /// for comparison, we just need to see if the seconds are the same.
        /// </summary>
        private bool SameModifiedDate(DateTime withMilliseconds, DateTime? withoutMilliseconds)
        {
            try
            {
                Log.Enter();
                if (withoutMilliseconds == null)
                {
                    return false;
                }

                return this.SameModifiedDate(withMilliseconds, withoutMilliseconds.Value);
            }
            finally
            {
                Log.Exit();
            }
        }

        /// <summary>
        /// Dates within one second count as equal. Example: a disk time of 10:00:00.900 against a
        /// stored 10:00:00 gives 0.9 s, the same; a 1.5 s gap counts as changed. Exactly +1 s is
        /// equal, exactly -1 s is not.
        /// </summary>
        private bool SameModifiedDate(DateTime withMilliseconds, DateTime withoutMilliseconds)
        {
            try
            {
                Log.Enter();
                Log.LogFormat("Comparing '{0}' and '{1}'", withMilliseconds, withoutMilliseconds);
                Log.LogFormat("Comparing ticks '{0}' and '{1}'", withMilliseconds.Ticks, withoutMilliseconds.Ticks);
                var ticks = withMilliseconds.Ticks - withoutMilliseconds.Ticks;
                var span = new TimeSpan(ticks);
                Log.LogFormat("Elapsed span in seconds is '{0}'", span.TotalSeconds);
                if (span.TotalSeconds < 0)
                {
                    return span.TotalSeconds > -1;
                }

                return span.TotalSeconds <= 1;
            }
            finally
            {
                Log.Exit();
            }
        }
    }
}
