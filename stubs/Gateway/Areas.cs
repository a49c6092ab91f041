// Stand-in gateway: controlled tasks, configuration, users, devices and geodata, served from the
// store. Names and ids share route shapes: a GUID gives one row, any other text the rows whose
// name matches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRALAVO.Mims.Gateway.StandIn
{
    public partial class GatewayServer
    {
        private const string InventoryTask = "MIMS REST API Inventory";

        private void AddAreaRoutes()
        {
            Rows("api/users", "Users", "Name");
            Rows("api/devices", "Devices", "Name");
            Rows("api/configuration/xml", "ConfigurationXmls", "Description");
            Rows("api/configuration/xaml", "ConfigurationXamls", "XamlDescription", "list get put");
            Rows("api/configuration/syncset", "SyncSets", "SyncSetName", "get put delete");
            On("GET", "api/configuration/syncsets", call => Store.Table("SyncSets"));
            On("DELETE", "api/configuration/dataservices/{id}", call => new { Bool = Store.Delete("DataServices", call.Id(0)) });
            Rows("api/configuration/dataservices", "DataServices", "ClientServiceName", "list get put");
            Rows("api/configuration/itemtypes", "ItemTypes", "DisplayName", "list put delete");
            On("GET", "api/configuration/itemtypes/{id}/items", call => Store.Where("Items", "TypeID", call.Args[0]));
            On("PUT", "api/configuration/items", call => new { Bool = call.Json().Children<JObject>().Select(i => Store.Upsert("Items", i)).ToList().Any() });
            On("GET", "api/configuration/snapshot/plugins", call => Store.Table("SnapshotPlugins"));
            On("GET", "api/configuration/snapshot/plugins/{name}", call => Guid.TryParse(call.Args[0], out var id) ? (object)Store.Find("SnapshotPlugins", id)
                : Store.Table("SnapshotPlugins").Where(p => Store.Where("ConfigurationClasses", "ClassID", p["ClassID"]).Any(c => Store.Matches(c["ClassName"], call.Args[0]) || Store.Matches(c["DisplayName"], call.Args[0]))));
            foreach (var setting in new[] { "avl", "client", "server", "snapshot" })
            {
                On("GET", "api/configuration/" + setting, call => Store.Table("Setting-" + setting).FirstOrDefault());
                On("PUT", "api/configuration/" + setting, call =>
                {
                    var row = (JObject)call.Json();
                    Store.Table("Setting-" + setting).Clear();
                    var id = Store.Upsert("Setting-" + setting, row);

                    // The snapshot configuration carries its plugins, which are listed on their own.
                    foreach (var plugin in row["Plugins"]?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                    {
                        plugin["SnapshotID"] = id;
                        Store.Upsert("SnapshotPlugins", plugin);
                    }

                    return IdReply(id);
                });
            }

            On("DELETE", "api/configuration/snapshot/{id}", call => IdReply(Store.Delete("Setting-snapshot", call.Id(0)) ? call.Id(0) : Guid.Empty));
            AddGroupRoutes();
            AddTaskRoutes();
            AddGeodataRoutes();
        }

        /// <summary>
        /// The rows of a table, as far as the client calls them: all rows (list), one by id or
        /// those by name (get), saved from the body (put), deleted by id (delete).
        /// </summary>
        private void Rows(string route, string table, string nameField, string calls = "list get put delete")
        {
            if (calls.Contains("list"))
            {
                On("GET", route, call => Store.Table(table));
            }

            if (calls.Contains("get"))
            {
                On("GET", route + "/{name}", call => Guid.TryParse(call.Args[0], out var id) ? (object)Store.Find(table, id) : Store.Where(table, nameField, call.Args[0]));
            }

            if (calls.Contains("put"))
            {
                On("PUT", route, call => IdReply(Store.Upsert(table, (JObject)call.Json())));
            }

            if (calls.Contains("delete"))
            {
                On("DELETE", route + "/{id}", call => Store.Delete(table, call.Id(0)) ? IdReply(call.Id(0)) : new Reply { Status = 404 });
            }
        }

        private void AddGroupRoutes()
        {
            const string groups = "api/configuration/groups";
            On("GET", groups, call => Store.Table("Groups"));
            On("GET", groups + "/heirarchy", call => Children(null));
            On("GET", groups + "/{group}/items", call => GroupItems(call.Args[0]));
            On("GET", groups + "/{group}/overrideitems", call =>
            {
                var inherited = new List<JObject>();
                for (var parent = Store.Find("Groups", call.Id(0))?["ParentID"]; parent != null && parent.Type != JTokenType.Null; parent = Store.Find("Groups", parent.ToObject<Guid>())?["ParentID"])
                {
                    inherited.AddRange(GroupItems(parent.ToString()));
                }

                return GroupItems(call.Args[0]).Where(i => inherited.Any(a => Store.Matches(a["TypeID"], i["TypeID"])));
            });
            On("PUT", groups + "/{group}/items", call =>
            {
                var id = Store.Upsert("Items", (JObject)call.Json());
                if (!Store.Where("GroupItems", "GroupID", call.Args[0]).Any(l => Store.Matches(l["ItemID"], id)))
                {
                    Store.Upsert("GroupItems", JObject.FromObject(new { GroupID = call.Id(0), ItemID = id }));
                }

                return IdReply(id);
            });
            On("DELETE", groups + "/{group}/items/{item}", call =>
            {
                Unlink("GroupItems", "GroupID", "ItemID", call.Args[0], id => id == call.Id(1));
                return IdReply(call.Id(1));
            });
            Links(groups + "/{group}/snapshots", "GroupSnapshots", "GroupID", "SnapshotID", "Snapshots");
            Links(groups + "/{group}/incrementals", "GroupIncrementals", "ConfigurationGroupID", "IncrementalID", "Incrementals");
            Links(groups + "/{group}/basemaps", "GroupBasemaps", "GroupID", "BasemapID", "Basemaps", cleanup: false);
            On("GET", groups + "/{group}/webmaps", call => Store.Where("GroupWebMaps", "GroupID", call.Args[0]));
            On("PUT", groups + "/{group}/webmaps", call =>
            {
                var link = (JObject)call.Json();
                link["GroupID"] = call.Id(0);
                return IdReply(Store.Upsert("GroupWebMaps", link));
            });
            On("DELETE", groups + "/{group}/webmaps/{webMap}", call => IdReply(Unlink("GroupWebMaps", "GroupID", "WebMapID", call.Args[0], id => id == call.Id(1))));
        }

        private IEnumerable<JObject> Children(Guid? parent)
        {
            return Store.Table("Groups").OfType<JObject>()
                .Where(g => (g["ParentID"]?.Type == JTokenType.Null ? null : g["ParentID"]?.ToObject<Guid?>()) == parent)
                .Select(g => new JObject(g) { ["Children"] = new JArray(Children(Store.Id(g))) }).ToList();
        }

        private IEnumerable<JObject> GroupItems(string group)
        {
            return Store.Where("GroupItems", "GroupID", group).Select(l => Store.Find("Items", l["ItemID"].ToObject<Guid>())).Where(i => i != null).ToList();
        }

        /// <summary>
        /// The rows linked to a group: listed, linked by a GET, unlinked, and, where the client
        /// calls it, cleaned up to a list.
        /// </summary>
        private void Links(string route, string table, string groupField, string itemField, string itemTable, bool cleanup = true)
        {
            On("GET", route, call => Store.Where(table, groupField, call.Args[0]).Select(l => Store.Find(itemTable, l[itemField].ToObject<Guid>())).Where(i => i != null).ToList());
            if (cleanup)
            {
                On("PUT", route + "/cleanup", call =>
                {
                    var keep = call.Json().Select(t => t["Guid"].ToObject<Guid>()).ToList();
                    Unlink(table, groupField, itemField, call.Args[0], id => !keep.Contains(id));
                    return new { Bool = true };
                });
            }

            On("GET", route + "/{item}", call =>
            {
                var link = Store.Where(table, groupField, call.Args[0]).FirstOrDefault(l => Store.Matches(l[itemField], call.Args[1]));
                return IdReply(link != null ? Store.Id(link) : Store.Upsert(table, new JObject { [groupField] = call.Id(0), [itemField] = call.Id(1) }));
            });
            On("DELETE", route + "/{item}", call => IdReply(Unlink(table, groupField, itemField, call.Args[0], id => id == call.Id(1))));
        }

        private Guid Unlink(string table, string groupField, string itemField, string group, Func<Guid, bool> drop)
        {
            var links = Store.Where(table, groupField, group).Where(l => drop(l[itemField].ToObject<Guid>())).ToList();
            links.ForEach(l => l.Remove());
            Store.Save();
            return links.Select(Store.Id).FirstOrDefault();
        }

        private void AddTaskRoutes()
        {
            On("GET", "api/tasks", call => Store.Table("Tasks"));
            On("GET", "api/tasks/{name}", call => Store.Where("Tasks", "Name", call.Args[0]).FirstOrDefault());
            On("PUT", "api/tasks/{id}", call =>
            {
                var task = (JObject)call.Json();
                task["ID"] = call.Id(0);
                return IdReply(Store.Upsert("Tasks", task));
            });
            On("GET", "api/tasks/request/{id}", call => Store.Find("Requests", call.Id(0)));
            On("GET", "api/tasks/request/{id}/status", call => Store.Find("Requests", call.Id(0))?["Status"]);
            On("PUT", "api/tasks/request/{id}/status", call =>
            {
                var request = Store.Find("Requests", call.Id(0));
                if (request != null)
                {
                    request["Status"] = call.Json()["Int"];
                    Store.Save();
                }

                return new { Bool = request != null };
            });
            On("DELETE", "api/tasks/request/{id}", call => IdReply(Store.Delete("Requests", call.Id(0)) ? call.Id(0) : Guid.Empty));
            On("PUT", "api/tasks/request/{id}", call =>
            {
                var request = (JObject)call.Json();
                request["ID"] = call.Id(0);
                Store.Upsert("Requests", request);
                if ((int?)request["Status"] <= 1)
                {
                    Task.Run(() => Run(call.Id(0)));
                }

                return IdReply(call.Id(0));
            });
        }

        /// <summary>
        /// Runs a request of a task the stand-in knows: Running, then Complete with the result as
        /// JSON, or Failed with the message as a JSON string.
        /// </summary>
        private void Run(Guid id)
        {
            JObject request;
            lock (sync)
            {
                request = Store.Find("Requests", id);
                request["Status"] = 2;
                request["StartDate"] = DateTime.UtcNow;
                Store.Save();
            }

            string result;
            var failed = false;
            try
            {
                var task = Store.Find("Tasks", request["TaskID"].ToObject<Guid>());
                if (!Store.Matches(task?["Name"], InventoryTask))
                {
                    throw new InvalidOperationException($"The task '{task?["Name"] ?? request["TaskID"]}' is not known to this gateway");
                }

                var data = JObject.Parse((string)request["RequestData"]);
                result = new JArray(data["Elements"].Select(e => new JObject
                {
                    ["Name"] = e["Parameters"]["Name"],
                    ["URL"] = e["Parameters"]["URL"],
                    ["ID"] = e["Parameters"]["ID"]
                })).ToString(Formatting.None);
            }
            catch (Exception ex)
            {
                failed = true;
                result = JsonConvert.SerializeObject(ex.Message);
            }

            lock (sync)
            {
                request["Status"] = failed ? 4 : 3;
                request["ResultData"] = result;
                request["CompletionDate"] = DateTime.UtcNow;
                Store.Save();
            }
        }

        private void AddGeodataRoutes()
        {
            const string ags = "api/geodata/ags";
            On("GET", ags, call => Store.Table("Servers"));
            On("GET", ags + "/incremental", call => Store.Table("Incrementals"));
            On("PUT", ags + "/incremental", call => IdReply(Store.Upsert("Incrementals", (JObject)call.Json())));
            On("PUT", ags + "/incremental/syncstatus", call => IdReply(Store.Upsert("SyncStatus", (JObject)call.Json())));
            On("PUT", ags + "/{updateDates}", call => IdReply(Store.Upsert("Servers", (JObject)call.Json())));
            On("DELETE", ags + "/{id}", call => Store.Delete("Servers", call.Id(0)) ? IdReply(call.Id(0)) : new Reply { Status = 404 });
            On("GET", ags + "/incremental/assigned/{device}", call => Assigned(call.Args[0], "GroupIncrementals", "ConfigurationGroupID", "IncrementalID", "Incrementals", (link, incremental, device) =>
            {
                var service = Store.Table("Servers").SelectMany(s => s["FeatureServices"] ?? new JArray()).FirstOrDefault(f => Store.Matches(f["ID"], incremental["FeatureServiceID"]));
                var server = service == null ? null : Store.Find("Servers", service["ArcGISServerID"].ToObject<Guid>());
                return new JObject(incremental)
                {
                    ["DeviceName"] = device["Name"], ["DeviceID"] = Store.Id(device), ["AllowRecovery"] = link["AllowRecovery"] ?? false,
                    ["ServiceName"] = service?["ServiceName"], ["ServiceURI"] = service?["ServiceURI"],
                    ["ArcGISServerURI"] = server?["ArcGISServerURI"], ["UserName"] = server?["UserName"], ["Password"] = server?["Password"]
                };
            }));
            On("GET", ags + "/incremental/{id}/regenerate", call =>
            {
                var incremental = Store.Find("Incrementals", call.Id(0));
                incremental["LastExtractDate"] = DateTime.UtcNow;
                Store.Upsert("ChangePackets", JObject.FromObject(new { ArcGISIncrementalID = call.Id(0), CreationDate = DateTime.UtcNow, Filename = $"{incremental["IncrementalName"]}-{DateTime.UtcNow:yyyyMMddHHmmss}.zip" }));
                return IdReply(call.Id(0));
            });
            On("GET", ags + "/incremental/{id}/changepackets/{julian}", call =>
            {
                var since = DateTime.FromOADate(double.Parse(call.Args[1], CultureInfo.InvariantCulture) - 2415018.5);
                return Store.Where("ChangePackets", "ArcGISIncrementalID", call.Args[0]).Where(p => p["CreationDate"].ToObject<DateTime>() > since);
            });
            On("PUT", ags + "/incremental/acknowledge/{device}", call =>
            {
                var device = Store.Where("Devices", "Name", call.Args[0]).FirstOrDefault();
                foreach (var packet in device == null ? Enumerable.Empty<JToken>() : call.Json())
                {
                    Store.Upsert("Acknowledgements", JObject.FromObject(new { DeviceID = Store.Id(device), ChangePacketID = packet["Guid"].ToObject<Guid>() }));
                }

                return new { Bool = device != null };
            });
            On("GET", ags + "/refreshassignments/{group}", call => new { Bool = Store.Find("Groups", call.Id(0)) != null });
            Rows("api/geodata/snapshots", "Snapshots", "Name", "list put delete");
            On("GET", "api/geodata/snapshots/assigned/{device}", call => Assigned(call.Args[0], "GroupSnapshots", "GroupID", "SnapshotID", "Snapshots", Viewed));
            Rows("api/geodata/basemaps", "Basemaps", "Name", "list put delete");
            On("GET", "api/geodata/basemaps/assigned/{device}", call => Assigned(call.Args[0], "GroupBasemaps", "GroupID", "BasemapID", "Basemaps", Viewed));
            Rows("api/geodata/webmaps", "WebMaps", "Name", "list put delete");
            On("GET", "api/geodata/webmaps/assigned/{device}", call => Assigned(call.Args[0], "GroupWebMaps", "GroupID", "WebMapID", "WebMaps", (link, webMap, device) =>
            {
                var view = Viewed(link, webMap, device);
                view.Merge(new JObject(link.Properties().Where(p => !p.Name.EndsWith("ID") || p.Name == "PrePlannedAreaID")));
                return view;
            }));
        }

        private static JObject Viewed(JObject link, JObject row, JObject device)
        {
            return new JObject(row) { ["DeviceName"] = device["Name"] };
        }

        /// <summary>
        /// The rows assigned to a device: through its groups' links to them.
        /// </summary>
        private IEnumerable<JObject> Assigned(string deviceName, string table, string groupField, string itemField, string itemTable, Func<JObject, JObject, JObject, JObject> view)
        {
            return (from device in Store.Where("Devices", "Name", deviceName)
                    from membership in Store.Where("GroupDevices", "DeviceID", Store.Id(device))
                    from link in Store.Where(table, groupField, membership["ConfigurationGroupID"])
                    let row = Store.Find(itemTable, link[itemField].ToObject<Guid>())
                    where row != null
                    select view(link, row, device)).ToList();
        }
    }
}
