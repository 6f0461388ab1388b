// Stand-in for Android's launcher (not Android): the console program's entry point, compiled into the app's exe;
// it starts the activity marked [Activity(MainLauncher = true)] and runs the console screen.
static class AndroidLauncher
{
    static int Main(string[] args) => Xamarin.Forms.Platform.Android.AndroidHost.Main(args);
}
