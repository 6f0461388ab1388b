/*
 * Code-behind for a page that shows the app version, loads store data through its view model the
 * first time it appears, and handles taps from the store list and its popups. Buttons pass their
 * data through CommandParameter: an hours list is shown as an alert, an address is opened as a
 * URI, and a phone number is dialed after confirmation. Selecting a store sets the view model's
 * SelectedStore and then opens the details popup. Two flags on the view model switch between the
 * store hours and pharmacy hours panels. Exceptions in the handlers are caught and reported with a
 * generic alert.
 */
using alroNex.ViewModels;
using alroNex.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Essentials;
using alroNex.Models;
using SelectionChangedEventArgs = Xamarin.Forms.SelectionChangedEventArgs;

namespace alroNex.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// The same instance is the BindingContext, so changes made here reach the bound controls.
        /// </summary>
        readonly AboutViewModel viewModel;
        /// <summary>
        /// OnAppearing runs every time the page is shown again, so this flag limits the store data
        /// load to once per page instance.
        /// </summary>
        bool updateflag;
        public AboutPage()
        {
            InitializeComponent();
            BindingContext = viewModel = new AboutViewModel();
            txtversion.Text = AppInfo.Version.ToString();
        }

        void btnTermsabout_Clicked(object sender, EventArgs e)
        {
            TermsPopupAbout.Show();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            if (!updateflag)
            {
                viewModel.GetStoreDataCommand.Execute(null);
                updateflag = true;
            }
        }
        async void ShowHoursButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                var button = (SfButton)sender;
                // If the parameter is not a List<DayHours>, the cast throws and the outer catch
                // shows the generic alert.
                var dayHoursList = (List<DayHours>)button.CommandParameter;
                // Two entries would produce text such as "Monday: 9-5, Tuesday: 10-4".
                var hoursString = string.Join(", ", dayHoursList.Select(h => $"{h.DayOfWeek}: {h.Hours}"));
                // Show hoursString in an alert dialog or other UI component
                await DisplayAlert("Store Hours", hoursString, "OK");
            }
            catch (Exception ex)
            {

                await DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }
        private async void btnMap_Clicked(object sender, EventArgs e)
        {
            try
            {
                var button = (SfButton)sender;
                var address = (string)button.CommandParameter;
                // A null or blank address does nothing and shows no message.
                if (!string.IsNullOrWhiteSpace(address))
                {


                    try
                    {
                        // The address must be an absolute URI string, because a relative one makes
                        // the Uri constructor throw and the inner catch reports "Unable to open
                        // Map."
                        await Launcher.OpenAsync(new Uri(address));

                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error", "Unable to open Map.", "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }

        private async void btnCall_Clicked(object sender, EventArgs e)
        {
            try
            {
                // If sender is not an SfButton, 'as' gives null, the next line throws, and the
                // outer catch handles it.
                var button = sender as SfButton;
                var phoneNumber = button.CommandParameter as string;
                if (!string.IsNullOrWhiteSpace(phoneNumber))
                {
                    // The confirmation is shown on the application's main page rather than on this
                    // page, and dialing only happens if the user picks "Ok".
                    if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                                "Make a Phone Call", $"Are you sure you want to call {phoneNumber}?", "Ok", "Cancel"))
                    {
                        try
                        {
                            // A dialer that cannot start the call shows the call error.
                            PhoneDialer.Open(phoneNumber);
                        }
                        catch (Exception ex)
                        {
                            await DisplayAlert("Error", "Unable to make the call.", "OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                await DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }

        void CollectionView_SelectionChanged(System.Object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only the first selected item is used, and an item that is not a StoresContact is
                // ignored.
                var selectedItem = e.CurrentSelection.FirstOrDefault() as StoresContact;
                if (selectedItem != null)
                {
                    // SelectedStore is set before Show so the popup opens with this store's data.
                    viewModel.SelectedStore = selectedItem;

                    PopupstoreDetails.Show();
                    // Clearing the selection lets the same store be tapped again. It raises this
                    // handler again with an empty selection, which the null check skips.
                    CollectionvwStore.SelectedItem = null;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }
        void btnStoreHr_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The two flags are kept opposite to each other, and tapping the panel that is
                // already shown changes nothing.
                if (!viewModel.StoreHoursStack)
                {
                    viewModel.StoreHoursStack = true;
                    viewModel.PharmacyHoursStack = false;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }

        void btnPharmacyHr_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // This mirrors the store hours handler with the two flags swapped.
                if (!viewModel.PharmacyHoursStack)
                {
                    viewModel.PharmacyHoursStack = true;
                    viewModel.StoreHoursStack = false;
                }

            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", "Error. Try again", "OK");
            }
        }
    }
}
