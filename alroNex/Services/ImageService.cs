using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace alroNex.Services
{
    /// <summary>
    /// Downloads images and keeps them in the app's data folder, so a saved card can be shown offline.
    /// </summary>
    public static class ImageService
    {
        static readonly HttpClient client = new HttpClient();

        public static Task<byte[]> DownloadImage(string url)
        {
            return client.GetByteArrayAsync(url);
        }

        public static void SaveToDisk(string name, byte[] bytes)
        {
            File.WriteAllBytes(Path.Combine(FileSystem.AppDataDirectory, name), bytes);
        }

        /// <summary>
        /// Returns null when nothing was saved under this name.
        /// </summary>
        public static ImageSource GetFromDisk(string name)
        {
            string path = Path.Combine(FileSystem.AppDataDirectory, name);
            if (!File.Exists(path))
                return null;
            byte[] bytes = File.ReadAllBytes(path);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }
    }
}
