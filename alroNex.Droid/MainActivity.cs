/*
 * Android launcher activity that starts Xamarin.Forms, loads the shared App and then sets up
 * Firebase push notifications with AlronexPushNotificationAction. Rotation and screen-size changes
 * are declared as handled, so they don't rerun OnCreate.
 */
using alroNex.Services;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.FirebasePushNotification;

namespace alroNex.Droid
{
    [Activity(Label = "alroNex", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
            FirebasePushNotificationManager.Initialize(new AlronexPushNotificationAction());
        }
    }
}
