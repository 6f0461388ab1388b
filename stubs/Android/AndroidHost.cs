// Stand-in for Android's launcher (not Android): starts the app's activity as Android would and runs the console
// screen on stdin/stdout; tests call Start and drive the Screen it returns through the same code.
using System;
using System.Linq;
using System.Reflection;
using Activity = Android.App.Activity;

namespace Xamarin.Forms.Platform.Android
{
    public static class AndroidHost
    {
        static Screen current;

        public static Screen Current => current ??= new Screen();

        public static Screen Start<TActivity>(bool echo = false) where TActivity : Activity => Start(typeof(TActivity), echo);

        // Creates the activity on the UI loop, runs OnCreate/OnStart/OnResume and waits for the first screen.
        public static Screen Start(Type activity, bool echo = false)
        {
            current?.Dispose();
            current = new Screen { Echo = echo };
            try
            {
                current.Loop.Invoke(() => { ((Activity)Activator.CreateInstance(activity)).Launch(new global::Android.OS.Bundle()); return 0; });
            }
            catch (Exception e)
            {
                current.Crash(e);
            }
            current.Settle();
            return current;
        }

        // The console program: launches the entry assembly's [Activity(MainLauncher = true)], then runs each typed line.
        public static int Main(string[] args)
        {
            var entry = Assembly.GetEntryAssembly();
            var activity = entry.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<global::Android.App.ActivityAttribute>()?.MainLauncher == true);
            if (activity == null)
            {
                Console.Error.WriteLine("[Host] no [Activity(MainLauncher = true)] in " + entry.GetName().Name);
                return 1;
            }
            using var screen = Start(activity, echo: true);
            string line;
            while (!screen.Quitting && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                screen.Do(line);
            }
            return 0;
        }

        internal static void Detach(Screen screen)
        {
            if (current != screen)
                return;
            current = null;
            Application.Current = null;
        }
    }
}
