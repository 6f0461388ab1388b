using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
#if false // another app's namespace
using Wallet.Models;
#endif
using ZXing.Net.Mobile.Forms;
using ZXing;
using Twilio;
using Twilio.Types;
using Twilio.Rest.Api.V2010.Account;
using System.Net.Http;
using System.Net.Http.Headers;
using Firebase.Auth;
using Azure.Storage.Blobs;
using Azure;
using Azure.Storage.Blobs.Models;
using Plugin.FirebasePushNotification;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Label = Xamarin.Forms.Label;
namespace alroNex.Views
{
    public partial class SignUp : ContentPage
    {

#if false // another app's constructor (analytics, loader, language)
        #region Constructors
      
      /// <summary>
      /// Initializes the sign-up page.
      /// </summary>
		public SignUp()
		{
			InitializeComponent ();
			try
			{

                AnalyticsHelper.SendAnalytics("SignUp page Views");

                App.IsPageloaded = true;
				(App.Current as App).customLoader.IsVisible = true;
				(App.Current as App).customLoader.IsBusy = true;
				BindingContext = this;
				App.IsPageloaded = true;
                this.Title = ControlLanguage.language.SignUp;
				loader.IsRunning = false;
                btnproceedbarcode.Text = ControlLanguage.language.Proceed;

               


                #if __ANDROID__
                this.Padding = new Thickness(0, DependencyService.Get<iStatusBarHeight>().GetStatusBarHeight(), 0, 0);
                #endif
                if (UpdatedStatingPage.favourite == "en")
                {
                    label1.Text = "Your profile exists. Click on proceed to complete installation.";
                }
                else if (UpdatedStatingPage.favourite == "fr")
                {
                    label1.Text = "Votre profil a été trouvé. Appuyez sur Confirmer pour continuer.";

                }
               
                hideshowbarcodeScanner();

            }
            catch (Exception err)
            {
                App.errinf = err.Message + " InnerException: " + err.InnerException + "   *****stacktrace: " + err.StackTrace;
				App.page = "SignUp.cs Constructor";
				DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
				App.ShowError();
            }
		}
        #endregion
#endif

        #region CreateProceedTemplate
        /// <summary>
        /// Builds the template that shows the rewards title, the profile message and the proceed button.
        /// </summary>
        /// <returns>the template</returns>
        private DataTemplate CreateProceedTemplate()
        {
            return new DataTemplate(() =>
            {
                Label titleLabel = new Label
                {
                    Text = "alroNex Rewards",
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 18,
                    TextColor = Color.Black
                };

                Label messageLabel = new Label
                {
                    Text = "Your profile exists. Click on proceed to complete installation.",
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontSize = 18
                };

                SfLinearGradientBrush gradient = new SfLinearGradientBrush();
                gradient.GradientStops.Add(new SfGradientStop { Color = Color.OrangeRed, Offset = 0 });
                gradient.GradientStops.Add(new SfGradientStop { Color = Color.OrangeRed, Offset = 1 });

                SfButton proceedButton = new SfButton
                {
                    StyleId = "btnproceedbarcode",
                    Margin = new Thickness(0, 20, 0, 0),
                    Text = "PROCEED",
                    TextColor = Color.White,
                    IsVisible = true,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    WidthRequest = 100,
                    CornerRadius = new Thickness(20),
                    BackgroundGradient = gradient
                };
                proceedButton.Clicked += btnproceed_Clicked;

                StackLayout buttonStack = new StackLayout
                {
                    Margin = new Thickness(0, 15, 0, 0)
                };
                buttonStack.Children.Add(messageLabel);
                buttonStack.Children.Add(proceedButton);

                StackLayout contentStack = new StackLayout
                {
                    Margin = new Thickness(20)
                };
                contentStack.Children.Add(titleLabel);
                contentStack.Children.Add(buttonStack);

                StackLayout rootStack = new StackLayout
                {
                    HeightRequest = 300
                };
                rootStack.Children.Add(contentStack);

                return rootStack;
            });
        }
        #endregion

#if false // another app's wallet pages (QR proceed, web redirect, store details, image popup)
        #region btnproceed_Clicked
        /// <summary>
        /// This function provides a mechanism to check if user input data is valid. And redirect to the next page if so.
        /// </summary>
        /// <param name="sender">button object which invokes this event</param>
        /// <param name="e">click event</param>
        private async void btnproceed_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (UpdatedStatingPage.role == "User")
                {
                    if (barcodeid.Text == "1")
                    {

                        (App.Current as App).customLoader.IsVisible = true;
                        (App.Current as App).customLoader.IsBusy = true;
                        NavigateToWebforConsumerRedirect();
                       
                    }
                    else
                    {

                        App.ShowError1(ControlLanguage.language.Error, ControlLanguage.language.AQRcodeinvalidpleasescantherightQRcode, ControlLanguage.language.Proceed);



                    }


                }
                else
                {
                    

                    await Navigation.PushAsync(new SignUpAdditional());
                }
                   
                
              
            }
            catch (Exception err)
            {
                App.errinf = err.Message + " InnerException: " + err.InnerException + "   *****stacktrace: " + err.StackTrace;
                App.page = "SignUp.cs btnproceed_Clicked";
                DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
                App.ShowError();
            }
       


            
        }
        #endregion

        #region NavigateToWebforConsumerRedirect

        /// <summary>
        /// Redirect To Web For Consumer
        /// </summary>
        /// <returns>Its a void function</returns>
        private void NavigateToWebforConsumerRedirect()
        {
            try
            {
                string storename = UpdatedStatingPage.StoreName;
                string Identifier = UpdatedStatingPage.Identifier;

                Uri WizredirectURl = new Uri(string.Format("https://wiz.{0}.com/consumers/login?redirectUri=/consumers/{1}/{2}?noInstall=true", basepageWallet.successCallback, UpdatedStatingPage.TenantId, Identifier));

                (App.Current as App).customLoader.IsVisible = false;
                (App.Current as App).customLoader.IsBusy = false;

                App.Current.MainPage = new NewMenu(WizredirectURl.ToString(), stackhide);


            }

            catch (Exception exp)
            {
                App.errinf = exp.Message + " InnerException: " + exp.InnerException + "   *****stacktrace: " + exp.StackTrace;
                App.page = "UpdatedstartingPage.cs NavigateToWebforConsumerRedirect";
                DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
                App.ShowError();
            }
        }

        #endregion

        #region hideshowbarcodeScanner()
        /// <summary>
        /// Shows the scan button and QR image for users and hides them for other roles.
        /// </summary>
        private void hideshowbarcodeScanner()
        {
            try
            {
                if (UpdatedStatingPage.role == "User")
                {
                    btnproceedbarcode.Text = ControlLanguage.language.ScanNow;
                    btnproceedbarcode.IsVisible = true;
                    label1.Text = ControlLanguage.language.Barcodemessage;
                    imagemain.Source = UpdatedStatingPage.QRImagelink;
                    UpdatedStatingPage.QRImagelink = null;
                }
                else
                {
                    btnproceedbarcode.IsVisible = false;
                    ColorGradientView.IsVisible = false;
                }
            }
            catch (Exception exp)
            {
                App.errinf = exp.Message + " InnerException: " + exp.InnerException + "   *****stacktrace: " + exp.StackTrace;
                App.page = "SignUp.cs hideshowbarcodeScanner";
                DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
                App.ShowError();
            }
        }
        #endregion

        #region btnproceedoff_Clicked
        /// <summary>
        /// Fetches the store specific details and opens the main menu if they were received.
        /// </summary>
        /// <param name="sender">button object which invokes this event</param>
        /// <param name="e">click event</param>
        private async void btnproceedoff_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                
                    string sURLBarCode = await
              DependencyService.Get<HelperFunctionForGetRequest>()
                              .GetRequestFunctionAsync("https://apigetteststore001.{0}.com/api/GetStoreSpecificDetails/",
                              UpdatedStatingPage.TenantId, UpdatedStatingPage.authtoken, "values", "instalementfalse");

                if (sURLBarCode != "NOK")
                {

                    Dashboard.Storespecificinstallmentoff = sURLBarCode;
                    Application.Current.MainPage = new NewMenu();



                }
                else
                {
                    (App.Current as App).customLoader.IsBusy = false;
                    (App.Current as App).customLoader.IsVisible = false;
                    App.ShowError();
                }

            }
            catch (Exception ex)
            {
                App.errinf = ex.Message + " InnerException: " + ex.InnerException + "   *****stacktrace: " + ex.StackTrace;
				App.page = "SignUp.cs btnproceedoff_Clicked";
				DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
				App.ShowError();
            }
        }
        #endregion

        #region imagemain_Tapped
        /// <summary>
        /// This event triggers if a user clicks on the Wallet image and causes a popup to be displayed of the installed image
        /// </summary>
        /// <param name="sender">main user wallet image source</param>
        /// <param name="e">user click on image event</param>
        private void imagemain_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
              
                    popupimage.Source = imagemain.Source;
                    popuplayoutBalanceTransServices.IsOpen = true;
                
                
               
            }
            catch (Exception exp)
            {


                App.errinf = exp.Message + " InnerException: " + exp.InnerException + "   *****stacktrace: " + exp.StackTrace;
                App.page = "SignUp.cs imagemain_Tapped";
                DependencyService.Get<HelperFunctionForSaveErrorDetails>().HelperAPICall(App.errinf, App.page);
                App.ShowError();
            }
        }
        #endregion



        #region 
        private void close(object sender, TappedEventArgs e)
        {
            if (popuplayoutBalanceTransServices.IsOpen == true)
            {
                popuplayoutBalanceTransServices.IsOpen = false;
            }
        }
        #endregion
#endif
    }
}
