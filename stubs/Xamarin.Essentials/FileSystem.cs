// Stand-in for Xamarin.Essentials (not the real library): the app data folder and the JSON files kept in it.
// Folder: environment variable ALRONEX_DATA_DIR when set, else <LocalApplicationData>/alroNex; created on first use.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("ALRONEX_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "alroNex");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    // A string dictionary kept in one JSON file of the app data folder.
    internal class JsonFileStore
    {
        readonly string fileName;
        readonly object gate = new object();

        public JsonFileStore(string fileName)
        {
            this.fileName = fileName;
        }

        public T Use<T>(Func<Dictionary<string, string>, T> action, bool write)
        {
            lock (gate)
            {
                string path = Path.Combine(FileSystem.AppDataDirectory, fileName);
                var values = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
                T result = action(values);
                if (write)
                {
                    File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented));
                }
                return result;
            }
        }
    }
}
