/*
 * Tests MimsGatewayClient sign-in, role checks, sync-set file transfer and add-in packages against
 * the fixture's GatewayServer. Tokens are tried in three states: expired ones are replaced, tokens
 * issued by the server are kept, and unsigned but current ones are refused. A plain HttpListener
 * with Basic authentication records the credentials sent in NTLM mode. Transfers compare checksums
 * of the local and downloaded files, and a progress reporter that stalls lets a short-lived token
 * expire in the middle of an upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DRALAVO.Common.Manifest.Core;
using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.Model;
using Xunit;

namespace DRALAVO.Tests
{
    public class GatewayTests : IClassFixture<GatewayFixture>
    {
        private readonly GatewayFixture gateway;

        public GatewayTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
        }

        /// <summary>
        /// Keeps every report in arrival order; only the first report sleeps, so the delay happens
        /// once per upload.
        /// </summary>
        private class ListProgress : IProgress<MimsUploadProgress>
        {
            public readonly List<MimsUploadProgress> Reports = new List<MimsUploadProgress>();

            /// <summary>The first report waits this long, so a short-lived token runs out during the upload.</summary>
            public TimeSpan FirstDelay;

            public void Report(MimsUploadProgress value)
            {
                if (Reports.Count == 0)
                {
                    Thread.Sleep(FirstDelay);
                }

                Reports.Add(value);
            }
        }

        [Fact]
        public async Task SignInRenewsExpiredTokensAndKeepsValidOnes()
        {
            var client = gateway.Client();
            var first = client.Connection.JwtToken;
            Assert.False(string.IsNullOrEmpty(first));
            // The seed holds three sync sets.
            Assert.Equal(3, (await client.Files.GetSyncSetsAsync()).Count());

            // With an expired token the call still succeeds, and the client holds a different
            // token afterwards, so it is expected to sign in again instead of failing.
            var expired = GatewayFixture.UnsignedToken(DateTime.UtcNow.AddHours(-2), DateTime.UtcNow.AddHours(-1));
            client.Connection.JwtToken = expired;
            Assert.NotEmpty(await client.Files.GetSyncSetsAsync());
            Assert.NotEqual(expired, client.Connection.JwtToken);

            // An expired token passed at construction is likewise replaced during InitializeAsync.
            var renewed = gateway.Client(expired);
            Assert.NotEqual(expired, renewed.Connection.JwtToken);

            // A token the server issued itself, valid for an hour, is used as it is and stays
            // unchanged.
            var stored = gateway.Server.IssueToken("admin", TimeSpan.FromHours(1));
            var reused = gateway.Client(stored);
            Assert.NotEmpty(await reused.Files.GetSyncSetsAsync());
            Assert.Equal(stored, reused.Connection.JwtToken);

            // An unsigned token inside its valid window is refused with UnauthorizedException
            // instead of being replaced, unlike the expired one above.
            var refused = gateway.Client(GatewayFixture.UnsignedToken(DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddHours(1)));
            await Assert.ThrowsAsync<UnauthorizedException>(() => refused.Files.GetSyncSetsAsync());
            // Unknown set and file ids surface as HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => client.Files.GetSyncSetFileAsync(Guid.NewGuid(), Guid.NewGuid(), Path.GetTempFileName()));

            // A free port is found as in GatewayFixture. A bare listener with Basic authentication
            // answers the client's sign-in so the credentials it sends can be inspected.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/mims/rest/";
            port.Stop();
            using (var listener = new HttpListener { AuthenticationSchemes = AuthenticationSchemes.Basic })
            {
                listener.Prefixes.Add(url);
                listener.Start();
                HttpListenerBasicIdentity identity = null;
                // Serves exactly one request: it captures the Basic identity and returns the
                // issued token in the AccessToken header.
                var answer = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    identity = (HttpListenerBasicIdentity)context.User.Identity;
                    context.Response.Headers["AccessToken"] = stored;
                    context.Response.Close();
                });
                var connection = gateway.Connection();
                connection.Url = url;
                // In NTLM mode with a password, the user name and password are expected to arrive
                // as Basic credentials once InitializeAsync has finished.
                connection.MimsAuthenticationType = MimsAuthenticationType.NTLM;
                connection.Password = "secret";
                await new MimsGatewayClient(connection).InitializeAsync();
                // The null check covers the handler never having run; after it, identity is
                // non-null for the password check.
                Assert.Equal("admin", identity?.Name);
                Assert.Equal("secret", identity.Password);
            }
        }

        [Fact]
        public async Task RolesAreAnsweredForTheSignedInUser()
        {
            var client = gateway.Client();
            Assert.True((await client.Configuration.IsUserAssignedRole("mims-configuration")).Bool);
            Assert.False((await client.Configuration.IsUserAssignedRole("other-role")).Bool);
        }

        [Fact]
        public async Task SyncSetFilesUploadListDownloadAndDelete()
        {
            using (var folder = new TestFolder())
            {
                var client = gateway.Client();
                var maps = (await client.Files.GetSyncSetsByNameAsync("Maps")).Single();
                var local = folder.File("city.mmpk");
                // Size is 2 MiB plus 7 bytes (2,097,159), so it is not a multiple of any
                // power-of-two block size. Each byte is i*31 truncated, for example i=9 gives 279
                // stored as 23.
                File.WriteAllBytes(local, Enumerable.Range(0, 2 * 1024 * 1024 + 7).Select(i => (byte)(i * 31)).ToArray());
                // Checksum and size come from the local file so the server's listing and the
                // download can be compared against them.
                var state = new MimsSyncSetFileState { ID = Guid.NewGuid(), SyncSetID = maps.ID, MimsSyncSet = maps, Filename = "city.mmpk", Checksum = FileChecksum.GetChecksum(local), Filesize = new FileInfo(local).Length };
                var progress = new ListProgress();
                await client.Files.UploadFileAsync(state, local, Environment.MachineName, progress);
                Assert.NotEmpty(progress.Reports);

                var listed = (await client.Files.GetSyncSetFilesAsync(maps.ID)).Single();
                Assert.Equal(state.Checksum, listed.Checksum);
                var copy = folder.File("download/city.mmpk");
                await client.Files.GetSyncSetFileAsync(maps.ID, listed.ID, copy);
                Assert.Equal(state.Checksum, FileChecksum.GetChecksum(copy));

                // A one-second token combined with a two-second stall at the first progress report
                // expires during the upload. The client must get a new token and finish, and the
                // later download must still match the checksum.
                var shortLived = gateway.Server.IssueToken("admin", TimeSpan.FromSeconds(1));
                var expiring = gateway.Client(shortLived);
                await expiring.Files.UploadFileAsync(state, local, Environment.MachineName, new ListProgress { FirstDelay = TimeSpan.FromSeconds(2) });
                Assert.NotEqual(shortLived, expiring.Connection.JwtToken);
                await client.Files.GetSyncSetFileAsync(maps.ID, listed.ID, copy);
                Assert.Equal(state.Checksum, FileChecksum.GetChecksum(copy));

                await client.Files.DeleteSyncSetFileAsync(listed);
                Assert.Empty(await client.Files.GetSyncSetFilesAsync(maps.ID));
            }
        }

        [Fact]
        public async Task AddInPackagesUploadListAndDelete()
        {
            using (var folder = new TestFolder())
            {
                var client = gateway.Client();
                var package = new MimsAddInConfigurationFile();
                package.Metadata.Name = "Basemaps";
                package.Metadata.Version = "2.1.0.0";
                var packageFile = folder.File("Basemaps.mimsAddIn");
                // The package is a zip with a single MimsAddIn.xml entry holding the serialized
                // metadata. The writer is disposed before the archive, so the entry is flushed
                // before the zip is closed.
                using (var zip = ZipFile.Open(packageFile, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("MimsAddIn.xml").Open()))
                {
                    writer.Write(MimsAddInConfigurationFile.Serialize(package));
                }

                await client.AddIns.UploadAddIn(AddInCategory.Configuration, packageFile);
                // The upload lands only in the Configuration category, and ControlledTasks stays
                // empty.
                Assert.EndsWith("Basemaps.mimsAddIn", (await client.AddIns.GetFileStatesAsync(AddInCategory.Configuration)).Single().Filename);
                Assert.Empty(await client.AddIns.GetFileStatesAsync(AddInCategory.ControlledTasks));
                var metadata = (await client.AddIns.GetAddInMetadataAsync(AddInCategory.Configuration)).Single();
                Assert.Equal("Basemaps", metadata.Name);
                Assert.Equal("2.1.0.0", metadata.Version);

                await client.AddIns.DeleteAddInAsync(metadata);
                // Called without a category, the metadata query also comes back empty after the
                // delete.
                Assert.Empty(await client.AddIns.GetAddInMetadataAsync());
                // A file without the expected package entry is rejected with
                // InvalidOperationException.
                await Assert.ThrowsAsync<InvalidOperationException>(() => client.AddIns.UploadAddIn(AddInCategory.Configuration, folder.File("other.zip", "x")));
            }
        }
    }
}
