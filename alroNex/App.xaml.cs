/*
 * Shared application root that holds the signed-in customer number, exposes resource-backed
 * settings and the device's current push token, and registers StoreDataService as
 * IStoreDataService before opening the sign-in page.
 */
using alroNex.Services;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The signed-in customer's number (the sign-in account's display name).
        /// </summary>
        public static string CustId { get; set; }
        public static string CustPk => Current.Resources["UserPartitionKey"].ToString();
        public static string Firebasewebapi => Current.Resources["Firebasewebapi"].ToString();
        /// <summary>
        /// Read fresh on each access; SaveNotif2 skips the device write while this is blank.
        /// </summary>
        public static string PushNotifToken => CrossFirebasePushNotification.Current.Token;

        public App()
        {
            InitializeComponent();
            // The service is registered before any page exists, so every later
            // DependencyService.Get for IStoreDataService resolves.
            DependencyService.Register<IStoreDataService, StoreDataService>();
            MainPage = new Views.SigningPg();
        }
    }
}
