/*
 * Shows a fixed web address in a WebView named Broswer, and shows lblload while a page is loading.
 * Back presses step back through the WebView's history, and the modal page closes only when there
 * is no earlier page to go back to.
 */
using System;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyAd : ContentPage
    {
        public WeeklyAd()
        {
            InitializeComponent();
            Broswer.Source = "https://www.shop.example/";
            
        }
        double startScale, currentScale;
        double xOffset, yOffset;

        protected override bool OnBackButtonPressed()
        {
            if (Broswer.CanGoBack)
            {
                Broswer.GoBack();
                // Returning true marks the back press as handled, so the platform does not also
                // close the page.
                return true;
            }

            Navigation.PopModalAsync();
            return true;
        }
        private void Broswer_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The label stays visible until Broswer_Navigated hides it.
            lblload.IsVisible = true;
        }
        private void Broswer_Navigated(object sender, WebNavigatedEventArgs e)
        { 
            lblload.IsVisible = false;

        }

        private void backbtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                Broswer.GoBack();
            }
            catch (Exception err)
            {
                DisplayAlert("Message", "Error. Try again.", "OK");
            }
        }
    }
    
}
