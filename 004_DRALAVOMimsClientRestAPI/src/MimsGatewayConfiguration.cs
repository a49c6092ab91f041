using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    /// <summary>
    /// MimsGatewayConfiguration provides the ability to manage the configurations
    /// for the MIMS Web Server. 
    /// </summary>
    public class MimsGatewayConfiguration : MimsGatewayAPIBase
    {
        // internal instantiation
        internal MimsGatewayConfiguration(MimsGatewayClient client) : base(client) { }

        /// <summary>
        /// Use GetAvlConfigurationAsync to retrieve the Avl Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<MimsAVLConfiguration> GetAvlConfigurationAsync()
        {
            // The try/finally pairs Log.Enter and Log.Exit around building the request. Get hands
            // back a Task, so Exit is logged once that Task is returned, not when the server
            // answers. The log therefore measures only the synchronous part of the call. The same
            // pattern is used by every logged method below.
            try
            {
                Log.Enter("GetAvlConfiguration");
                // Any exception that Get throws before it returns a Task reaches the caller
                // directly, after Log.Exit has run. Failures after that point surface only when
                // the returned Task is awaited.
                return Get<MimsAVLConfiguration>("api/configuration/avl");
            }
            finally
            {
                Log.Exit("GetAvlConfiguration");
            }
        }

        /// <summary>
        /// Use GetClientConfigurationAsync to retrieve the Client Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<MimsClientConfiguration> GetClientConfigurationAsync()
        {
            try
            {
                Log.Enter("GetClientConfiguration");
                return Get<MimsClientConfiguration>("api/configuration/client");
            }
            finally
            {
                Log.Exit("GetClientConfiguration");
            }
        }

        /// <summary>
        /// Use GetServerConfigurationAsync to retrieve the Server Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<MimsServerConfiguration> GetServerConfigurationAsync()
        {
            try
            {
                Log.Enter("GetServerConfiguration");
                return Get<MimsServerConfiguration>("api/configuration/server");
            }
            finally
            {
                Log.Exit("GetServerConfiguration");
            }
        }

        /// <summary>  
        /// Use GetConfigurationXmlsAsync to retrieve all saved Configuration
        /// Xml definitions
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationXml>> GetConfigurationXmlsAsync()
        {
            try
            {
                Log.Enter("GetConfigurationXmls");
                // The server's answer is deserialized into the enumerable. This client does not
                // show how an empty body is handled, so callers should be ready for an empty
                // sequence.
                return Get<IEnumerable<MimsConfigurationXml>>("api/configuration/xml");
            }
            finally
            {
                Log.Exit("GetConfigurationXmls");
            }
        }

        /// <summary>  
        /// Use DeleteConfigurationXml to delete a saved Configuration Xml.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> DeleteConfigurationXml(Guid id)
        {
            // The delete goes to the same path that GetConfigurationXmlByIdAsync reads, so the id
            // must be the one the server returned on save.
            try
            {
                Log.Enter(nameof(DeleteConfigurationXml));
                // A Guid in an interpolated string uses the default "D" format: 32 lowercase hex
                // digits in groups of 8-4-4-4-12, for example
                // 0f8fad5b-d9cb-469f-a165-70867728950e. The url then reads
                // api/configuration/xml/0f8fad5b-d9cb-469f-a165-70867728950e.
                string url = $"api/configuration/xml/{id}";
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit(nameof(DeleteConfigurationXml));
            }
        }      

        /// <summary>  
        /// Use GetConfigurationXmlByNameAsync to retrieve saved Configuration
        /// Xml definitions by the name provided
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationXml>> GetConfigurationXmlByNameAsync(string name)
        {
            // By name returns a sequence because more than one saved definition can share a name.
            // Callers that expect one result must choose among them.
            try
            {
                Log.Enter("GetConfigurationXmlByName");
                // The name is placed into the path exactly as given, with no encoding on this
                // side. For "Default" the url becomes api/configuration/xml/Default. The route has
                // the same shape as the by-id route, so only the text of the segment tells the two
                // requests apart.
                string url = string.Format("api/configuration/xml/{0}", name);
                return Get<IEnumerable<MimsConfigurationXml>>(url);
            }
            finally
            {
                Log.Exit("GetConfigurationXmlByName");
            }
        }

        /// <summary>  
        /// Use GetConfigurationXmlByIdAsync to retrieve saved Configuration
        /// Xml definitions
        /// </summary>
        /// <returns></returns>
        public Task<MimsConfigurationXml> GetConfigurationXmlByIdAsync(Guid id)
        {
            try
            {
                Log.Enter("GetConfigurationXmlById");
                // This is a single object rather than a sequence, because an id names at most one
                // definition.
                string url = $"api/configuration/xml/{id}";
                return Get<MimsConfigurationXml>(url);
            }
            finally
            {
                Log.Exit("GetConfigurationXmlById");
            }
        }

        /// <summary>  
        /// Use GetConfigurationXamlsAsync to retrieve all Configuration Xaml
        /// definitions.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsXamlDefinition>> GetConfigurationXamlsAsync()
        {
            try
            {
                Log.Enter(nameof(GetConfigurationXamlsAsync));
                return Get<IEnumerable<MimsXamlDefinition>>("api/configuration/xaml");
            }
            finally
            {
                Log.Exit(nameof(GetConfigurationXamlsAsync));
            }
        }

        /// <summary>  
        /// Use GetConfigurationXamlByNameAsync to retrieve saved Configuration
        /// Xaml definitions by the name provided
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsXamlDefinition>> GetConfigurationXamlByNameAsync(string name)
        {
            try
            {
                Log.Enter(nameof(GetConfigurationXamlByNameAsync));
                // As with the Xml routes, the name goes into the path unchanged. The by-id route
                // has the same shape.
                string url = string.Format("api/configuration/xaml/{0}", name);
                return Get<IEnumerable<MimsXamlDefinition>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetConfigurationXamlByNameAsync));
            }
        }

        /// <summary>  
        /// Use GetConfigurationXamlByIdAsync to retrieve saved Configuration
        /// Xaml definitions.
        /// </summary>
        /// <returns></returns>
        public Task<MimsXamlDefinition> GetConfigurationXamlByIdAsync(Guid id)
        {
            try
            {
                Log.Enter(nameof(GetConfigurationXamlByIdAsync));
                string url = $"api/configuration/xaml/{id}";
                return Get<MimsXamlDefinition>(url);
            }
            finally
            {
                Log.Exit(nameof(GetConfigurationXamlByIdAsync));
            }
        }

        /// <summary>  
        /// Use GetSyncSetsAsync to retrieve saved SyncSets.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsSyncSet>> GetSyncSetsAsync()
        {
            try
            {
                Log.Enter(nameof(GetSyncSetsAsync));
                return Get<IEnumerable<MimsSyncSet>>("api/configuration/syncsets");
            }
            finally
            {
                Log.Exit(nameof(GetSyncSetsAsync));
            }
        }

        /// <summary>
        /// Use GetSyncSetByNameAsync to retrieve a saved SyncSet by the
        /// given name parameter.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsSyncSet>> GetSyncSetByNameAsync(string name)
        {
            try
            {
                Log.Enter(nameof(GetSyncSetByNameAsync));
                // Singular and plural routes differ here. The list comes from "syncsets", while
                // by-name, by-id, save and delete all use "syncset".
                string url = string.Format("api/configuration/syncset/{0}", name);
                return Get<IEnumerable<MimsSyncSet>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetSyncSetByNameAsync));
            }
        }

        /// <summary>
        /// Use GetSyncSetByIdAsync to retrieve a saved SyncSet by the
        /// given id parameter.
        /// </summary>
        /// <returns></returns>
        public Task<MimsSyncSet> GetSyncSetByIdAsync(Guid id)
        {
            try
            {
                Log.Enter(nameof(GetSyncSetByIdAsync));
                // For an id, the segment holds the Guid in "D" format, so the by-name and by-id
                // routes share api/configuration/syncset/{segment}.
                string url = $"api/configuration/syncset/{id}";
                return Get<MimsSyncSet>(url);
            }
            finally
            {
                Log.Exit(nameof(GetSyncSetByIdAsync));
            }
        }

        /// <summary>
        /// Use SaveAvlConfigurationAsync to persists the Avl Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveAvlConfigurationAsync(MimsAVLConfiguration avl)
        {
            // All saves are sent as a PUT with the object as the body. The server replies with a
            // GuidClass, which wraps the identifier of the stored record.
            try
            {
                Log.Enter("SaveAvlConfiguration");
                var rq = "api/configuration/avl";
                // The Avl, client and server configurations each have one fixed path with no id.
                // Each save therefore replaces the single stored configuration of that kind.
                return Put<MimsAVLConfiguration, GuidClass>(avl, rq);
            }
            finally
            {
                Log.Exit("SaveAvlConfiguration");
            }
        }

        /// <summary>
        /// Use SaveClientConfigurationAsync to persists the Client Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveClientConfigurationAsync(MimsClientConfiguration client)
        {
            try
            {
                Log.Enter("SaveClientConfiguration");
                var rq = "api/configuration/client";
                return Put<MimsClientConfiguration, GuidClass>(client, rq);
            }
            finally
            {
                Log.Exit("SaveClientConfiguration");
            }
        }

        /// <summary>
        /// Use SaveServerConfigurationAsync to persists the Server Configuration.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveServerConfigurationAsync(MimsServerConfiguration server)
        {
            try
            {
                Log.Enter("SaveServerConfiguration");
                var rq = "api/configuration/server";
                return Put<MimsServerConfiguration, GuidClass>(server, rq);
            }
            finally
            {
                Log.Exit("SaveServerConfiguration");
            }
        }

        /// <summary>  
        /// Use SaveConfigurationXmlAsync to persist a saved Configuration
        /// Xml definitions.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveConfigurationXmlAsync(MimsConfigurationXml xml)
        {
            try
            {
                Log.Enter("SaveConfigurationXml");
                // No id appears in the path. The record to create or update is chosen by what the
                // body carries.
                return Put<MimsConfigurationXml, GuidClass>(xml, "api/configuration/xml");
            }
            finally
            {
                Log.Exit("SaveConfigurationXml");
            }
        }

        /// <summary>  
        /// Use SaveConfigurationXamlAsync to persist a saved Configuration
        /// Xaml definition.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveConfigurationXamlAsync(MimsXamlDefinition xaml)
        {
            try
            {
                Log.Enter(nameof(SaveConfigurationXamlAsync));
                return Put<MimsXamlDefinition, GuidClass>(xaml, "api/configuration/xaml");
            }
            finally
            {
                Log.Exit(nameof(SaveConfigurationXamlAsync));
            }
        }

        /// <summary>  
        /// Use SaveSyncSetAsync to persist a saved SyncSet.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveSyncSetAsync(MimsSyncSet syncSet)
        {
            try
            {
                Log.Enter(nameof(SaveSyncSetAsync));
                return Put<MimsSyncSet, GuidClass>(syncSet, "api/configuration/syncset");
            }
            finally
            {
                Log.Exit(nameof(SaveSyncSetAsync));
            }
        }

        /// <summary>  
        /// Use GetGroupsAsync to retrieve all groups of configurations
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationGroup>> GetGroupsAsync()
        {
            // Unlike most methods here, this call is not wrapped in Log.Enter and Log.Exit, so it
            // leaves no trace in the log.
            return Get<IEnumerable<MimsConfigurationGroup>>("api/configuration/groups");
        }

        /// <summary>  
        /// Use GetGroupsHeirarchyAsync to retrieve all groups of configurations
        /// as a hierarchy.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationGroup>> GetGroupsHeirarchyAsync()
        {
            // The flat list comes from "groups" and the nested form from "groups/heirarchy". The
            // path segment is spelled exactly as the server route expects, so it must not be
            // corrected on this side alone.
            return Get<IEnumerable<MimsConfigurationGroup>>("api/configuration/groups/heirarchy");
        }

        /// <summary>
        /// Use CleanupGroupIncrementalAsync to cleanup ArcGIS incrementals as defined
        /// by the id of the supplied MimsConfigurationGroup and a list of MimsConfigurationItem
        /// ids.
        /// </summary>
        public Task CleanupGroupIncrementalAsync(Guid groupId, IList<GuidClass> assignedIds)
        {
            // The list of assigned ids is sent as the body. The group id goes into the path.
            try
            {
                Log.Enter(nameof(CleanupGroupIncrementalAsync));
                var rq = $"api/configuration/groups/{groupId}/incrementals/cleanup";
                // The server replies with a BoolClass. The method is typed as a plain Task, so
                // that value is not exposed to callers; they can only await completion or a fault.
                return Put<IList<GuidClass>, BoolClass>(assignedIds, rq);
            }
            finally
            {
                Log.Exit(nameof(CleanupGroupIncrementalAsync));
            }
        }
        

        /// <summary>
        /// Use CleanupGroupSnapshotsAsync to cleanup snapshots as defined
        /// by the id of the supplied MimsConfigurationGroup and a list of MimsConfigurationItem
        /// ids.
        /// </summary>
        public Task CleanupGroupSnapshotsAsync(Guid groupId, IList<GuidClass> assignedIds)
        {
            try
            {
                Log.Enter(nameof(CleanupGroupSnapshotsAsync));
                var rq = $"api/configuration/groups/{groupId}/snapshots/cleanup";
                // This has the same shape as the incremental cleanup, but under the "snapshots"
                // segment. The response value is likewise hidden behind the plain Task.
                return Put<IList<GuidClass>, BoolClass>(assignedIds, rq);
            }
            finally
            {
                Log.Exit(nameof(CleanupGroupSnapshotsAsync));
            }
        }
       

        /// <summary>
        /// Use GetGroupItemsByIdAsync to retrieve the MimsConfigurationItems
        /// from a MimsConfigurationGroup id.
        /// </summary>
        public Task<IEnumerable<MimsConfigurationItem>> GetGroupItemsByIdAsync(Guid id)
        {
            // This call is also not logged. The group id fills the path, so Guid.Empty still
            // produces a valid url,
            // api/configuration/groups/00000000-0000-0000-0000-000000000000/items.
            var url = $"api/configuration/groups/{id}/items";
            return Get<IEnumerable<MimsConfigurationItem>>(url);
        }

        /// <summary>  
        /// Use GetGroupOverrideItemsByIdAsync to retrieve all Configuration Items by
        /// an overriding source MimsConfigurationGroup id.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationItem>> GetGroupOverrideItemsByIdAsync(Guid id)
        {
            var url = $"api/configuration/groups/{id}/overrideitems";
            // "overrideitems" sits beside "items" under the same group. The id given here is the
            // group whose items override others.
            return Get<IEnumerable<MimsConfigurationItem>>(url);
        }

        /// <summary>
        /// Use SaveGroupItemAsync to persist a MimsConfigurationItem of a group on the server
        /// </summary>
        public Task<GuidClass> SaveGroupItemAsync(MimsConfigurationItem item, Guid groupId)
        {
            try
            {
                Log.Enter("SaveGroupItem");
                // The item travels in the body. The group it belongs to is chosen only by the
                // path.
                var rq = $"api/configuration/groups/{groupId}/items";
                return Put<MimsConfigurationItem, GuidClass>(item, rq);
            }
            finally
            {
                Log.Exit("SaveGroupItem");
            }
        }

        /// <summary>
        /// Use DeleteGroupItemAsync to delete a MimsConfigurationItem of a group from the server
        /// </summary>
        public Task<GuidClass> DeleteGroupItemAsync(MimsConfigurationItem item, Guid groupId)
        {
            try
            {
                Log.Enter(nameof(DeleteGroupItemAsync));
                // item.ID is read while the url is built. A null item therefore throws
                // NullReferenceException before any request is made, and Log.Exit still runs
                // through the finally block.
                var url = $"api/configuration/groups/{groupId}/items/{item.ID}";
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit(nameof(DeleteGroupItemAsync));
            }
        }

        /// <summary>
        /// Use GetItemTypesAsync to retrieve all saved MimsConfigurationItemType(s)
        /// of configuration 'items'; these may be data-base defined items.
        /// </summary>
        public Task<IEnumerable<MimsConfigurationItemType>> GetItemTypesAsync()
        {
            try
            {
                Log.Enter(nameof(GetItemTypesAsync));
                var rq = "api/configuration/itemtypes";
                // Nothing waits here, so Log.Exit runs before the request completes.
                return Get<IEnumerable<MimsConfigurationItemType>>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetItemTypesAsync));
            }
        }

        /// <summary>
        /// Use SaveItemTypeAsync to persists a MimsConfigurationItemType which is a
        /// configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task<GuidClass> SaveItemTypeAsync(MimsConfigurationItemType item)
        {
            try
            {
                Log.Enter(nameof(SaveItemTypeAsync));
                var rq = "api/configuration/itemtypes";
                return Put<MimsConfigurationItemType, GuidClass>(item, rq);
            }
            finally
            {
                Log.Exit(nameof(SaveItemTypeAsync));
            }
        }

        /// <summary>
        /// Use DeleteItemTypeAsync to delete a Delete a MimsConfigurationItemType which is 
        /// a configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task DeleteItemTypeAsync(MimsConfigurationItemType item)
        {
            try
            {
                Log.Enter(nameof(DeleteItemTypeAsync));
                // The whole item is passed in, but only its ID reaches the server. A null item
                // fails before any request is sent.
                var rq = $"api/configuration/itemtypes/{item.ID}";
                // The GuidClass reply is not visible to callers, because the method returns a
                // plain Task.
                return DeleteAsync<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteItemTypeAsync));
            }
        }

        /// <summary>  
        /// Use GetGroupSnapshotsAsync to retrieve all MimsGeodatabaseSnapshot(s)
        /// of configuration 'items'; these may be file geodatabase defined items.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsGeodatabaseSnapshot>> GetGroupSnapshotsAsync(Guid groupId)
        {
            try
            {
                Log.Enter(nameof(GetGroupSnapshotsAsync));
                var rq = $"api/configuration/groups/{groupId}/snapshots";
                return Get<IEnumerable<MimsGeodatabaseSnapshot>>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetGroupSnapshotsAsync));
            }
        }

        /// <summary>
        /// Use SaveGroupSnapshotAsync to persist a MimsGeodatabaseSnapshot which is 
        /// a configuration 'item'; these are violating the data-base defined 
        /// snapshots.
        /// </summary>
        public Task<GuidClass> SaveGroupSnapshotAsync(Guid groupId, Guid snapshotId)
        {
            try
            {
                Log.Enter("SaveGroupItem");
                var rq = $"api/configuration/groups/{groupId}/snapshots/{snapshotId}";
                // This "save" sends both ids in the path with no body. The association is made by
                // the route alone, so both Guids must be present and in this order: the group,
                // then the snapshot.
                return Get<GuidClass>(rq);
            }
            finally
            {
                Log.Exit("SaveGroupItem");
            }
        }

        /// <summary>  
        /// Use DeleteGroupSnapshotAsync to delete a Delete a MimsGeodatabaseSnapshot which is 
        /// a configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task DeleteGroupSnapshotAsync(Guid groupId, Guid snapshotId)
        {
            try
            {
                Log.Enter(nameof(DeleteGroupSnapshotAsync));
                // The path is identical to the one used to save the association. Only the HTTP
                // method separates linking from unlinking.
                var rq = $"api/configuration/groups/{groupId}/snapshots/{snapshotId}";
                return DeleteAsync<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteGroupSnapshotAsync));
            }
        }

        /// <summary>  
        /// Use GetGroupIncrementalsAsync to retrieve all MimsArcGISServerIncremental(s)
        /// of configuration 'items'; these may be arcgis server  incremental(s).
        /// </summary>
        public Task<IEnumerable<MimsArcGISServerIncremental>> GetGroupIncrementalsAsync(Guid groupId)
        {
            try
            {
                Log.Enter(nameof(GetGroupIncrementalsAsync));
                var rq = $"api/configuration/groups/{groupId}/incrementals";
                return Get<IEnumerable<MimsArcGISServerIncremental>>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetGroupIncrementalsAsync));
            }
        }

        /// <summary>
        /// Use SaveGroupIncrementalAsync to persist a MimsArcGISServerIncremental which is a
        /// configuration 'item'; these are violating the data-base defined snapshots.
        /// </summary>
        public Task<GuidClass> SaveGroupIncrementalAsync(Guid groupId, Guid incrementalId)
        {
            try
            {
                Log.Enter(nameof(SaveGroupIncrementalAsync));
                var rq = $"api/configuration/groups/{groupId}/incrementals/{incrementalId}";
                // The incremental is linked by path ids alone, like snapshots. The group id comes
                // first.
                return Get<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(SaveGroupIncrementalAsync));
            }
        }

        /// <summary>
        /// Use DeleteGroupIncrementalAsync to delete a Delete a MimsArcGISServerIncremental which is 
        /// a configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task DeleteGroupIncrementalAsync(Guid groupId, Guid incrementalId)
        {
            try 
            {
                Log.Enter(nameof(DeleteGroupIncrementalAsync));
                var rq = $"api/configuration/groups/{groupId}/incrementals/{incrementalId}";
                // This removes the link at the same path used to create it.
                return DeleteAsync<GuidClass>(rq);
            }
            finally 
            {
                Log.Exit(nameof(DeleteGroupIncrementalAsync));
            }
        }

        /// <summary>  
        /// Use GetGroupBasemapsAsync to retrieve all MimsBasemap(s)
        /// of configuration 'items'; these may be database defined items.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsBasemap>> GetGroupBasemapsAsync(Guid groupId)
        {
            try
            {
                Log.Enter(nameof(GetGroupSnapshotsAsync));
                var rq = $"api/configuration/groups/{groupId}/basemaps";
                return Get<IEnumerable<MimsBasemap>>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetGroupSnapshotsAsync));
            }
        }

        /// <summary>
        /// Use GetGroupWebMapsAsync to retrieve the MimsConfigurationGroupWebMap(s) which are
        /// webmap configuration 'items'; these are violating the data-base defined items.
        /// </summary>
        public Task<IEnumerable<MimsConfigurationGroupWebMap>> GetGroupWebMapsAsync(Guid groupId)
        {
            try
            {
                Log.Enter(nameof(GetGroupWebMapsAsync));
                var rq = $"api/configuration/groups/{groupId}/webmaps";
                return Get<IEnumerable<MimsConfigurationGroupWebMap>>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetGroupWebMapsAsync));
            }
        }

        /// <summary>
        /// Use SaveGroupBasemapAsync to persist a MimsBasemap which is 
        /// a configuration 'item'; these are violating the data-base defined 
        /// basemaps.
        /// </summary>
        public Task<GuidClass> SaveGroupBasemapAsync(Guid groupId, Guid basemapId)
        {
            try
            {
                Log.Enter(nameof(SaveGroupBasemapAsync));
                var rq = $"api/configuration/groups/{groupId}/basemaps/{basemapId}";
                // The basemap is linked through its id in the path. Web maps, by contrast, are
                // sent whole in the body.
                return Get<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(SaveGroupBasemapAsync));
            }
        }

        /// <summary>
        /// Use SaveGroupWebMapAsync to persist a MimsConfigurationGroupWebMap which is 
        /// a configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task<GuidClass> SaveGroupWebMapAsync(Guid groupId, MimsConfigurationGroupWebMap webmap)
        {
            try
            {
                Log.Enter(nameof(SaveGroupWebMapAsync));
                var rq = $"api/configuration/groups/{groupId}/webmaps";
                // The web map object is the body, and the group is chosen by the path. Any id the
                // web map carries rides inside the object.
                return Put<MimsConfigurationGroupWebMap, GuidClass>(webmap, rq);
            }
            finally
            {
                Log.Exit(nameof(SaveGroupWebMapAsync));
            }
        }

        /// <summary>  
        /// Use DeleteGroupBasemapAsync to delete a Delete a MimsBasemap which is 
        /// a configuration 'item'; these are violating the data-base defined items.
        /// </summary>
        public Task DeleteGroupBasemapAsync(Guid groupId, Guid basemapId)
        {
            try
            {
                Log.Enter(nameof(DeleteGroupBasemapAsync));
                var rq = $"api/configuration/groups/{groupId}/basemaps/{basemapId}";
                return DeleteAsync<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteGroupBasemapAsync));
            }
        }

        /// <summary>
        /// Use DeleteGroupWebMapAsync to delete a Delete a MimsConfigurationGroupWebMap which is 
        /// a configuration 'webmap item'; these are violating the data-base defined items.
        /// </summary>
        public Task DeleteGroupWebMapAsync(Guid groupId, Guid webMapId)
        {
            try 
            {
                Log.Enter(nameof(DeleteGroupWebMapAsync));
                var rq = $"api/configuration/groups/{groupId}/webmaps/{webMapId}";
                // Deleting takes only the web map id, even though the save sent the whole object.
                return DeleteAsync<GuidClass>(rq);
            }
            finally 
            {
                Log.Exit(nameof(DeleteGroupWebMapAsync));
            }
        }

        /// <summary>
        /// Use GetSnapshotConfigurationAsync to retrieve the Client's Snapshot Configuration.
        /// </summary>
        public Task<MimsSnapshotConfiguration> GetSnapshotConfigurationAsync()
        {
            try
            {
                Log.Enter(nameof(GetSnapshotConfigurationAsync));
                var rq = "api/configuration/snapshot";
                // There is one fixed path for read and save. The delete adds the configuration's
                // ID to the path.
                return Get<MimsSnapshotConfiguration>(rq);
            }
            finally
            {
                Log.Exit(nameof(GetSnapshotConfigurationAsync));
            }
        }

        /// <summary>
        /// Use SaveSnapshotConfigurationAsync to persist a MimsSnapshotConfiguration.
        /// </summary>
        public Task<GuidClass> SaveSnapshotConfigurationAsync(MimsSnapshotConfiguration snapshot)
        {
            try
            {
                Log.Enter(nameof(SaveSnapshotConfigurationAsync));
                var rq = "api/configuration/snapshot";
                return Put<MimsSnapshotConfiguration, GuidClass>(snapshot, rq);
            }
            finally
            {
                Log.Exit(nameof(SaveSnapshotConfigurationAsync));
            }
        }

        /// <summary>
        /// Use DeleteSnapshotConfigurationAsync to delete a snapshot configuration.
        /// </summary>
        public Task DeleteSnapshotConfigurationAsync(MimsSnapshotConfiguration snapshot)
        {
            try
            {
                Log.Enter(nameof(DeleteSnapshotConfigurationAsync));
                // snapshot.ID is read here, so a null argument throws before any request is made.
                var rq = $"api/configuration/snapshot/{snapshot.ID}";
                return DeleteAsync<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteSnapshotConfigurationAsync));
            }
        }

        /// <summary>  
        /// Use GetSnapshotPluginsAsync to retrieve all the registered MimsSnapshotPlugin(s)
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsSnapshotPlugin>> GetSnapshotPluginsAsync()
        {
            try
            {
                Log.Enter(nameof(GetSnapshotPluginsAsync));
                // Plugins are read only. No save or delete route for them exists in this class.
                return Get<IEnumerable<MimsSnapshotPlugin>>("api/configuration/snapshot/plugins");
            }
            finally
            {
                Log.Exit(nameof(GetSnapshotPluginsAsync));
            }
        }

        /// <summary>
        /// Use GetSnapshotPluginByNameAsync to retrieve registered MimsSnapshotPlugin(s) by name.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsSnapshotPlugin>> GetSnapshotPluginByNameAsync(string name)
        {
            try
            {
                Log.Enter(nameof(GetSnapshotPluginByNameAsync));
                // The name is inserted unencoded under "snapshot/plugins". The by-id route has the
                // same shape.
                string url = string.Format("api/configuration/snapshot/plugins/{0}", name);
                return Get<IEnumerable<MimsSnapshotPlugin>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetSnapshotPluginByNameAsync));
            }
        }

        /// <summary>
        /// Use GetSnapshotPluginByIdAsync to retrieve a MimsSnapshotPlugin by id.
        /// </summary>
        /// <returns></returns>
        public Task<MimsSnapshotPlugin> GetSnapshotPluginByIdAsync(Guid id)
        {
            try
            {
                Log.Enter(nameof(GetSnapshotPluginByIdAsync));
                string url = $"api/configuration/snapshot/plugins/{id}";
                return Get<MimsSnapshotPlugin>(url);
            }
            finally
            {
                Log.Exit(nameof(GetSnapshotPluginByIdAsync));
            }
        }

        /// <summary>
        /// Use DeleteSyncSetAsync to delete a SyncSet from the server
        /// </summary>
        public Task DeleteSyncSetAsync(MimsSyncSet item)
        {
            try
            {
                Log.Enter(nameof(DeleteSyncSetAsync));
                // The delete uses the singular "syncset" route with the item's ID, and it reads
                // item.ID before sending. A null item throws here.
                var rq = $"api/configuration/syncset/{item.ID}";
                return DeleteAsync<GuidClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteSyncSetAsync));
            }
        }
        

        /// <summary>  
        /// Use IsUserAssignedRole to verify the user has been properly Oauth verified and 
        /// their role is assigned.
        /// </summary>
        /// <returns></returns>
        public Task<BoolClass> IsUserAssignedRole(string roleName)
        {
            try
            {
                Log.Enter("GetAssignedRoles");
                // This route sits outside api/configuration. The role name goes into the path as
                // given, for example api/roles/Admin. The answer is a BoolClass wrapping whether
                // the current user holds that role.
                string url = string.Format("api/roles/{0}", roleName);
                return Get<BoolClass>(url);
            }
            finally
            {
                Log.Exit("GetAssignedRoles");
            }
        }

        /// <summary>  
        /// Use GetConfigurationItemsByTypeAsync to retrieve all Configuration Items by
        /// the id of the MimsConfigurationItemType
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsConfigurationItem>> GetConfigurationItemsByTypeAsync(Guid typeId)
        {
            try
            {
                Log.Enter(nameof(GetConfigurationItemsByTypeAsync));
                // The items are found through their type's id, under the "itemtypes" route, not
                // through a group.
                string url = $"api/configuration/itemtypes/{typeId}/items";
                return Get<IEnumerable<MimsConfigurationItem>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetConfigurationItemsByTypeAsync));
            }
        }

        /// <summary>  
        /// Use SaveConfigurationItemsAsync to persist the provided Configuration Items.
        /// </summary>
        /// <returns></returns>
        public Task<BoolClass> SaveConfigurationItemsAsync(IEnumerable<MimsConfigurationItem> items)
        {
            try
            {
                Log.Enter(nameof(SaveConfigurationItemsAsync));
                // Many items are sent in one PUT to a path with no group or type id. The server
                // answers with a single BoolClass for the whole batch, not an id per item.
                var rq = "api/configuration/items";
                return Put<IEnumerable<MimsConfigurationItem>, BoolClass>(items, rq);
            }
            finally
            {
                Log.Exit(nameof(SaveConfigurationItemsAsync));
            }
        }

        /// <summary>  
        /// Use GetClientDataServicesAsync to retrieve all Client Data Services; these may be data base defined.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsClientDataService>> GetClientDataServicesAsync()
        {
            try
            {
                Log.Enter(nameof(GetClientDataServicesAsync));
                string url = "api/configuration/dataservices";
                return Get<IEnumerable<MimsClientDataService>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetClientDataServicesAsync));
            }
        }

        /// <summary>  
        /// Use GetClientDataServiceByNameAsync to retrieve a Client Data Service by name; these may be data base defined.
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<MimsClientDataService>> GetClientDataServiceByNameAsync(string name)
        {
            try
            {
                Log.Enter(nameof(GetClientDataServiceByNameAsync));
                // The name is inserted unencoded. By name returns a sequence, while by id returns
                // one service.
                string url = string.Format("api/configuration/dataservices/{0}", name);
                return Get<IEnumerable<MimsClientDataService>>(url);
            }
            finally
            {
                Log.Exit(nameof(GetClientDataServiceByNameAsync));
            }
        }

        /// <summary>  
        /// Use GetClientDataServiceByIdAsync to retrieve a Client Data Service by it's id; these may be data base defined.
        /// </summary>
        /// <returns></returns>
        public Task<MimsClientDataService> GetClientDataServiceByIdAsync(Guid id)
        {
            try
            {
                Log.Enter(nameof(GetClientDataServiceByIdAsync));
                string url = $"api/configuration/dataservices/{id}";
                return Get<MimsClientDataService>(url);
            }
            finally
            {
                Log.Exit(nameof(GetClientDataServiceByIdAsync));
            }
        }

        /// <summary>  
        /// Use SaveClientDataService to save a Client Data Service.
        /// </summary>
        /// <returns></returns>
        public Task<GuidClass> SaveClientDataService(MimsClientDataService dataservice)
        {
            try
            {
                Log.Enter(nameof(SaveClientDataService));
                var rq = "api/configuration/dataservices";
                // The service is created or updated by its body. The reply wraps the stored id.
                return Put<MimsClientDataService, GuidClass>(dataservice, rq);
            }
            finally
            {
                Log.Exit(nameof(SaveClientDataService));
            }
        }

        /// <summary>  
        /// Use DeleteClientDataService to Delete a Client Data Service.
        /// </summary>
        /// <returns></returns>
        public Task<BoolClass> DeleteClientDataService(Guid id)
        {
            try
            {
                Log.Enter(nameof(DeleteClientDataService));
                var rq = $"api/configuration/dataservices/{id}";
                // Unlike most deletes here, this one is typed to read a BoolClass and passes it on
                // to the caller.
                return DeleteAsync<BoolClass>(rq);
            }
            finally
            {
                Log.Exit(nameof(DeleteClientDataService));
            }
        }
    }
}
