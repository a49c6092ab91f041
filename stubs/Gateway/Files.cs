// Stand-in gateway: sync-set files and add-in packages. Uploaded files are kept in the data
// folder's files/ under their file state's ID; add-in metadata is read from each package's
// MimsAddIn.xml when it is uploaded.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using DRALAVO.Mims.Common.Configuration;
using Newtonsoft.Json.Linq;

namespace DRALAVO.Mims.Gateway.StandIn
{
    public partial class GatewayServer
    {
        private JObject AddInSyncSet => Store.Where("SyncSets", "SyncSetName", (string)Store.Settings["AddInSyncSet"] ?? "MIMS AddIns").FirstOrDefault();

        private static string Category(JToken fileState)
        {
            return ((string)fileState["Filename"]).Split('\\', '/')[0];
        }

        private void AddFileRoutes()
        {
            On("GET", "api/files/syncsets", call => Store.Table("SyncSets"));
            On("GET", "api/files/syncsets/{name}", call => Store.Where("SyncSets", "SyncSetName", call.Args[0]));
            On("GET", "api/files/syncsets/{id}/syncsetfiles", call => Store.Where("FileStates", "SyncSetID", call.Args[0]));
            On("GET", "api/files/syncsets/{syncSet}/files/{id}/file", call =>
                File.Exists(Store.FilePath(call.Id(1))) ? new Reply { File = Store.FilePath(call.Id(1)) } : new Reply { Status = 404 });
            On("PUT", "api/files/syncsets/{syncSet}/files/{id}/{machine}/file", Upload);
            On("DELETE", "api/files/syncsets/{syncSet}/files/{id}", call =>
            {
                File.Delete(Store.FilePath(call.Id(1)));
                Store.Delete("AddIns", call.Id(1));
                return Store.Delete("FileStates", call.Id(1)) ? IdReply(call.Id(1)) : new Reply { Status = 404 };
            });

            On("GET", "api/addins/syncset", call => AddInSyncSet);
            On("GET", "api/addins/filestate", call => AddInFileStates(null));
            On("GET", "api/addins/filestate/{category}", call => AddInFileStates(call.Args[0]));
            On("GET", "api/addins/metadata", call => Store.Table("AddIns"));
            On("GET", "api/addins/metadata/{category}", call => Store.Where("AddIns", "Category", call.Args[0]));
        }

        private object AddInFileStates(string category)
        {
            var syncSet = AddInSyncSet;
            return Store.Where("FileStates", "SyncSetID", syncSet == null ? System.Guid.Empty : Store.Id(syncSet))
                .Where(f => category == null || Category(f).Equals(category, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The multipart upload: the file (an attachment part) and its state (the FileState part).
        /// </summary>
        private object Upload(Call call)
        {
            var content = new ByteArrayContent(call.Body);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(call.Request.ContentType);
            var parts = content.ReadAsMultipartAsync().Result.Contents;
            var statePart = parts.Single(p => p.Headers.ContentDisposition?.Name?.Trim('"') == "FileState");
            var fileState = JObject.Parse(statePart.ReadAsStringAsync().Result);
            fileState.Remove("MimsSyncSet");
            fileState.Remove("FilenameOnly");
            fileState["ID"] = call.Id(1);
            fileState["SyncSetID"] = call.Id(0);
            var path = Store.FilePath(call.Id(1));
            using (var file = File.Create(path))
            {
                parts.Single(p => p != statePart).ReadAsStreamAsync().Result.CopyTo(file);
            }

            var addInSyncSet = AddInSyncSet;
            if (addInSyncSet != null && Store.Id(addInSyncSet) == call.Id(0))
            {
                Store.Upsert("AddIns", AddInMetadata(path, fileState, call.User));
            }

            Store.Upsert("FileStates", fileState);
            return new Reply();
        }

        private static JObject AddInMetadata(string package, JObject fileState, string user)
        {
            MimsAddInConfigurationFile configuration;
            using (var zip = ZipFile.OpenRead(package))
            using (var stream = zip.Entries.First(e => e.Name.Equals("MimsAddIn.xml", StringComparison.OrdinalIgnoreCase)).Open())
            {
                configuration = (MimsAddInConfigurationFile)new DataContractSerializer(typeof(MimsAddInConfigurationFile)).ReadObject(stream);
            }

            var fileName = (string)fileState["Filename"];
            return JObject.FromObject(new
            {
                ID = Store.Id(fileState),
                configuration.Metadata.Name,
                FileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1),
                Category = Category(fileState),
                CreatedBy = user,
                CreatedOn = DateTime.UtcNow,
                configuration.Metadata.Version,
                configuration.Metadata.CanDelete,
                ImageSource = configuration.Metadata.Image,
                FileState = fileState
            });
        }
    }
}
