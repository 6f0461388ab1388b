/*
 * Declares an asynchronous store contract for items of type T, where single items are fetched and
 * deleted by string id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace alroNex.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
