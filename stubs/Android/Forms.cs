// Stand-in for Xamarin.Forms.Platform.Android (not the real platform): Forms.Init puts headless platform services
// (the UI loop, timers, sizes) into Xamarin.Forms; FormsAppCompatActivity hands the Application to the console screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.HeadlessPlatformServices();
            Device.Info = new Platform.Android.PhoneInfo();
            // The idiom is always Phone here, whereas Xamarin.Forms on Android chooses Phone or
            // Tablet from the device's screen width.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResources>();
            // The stand-in device's locale: the machine's, or US English where the machine has none (C/POSIX).
            if (System.Globalization.CultureInfo.CurrentCulture.Name == "")
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = Application.Current = application ?? throw new ArgumentNullException(nameof(application));
            AndroidHost.Current.Attach(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            application?.SendStart();
        }
    }

    class HeadlessPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        static readonly HashSet<Timer> timers = new HashSet<Timer>(); // keeps running timers from being collected

        static UiLoop Loop => AndroidHost.Current.Loop;
        public bool IsInvokeRequired => !Loop.IsUiThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// This is always Light here, while the Android platform reports the system's dark or light
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => Loop.Post(_ => action(), null);
        public Ticker CreateTicker() => new LoopTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore();
        /// <summary>
        /// This only writes the URI as a line, where Android would open it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => AndroidHost.Current.Write("[Launcher] " + uri);
        public void QuitApplication() => AndroidHost.Current.Quit();
        /// <summary>
        /// Nothing is measured here: any size is capped at 100 by 20, where Android measures the
        /// native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double width, double height) => new SizeRequest(new Size(Math.Min(width, 100), Math.Min(height, 20)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Caption => 12, NamedSize.Medium => 16, NamedSize.Body => 16,
            NamedSize.Subtitle => 18, NamedSize.Large => 22, NamedSize.Header => 24, NamedSize.Title => 24, _ => 14
        };

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = (await http.GetAsync(uri, cancellationToken)).EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        // The callback runs on the UI loop after each interval until it returns false.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Loop.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (timers)
                        timers.Remove(timer);
            }, null));
            lock (timers)
                timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }
    }

    // The store UriImageSource keeps its image cache in: a folder under the temp folder.
    class FolderStore : IIsolatedStorageFile
    {
        static readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "alroNex-store")).FullName;
        static string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    // Animation frames every 16 ms on the UI loop; they do not count as work that keeps the screen from settling.
    class LoopTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() => timer = new Timer(_ => AndroidHost.Current.Loop.Post(__ => SendSignals(16), null, true), null, 16, 16);

        protected override void DisableTimer() => timer?.Dispose();
    }

    class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// These are fixed screen figures, where Android reads the device's display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            // Each style here is an empty Label style, whereas on Android these styles carry font
            // sizes and text colours taken from the platform's text appearances.
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey, Device.Styles.CaptionStyleKey })
                resources[key] = new Style(typeof(Label));
            return resources;
        }
    }
}
