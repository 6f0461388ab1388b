using System;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyAdPg : ContentPage
    {
        /// <summary>
        /// Stays empty with the parameterless constructor, and the click handler then opens the
        /// fixed flyer address.
        /// </summary>
        string mylink = "";
        public WeeklyAdPg()
        {
            InitializeComponent();
        }

        public WeeklyAdPg(string link)
        {
            InitializeComponent();
            mylink = link;
        }



        async void ShowWeeklySale_Clicked(object sender, System.EventArgs e)
        {
            try
            {
       
                // Opens the flyer outside the app in the platform's preferred browser; the fixed
                // address is used when no link was given.
                await Browser.OpenAsync(string.IsNullOrEmpty(mylink) ? "https://storage.shop.example/weeklysale/weekly-ad.pdf?sig=YOUR_SAS_SIGNATURE" : mylink, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception err)
            {

            }




        }
    }
}
