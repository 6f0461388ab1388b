using System;
using System.IO;
using Xamarin.Forms.Platform.Android;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace alroNex.Tests
{
    /// <summary>
    /// Starts the app as Android does: the stand-in launches MainActivity, which creates App.
    /// </summary>
    static class AppStart
    {
        public static Screen Launch(bool freshDevice = true)
        {
            if (freshDevice || Environment.GetEnvironmentVariable("ALRONEX_DATA_DIR") == null)
                Environment.SetEnvironmentVariable("ALRONEX_DATA_DIR", Directory.CreateTempSubdirectory("alronex").FullName);
            return AndroidHost.Start<alroNex.Droid.MainActivity>();
        }
    }
}
