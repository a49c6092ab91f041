/*
 * Computes the standard reflected CRC-32 of a whole file, reading it in 80 KiB chunks and using a
 * 256-entry table built once when the type initializes. A missing file gives null and a warning,
 * and entry and exit are logged around every call.
 */
namespace DRALAVO.Common.Manifest.Core
{
    using System.IO;

    using DRALAVO.Common.Logging;

    /// <summary>
    /// Computes a CRC-32 (IEEE 802.3) checksum of a file's contents as uppercase hex.
    /// </summary>
    public static class Crc32
    {
        private static readonly ILogger2 Log = LogManager.GetLogger(typeof(Crc32));

        private static readonly uint[] Table = CreateTable();

        /// <summary>
        /// This will return a CRC-32 checksum for a file as a string, or null for a missing file
        /// </summary>
        public static string GetChecksum(string fileName)
        {
            try
            {
                Log.Enter();
                if (!File.Exists(fileName))
                {
                    Log.Warn("File '" + fileName + "' does not exist");
                    return null;
                }

                // Start at all ones and invert at the end, as the standard requires: an empty file
                // gives ~0xFFFFFFFF = 0, formatted "00000000", and the bytes of "123456789" give
                // "CBF43926".
                var crc = 0xFFFFFFFFu;
                var buffer = new byte[81920];
                using (var stream = File.OpenRead(fileName))
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        for (var i = 0; i < read; i++)
                        {
                            // The low byte of the running value XOR the input byte picks the table
                            // entry, which stands in for the eight bits shifted out.
                            crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
                        }
                    }
                }

                return (~crc).ToString("X8");
            }
            finally
            {
                Log.Exit();
            }
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
