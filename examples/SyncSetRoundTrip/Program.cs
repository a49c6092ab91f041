// Example: signs in to a gateway through MimsGatewayClient, lists the sync sets, uploads a file
// into one and downloads it back, checking it with FileChecksum.
// Usage: mono SyncSetRoundTrip.exe <gateway url> <user> <sync set> <file>
using System;
using System.IO;
using System.Linq;
using DRALAVO.Common.Manifest.Core;
using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

public static class Program
{
    /// <summary>
    /// Expects the gateway URL, user name, sync set name and file path, in that order. Returns 0
    /// when the downloaded copy's checksum equals the uploaded file's, otherwise 1.
    /// </summary>
    public static int Main(string[] args)
    {
        var client = new MimsGatewayClient(new MimsGatewayConnection
        {
            Url = args[0],
            UserName = args[1],
            MimsAuthenticationType = MimsAuthenticationType.UsernameOnly,
            PortalAuthenticationMode = PortalAuthenticationMode.ENTERPRISE,
            TimeoutInMinutes = 1
        });
        // .Wait() and .Result block this thread until each call finishes, and a failure surfaces
        // as an AggregateException.
        client.InitializeAsync().Wait();

        var syncSets = client.Files.GetSyncSetsAsync().Result;
        Console.WriteLine("Sync sets: " + string.Join(", ", syncSets.Select(s => s.SyncSetName)));
        // Single throws when no sync set, or more than one, has the given name.
        var syncSet = syncSets.Single(s => s.SyncSetName == args[2]);

        var file = args[3];
        // The new ID names the uploaded file, and the same ID fetches it back below. The size, UTC
        // write time and checksum are taken from the local file.
        var state = new MimsSyncSetFileState
        {
            ID = Guid.NewGuid(),
            SyncSetID = syncSet.ID,
            Filename = Path.GetFileName(file),
            ModifiedDate = File.GetLastWriteTimeUtc(file),
            Filesize = new FileInfo(file).Length,
            Checksum = FileChecksum.GetChecksum(file)
        };
        client.Files.UploadFileAsync(state, file, Environment.MachineName).Wait();
        Console.WriteLine($"Uploaded {state.Filename} ({state.Checksum})");

        var copy = Path.Combine(Path.GetTempPath(), "roundtrip-" + state.Filename);
        client.Files.GetSyncSetFileAsync(syncSet.ID, state.ID, copy).Wait();
        var same = FileChecksum.GetChecksum(copy) == state.Checksum;
        Console.WriteLine(same ? $"Downloaded {copy}: checksum matches" : $"Downloaded {copy}: checksum differs");
        return same ? 0 : 1;
    }
}
