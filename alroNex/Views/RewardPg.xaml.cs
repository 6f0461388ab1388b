/*
 * Drives a coupon page with an available list and a clipped list, plus a barcode popup whose item
 * templates are built in code. Store data loads through the view model on the first appearance
 * only. A segmented control switches which list is visible and shows a message when nothing is
 * clipped. Tapping a clippable offer asks for confirmation and then hands it to the view model's
 * TransferOfferToClipList. The page and the view model share state through SelectedOffer,
 * SelectedOfferClip and ClippedMainOffer.
 */
using alroNex.Services;
using alroNex.ViewModels;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardPg : ContentPage
    {
        RewardVM viewModel;
        /// <summary>
        /// Set after the first fetch so that returning to the page does not reload store data.
        /// </summary>
        bool updateflag = false;
        
        public RewardPg()
        {
            InitializeComponent();
            // One instance serves both the XAML bindings and the handlers below, so the selections
            // they read match what the lists bound.
            BindingContext = viewModel = new RewardVM();
            // The cards built in code bind Offer's names (Title, RegPrice, ImgLink, Desc).
            colleviewCoupon.ItemTemplate = new DataTemplate(() => new ClipCouponTemplate().LoadDataTemplate());
            colleviewClippedCp.ItemTemplate = new DataTemplate(LoadRewardTemplate);
            popupbarcodeCp.PopupView.ContentTemplate = new DataTemplate(() => new BarcodeTemplate().LoadDataTemplate());
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // On the first appearance the command runs and the flag flips, so later appearances
            // skip the fetch.
            if (updateflag == false)
            {
                viewModel.GetStoreDataCommand.Execute(null);
                updateflag = true;

            }
        }
        private void btnAvCp_Clicked(object sender, EventArgs e)
        {
            // Swaps between the two colors, for example #048EAC becomes DodgerBlue and back; any
            // other color is left as is, and both lists are refreshed either way.
            if (btnAvCp.BackgroundColor == Color.FromHex("#048EAC"))
            {
                btnAvCp.BackgroundColor = Color.DodgerBlue;        
            }
            else if (btnAvCp.BackgroundColor == Color.DodgerBlue)
            {
                btnAvCp.BackgroundColor = Color.FromHex("#048EAC");
            }

            MainCouponList.RefreshView();
            ClippledCpListView.RefreshView();

        }

        

        private void btnClipCp_Clicked(object sender, EventArgs e)
        {
            // BackgroundColor, which the color comparison in btnAvCp_Clicked reads.
            btnAvCp.BackgroundColor = Color.FromHex("#048EAC");
            btnClipCp.BackgroundColor = Color.DodgerBlue;

        }
        private void segmentedCp_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            try
            {
                // Index 0 shows available coupons and hides the message. Index 1 shows clipped
                // coupons, with the message visible only when ClippedMainOffer is empty. Other
                // indices change nothing.
                if (segmentedCp.SelectedIndex == 0)
                {
                    colleviewClippedCp.IsVisible = false;
                    colleviewCoupon.IsVisible = true;
                    lblCpMsg.IsVisible = false;

                }
                if (segmentedCp.SelectedIndex == 1)
                {
                    colleviewCoupon.IsVisible = false;
                    colleviewClippedCp.IsVisible = true;

                    if (viewModel.ClippedMainOffer.Count == 0)
                    {
                        lblCpMsg.IsVisible = true;
                    }
                    else
                    {
                        lblCpMsg.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends in a generic alert, and views already toggled stay as they
                // are.
                DisplayAlert("Alert", "Error. Try again", "Ok");
            }
        }
        private async void MainCouponList_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            try
            {
                // Only a non-null offer with ShowClipButton set triggers the prompt; otherwise the
                // selection is ignored.
                if (viewModel.SelectedOffer != null && viewModel.SelectedOffer.ShowClipButton)
                {
                    bool answer = await DisplayAlert("Alert", "The coupon will be added to your account", "OK", "Cancel");
                    if (answer == true)
                    {
                        await viewModel.TransferOfferToClipList(viewModel.SelectedOffer);
                    }
                    else
                    {
                        // Declining clears the selection so no offer stays marked as chosen.
                        viewModel.SelectedOffer = null;                    
                    }                 
                }               
              
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", "Error. Try again", "Ok");
            }
        }
        /// <summary>
        /// Opens the popup only when SelectedOfferClip is one of ClippedMainOffer's items, so a
        /// null or stale selection leaves it closed.
        /// </summary>
        private async void ClippledCpListView_SelectionChanged(object sender, EventArgs e)
        {
            // The barcode popup of the clipped coupon tapped; its Done removes the coupon.
            if (viewModel.ClippedMainOffer.Contains(viewModel.SelectedOfferClip))
            {
                popupbarcodeCp.IsOpen = true;
            }
        }
        /// <summary>
        /// Same confirm-then-transfer flow as MainCouponList_SelectionChanged, driven by the
        /// Xamarin.Forms collection view's selection event.
        /// </summary>
        private async void colleviewCoupon_SelectionChanged(object sender, Xamarin.Forms.SelectionChangedEventArgs e)
        {
            try
            {
                if (viewModel.SelectedOffer != null && viewModel.SelectedOffer.ShowClipButton)
                {
                    bool answer = await DisplayAlert("Alert", "The coupon will be added to your account", "OK", "Cancel");
                    if (answer == true)
                    {
                        await viewModel.TransferOfferToClipList(viewModel.SelectedOffer);
                    }
                    else
                    {
                        viewModel.SelectedOffer = null;
                    }
                }

            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", "Error. Try again", "Ok");
            }
        }
    }
}
