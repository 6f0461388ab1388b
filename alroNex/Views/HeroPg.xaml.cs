/*
 * Drives the main customer screen. It binds a view model, fills the popup and carousel templates,
 * and on each appearance chooses between the offline and online barcode links depending on whether
 * a stored image is on disk; store data is loaded on the first appearance only. Buttons open
 * popups, place a phone call, open the profile or about pages, or start a camera scan. A scan asks
 * for camera permission on iOS and opens a ZXing scanner page. On the first result it closes the
 * scanner, rewrites the text into a 13-character item key based on barcode format and leading
 * digits, and looks the key up in the store's item table, showing the price popup on a hit and the
 * error popup on a miss.
 */
using System;
using ZXing.Net.Mobile.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using alroNex.Models;
using alroNex.ViewModels;
using alroNex.Services;
using CarouselView.FormsPlugin.Abstractions;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeroPg : ContentPage
    {
        /// <summary>
        /// The view model instance the XAML binds to. The handlers below read and call through this
        /// same field, so anything they change shows up in the bound UI.
        /// </summary>
        private MainScreeVM viewModel;
        /// <summary>
        /// Starts false and is set once the store data command has run, so returning to this page
        /// does not fetch store data again.
        /// </summary>
        bool updateflag;
        #region Constructor

        public HeroPg()
        {

            InitializeComponent();

            // Both the binding context and the field get the same instance, so bindings and
            // code-behind share one state.
            BindingContext = viewModel = new MainScreeVM();

            // The popup contents, banner slides and level steps come from the builders in the other HeroPg partial files.
            popupbarcode.PopupView.ContentTemplate = CreateBarcodeTemplate();
            // Each popup and list needs its template set here, before any handler can call Show or
            // the carousel renders items.
            popupbarcodesf.PopupView.ContentTemplate = CreateBarcodeSfTemplate();
            popupitemprice.PopupView.ContentTemplate = new DataTemplate(new ItemPriceTemplate().LoadDataTemplate);
            popupsocial.PopupView.ContentTemplate = new DataTemplate(LoadContactTemplate);
            heroCarousel.ItemTemplate = CreateHeroItemTemplate();
            stepProgress.ItemTemplate = CreateStepTemplate();
            // The social popup opens from a lambda instead of a named handler, so the handler
            // cannot be detached later.
            socialm.Clicked += (s, e) => popupsocial.Show();



        }


        #endregion
        #region Page control

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The two link flags below are always set as opposites. A null source (nothing stored
            // under that key) shows the online link, and any stored image shows the offline one.
            downloadedImage.Source = ImageService.GetFromDisk("alroNexCustomerKey");
            if (downloadedImage.Source == null)
            {
                viewModel.LinkBarcodeoffline = false;
                viewModel.LinkBarcodeonline = true;
            }
            else
            {
                viewModel.LinkBarcodeoffline = true;
                viewModel.LinkBarcodeonline = false;
            }

            // The flag is set after Execute returns, so the store data command is queued at most
            // once for this page instance.
            if (!updateflag)
            {
                viewModel.GetStoreDataCommand.Execute(null);
                updateflag = true;
            }
        }

        /// <summary>
        /// Returning true marks the hardware back press as handled, so the page stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Warning: You do not get a chance to modify the navigation stack here
            // This method is only here to catch a click on the hardware back-button
            return true;
        }

        private void cardviewoffer_CardTapped(object sender, TappedEventArgs e)
        {
            // The alert task is not awaited, so this handler returns right away.
            DisplayAlert("Msg", "Testing card", "OK");
        }
        #endregion
        #region events
        private async void btnFB_Clicked(object sender, EventArgs e)
        {


        }
        /// <summary>
        /// Vibrate is called twice, first with its default length and then for 100 ms, before the
        /// barcode popup opens. Any exception from vibration or the popup appears as an alert
        /// instead of escaping the handler.
        /// </summary>
        private void btnShowBarcode_Clicked(object sender, EventArgs e)
        {
            try
            {
                Vibration.Vibrate();
                Vibration.Vibrate(TimeSpan.FromMilliseconds(100));
                popupbarcode.Show();

            }
            catch (Exception exp)
            {
                DisplayAlert("Msg", exp.Message, "OK");
            }
        }


        private void btnPhone_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Call failures are shown to the user as an alert with the exception message.
                viewModel.PlacePhoneCall();
            }
            catch (Exception exp)
            {
                DisplayAlert("Msg", exp.Message, "OK");
            }
        }

        private void btnProfile_Clicked(object sender, EventArgs e)
        {
            // The profile page receives the view model's MainUser2 object and not a copy made
            // here.
            Navigation.PushAsync(new CustProfilePg(viewModel.MainUser2));
        }
        /// <summary>
        /// Opens the camera scanner with navigation push and handles the first scan result.
        /// GetProductPrice_Clicked calls it when the price popup is not open.
        /// </summary>
        private async void ScanItem()
        {
            try
            {
                // The permission check runs only on iOS. If permission is still not granted after
                // the request, the method shows an alert and returns before any scanner page is
                // pushed.
                if (Device.RuntimePlatform == Device.iOS)
                {

                    var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        // The rationale alert is extra and does not stop the flow; the request
                        // below is still made.
                        if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Camera))
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Camera Unavailable", "Maple Grocer requires the camera permission", "OK");
                        }

                        var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Camera);

                        if (results[Plugin.Permissions.Abstractions.Permission.Camera] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Camera Unavailable", "Maple Grocer requires the camera permission", "OK");
                            return;
                        }

                    }
                }


                // The overlay texts are set after the page is pushed, on the same page instance.
                var scanner = new ZXingScannerPage();
                await Navigation.PushAsync(scanner);
                scanner.DefaultOverlayTopText = "SCAN YOUR ITEM";
                scanner.DefaultOverlayBottomText = "THEN PROCEED";

                scanner.OnScanResult += (result) =>
                {
                    // One result is enough: the camera would report the same label again while the page closes.
                    scanner.IsScanning = false;

                    // Popping the page and showing popups is dispatched to the main thread, since
                    // the scan callback is not assumed to run there. The page is popped before the
                    // lookup, so the popups appear over this page.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {

                        await Navigation.PopAsync();

                        if (result != null)
                        {
                            string barCode = "";
                            //UPC , 12 long
                            if (result.BarcodeFormat == ZXing.BarcodeFormat.UPC_A)
                            {
                                // For 12-digit UPC-A text starting with "2", only the first six
                                // digits are kept between fixed zeros. For example, "212345678901"
                                // becomes "00" + "212345" + "00000" = "0021234500000".
                                if (result.Text.StartsWith("2"))
                                {
                                    //this store sells items that doesnt have a upc
                                    barCode = "00" + result.Text.Substring(0, 6) + "00000";
                                }
                                else if (result.Text.Substring(0, 3) == "722")
                                {
                                    //acutal upc
                                    barCode = "0" + result.Text;
                                }
                                else
                                {
                                    //may not mean the same 
                                    string barCode3 = result.Text;
                                    // The last character is dropped and the remaining 11 are
                                    // left-padded to 13. For example, "012345678905" becomes
                                    // "01234567890" and then "0001234567890".
                                    barCode3 = barCode3.Substring(0, barCode3.Length - 1);
                                    barCode = new string('0', 13 - barCode3.Length) + barCode3;

                                }

                            }
                            //EAN , 13 long
                            else if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13)
                            {
                                // Text starting with "08" loses its last two characters. The first
                                // four are kept, followed by six zeros and the last remaining
                                // character, and then padded. For example, "0812345678901" becomes
                                // "08123456789", then "08120000009", then "0008120000009".
                                if (result.Text.Substring(0, 2) == "08")
                                {
                                    //its a 14 barcode with pack amount and check digit
                                    string barCode3 = result.Text.Substring(0, result.Text.Length - 2);
                                    string barCode4 = barCode3.Substring(0, 4) + "000000" + barCode3.Substring(barCode3.Length - 1, 1);
                                    barCode = new string('0', 13 - barCode4.Length) + barCode4;
                                }
                                else
                                {
                                    // Other EAN-13 text keeps digits 0–2 and 3–5 with five zeros
                                    // between them, giving 11 characters that are padded to 13.
                                    // For example, "4901234567894" becomes "49000000123", then
                                    // "0049000000123".
                                    string barCode3 = result.Text.Substring(0, 3) + "00000" + result.Text.Substring(3, 3);
                                    barCode = new string('0', 13 - barCode3.Length) + barCode3;
                                }



                            }
                            //Code128 , varying length , remove if have remaing space 
                            else if (result.BarcodeFormat == ZXing.BarcodeFormat.CODE_128)
                            {
                                // Code 128 text with either of these prefixes is used unchanged
                                // and can be any length.
                                if (result.Text.StartsWith("729") || result.Text.StartsWith("471"))
                                {
                                    barCode = result.Text;
                                }
                                else
                                {
                                    // Otherwise the last character is dropped before padding. For
                                    // example, "12345678" becomes "1234567" and then
                                    // "0000001234567".
                                    string barCode3 = result.Text;
                                    barCode3 = barCode3.Substring(0, barCode3.Length - 1);
                                    // Zeros pad the trimmed text to 13 characters; a longer text
                                    // gets none.
                                    barCode = new string('0', Math.Max(0, 13 - barCode3.Length)) + barCode3;
                                }

                            }

                            //add barcode into the string item
                            if (!String.IsNullOrEmpty(barCode))
                            {
                                // The lookup table name is the current store's table prefix
                                // followed by "ItemList". Any barcode format other than the three
                                // above leaves barCode empty, so nothing is looked up or shown.
                                var masterTable = viewModel.MainStore2.MainTableName + "ItemList";

                                // GetItemMaster2 reports success as a bool. The price popup is
                                // then expected to show whatever item the view model loaded, and a
                                // false result opens the error popup.
                                if (await viewModel.GetItemMaster2(viewModel.MainStore2.PartitionKey, barCode, masterTable))
                                {
                                    popupitemprice.Show();
                                }
                                else
                                {
                                    popupsError.Show();
                                }

                            }

                        }
                    });



                };

            }
            catch (Exception)
            {
                DisplayAlert("Message", "Ooop!...Something went wrong. Conctact a store representative for more information", "OK");
            }

        }
        /// <summary>
        /// Works like ScanItem but pushes the scanner modally with a custom CANCEL overlay. It uses
        /// the view model's MainStore and GetItemMaster instead of MainStore2 and GetItemMaster2,
        /// and has fewer UPC and Code 128 branches.
        /// </summary>
        private async void scanitemtest()
        {
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {

                    var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Camera))
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Camera Unavailable", "Maple Grocer requires the camera permission", "OK");
                        }

                        var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Camera);

                        if (results[Plugin.Permissions.Abstractions.Permission.Camera] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Camera Unavailable", "Maple Grocer requires the camera permission", "OK");
                            return;
                        }

                    }
                }

                //create a custom cancel button 
                StackLayout stackcustomtest = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                Button cancelbtn = new Button()
                {
                    Text = "CANCEL",
                };
                // The cancel button pops the modal stack, which works here because the scanner is
                // pushed with PushModalAsync.
                cancelbtn.Clicked += Abort_Clicked;
                stackcustomtest.Children.Add(cancelbtn);





                //cancel button

                var scanner = new ZXingScannerPage(null, stackcustomtest);
                await Navigation.PushModalAsync(scanner);
                scanner.DefaultOverlayTopText = "SCAN YOUR ITEM";
                scanner.DefaultOverlayBottomText = "THEN PROCEED";


                scanner.OnScanResult += (result) =>
                {
                    // Scanning stops on the first result, so the page is popped only once.
                    scanner.IsScanning = false;

                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {

                        await Navigation.PopModalAsync();

                        if (result != null)
                        {
                            string barCode = "";
                            //UPC , 12 long
                            if (result.BarcodeFormat == ZXing.BarcodeFormat.UPC_A)
                            {
                                // Unlike ScanItem, there is no separate "722" case here, so such
                                // UPC text takes the drop-last-character path.
                                if (result.Text.StartsWith("2"))
                                {
                                    //this store sells items that doesnt have a upc
                                    barCode = "00" + result.Text.Substring(0, 6) + "00000";
                                }
                                else
                                {
                                    string barCode3 = result.Text;
                                    barCode3 = barCode3.Substring(0, barCode3.Length - 1);
                                    barCode = new string('0', 13 - barCode3.Length) + barCode3;

                                }

                            }
                            //EAN , 13 long
                            else if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13)
                            {
                                // This uses the same "08" pack-code reshaping as ScanItem, giving
                                // 13 characters from 13-digit input.
                                if (result.Text.Substring(0, 2) == "08")
                                {
                                    //its a 14 barcode with pack amount and check digit
                                    string barCode3 = result.Text.Substring(0, result.Text.Length - 2);
                                    string barCode4 = barCode3.Substring(0, 4) + "000000" + barCode3.Substring(barCode3.Length - 1, 1);
                                    barCode = new string('0', 13 - barCode4.Length) + barCode4;
                                }


                                else
                                {
                                    string barCode3 = result.Text.Substring(0, 3) + "00000" + result.Text.Substring(3, 3);
                                    barCode = new string('0', 13 - barCode3.Length) + barCode3;
                                }


                            }
                            //Code128 , varying length , remove if have remaing space 
                            else if (result.BarcodeFormat == ZXing.BarcodeFormat.CODE_128)
                            {
                                // Every Code 128 result is trimmed and padded here, with no prefix
                                // that keeps the text unchanged. Math.Max stops the padding count
                                // from going negative for text longer than 14 characters.
                                string barCode3 = result.Text;
                                barCode3 = barCode3.Substring(0, barCode3.Length - 1);
                                barCode = new string('0', Math.Max(0, 13 - barCode3.Length)) + barCode3;

                            }

                            //add barcode into the string item
                            if (!String.IsNullOrEmpty(barCode))
                            {
                                // This reads MainStore, not MainStore2, so this path can query a
                                // different store table than ScanItem does.
                                var masterTable = viewModel.MainStore.MainTableName + "ItemList";

                                // The same bool result decides between the price popup and the
                                // error popup.
                                if (await viewModel.GetItemMaster(viewModel.MainStore.PartitionKey, barCode, masterTable))
                                {
                                    popupitemprice.Show();
                                }
                                else
                                {
                                    popupsError.Show();
                                }

                            }

                        }
                    });



                };

            }
            catch (Exception)
            {
                DisplayAlert("Message", "Ooop!...Something went wrong. Conctact a store representative for more information", "OK");
            }
        }

        private void Abort_Clicked(object sender, EventArgs e)
        {
            // Popping is dispatched to the main thread and closes the top modal page, which is the
            // scanner pushed by scanitemtest.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {

                await Navigation.PopModalAsync();


            });
        }
        /// <summary>
        /// Looks up fixed partition, barcode and table values and opens the price popup only when
        /// the lookup succeeds. A failed lookup shows nothing.
        /// </summary>
        private async void getmyprice()
        {
            if (await viewModel.GetItemMaster("kp952u15", "0000000000001", "azCustomerItemList"))
            {
                popupitemprice.Show();
            }

        }
        private async void GetProductPrice_Clicked(object sender, EventArgs e)
        {
            // If the price popup is already open, Show is called on it again and no scan starts.
            // Only a closed popup leads to a new scan.
            if (this.popupitemprice.IsOpen)
            {
                popupitemprice.Show();

            }
            else
            {
                ScanItem();

            }



        }
        private async void txtAbout_Clicked(object sender, EventArgs e)
        {
            // The social popup is dismissed first so it does not stay open behind the modal about
            // page.
            popupsocial.Dismiss();
            await Navigation.PushModalAsync(new AboutPage());
        }
        private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
        {

        }




        #endregion



    }
}
