/*
 * Serves as the code-behind of the hero page, wiring buttons to handlers that open other pages
 * modally and switching groups of views between loading, error, deactivated, expired and ready
 * states. Each navigation handler runs only after two gates: whileLoading reports the page idle
 * and CheckInternet confirms full internet access. whileLoading reads widget state that the
 * Display and InHibit methods set, so those methods also decide whether navigation is allowed. A
 * typed code can also be looked up among the store's scanned items, and the expired-subscription
 * view offers a call to sales.
 */
using System;
using System.Linq;
using alroNex.Models;
using alroNex.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using alroNex.ViewModels;
using System.Net;
using System.Net.NetworkInformation;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeroPg : ContentPage
    {
        public HeroPg()
        {
            InitializeComponent();

            // Relaxing has two entry points: both bthGoRelaxing and bthForTheRelaxerGetStarted are
            // routed to OnGoRelaxing.
            bthLaunchDailyThrills.Clicked += OnLaunchDailyThrills;
             
            bthGoRelaxing.Clicked += OnGoRelaxing;

            bthForTheRelaxerGetStarted.Clicked += OnGoRelaxing;

            bthForTheDriversLearmMore.Clicked += OnForTheDrivers;

            bthGoToFeatures.Clicked += OnGoToFeatures;

            // The XAML must define scanImageAtHero as an Image: any other element type makes the
            // cast throw, and a missing one leaves null so the Add below throws.
            pgScannerWidget = (Image)this.FindByName("scanImageAtHero");

            var recognizer = new BarcodeRecognizer();

            pgScannerWidget.GestureRecognizers.Add(recognizer);
        }

        async void OnCheckInternet(object sender, EventArgs e)
        {
            if (!whileLoading())
            {
                if (CheckInternet())
                {
                    // Making errorTry visible here also makes whileLoading return true, which
                    // blocks every navigation handler while CheckListItems runs.
                    loadingWidget.IsVisible = true;
                    loadingWidget.IsRunning = true;
                    errorTry.IsVisible = true;
                    CheckListItems();
                }
            }
        }

        void PromptNoInternet()
        {
            NoInternetPop.Show();
        }

        bool CheckInternet()
        {
            // Only NetworkAccess.Internet counts as online; Local, ConstrainedInternet, None and
            // Unknown all show the no-internet popup and return false.
            if (Xamarin.Essentials.Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                PromptNoInternet();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the app-reload state: the deactivated and expired views are hidden, the wifi error
        /// and refresh button are shown, and the parent scroll is disabled.
        /// </summary>
        async void DisplayAppReload()
        {
            errorMessageOnStoreAccess.IsVisible = false;
            adminMessage.IsVisible = false;
            deactivatedMsgView.IsVisible = false;
            expiredMsgView.IsVisible = false;

            DynamicTextShowerService.ChangeTextSafe(forAdminText, "There seems to be an empty and corrupt app data.");

            imgAvatarFailed.Source = "wrong.png";


            policyView.IsEnabled = true;
            policyView.IsVisible = true;

            errorMessageOnWifiAccess.IsEnabled = true;
            errorMessageOnWifiAccess.IsVisible = true;
            bthLaunch.IsVisible = false;
            // The launch button stays enabled though hidden, so whileLoading does not block on it
            // here; only errorTry or IsBusy can.
            bthLaunch.IsEnabled = true;

            deactivatedMsgView.IsVisible = false;
            deactivatedMsgView.IsEnabled = false;
            expiredMsgView.IsVisible = false;
            expiredMsgView.IsEnabled = false;
            gridAppLoading.IsVisible = true;
            iscroll.IsEnabled = false; // Parent scroll
            refreshOnBtn.IsVisible = true;
            refreshOnBtn.IsEnabled = true;

            errorLayOut.IsVisible = false;

            // A refresh click shows the spinner and then loads a fresh MainPage through fading.
            bthRefresh.Clicked += (o, e) =>
            {
                loadingWidget.IsVisible = true;
                loadingWidget.IsRunning = true;
                fading.LoadApplication(new alroNex.MainPage());              
            };
        }

        /// <param name="str"></param>
        void DisplayContactAdmin(string str)
        {
            policyView.IsVisible = false;
            errorMessageOnWifiAccess.IsVisible = false;
            bthLaunch.IsVisible = false;
            errorMsgForBF.IsVisible = true;

            policyView.IsEnabled = false;
            errorMessageOnWifiAccess.IsEnabled = false;
            bthLaunch.IsEnabled = false;
            iscroll.IsEnabled = false;

            deactivatedMsgView.IsVisible = true;
            deactivatedMsgView.IsEnabled = true;
            adminMessage.IsVisible = true;

            errorMessageOnStoreAccess.IsVisible = true;

            errorMessageOnStoreAccess.IsEnabled = true;

            DynamicTextShowerService.ChangeTextSafe(forUserType, str);

        }

        /// <param name="str"></param>
        void DisplayExpiredSub(string str)
        {
            policyView.IsVisible = false;
            errorMessageOnWifiAccess.IsVisible = false;

            errorMessageOnStoreAccess.IsVisible = false;
            deactivatedMsgView.IsVisible = false;
            adminMessage.IsVisible = false;

            bthLaunch.IsVisible = false;

            DynamicTextShowerService.ChangeTextSafe(forAdminText, str);

            policyView.IsEnabled = false;
            errorMessageOnWifiAccess.IsEnabled = false;
            errorMessageOnStoreAccess.IsEnabled = false;
            bthLaunch.IsEnabled = false;
            expiredMsgView.IsEnabled = true;
            expiredMsgView.IsVisible = true;

            adminMessage.IsVisible = true;
            bthHelpExpired.IsVisible = true;
            bthHelpExpired.Clicked += OnCallSales;

        }

        /// <param name="cStat"></param>
        void DisplayStatus(bool cStat)
        {
            policyView.IsVisible = cStat;
            errorMessageOnWifiAccess.IsVisible = false;
            bthLaunch.IsVisible = cStat;
            bthLaunch.IsEnabled = cStat;

            errorMessageOnStoreAccess.IsVisible = false;
            deactivatedMsgView.IsVisible = false;
            deactivatedMsgView.IsEnabled = false;
            adminMessage.IsVisible = false;
            expiredMsgView.IsVisible = false;
            expiredMsgView.IsEnabled = false;

            // scroll container of the whole Hero Page
            iscroll.IsVisible = true;
            iscroll.IsEnabled = true;

            gridAppLoading.IsVisible = false;
            gridAppLoading.IsEnabled = false;
            
            refreshOnBtn.IsVisible = false;
            refreshOnBtn.IsEnabled = false;
            // Set again from cStat, as at the top.
            policyView.IsVisible = cStat;

            errorMessageOnWifiAccess.IsEnabled = false;
            errorLayOut.IsEnabled = false;
            loadingWidget.IsVisible = false;

           // keyboard
            searchInputEntry.IsEnabled = true;
            searchInputEntry.IsVisible = true;
          
        }

        async void OnCheckEnteredCode()
        {
            // Empty text is not null, so an empty entry still reaches the service, called with "".
            if (searchInputEntry.Text != null)
            {
                var results = await new ScannedItemsService().ReadScannedItemsOfStoreAsync(App.StoreObtained, searchInputEntry.Text.Trim());

                if (results != null)
                {
                    // Matching is exact and case-sensitive on the trimmed entry: " ABC " becomes
                    // "ABC", and only items whose ScanTrxnDetails equals "ABC" are passed to
                    // CheckResultPg.
                    var selectedBillToDisplay = (from scanned in results
                                                 where scanned.ScanTrxnDetails == searchInputEntry.Text.Trim()
                                                 select scanned).ToList();

                    if (selectedBillToDisplay.Count > 0)
                    {
                        await Navigation.PushModalAsync(new CheckResultPg(selectedBillToDisplay));
                    }
                    else
                    {
                        await DisplayAlert("Alert", "Transaction is not found. Please try again.", "OK");
                    }
                }
                else
                {
                    // A null result from the service is shown as the store not using the scanner,
                    // which is a separate message from an empty match.
                    await DisplayAlert("Alert", "This store is not active in using the scanner. Take a store FTP.", "OK");
                }
            }
        }

        /// <summary>
        /// Turn off the widgets that generate unwanted error and throw away headache in the console
        /// </summary>
        void InHibitWidgets()
        {
            forAdminText.IsVisible = false;
            adminMessage.IsVisible = false;

            // hide containers
            bthLaunch.IsEnabled = false;
            policyView.IsEnabled = false;
            policyView.IsVisible = false;
            gridAppLoading.IsVisible = false;
            gridAppLoading.IsEnabled = false;
            errorMessageOnWifiAccess.IsEnabled = false;
            errorMessageOnWifiAccess.IsVisible = false;
            errorMessageOnStoreAccess.IsVisible = false;

            deactivatedMsgView.IsVisible = false;
            deactivatedMsgView.IsEnabled = false;

            expiredMsgView.IsVisible = false;
            expiredMsgView.IsEnabled = false;

            refreshOnBtn.IsEnabled = false;
            refreshOnBtn.IsVisible = false;
        }

        async void OnLaunchDailyThrills(object sender, EventArgs e)
        {
            if (!whileLoading())
            {
                if (CheckInternet())
                {
                    // The scanner page gets a DailyThrillsPg plus a second ScannerPagePg that
                    // wraps its own DailyThrillsPg.
                    await Navigation.PushModalAsync(new ScannerPagePg(new DailyThrillsPg(),
                        new ScannerPagePg(
                           new DailyThrillsPg())));
                }
            }
        }

        /// <summary>
        /// Returns true while the page is still loading or busy
        /// </summary>
        bool whileLoading()
        {
            // Checks in order: a visible errorTry, then a disabled launch button, then the page's
            // IsBusy; any one of them means busy.
            if (errorTry.IsVisible == true)
            {
                return true;
            }
            else
            {
                if (bthLaunch.IsEnabled == false)
                {
                    return true;
                }

                if (this.IsBusy == true)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Same gate as the other navigation handlers: idle page first, then internet; a failed
        /// internet check shows the popup and nothing is pushed.
        /// </summary>
        async void OnGoRelaxing(object sender, EventArgs e)
        {
            if (!whileLoading())
            {
                if (CheckInternet())
                {
                    await Navigation.PushModalAsync(new RelaxPg());
                }
            }
        }

        /// <summary>
        /// Opens ForThrillsHeroPg modally once the page is idle and online.
        /// </summary>
        async void OnForTheDrivers(object sender, EventArgs e)
        {
            if (!whileLoading())
            {
                if (CheckInternet())
                {
                    await Navigation.PushModalAsync(new ForThrillsHeroPg());
                }
            }
        }

        /// <summary>
        /// Opens FeaturesPg modally once the page is idle and online.
        /// </summary>
        async void OnGoToFeatures(object sender, EventArgs e)
        {
            if (!whileLoading())
            {
                if (CheckInternet())
                {
                    await Navigation.PushModalAsync(new FeaturesPg());
                }
            }
        }

        async void OnCallSales(object sender, EventArgs e)
        {
            try
            {
                // Devices without a dialer get an alert, not an exception.
                if (PhoneDialer.CanMakePhoneCall)
                {
                    PhoneDialer.Open("09170000000");
                }
                else
                {
                    await DisplayAlert("Alert", "Calling your sales representative is not available on this device.", "OK");
                }
            }
            catch (Exception ex)
            {
                // The logging service's returned string, not the raw exception, is what the user
                // sees.
                var toshow = new ErrorLoggingService().SaveErrorLog(ex.Message, "OnCallSales");             
                await DisplayAlert("Alert", toshow, "OK");
            }
        }
    }
}
