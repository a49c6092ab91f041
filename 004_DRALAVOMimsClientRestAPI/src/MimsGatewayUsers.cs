/*
 * Client for the api/users endpoints, shaped like the device client. It lists users, looks them up
 * by name or ID, saves them by PUT and deletes them by ID, and each call is logged and delegated
 * to the base Get, Put or DeleteAsync helper, with the pending task returned. The name lookup is
 * the only method here that escapes its argument before it builds the URL.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayUsers : MimsGatewayAPIBase
    {
        internal MimsGatewayUsers(MimsGatewayClient client) : base(client) { }

        public Task<IEnumerable<MimsUser>> GetUsersAsync()
        {
            try
            {
                Log.Enter("GetUsersAsync");
                var url = "api/users";
                return Get<IEnumerable<MimsUser>>(url, true);
            }
            finally
            {
                // This runs once the task is handed back, not when the request ends.
                Log.Exit("GetUsersAsync");
            }
        }

        /// <summary>
        /// The name is escaped into one path segment, and a list is returned because several
        /// users may match.
        /// </summary>
        public Task<IEnumerable<MimsUser>> GetUsersByNameAsync(string name)
        {
            try
            {
                Log.Enter("GetUserByNameAsync");
                // For example, the name a b/c becomes a%20b%2Fc, so the slash cannot split the
                // route into two segments.
                var url = string.Format("api/users/{0}", Uri.EscapeDataString(name));
                return Get<IEnumerable<MimsUser>>(url, true);
            }
            finally
            {
                Log.Exit("GetUserByNameAsync");
            }
        }

        public Task<MimsUser> GetUserByIdAsync(Guid id)
        {
            try
            {
                Log.Enter("GetUserByIdAsync");
                // The ID and name lookups share the route api/users/{segment}; a Guid is written
                // in its hyphenated form.
                var url = string.Format("api/users/{0}", id);
                return Get<MimsUser>(url, true);
            }
            finally
            {
                Log.Exit("GetUserByIdAsync");
            }
        }

        public Task<GuidClass> SaveUser(MimsUser user)
        {
            try
            {
                Log.Enter("SaveUser");
                var url = "api/users";
                // Saves go to the collection route with the user in the PUT body, and the
                // GuidClass holds the reply.
                return Put<MimsUser, GuidClass>(user, url);
            }
            finally
            {
                Log.Exit("SaveUser");
            }
        }

        public Task<GuidClass> DeleteUser(Guid id)
        {
            try
            {
                Log.Enter("DeleteUser");
                var url = string.Format("api/users/{0}", id);
                return DeleteAsync<GuidClass>(url);
            }
            finally
            {
                Log.Exit("DeleteUser");
            }
        }
    }
}
