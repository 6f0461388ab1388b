/*
 * Signs a user in to Firebase with email and password. On success it stores the refreshed auth as
 * JSON in Preferences, sets App.CustId, saves the credentials to SecureStorage and opens MasterTab
 * modally. OnAppearing shows the offline key card only when an image is saved on disk, and fills
 * the fields from SecureStorage when both stored values exist. The page also opens the SignUp page
 * and sends password-reset emails. Each handler sets the view model's IsBusy before its async work
 * and clears it on its exit paths.
 */
using Firebase.Auth;
using Newtonsoft.Json;
using alroNex.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SigningPg : ContentPage
    {
        /// <summary>
        /// Shared by all handlers: Email and Password are read from it, and IsBusy is toggled
        /// around each async call.
        /// </summary>
        SigninVM viewModel;

        public SigningPg()
        {
            InitializeComponent();
            BindingContext = viewModel = new SigninVM();
        }
        /// <summary>
        /// Pre-fills the email field, but OnAppearing replaces it when both a stored username and a
        /// stored password are non-empty.
        /// </summary>
        public SigningPg(string email)
        {
            InitializeComponent();
            BindingContext = viewModel = new SigninVM();
            txtemail.Text = email;
        }

        protected async override void OnAppearing()
        {
            try
            {
                // GetFromDisk is looked up under a fixed key, and a null Source means no key image
                // is saved, so the card is hidden.
                downloadedImage.Source= Services.ImageService.GetFromDisk("alroNexCustomerKey");
                if(downloadedImage.Source==null)
                {
                    cardkeyOffline.IsVisible = false;
                }
                else
                {
                    cardkeyOffline.IsVisible = true;
                }


                // Each retrieval returns null on failure, so a missing or unreadable value simply
                // skips the pre-fill below.
                var user = await RetrieveUsernameAsync();
                var password = await RetrievePasswordAsync();

                if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
                {

                    txtemail.Text = user;
                    txtpass.Text = password;

                }
            }
            catch (Exception)
            {

                // Any failure in the image lookup or credential retrieval hides the card and
                // leaves the fields as they were.
                cardkeyOffline.IsVisible = false;
            }


        }

        async void btnSigning_Clicked(object sender, EventArgs e)
        {
            viewModel.IsBusy = true;
            try
            {
                await Navigation.PushModalAsync(new Views.SignUp());
                // IsBusy is cleared only after the modal push has completed.
                viewModel.IsBusy = false;
            }
            catch (Exception)
            {
                viewModel.IsBusy = false;
                DisplayAlert("Msg", "Error. Trying again.", "OK");
            }


        }

        async void btnNew_Clicked(object sender, EventArgs e)
        {
            // Built from App.Firebasewebapi before the try block, so an exception here is not
            // caught by the handlers below.
            var authProvider = new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi));

            try
            {
                if (!String.IsNullOrEmpty(viewModel.Email) && !string.IsNullOrEmpty(viewModel.Password))
                {
                    viewModel.IsBusy = true;

                    // The email is trimmed before sign-in but the password is passed unchanged.
                    var auth = await authProvider.SignInWithEmailAndPasswordAsync(viewModel.Email.Trim(), viewModel.Password);

                    // The refreshed auth object is serialized whole and kept under
                    // "myFirebaseFreshToken" in Preferences.
                    var content = await auth.GetFreshAuthAsync();
                    var serializedcontent = JsonConvert.SerializeObject(content);
                    Preferences.Set("myFirebaseFreshToken", serializedcontent);

                    var firebaseToken = auth.FirebaseToken;
                    // The user's DisplayName is used as the customer id for the rest of the app.
                    App.CustId = auth.User.DisplayName;            // I save this in App.cs since will not chage during login lifecycli

                    

                    // Credentials are saved and MasterTab opened only when a non-empty token came
                    // back.
                    if (!string.IsNullOrEmpty(firebaseToken))
                    {
                        await StoreCredentialsAsync(viewModel.Email, viewModel.Password);
                        viewModel.IsBusy = false;

                       
                       

                        await Navigation.PushModalAsync(new MasterTab());

                    }
                }
                else
                {
                    viewModel.IsBusy = false;
                    await DisplayAlert("Alert", "Please enter email and password.", "OK");

                }

            }
            catch (FirebaseAuthException fb)
            {
                viewModel.IsBusy = false;

                // An Undefined reason gets a generic hint, and any other reason is shown by its
                // enum name.
                if(fb.Reason == Firebase.Auth.AuthErrorReason.Undefined)
                {
                    await DisplayAlert("Alert", "Please check your email, password and internet connection before logging in.", "OK");
                }
                else
                {
                    await DisplayAlert("Alert", fb.Reason.ToString(), "OK");
                }
            }
            catch (Exception ex)
            {
                viewModel.IsBusy = false;
                DisplayAlert("Alert", ex.Message, "OK");

            }

        }


        async void btnForgotPsw_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The check uses the view model's Email and the API key, while the reset request
                // below sends the text field's trimmed value.
                if (!string.IsNullOrEmpty(viewModel.Email.Trim()) && !string.IsNullOrEmpty(App.Firebasewebapi))
                {
                    viewModel.IsBusy = true;

                    var authProvider = new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi));

                    await authProvider.SendPasswordResetEmailAsync(txtemail.Text.Trim());

                    viewModel.IsBusy = false;
                
                    await DisplayAlert("Alert", "Email sent! Please check your email (Main Inbox,Junk and Spam folders) . It will include a link that will allow you to create a new password for your account", "Ok");


                }
                else
                {
                    await DisplayAlert("Alert", "Please enter email and try again.", "Ok");
                }

            }
            catch (FirebaseAuthException ex)
            {
                viewModel.IsBusy = false;
                await DisplayAlert("Alert", ex.Reason.ToString(), "OK");
            }
            catch (Exception ex)
            {
                viewModel.IsBusy = false;
                DisplayAlert("Alert", ex.Message, "OK");

            }


        }

        /// <summary>
        /// Writes the fields' current text under "Username" and "Password", the keys the two
        /// retrieval methods read, and ignores any storage failure.
        /// </summary>
        async Task StoreCredentialsAsync(string username, string password)
        {
            try
            {
                // Store the username and password using SecureStorage

                await SecureStorage.SetAsync("Username", txtemail.Text);
                await SecureStorage.SetAsync("Password", txtpass.Text);

            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Returns null on any storage exception, so OnAppearing falls back to empty fields.
        /// </summary>
        async Task<string> RetrieveUsernameAsync()
        {
            try
            {
                return await SecureStorage.GetAsync("Username");
            }
            catch (Exception)
            {

                return null;

            }

        }

        async Task<string> RetrievePasswordAsync()
        {
            try
            {
                return await SecureStorage.GetAsync("Password");
            }
            catch (Exception ex)
            {
                // Unlike the username lookup, the failure message is written to the console before
                // returning null.
                Console.WriteLine($"Error retrieving password: {ex.Message}");
                return null;
            }
        }
    }
}
