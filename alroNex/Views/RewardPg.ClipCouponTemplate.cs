using System;
using Microsoft.Azure.Cosmos.Table;
using Plugin.FirebasePushNotification;
using Syncfusion.XForms.Border;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class RewardPg : ContentPage
    {
      


#if false // another app's members: its labels, theme and help popup exist nowhere in alroNex
        public RewardPg ()
        {
			InitializeComponent ();
			
			// The reward figures are read once when the page is built; later changes to the
			// Utility values do not show until a new page is created.
			CAL.Text = Utility.RewardCal;
			Twt.Text = Utility.RewardTr;
            Fat.Text = Utility.RewardFat;
            Prot.Text = Utility.RewardProt;
            Crab.Text = Utility.RewardCrab;
		
        }

        #region AppTheme support
        /// <summary>
        /// Calls ThemeColor again when the page's enabled state, visibility or background colour
        /// changes, so the theme colours keep up with those changes; other property changes only go
        /// to the base handler.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "IsEnabled" ||
                propertyName == "IsVisible"||propertyName=="BackgroundColor")
            {
                ThemeColor();
            }
        }
        #endregion
        /// <summary>
        /// Opens the help popup; Button_Clicked closes it again.
        /// </summary>
        private void HelpButton_Clicked(object sender, EventArgs e)
        {
            PopOverLayout.IsOpen = true;
        }
        /// <summary>
        /// async void because it serves as an event handler; an exception from PopAsync cannot be
        /// awaited by the caller.
        /// </summary>
        public async void Back(object sender, EventArgs e)
		{
            await Navigation.PopAsync();
        }
#endif
        Syncfusion.XForms.PopupLayout.SfPopupLayout PopOverLayout => popupbarcodeCp;

        private void Button_Clicked(object sender, EventArgs e)
        {
            PopOverLayout.IsOpen = false;
        }

        private sealed partial class ClipCouponTemplate
        {
            /// <summary>
            /// Builds one coupon card in code and returns it as the root view, so it can serve as a
            /// data template body; every binding path below (Title, RegPrice, ImgLink,
            /// ShowClipButton, Desc) resolves against the item the card is bound to.
            /// </summary>
            internal object LoadDataTemplate()
            {

                var couponBorder = new SfBorder();
                var mainGrid = new Grid();
                var topGrid = new Grid();
                var leftGrid = new Grid();
                var leftStack = new StackLayout();

                var logoImage = new Image
                {
                    Source = "Splash_app_logoC.png",
                    WidthRequest = 174,
                    HeightRequest = 74,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, -5, 0, 0)
                };
                leftStack.Children.Add(logoImage);

                // The negative top margin pulls the red banner up under the logo; the logo and the
                // stack below also use negative margins, so changing one shifts the overlap of the
                // others.
                var discountBanner = new StackLayout
                {
                    HeightRequest = 40,
                    Margin = new Thickness(10, -12, 10, 0),
                    BackgroundColor = Red,
                    Padding = new Thickness(0)
                };
                var discountTextStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(5)
                };
                var discountLabel = new Label
                {
                    Text = "DISCOUNT",
                    TextColor = Color.White,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "ProximanovaExtB"
                };
                discountTextStack.Children.Add(discountLabel);

                var couponLabel = new Label
                {
                    Text = "COUPON",
                    TextColor = Color.White,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "ProximanovaExtB"
                };
                // The label gets a negative top margin to pull "COUPON" up under "DISCOUNT", by 10
                // on iOS and 5 on Android, where text metrics differ; other platforms get none.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    couponLabel.Margin = new Thickness(0, -10, 0, 0);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    couponLabel.Margin = new Thickness(0, -5, 0, 0);
                }
                else
                {
                    couponLabel.Margin = new Thickness(0);
                }
                discountTextStack.Children.Add(couponLabel);
                discountBanner.Children.Add(discountTextStack);
                leftStack.Children.Add(discountBanner);

                var infoGrid = new Grid
                {
                    Margin = new Thickness(10, -5, 10, 0)
                };
                // Same 60/40 star split as the outer card, here between the title block and the
                // price block.
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });

                var titleStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(titleStack, 0);
                var titleLabel = new Label
                {
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    MaxLines = 3,
                    TextColor = DarkBlue,
                    FontFamily = "RobotoB"
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                titleStack.Children.Add(titleLabel);

                var storeLabel = new Label
                {
                    Text = "alroNex Pharmacy",
                    TextColor = Color.FromHex("#0070B8"),
                    FontSize = 10,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0),
                    FontFamily = "RobotoB"
                };
                titleStack.Children.Add(storeLabel);
                infoGrid.Children.Add(titleStack);

                var priceColumn = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(priceColumn, 1);
                var priceStack = new StackLayout();
                var priceLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    MaxLines = 2,
                    TextColor = Red,
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold
                };
                priceLabel.SetBinding(Label.TextProperty, "RegPrice");
                priceStack.Children.Add(priceLabel);
                priceColumn.Children.Add(priceStack);

                // The -20 top margin lifts the arrow into the space beneath the price.
                var arrowStack = new StackLayout
                {
                    Margin = new Thickness(0, -20, 0, 0)
                };
                var arrowImage = new Image
                {
                    Source = "redarrow.png",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 40
                };
                arrowStack.Children.Add(arrowImage);
                priceColumn.Children.Add(arrowStack);
                infoGrid.Children.Add(priceColumn);
                leftStack.Children.Add(infoGrid);

                leftStack.Margin = new Thickness(5, -10, 0, 5);
                leftStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                leftStack.VerticalOptions = LayoutOptions.FillAndExpand;
                leftGrid.Children.Add(leftStack);

                Grid.SetColumn(leftGrid, 0);
                leftGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                leftGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                topGrid.Children.Add(leftGrid);

                var rightGrid = new Grid();
                Grid.SetColumn(rightGrid, 1);
                // The image takes 8 parts and the clip button 2, so on a 200-high column the image
                // gets 160 and the button 40.
                rightGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
                rightGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

                var imageBorder = new SfBorder
                {
                    Margin = new Thickness(0)
                };
                Grid.SetRow(imageBorder, 0);
                imageBorder.SetValue(SfBorder.BorderColorProperty, DarkBlue);
                imageBorder.SetValue(SfBorder.BorderThicknessProperty, new Thickness(1));

                var itemImg = new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 140,
                    StyleId = "ItemImg"
                };
                // Caching is off and validity is zero, so each bind fetches the image from ImgLink
                // again rather than showing a stale cached copy when the link keeps its URI but
                // the picture changes.
                var itemImgSource = new UriImageSource
                {
                    CacheValidity = new TimeSpan(0L),
                    CachingEnabled = false
                };
                itemImgSource.SetBinding(UriImageSource.UriProperty, "ImgLink");
                itemImg.Source = itemImgSource;
                imageBorder.Content = itemImg;
                rightGrid.Children.Add(imageBorder);

                var clipBorder = new SfBorder
                {
                    Margin = new Thickness(10, 0, 5, 0)
                };
                Grid.SetRow(clipBorder, 1);
                clipBorder.SetValue(SfBorder.CornerRadiusProperty, new Thickness(5));
                clipBorder.SetValue(SfBorder.BorderThicknessProperty, new Thickness(3));
                clipBorder.SetValue(SfBorder.BorderColorProperty, DarkBlue);
                // When ShowClipButton is false the button is hidden, and its row keeps its star
                // share of the height.
                clipBorder.SetBinding(VisualElement.IsVisibleProperty, "ShowClipButton");

                var clipGradient = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0)
                };
                clipGradient.GradientStops.Add(new GradientStop { Color = Color.FromHex("#58DAFF"), Offset = 0f });
                clipGradient.GradientStops.Add(new GradientStop { Color = DarkBlue, Offset = 1f });

                var clipStack = new StackLayout
                {
                    Background = clipGradient
                };
                var clipLabel = new Label
                {
                    Text = "CLIP COUPON",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 16,
                    TextColor = Color.White,
                    FontFamily = "ProximanovaExtB"
                };
                clipStack.Children.Add(clipLabel);
                clipBorder.Content = clipStack;
                rightGrid.Children.Add(clipBorder);
                topGrid.Children.Add(rightGrid);

                // Column definitions are added after the children were placed with SetColumn; grid
                // indices are resolved at layout, so the order here does not matter. 6* and 4*
                // give a 60/40 split, e.g. 600 and 400 of a 1000-wide card.
                topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });
                topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                topGrid.Padding = new Thickness(10);
                Grid.SetRow(topGrid, 0);
                mainGrid.Children.Add(topGrid);

                var footerGrid = new Grid
                {
                    BackgroundColor = DarkBlue,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(footerGrid, 1);

                var validLabel = new Label
                {
                    Text = "Valid with your iRewards card.",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 10,
                    TextColor = Color.White,
                    FontFamily = "RobotoB",
                    Margin = new Thickness(5, 0, 0, 0)
                };
                footerGrid.Children.Add(validLabel);

                // This fixed Text is replaced once FormattedText is set below, so the visible
                // expiry comes from the bound Desc span.
                var expiryLabel = new Label
                {
                    Text = "EXPIRES 01/10/2023.",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.White,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                var expiryText = new FormattedString();
                expiryText.Spans.Add(new Span
                {
                    Text = "EXPIRES:",
                    FontSize = 10,
                    FontFamily = "RobotoB"
                });
                // A separate space span keeps a gap between "EXPIRES:" and the bound date.
                expiryText.Spans.Add(new Span { Text = " " });
                var expiryDateSpan = new Span
                {
                    FontSize = 10,
                    FontFamily = "RobotoB"
                };
                expiryDateSpan.SetBinding(Span.TextProperty, "Desc");
                expiryText.Spans.Add(expiryDateSpan);
                expiryLabel.FormattedText = expiryText;
                footerGrid.Children.Add(expiryLabel);
                mainGrid.Children.Add(footerGrid);

                // Row 0 sizes to the top content and row 1 is a fixed 20 units for the footer; the
                // footer's 10-point labels must fit that height.
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

                couponBorder.SetValue(SfBorder.BackgroundColorProperty, Color.White);
                couponBorder.SetValue(SfBorder.BorderColorProperty, DarkBlue);
                couponBorder.SetValue(SfBorder.CornerRadiusProperty, new Thickness(5));
                couponBorder.SetValue(SfBorder.BorderThicknessProperty, new Thickness(2));
                couponBorder.VerticalOptions = LayoutOptions.Start;
                // The dash pattern draws 3 units of line and then a 4-unit gap, giving the card a
                // cut-out coupon edge.
                couponBorder.SetValue(SfBorder.DashArrayProperty, new double[] { 3d, 4d });
                couponBorder.Content = mainGrid;

                // The card gets its own name scope so "ItemImg" resolves within this card; each
                // card built here registers the name afresh instead of clashing with other cards
                // or the page.
                var nameScope = new NameScope();
                NameScope.SetNameScope(couponBorder, nameScope);
                ((INameScope)nameScope).RegisterName("ItemImg", itemImg);

                return couponBorder;
            }
        }
    }
}
