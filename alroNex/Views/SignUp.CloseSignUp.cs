/*
 * Closes the sign-up page by popping it off the modal navigation stack, and shows an alert if
 * popping throws.
 */
using System;
using System.Net.Http.Headers;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static alroNex.App;

namespace alroNex.Views
{
    public partial class SignUp : ContentPage
    {
        /// <summary>
        /// Callers cannot await this async void method, so failures are handled here.
        /// </summary>
        public async void CloseSignUp()
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
                DisplayAlert("Alert", "Error. Try again.", "Ok");
            }
        }
    }
}
