/*
 * Sync set listing, file download, file upload and file delete calls on the gateway. Each call
 * builds a path under api/files/syncsets from sync set and file IDs and hands it to a base class
 * wrapper. The list calls are awaited and resume on any thread. The file calls return the
 * wrapper's task directly, so their exit is logged before the transfer ends.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayFiles : MimsGatewayAPIBase
    {
        internal MimsGatewayFiles(MimsGatewayClient client) : base(client)
        {        
        }

		public async Task<IEnumerable<MimsSyncSet>> GetSyncSetsAsync()
        {
            try
            {
				Log?.Enter(nameof(GetSyncSetsAsync));

                // Yields null instead of a list when the client has no API yet.
                return await Get<IEnumerable<MimsSyncSet>>("api/files/syncsets").ConfigureAwait(false);
            }
            finally
            {
				Log?.Exit(nameof(GetSyncSetsAsync));
			}
        }

        public async Task<IEnumerable<MimsSyncSet>> GetSyncSetsByNameAsync(string name)
        {
            try
            {
				Log?.Enter(nameof(GetSyncSetsByNameAsync));
                // The name goes into the path as given, and the reply is read as a collection, not
                // as a single set.
                string fragment = $@"api/files/syncsets/{name}";
                return await Get<IEnumerable<MimsSyncSet>>(fragment).ConfigureAwait(false);
            }
            finally
            {
				Log?.Exit(nameof(GetSyncSetsByNameAsync));
			}
        }

        public async Task<IEnumerable<MimsSyncSetFileState>> GetSyncSetFilesAsync(Guid id)
        {
            try
            {
				Log?.Enter(nameof(GetSyncSetFilesAsync));
                // We don't terminate the id with a level or name to get all files for a syncset
                string fragment = $@"api/files/syncsets/{id}/syncsetfiles";
                return await Get<IEnumerable<MimsSyncSetFileState>>(fragment).ConfigureAwait(false);
            }
            finally
            {
				Log?.Exit(nameof(GetSyncSetFilesAsync));
			}
        }

		/// <summary>
		/// Asynchrously read a file from the server using a file stream
		/// </summary>
		public Task GetSyncSetFileAsync(Guid syncSetId, Guid id, string localFilename)
        {
            try
            {
				Log?.Enter(nameof(GetSyncSetFileAsync));
                string fragment = $@"api/files/syncsets/{syncSetId}/files/{id}/file";
                // Writes the download to localFilename through the client API's file download.
                return GetFileAsync(fragment, localFilename);
            }
            finally
            {
				Log?.Exit(nameof(GetSyncSetFileAsync));
			}
        }

		/// <summary>
		/// Uploads a file to server
		/// </summary>
        public Task UploadFileAsync(MimsSyncSetFileState fileState, string localFilename, string machineName, IProgress<MimsUploadProgress> progress = null)
        {
            try
            {
				Log?.Enter(nameof(UploadFileAsync));
                // For sync set A, file B and machine name M, the path is
                // api/files/syncsets/A/files/B/M/file. The file state object is sent along with
                // the file, and progress may be null.
                string fragment = $@"api/files/syncsets/{fileState.SyncSetID}/files/{fileState.ID}/{machineName}/file";
                return PutFileAsync(fileState, fragment, localFilename, progress);
            }
            finally
            {
				Log?.Exit(nameof(UploadFileAsync));
			}
        }

        public Task DeleteSyncSetFileAsync(MimsSyncSetFileState fileState)
        {
            try
            {
				Log?.Enter(nameof(DeleteSyncSetFileAsync));
                // Same path as an upload but without the machine name and the file suffix. The
                // GuidClass reply is not passed on.
                string fragment = $@"api/files/syncsets/{fileState.SyncSetID}/files/{fileState.ID}";
                return DeleteAsync<GuidClass>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(DeleteSyncSetFileAsync));
			}
        }
    }
}
