/*
 * Client for the add-in endpoints under api/addins. The read methods return the sync set, the file
 * states and the add-in metadata, and the state and metadata reads can be narrowed by a category
 * path segment. Delete and upload hand off to Client.Files. UploadAddIn checks the local file,
 * fetches the current sync set and builds a MimsSyncSetFileState tied to that set's ID before the
 * file is sent under this machine's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    /// <summary>
    /// The MimsGatewayAddIns class provides access to the Mims Gateway AddIns api
    /// </summary>
    public sealed class MimsGatewayAddIns : MimsGatewayAPIBase
    {
        const string RootUrl = "api/addins";

        internal MimsGatewayAddIns(MimsGatewayClient client) : base(client) { }

        public Task<MimsSyncSet> GetSyncSetAsync()
        {
            var path = RootUrl + "/syncset";
            return Get<MimsSyncSet>(path, true);
        }

        public Task<IEnumerable<MimsSyncSetFileState>> GetFileStatesAsync()
        {
            var path = RootUrl + "/filestate";
            return Get<IEnumerable<MimsSyncSetFileState>>(path, true);
        }

        public Task<IEnumerable<MimsSyncSetFileState>> GetFileStatesAsync(AddInCategory category)
        {
            // Convert.ToString on an enum yields the member name, so the path ends in that name; a
            // value outside the defined members yields its number instead.
            var categoryString = Convert.ToString(category);
            var path = RootUrl + "/filestate/" + categoryString;
            return Get<IEnumerable<MimsSyncSetFileState>>(path, true);
        }

        public Task<IEnumerable<AddInMetadata>> GetAddInMetadataAsync()
        {
            var path = RootUrl + "/metadata";
            return Get<IEnumerable<AddInMetadata>>(path, true);
        }

        public Task<IEnumerable<AddInMetadata>> GetAddInMetadataAsync(AddInCategory category)
        {
            var categoryString = Convert.ToString(category);
            var path = RootUrl + "/metadata/" + categoryString;
            return Get<IEnumerable<AddInMetadata>>(path, true);
        }

        public Task DeleteAddInAsync(AddInMetadata metadata)
        {
            if (metadata == null) throw new ArgumentNullException(nameof(metadata));
            // Both checks run before any request, and only the file state is passed on to
            // Client.Files.
            if (metadata.FileState == null) throw new ArgumentNullException(nameof(metadata.FileState));
            return Client.Files.DeleteSyncSetFileAsync(metadata.FileState);
        }

        public async Task UploadAddIn(AddInCategory category, string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException(nameof(filePath));

            if (!File.Exists(filePath))
                throw new System.IO.FileNotFoundException("Could not find specified file", filePath);

            var syncSet = await GetSyncSetAsync();

            var fileInfo = new FileInfo(filePath);
            // The comparison is ordinal and exact, so a file ending in .MIMSADDIN is rejected.
            if (fileInfo.Extension != ".mimsAddIn")
                throw new System.InvalidOperationException($"File {filePath} is not recognized as a MIMS AddIn");

            var filename = Path.GetFileName(filePath);
            // Filename joins the category name and the bare file name with the platform separator;
            // for example, category C and C:\tmp\a.mimsAddIn give C\a.mimsAddIn on Windows.
            var relativeFilename = Path.Combine(category.ToString(), filename);

            // Each upload gets a fresh ID, and the modified date, size and checksum are read from
            // the local file at this moment.
            var fileState = new MimsSyncSetFileState()
            {
                ID = Guid.NewGuid(),
                SyncSetID = syncSet.ID,
                MimsSyncSet = syncSet,
                Filename = relativeFilename,
                ModifiedDate = fileInfo.LastWriteTimeUtc,
                Filesize = fileInfo.Length,
                Checksum = DRALAVO.Common.Manifest.Core.FileChecksum.GetChecksum(filePath)
            };
            await Client.Files.UploadFileAsync(fileState, filePath, Environment.MachineName, null);
        }
    }
}
