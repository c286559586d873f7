/*
 * Serves office and assignment lists to the app as a Xamarin.Forms dependency, backed by two
 * static caches shared by every instance. On a forced refresh, GetItemsAsync asks the remote
 * mobile web resource to queue an action for DeviceId, then fetches that action's response by its
 * returned GUID, unpacks the zipped JSON and replaces the matching cache. Without a refresh it
 * only copies the cached entries. DeviceId and MobileWebResource must be set before any refresh
 * call, and LastError holds the text of the last server error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralnevio.Interfaces.WebInterfaces;
using Ralnevio.Interfaces.WebInterfaces.Models;
using Newtonsoft.Json;
using TriMobile.Common;
using TriMobile.Droid;
using TriMobile.Interfaces;
using TriMobile.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(DataStoreOffice))]
namespace TriMobile.Droid
{
    public class DataStoreOffice : IDataStore
    {
        #region Variables
        private static readonly List<OfficeInfo> _offices = new List<OfficeInfo>();
        private static readonly List<AssignmentInfo> _assignments = new List<AssignmentInfo>();
        #endregion

        #region IDataStore
        public Task<bool> AddItemAsync<T>(T item)
        {
            return Task.Run(() => true);
        }

        public Task<bool> UpdateItemAsync<T>(T item)
        {
            return Task.Run<bool>(() => true);
        }

        public Task<bool> DeleteItemAsync<T>(string id) where T : class
        {
            // Offices are matched on the string form of their Guid; the result is true when at
            // least one entry was removed.
            return Task.Run<bool>(() => _offices.RemoveAll(o => o.Guid.ToString() == id) > 0);
        }

        public Task<T> GetItemAsync<T>(string id) where T : class, new()
        {
            return null;
        }

        public async Task<List<T>> GetItemsAsync<T>(bool forceRefresh = false) where T : class, new()
        {
            var result = new List<T>();
            // Any type other than OfficeInfo or AssignmentInfo maps to Unknown; without a refresh
            // such a type yields an empty list.
            var actionType = typeof(T) == typeof(OfficeInfo)
                ? ActionTypes.GetActiveSites
                : (typeof(T) == typeof(AssignmentInfo) 
                    ? ActionTypes.GetAssignments 
                    : ActionTypes.Unknown);
            
            if (forceRefresh)
            {
                // Cleared first so a successful refresh leaves no stale error text.
                LastError = "";
                // The server returns either an action GUID or a string starting with the error
                // prefix.
                var actionGuid = await Task.Run(() =>  MobileWebResource.EnqueueMobileRequest(DeviceId, actionType.ToString(), ""));
                if (actionGuid.StartsWith(WebConstants.ErrorPrefix))
                {
                    // Replace strips every occurrence of the prefix, not just the leading one,
                    // before the text is stored and thrown.
                    LastError = actionGuid.Replace(WebConstants.ErrorPrefix, "");
                    throw new System.Exception(LastError);
                }

                // A null response becomes an empty string so the StartsWith check below cannot
                // throw.
                string response = await Task.Run(() =>  MobileWebResource.GetActionResponseToMobile(DeviceId, actionGuid) ?? "");
                if (response.StartsWith(WebConstants.ErrorPrefix))
                {
                    LastError = response.Replace(WebConstants.ErrorPrefix, "");
                    throw new System.Exception(LastError);
                }
                result = ZippedJsonHelper
                    .GetObjectFromZippedString<T[]>(response, new ServiceInfoConverter()).ToList();

                if (typeof(T) == typeof(OfficeInfo))
                {
                    // The cache is cleared before refilling, so it holds exactly the latest server
                    // result.
                    _offices.Clear();
                    result.ForEach(r => _offices.Add(r as OfficeInfo));
                }
                else if (typeof(T) == typeof(AssignmentInfo))
                {
                    _assignments.Clear();
                    result.ForEach(r => _assignments.Add(r as AssignmentInfo));
                }

            }
            else
            {
                if (typeof(T) == typeof(OfficeInfo))
                {
                    // A new list is returned, so callers changing it leave the cache untouched,
                    // though the items are the same objects.
                    _offices.ForEach(officeInfo => result.Add(officeInfo as T));
                }
                else if (typeof(T) == typeof(AssignmentInfo))
                {
                    _assignments.ForEach(assignmentInfo => result.Add(assignmentInfo as T));
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Sent with every queued request and response lookup.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Set only from server error replies; the private setter keeps outside code from
        /// overwriting it.
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Used only on the forced-refresh path of GetItemsAsync.
        /// </summary>
        public IMobileWebResource MobileWebResource { get; set; }
    }
}
