/*
 * Handles a tap by reading the tapped Syncfusion button's command parameter as a URI, such as a
 * phone link, and passing it to the platform launcher, with an alert if anything fails.
 */
namespace alroNex.Views
{
    using alroNex.Models;
    using alroNex.Services;
    using alroNex.ViewModels;
    using System;
    using System.ComponentModel;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class AboutPage : ContentPage
    {
        private async void OnPhoneCallButton_Clicked(object sender, EventArgs e)
        {
            // In an async void handler no caller can catch an escaping exception, so errors become
            // alerts here.
            try
            {
                // If the sender is not an SfButton or has no parameter, this is null and the tap
                // does nothing.
                string setStore = (sender as Syncfusion.XForms.Buttons.SfButton)?.CommandParameter?.ToString();
                if (!string.IsNullOrWhiteSpace(setStore))
                {
                    try
                    {
                        // A malformed string makes the Uri constructor throw, which the inner
                        // catch handles in the same way as a launcher failure.
                        await Launcher.OpenAsync(new Uri(setStore));
                    }
                    catch (Exception)
                    {
                        await this.DisplayAlert("Error", "Unable to open Call.", "OK");
                    }
                }
            }
            catch (Exception)
            {
                await this.DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }
    }
}
