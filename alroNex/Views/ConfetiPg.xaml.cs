/*
 * Shows a name and, when the button is tapped, signs in to Firebase with the email and password
 * handed to the four-argument constructor. A successful sign-in stores a refreshed auth as JSON in
 * preferences, copies the user's display name into App.CustId and opens MasterTab modally.
 * Failures are shown as an alert, and the hardware back button is blocked.
 */
using Firebase.Auth;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfetiPg : ContentPage
    {
        /// <summary>
        /// Empty unless the four-argument constructor set them; while either is empty, tapping the
        /// button does nothing.
        /// </summary>
        string Email = "";
        string Password = "";
        public ConfetiPg()
        {
            InitializeComponent();
        }
        public ConfetiPg(string prmname) 
        {
            InitializeComponent();
            lblname.Text = prmname;
        }
        public ConfetiPg(string prmname,string email,string psw,string webapi)
        {
            InitializeComponent();
            lblname.Text = prmname;
            Email = email;
            Password = psw;
        }
        private async void btnletgo_Clicked(object sender, EventArgs e)
        {
            LogInFromConfet();
        }

        private async void LogInFromConfet()
        {

            var client = new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi));
            try
            {

                if (!string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password))
                {

                 var auth = await client.SignInWithEmailAndPasswordAsync(Email, Password);
                    // The auth is refreshed after sign-in, and the result is serialized for
                    // storage under the preference key below.
                    var jsonser = JsonConvert.SerializeObject(await auth.GetFreshAuthAsync());

                    Preferences.Set("myFirebaseFreshToken", jsonser);

                    string token = auth.FirebaseToken;

                    App.CustId = auth.User.DisplayName;
                    // MasterTab opens only when sign-in produced a non-empty token.
                    if (!string.IsNullOrEmpty(token))
                    {


                        await Navigation.PushModalAsync(new MasterTab());

                    }

                }
            }
            catch (Exception ex)
            {


                // Exceptions from sign-in, refresh or navigation all end up here as an alert with
                // the exception message.
                DisplayAlert("Alert", ex.Message, "OK");

            }
        }


        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the user cannot leave this page with the
            // back button.
            return true;
        }

    }
}
