/*
 * Drives the gateway client's controlled-task, configuration, group, user, device and geodata
 * calls against the server shared through GatewayFixture. xUnit gives every test in the class the
 * same fixture instance, so data saved by one test stays visible to the others. For that reason
 * the tests use fresh GUIDs and distinct names. Several assertions rely on seeded data: the "MIMS
 * REST API Inventory" task, a single root group whose only child is "North", and a device
 * "field-01" whose assignments follow what is linked to North.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Geodata;
using DRALAVO.Mims.Common.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DRALAVO.Tests
{
    public class GatewayAreaTests : IClassFixture<GatewayFixture>
    {
        /// <summary>
        /// Group id that the group saves and lookups below share; the "field-01" assignment checks
        /// only pass if that device is reached through this group.
        /// </summary>
        private static readonly Guid North = Guid.Parse("6a0f3c2e-4a58-4b8e-9d55-1f7a2b9c0d0a");
        private readonly GatewayFixture gateway;

        public GatewayAreaTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
        }

        private static ControlledTaskRequest Request(params string[] names)
        {
            var request = new ControlledTaskRequest { RequestUserName = "admin" };
            foreach (var name in names)
            {
                var element = new ControlledTaskRequestElement();
                element.Parameters.Add("Name", name);
                element.Parameters.Add("URL", $"https://{name}/arcgis");
                request.Elements.Add(element);
            }

            return request;
        }

        [Fact]
        public async Task ControlledTasksRunThroughTheGateway()
        {
            var tasks = gateway.Client().ControlledTasks;
            var inventory = await tasks.GetTasksByNameAsync("MIMS REST API Inventory");
            inventory.SleepDuration = 5;
            await tasks.SaveTaskAsync(inventory);
            // Reading the full task list back, rather than the local object, proves the new
            // SleepDuration was persisted by the save.
            Assert.Equal(5, (await tasks.GetTasksAsync()).Single(t => t.ID == inventory.ID).SleepDuration);

            var hosts = await tasks.ProcessRequestAsync<IEnumerable<GeodataHost>>("MIMS REST API Inventory", Request("gis1", "gis2"), TimeSpan.FromMilliseconds(100));
            // The inventory task answers with one host per request element, so the two names yield
            // two hosts.
            Assert.Equal(2, hosts.Count());

            // A task saved with only an id and a name is expected to fail when run, and the thrown
            // message must name the task.
            var broken = new MimsControlledTask { ID = Guid.NewGuid(), Name = "Broken task" };
            await tasks.SaveTaskAsync(broken);
            var error = await Assert.ThrowsAsync<Exception>(() => tasks.ProcessRequestAsync<IEnumerable<GeodataHost>>("Broken task", Request("gis1"), TimeSpan.FromMilliseconds(100)));
            Assert.Contains("Broken task", error.Message);
            // The Requests table is empty afterwards, so neither the completed request nor the
            // failed one is expected to stay stored on the server.
            Assert.Empty(gateway.Server.Store.Table("Requests"));
        }

        [Fact]
        public async Task ConfigurationSettingsAndDocumentsAreStored()
        {
            var configuration = gateway.Client().Configuration;
            var client = new MimsClientConfiguration { ClientConfigurationID = Guid.NewGuid(), RootDirectory = "/data", CheckIntervalInMinutes = 7 };
            // The save answers with the id of the saved configuration, wrapped in a Guid result.
            Assert.Equal(client.ClientConfigurationID, (await configuration.SaveClientConfigurationAsync(client)).Guid);
            Assert.Equal(7, (await configuration.GetClientConfigurationAsync()).CheckIntervalInMinutes);

            var classId = Guid.NewGuid();
            // The class row goes straight into the server store so that the plugin's ClassID can
            // be resolved by its class name "Parcels.Extract" in the lookup below.
            gateway.Server.Store.Upsert("ConfigurationClasses", new JObject { ["ClassID"] = classId, ["ClassName"] = "Parcels.Extract" });
            var snapshot = new MimsSnapshotConfiguration { SnapshotDirectory = "/snapshots" };
            snapshot.Plugins.Add(new MimsSnapshotPlugin { ID = Guid.NewGuid(), ClassID = classId });
            await configuration.SaveSnapshotConfigurationAsync(snapshot);
            Assert.Equal(snapshot.Plugins.Single().ID, (await configuration.GetSnapshotPluginByNameAsync("Parcels.Extract")).Single().ID);

            var xml = new MimsConfigurationXml { ID = Guid.NewGuid(), Description = "NamedUserCredentials", Xml = "<a/>" };
            await configuration.SaveConfigurationXmlAsync(xml);
            Assert.Equal("<a/>", (await configuration.GetConfigurationXmlByNameAsync("NamedUserCredentials")).Single().Xml);
            Assert.Equal("NamedUserCredentials", (await configuration.GetConfigurationXmlByIdAsync(xml.ID)).Description);
            // After the delete, the name lookup returns an empty list rather than null or an
            // error.
            await configuration.DeleteConfigurationXml(xml.ID);
            Assert.Empty(await configuration.GetConfigurationXmlByNameAsync("NamedUserCredentials"));
        }

        [Fact]
        public async Task GroupsHoldItemsAndLinks()
        {
            var client = gateway.Client();
            var configuration = client.Configuration;
            // The seeded hierarchy has exactly one root, and North is that root's single child.
            var root = (await configuration.GetGroupsHeirarchyAsync()).Single();
            Assert.Equal("North", root.Children.Single().Name);

            // The item type is saved first so the item's TypeID points at an existing type.
            var type = new MimsConfigurationItemType { ID = Guid.NewGuid(), DisplayName = "Tools" };
            await configuration.SaveItemTypeAsync(type);
            var item = new MimsConfigurationItem { ID = Guid.NewGuid(), TypeID = type.ID, Configuration = "<tools/>" };
            await configuration.SaveGroupItemAsync(item, North);
            Assert.Equal(item.ID, (await configuration.GetGroupItemsByIdAsync(North)).Single().ID);

            var snapshot = new MimsGeodatabaseSnapshot { ID = Guid.NewGuid(), Name = "Parcels" };
            await client.Geodata.SaveSnapshot(snapshot);
            var basemap = new MimsBasemap { ID = Guid.NewGuid(), Name = "Streets" };
            await client.Geodata.SaveBasemap(basemap);
            var webMap = new MimsWebMap { ID = Guid.NewGuid(), Name = "Outages" };
            await client.Geodata.SaveWebMap(webMap);
            // Snapshot and basemap are linked to North by id alone, and only after each has been
            // saved through Geodata.
            await configuration.SaveGroupSnapshotAsync(North, snapshot.ID);
            await configuration.SaveGroupBasemapAsync(North, basemap.ID);
            // Web maps are linked through a link object that carries its own ID next to the
            // WebMapID.
            await configuration.SaveGroupWebMapAsync(North, new MimsConfigurationGroupWebMap { ID = Guid.NewGuid(), WebMapID = webMap.ID });
            Assert.Equal("Parcels", (await configuration.GetGroupSnapshotsAsync(North)).Single().Name);
            Assert.Equal("Streets", (await configuration.GetGroupBasemapsAsync(North)).Single().Name);
            Assert.Equal(webMap.ID, (await configuration.GetGroupWebMapsAsync(North)).Single().WebMapID);
            // Linking the web map to North makes it show up among the web maps assigned to
            // "field-01".
            Assert.Equal("Outages", (await client.Geodata.GetAssignedWebMaps("field-01")).Single().Name);

            // Cleanup with an empty list is expected to leave North with no snapshot links, as the
            // assertions below check.
            await configuration.CleanupGroupSnapshotsAsync(North, new List<GuidClass>());
            await configuration.DeleteGroupBasemapAsync(North, basemap.ID);
            await configuration.DeleteGroupWebMapAsync(North, webMap.ID);
            Assert.Empty(await configuration.GetGroupSnapshotsAsync(North));
            Assert.Empty(await configuration.GetGroupBasemapsAsync(North));
            Assert.Empty(await configuration.GetGroupWebMapsAsync(North));
        }

        [Fact]
        public async Task UsersAndDevicesAreSavedFoundAndDeleted()
        {
            var client = gateway.Client();
            var user = new MimsUser { ID = Guid.NewGuid(), Name = "field user", Active = true };
            await client.Users.SaveUser(user);
            Assert.Equal(user.ID, (await client.Users.GetUsersByNameAsync("field user")).Single().ID);
            Assert.Equal("field user", (await client.Users.GetUserByIdAsync(user.ID)).Name);
            await client.Users.DeleteUser(user.ID);
            Assert.Empty(await client.Users.GetUsersByNameAsync("field user"));

            var device = new MimsDevice { ID = Guid.NewGuid(), Name = "truck-7" };
            await client.Devices.SaveDevice(device);
            Assert.Equal(device.ID, (await client.Devices.GetDevicesByNameAsync("truck-7")).Single().ID);
            Assert.Equal("truck-7", (await client.Devices.GetDeviceByIdAsync(device.ID)).Name);
            await client.Devices.DeleteDevice(device.ID);
            Assert.Null(await client.Devices.GetDeviceByIdAsync(device.ID));
        }

        [Fact]
        public async Task GeodataIsAssignedToDevicesThroughTheirGroups()
        {
            var client = gateway.Client();
            // The service carries its server's id and sits in the server's FeatureServices. The
            // assignment check below reads both the service name and the server URI, which shows
            // that saving the server stores the service with it.
            var server = new MimsArcGISServer { ID = Guid.NewGuid(), ArcGISServerName = "gis", ArcGISServerURI = "https://gis/arcgis" };
            var service = new MimsArcGISFeatureService { ID = Guid.NewGuid(), ServiceName = "Electric", ServiceURI = "https://gis/arcgis/rest/services/Electric/FeatureServer", ArcGISServerID = server.ID };
            server.FeatureServices.Add(service);
            await client.Geodata.SaveArcGISServer(server, false);
            var incremental = new MimsArcGISServerIncremental { ID = Guid.NewGuid(), IncrementalName = "Electric", FeatureServiceID = service.ID, IsEnabled = true };
            await client.Geodata.SaveIncremental(incremental);
            await client.Configuration.SaveGroupIncrementalAsync(North, incremental.ID);
            // The assigned entry joins the incremental, its feature service and that service's
            // server: ServiceName comes from the service, and ArcGISServerURI comes from the
            // server.
            var assigned = (await client.Geodata.GetAssignedIncrementals("field-01")).Single();
            Assert.Equal("Electric", assigned.ServiceName);
            Assert.Equal("https://gis/arcgis", assigned.ArcGISServerURI);
            // A device the server does not know gets an empty list, not an error.
            Assert.Empty(await client.Geodata.GetAssignedIncrementals("unknown-device"));

            // The lower bound lies a minute in the past so the packet made by
            // RegenerateIncremental counts as newer even with small clock differences.
            var before = DateTime.UtcNow.AddMinutes(-1);
            await client.Geodata.RegenerateIncremental(incremental);
            var culture = CultureInfo.CurrentCulture;
            // The culture is de-DE only while GetChangePackets is started, so whatever that call
            // does before its first await runs under German formatting. The date it sends must
            // therefore not depend on the current culture. The task is awaited only after the
            // culture is restored.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var changes = client.Geodata.GetChangePackets(incremental.ID, before);
            CultureInfo.CurrentCulture = culture;
            var packet = (await changes).Single();
            // A bound one minute in the future returns no packets, so the filter is applied to the
            // packet time.
            Assert.Empty(await client.Geodata.GetChangePackets(incremental.ID, DateTime.UtcNow.AddMinutes(1)));
            // Acknowledging the packet on behalf of the device returns a true Bool.
            Assert.True((await client.Geodata.AcknowledgeChangePackets("field-01", new[] { packet.ID })).Bool);
            // Saving a sync status, even for a device id that was never saved, returns a non-empty
            // Guid.
            Assert.NotEqual(Guid.Empty, (await client.Geodata.UpdateSyncStatus(new MimsIncrementalClientSyncStatus { ID = Guid.NewGuid(), DeviceID = Guid.NewGuid(), ArcGISIncrementalID = incremental.ID })).Guid);
            Assert.True((await client.Geodata.RefreshGeodataAssignmentsAsync(North)).Bool);
        }
    }
}
