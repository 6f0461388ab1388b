// Stand-in for Xamarin.Essentials (not the real library): Preferences and SecureStorage kept in JSON files of the app data folder.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly JsonFileStore store = new JsonFileStore("preferences.json");

        public static string Get(string key, string defaultValue)
        {
            return store.Use(v => v.TryGetValue(key, out string value) ? value : defaultValue, false);
        }

        public static void Set(string key, string value)
        {
            store.Use(v => v[key] = value, true);
        }

        public static void Remove(string key)
        {
            store.Use(v => v.Remove(key), true);
        }

        public static bool ContainsKey(string key)
        {
            return store.Use(v => v.ContainsKey(key), false);
        }

        public static void Clear()
        {
            store.Use(v => { v.Clear(); return true; }, true);
        }
    }

    public static class SecureStorage
    {
        static readonly JsonFileStore store = new JsonFileStore("securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(store.Use(v => v.TryGetValue(key, out string value) ? value : null, false));
        }

        public static Task SetAsync(string key, string value)
        {
            // Stores null values and blank keys as given; Xamarin.Essentials SecureStorage throws
            // ArgumentNullException for either.
            store.Use(v => v[key] = value, true);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            return store.Use(v => v.Remove(key), true);
        }

        public static void RemoveAll()
        {
            store.Use(v => { v.Clear(); return true; }, true);
        }
    }
}
