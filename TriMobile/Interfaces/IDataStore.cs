/*
 * Contract for asynchronous generic create, update, delete and lookup of items keyed by string id,
 * with a device id, web resource and last error text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TriMobile.Interfaces
{
	public interface IDataStore
	{
		string DeviceId { get; set; }

		Task<bool> AddItemAsync<T>(T item);
		Task<bool> UpdateItemAsync<T>(T item);
		Task<bool> DeleteItemAsync<T>(string id) where T : class;
		Task<T> GetItemAsync<T>(string id) where T : class, new();
		Task<List<T>> GetItemsAsync<T>(bool forceRefresh = false) where T : class, new();

		Ralnevio.Interfaces.WebInterfaces.IMobileWebResource MobileWebResource { get; set; }
		string LastError { get; }
	}
}
