/*
 * Client for the geodata endpoints under api/geodata: ArcGIS servers, their incrementals and
 * change packets, geodatabase snapshots, basemaps and web maps, plus per-device assignment views.
 * Every public method logs entry and exit around a call to the base Get, Put or DeleteAsync helper
 * and returns that task without awaiting it, so the logged exit marks when the request was
 * started. Saves PUT the object to its collection route and return a GuidClass, while deletes
 * address the item by Guid. GetChangePackets turns the last sync time into a Julian day number
 * through ToJulianDate, and AcknowledgeChangePackets wraps each ID in a GuidClass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayGeodata : MimsGatewayAPIBase
    {
        internal MimsGatewayGeodata(MimsGatewayClient client) : base(client) { }

        public Task<IEnumerable<MimsArcGISServer>> GetArcGISServers()
        {
            try
            {
                Log.Enter("GetArcGISServers");
                return Get<IEnumerable<MimsArcGISServer>>("api/geodata/ags", true);
            }
            finally
            {
                Log.Exit("GetArcGISServers");
            }
        }

        /// <summary>
        /// updateDates travels in the URL rather than in the body, so the PUT body holds only the
        /// server object.
        /// </summary>
        public Task<GuidClass> SaveArcGISServer(MimsArcGISServer server, bool updateDates)
        {
            try
            {
                Log.Enter("SaveArcGISServer");
                // The bool is formatted with its ToString, so the route ends in True or False, for
                // example api/geodata/ags/True.
                var url = string.Format("api/geodata/ags/{0}", updateDates);
                return Put<MimsArcGISServer, GuidClass>(server, url);
            }
            finally
            {
                Log.Exit("SaveArcGISServer");
            }
        }

        public Task<GuidClass> DeleteArcGISServer(Guid id)
        {
            try
            {
                Log.Enter("SaveArcGISServer");
                var url = string.Format("api/geodata/ags/{0}", id);
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("SaveArcGISServer");
            }
        }

        public Task<IEnumerable<MimsArcGISServerIncremental>> GetIncrementals()
        {
            try
            {
                Log.Enter("GetIncrementals");
                // Incrementals live under api/geodata/ags/incremental; the save, regenerate,
                // assignment, change packet, acknowledgement and sync status routes all branch
                // from here.
                return Get<IEnumerable<MimsArcGISServerIncremental>>("api/geodata/ags/incremental", true);
            }
            finally
            {
                Log.Exit("GetIncrementals");
            }
        }


        public Task<GuidClass> SaveIncremental(MimsArcGISServerIncremental incremental)
        {
            try
            {
                Log.Enter("SaveIncremental");
                var url = "api/geodata/ags/incremental";
                return Put<MimsArcGISServerIncremental, GuidClass>(incremental, url);
            }
            finally
            {
                Log.Exit("SaveIncremental");
            }
        }

        public Task<GuidClass> RegenerateIncremental(MimsArcGISServerIncremental incremental)
        {
            try
            {
                Log.Enter("RegenerateIncremental");
                // Regeneration is requested with a GET on the item route, which uses only the ID
                // of the passed incremental and returns a GuidClass.
                var url = string.Format("api/geodata/ags/incremental/{0}/regenerate", incremental.ID);
                return Get<GuidClass>(url, true);
            }
            finally
            {
                Log.Exit("RegenerateIncremental");
            }
        }

        /// <summary>
        /// Returns views of the incrementals assigned to the named device, with the name placed as
        /// the last path segment.
        /// </summary>
        public Task<IEnumerable<MimsDeviceAssignedFeatureServiceView>> GetAssignedIncrementals(string deviceName)
        {
            try
            {
                Log.Enter("GetAssignedIncrementals");
                var url = string.Format("api/geodata/ags/incremental/assigned/{0}", deviceName);
                return Get<IEnumerable<MimsDeviceAssignedFeatureServiceView>>(url, true);
            }
            finally
            {
                Log.Exit("GetAssignedIncrementals");
            }
        }

        public Task<IEnumerable<MimsIncrementalChangePacket>> GetChangePackets(Guid id, DateTime lastSyncDate)
        {
            try
            {
                Log.Enter("GetChangePackets");
                // Example: a lastSyncDate whose OLE Automation value is 1.5 gives 2415020.0, which
                // the URL then carries as 2415020.
                double modifiedDateAsJulian = ToJulianDate(lastSyncDate);
                // The double is formatted with the invariant culture, so the decimal separator is
                // always a point.
                var url = string.Format(CultureInfo.InvariantCulture, "api/geodata/ags/incremental/{0}/changepackets/{1}", id, modifiedDateAsJulian);
                return Get<IEnumerable<MimsIncrementalChangePacket>>(url, true);
            }
            finally
            {
                Log.Exit("GetChangePackets");
            }
        }

        /// <summary>
        /// Snapshots have their own route, api/geodata/snapshots, outside the ags tree, and their
        /// assignments are also looked up by device name.
        /// </summary>
        public Task<IEnumerable<MimsGeodatabaseSnapshot>> GetSnapshots()
        {
            try
            {
                Log.Enter("GetSnapshots");
                return Get<IEnumerable<MimsGeodatabaseSnapshot>>("api/geodata/snapshots", true);
            }
            finally
            {
                Log.Exit("GetSnapshots");
            }
        }

        public Task<GuidClass> SaveSnapshot(MimsGeodatabaseSnapshot snapshot)
        {
            try
            {
                Log.Enter("SaveSnapshot");
                var url = "api/geodata/snapshots";
                return Put<MimsGeodatabaseSnapshot, GuidClass>(snapshot, url);
            }
            finally
            {
                Log.Exit("SaveSnapshot");
            }
        }

        public Task<GuidClass> DeleteSnapshot(Guid id)
        {
            try
            {
                Log.Enter("DeleteSnapshot");
                var url = string.Format("api/geodata/snapshots/{0}", id);
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("DeleteSnapshot");
            }
        }

        public Task<IEnumerable<MimsDeviceAssignedSnapshotView>> GetAssignedSnapshots(string deviceName)
        {
            try
            {
                Log.Enter("GetAssignedSnapshots");
                var url = string.Format("api/geodata/snapshots/assigned/{0}", deviceName);
                return Get<IEnumerable<MimsDeviceAssignedSnapshotView>>(url, true);
            }
            finally
            {
                Log.Exit("GetAssignedSnapshots");
            }
        }


        public Task<BoolClass> AcknowledgeChangePackets(string deviceName, IEnumerable<Guid> ids)
        {
            try
            {
                Log.Enter("AcknowledgeChangePackets");
                // The IDs are enumerated once, before the request is made. An empty sequence sends
                // an empty list, and a null sequence throws before any request. The list of
                // GuidClass wrappers becomes the PUT body, and the reply is a BoolClass.
                var updates = new List<GuidClass>();
                foreach (var id in ids) updates.Add(new GuidClass(id));
                var url = string.Format("api/geodata/ags/incremental/acknowledge/{0}", deviceName);
                return Put<List<GuidClass>, BoolClass>(updates, url);
            }
            finally
            {
                Log.Exit("AcknowledgeChangePackets");
            }
        }

        public Task<GuidClass> UpdateSyncStatus(MimsIncrementalClientSyncStatus status)
        {
            try
            {
                Log.Enter("UpdateSyncStatus");
                var url = "api/geodata/ags/incremental/syncstatus";
                // Unlike the acknowledgement route, this is a fixed route with no device segment,
                // and the status object is the whole PUT body.
                return Put<MimsIncrementalClientSyncStatus, GuidClass>(status, url);
            }
            finally
            {
                Log.Exit("UpdateSyncStatus");
            }
        }

        public Task<BoolClass> RefreshGeodataAssignmentsAsync(Guid groupID)
        {
            try
            {
                Log.Enter("RefreshGeodataAssignmentsAsync");
                // The refresh for a group is requested with a GET carrying the group ID, and the
                // reply is a BoolClass.
                var url = $"api/geodata/ags/refreshassignments/{groupID}";
                return Get<BoolClass>(url, true);
            }
            finally
            {
                Log.Exit("RefreshGeodataAssignmentsAsync");
            }
        }


        /// <summary>
        /// Basemaps and web maps follow the same pattern of list, save, delete and
        /// assigned-by-device under api/geodata/basemaps and api/geodata/webmaps.
        /// </summary>
        public Task<IEnumerable<MimsBasemap>> GetBasemaps()
        {
            try
            {
                Log.Enter("GetBasemaps");
                return Get<IEnumerable<MimsBasemap>>("api/geodata/basemaps", true);
            }
            finally
            {
                Log.Exit("GetBasemaps");
            }
        }

        public Task<GuidClass> SaveBasemap(MimsBasemap basemap)
        {
            try
            {
                Log.Enter("SaveBasemap");
                var url = "api/geodata/basemaps";
                return Put<MimsBasemap, GuidClass>(basemap, url);
            }
            finally
            {
                Log.Exit("SaveBasemap");
            }
        }

        public Task<GuidClass> DeleteBasemap(Guid id)
        {
            try
            {
                Log.Enter("DeleteBasemap");
                var url = string.Format("api/geodata/basemaps/{0}", id);
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("DeleteBasemap");
            }
        }

        public Task<IEnumerable<MimsWebMap>> GetWebMaps()
        {
            try
            {
                Log.Enter("GetWebMaps");
                return Get<IEnumerable<MimsWebMap>>("api/geodata/webmaps", true);
            }
            finally
            {
                Log.Exit("GetWebMaps");
            }
        }

        public Task<GuidClass> SaveWebMap(MimsWebMap webmap)
        {
            try
            {
                Log.Enter("SaveWebMap");
                var url = "api/geodata/webmaps";
                return Put<MimsWebMap, GuidClass>(webmap, url);
            }
            finally
            {
                Log.Exit("SaveWebMap");
            }
        }

        public Task<GuidClass> DeleteWebMap(Guid id)
        {
            try
            {
                Log.Enter("DeleteWebMap");
                var url = $"api/geodata/webmaps/{id}";
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("DeleteWebMap");
            }
        }

        /// <summary>
        /// Assigned basemaps and web maps are fetched per device name, in the same way as the
        /// incremental and snapshot assignment routes.
        /// </summary>
        public Task<IEnumerable<MimsDeviceAssignedBasemapView>> GetAssignedBasemaps(string deviceName)
        {
            try
            {
                Log.Enter("GetAssignedBasemaps");
                var url = $"api/geodata/basemaps/assigned/{deviceName}";
                return Get<IEnumerable<MimsDeviceAssignedBasemapView>>(url, true);
            }
            finally
            {
                Log.Exit("GetAssignedBasemaps");
            }
        }

        public Task<IEnumerable<MimsDeviceAssignedWebMapView>> GetAssignedWebMaps(string deviceName)
        {
            try
            {
                Log.Enter("GetAssignedWebMaps");
                var url = $"api/geodata/webmaps/assigned/{deviceName}";
                return Get<IEnumerable<MimsDeviceAssignedWebMapView>>(url, true);
            }
            finally
            {
                Log.Exit("GetAssignedWebMaps");
            }
        }

        /// <summary>
        /// Returns the Julian day number. ToOADate counts days from the OLE Automation epoch, which
        /// lies 2415018.5 Julian days after the Julian epoch, so OLE day 0 maps to 2415018.5 and
        /// the fraction of the day carries through. DateTime.Kind is not consulted, so a local or
        /// UTC value is converted as it stands.
        /// </summary>
        private double ToJulianDate(DateTime date)
        {
            return date.ToOADate() + 2415018.5;
        }
    }
}
