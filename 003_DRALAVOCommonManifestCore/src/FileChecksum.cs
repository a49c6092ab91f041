namespace DRALAVO.Common.Manifest.Core
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    using DRALAVO.Common.Logging;

    /// <summary>
    /// Computes a SHA-256 checksum of a file's contents as uppercase hex.
    /// </summary>
    public class FileChecksum
    {
        private static readonly ILogger2 Log = LogManager.GetLogger(typeof(FileChecksum));

        /// <summary>
        /// This will return a checksum for a file as a string
        /// </summary>
        public static string GetChecksum(string fileName)
        {
            try
            {
                Log.Enter();
                Log.Debug("File name: " + fileName);

                // A missing file yields null rather than an exception; callers treat null as the
                // file having vanished.
                if (!File.Exists(fileName))
                {
                    Log.Warn("File '" + fileName + "' does not exist");
                    return null;
                }

                using (var stream = File.OpenRead(fileName))
                {
                    using (var sha = new SHA256Managed())
                    {
                        // BitConverter gives pairs like "AB-CD"; removing dashes leaves 64 hex
                        // characters for SHA-256.
                        var checksum = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
                        Log.Debug("Computed hash: " + checksum);
                        return checksum;
                    }
                }
            }
            finally
            {
                Log.Exit();
            }
        }
    }
}
