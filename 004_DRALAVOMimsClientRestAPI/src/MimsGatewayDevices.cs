/*
 * Client for the api/devices endpoints. Each method builds a relative URL, delegates to the base
 * Get, Put or DeleteAsync helper and returns the pending task. Reads use GET, saves PUT the device
 * to the collection route and deletes address the ID route, and both saves and deletes answer with
 * a GuidClass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayDevices : MimsGatewayAPIBase
    {
        internal MimsGatewayDevices(MimsGatewayClient client) : base(client) { }

        public Task<IEnumerable<MimsDevice>> GetDevicesAsync()
        {
            try
            {
                Log.Enter("GetDevicesAsync");
                var url = "api/devices";
                return Get<IEnumerable<MimsDevice>>(url, true);
            }
            finally
            {
                // This finally block runs as soon as the task is returned, so the exit is logged
                // before the request completes.
                Log.Exit("GetDevicesAsync");
            }
        }

        public Task<IEnumerable<MimsDevice>> GetDevicesByNameAsync(string name)
        {
            try
            {
                Log.Enter("GetDevicesByNameAsync");
                // Lookups by name and by ID share the route shape api/devices/{segment}; a Guid is
                // written in its hyphenated form.
                var url = string.Format("api/devices/{0}", name);
                return Get<IEnumerable<MimsDevice>>(url, true);
            }
            finally
            {
                Log.Exit("GetDevicesByNameAsync");
            }
        }

        public Task<MimsDevice> GetDeviceByIdAsync(Guid id)
        {
            try
            {
                Log.Enter("GetDeviceByIdAsync");
                var url = string.Format("api/devices/{0}", id);
                return Get<MimsDevice>(url, true);
            }
            finally
            {
                Log.Exit("GetDeviceByIdAsync");
            }
        }

        public Task<GuidClass> SaveDevice(MimsDevice device)
        {
            try
            {
                Log.Enter("SaveDevice");
                var url = "api/devices";
                // The device travels as the PUT body, and no ID appears in the URL.
                return Put<MimsDevice, GuidClass>(device, url);
            }
            finally
            {
                Log.Exit("SaveDevice");
            }
        }

        public Task<GuidClass> DeleteDevice(Guid id)
        {
            try
            {
                Log.Enter("DeleteDevice");
                var url = string.Format("api/devices/{0}", id);
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("DeleteDevice");
            }
        }
    }
}
