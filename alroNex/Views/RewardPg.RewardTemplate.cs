/*
 * Builds, in code, the view for one reward coupon and returns its root border. The root is a
 * dashed white border holding a two-row grid. The top row has a 6:4 column split: on the left a
 * logo, a red "DISCOUNT COUPON" banner, a bound title and a bound price with an arrow; on the
 * right a bound item image over a hidden redeem button. The bottom row is a blue footer with
 * validity text and a bound "EXPIRES:" line. Data comes only through the bindings Title, RegPrice,
 * ImgLink and Desc, which resolve against whatever BindingContext the returned view inherits.
 */
using System;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class RewardPg : ContentPage
    {
        /// <summary>
        /// Shared by every part of the template: border lines, banner and footer background, title
        /// text and the redeem gradient's end colour all use these two colours.
        /// </summary>
        private static readonly Color DarkBlue = Color.FromHex("#255086");
        private static readonly Color Red = Color.FromHex("#E01936");

        /// <summary>
        /// Each call builds a new, separate view tree, so no controls are shared between the
        /// coupons it is used for; the result is typed as object but is always the root SfBorder.
        /// </summary>
        private static object LoadRewardTemplate()
        {
            // A dash array of 3 and 4 draws the border as 3-unit dashes with 4-unit gaps, which
            // gives the coupon its cut-out outline.
            var couponBorder = new SfBorder
            {
                BackgroundColor = Color.White,
                BorderColor = DarkBlue,
                CornerRadius = new Thickness(5),
                BorderThickness = new Thickness(2),
                DashArray = new double[] { 3d, 4d }
            };

            var itemImg = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 140,
                VerticalOptions = LayoutOptions.Center,
                StyleId = "ItemImg"
            };
            // The image is registered in a name scope attached to the root border, so
            // FindByName("ItemImg") on the returned view can reach it even though it is nested
            // several layouts deep; it must be registered before any such lookup.
            var nameScope = new NameScope();
            NameScope.SetNameScope(couponBorder, nameScope);
            ((INameScope)nameScope).RegisterName("ItemImg", itemImg);

            // Row 0 sizes to the coupon content, and row 1 is fixed at 20 units for the footer, so
            // the footer height does not grow with the content.
            var outerGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(20) }
                }
            };

            // Star widths split the space after padding 6 to 4: at 320 wide, the 10-unit padding
            // on each side leaves 300, giving 180 for the left column and 120 for the image
            // column.
            var contentGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
                },
                Padding = new Thickness(10)
            };
            // Grid.Row and Grid.Column are attached properties read when the parent grid lays out;
            // a child left unset falls into row 0 and column 0.
            Grid.SetRow(contentGrid, 0);

            var leftGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(leftGrid, 0);

            // The negative top margin pulls the stack up by 10 into the content grid's padding;
            // further negative margins below overlap each element with the one above it.
            var leftStack = new StackLayout
            {
                Margin = new Thickness(5, -10, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var logo = new Image
            {
                Source = "Splash_app_logoC.png",
                WidthRequest = 174,
                HeightRequest = 74,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -5, 0, 0)
            };
            leftStack.Children.Add(logo);

            // The fixed 40-unit height and red background make the banner strip; its -12 top
            // margin draws it up over the lower edge of the logo.
            var bannerStack = new StackLayout
            {
                HeightRequest = 40,
                Margin = new Thickness(10, -12, 10, 0),
                BackgroundColor = Red,
                Padding = new Thickness(0)
            };
            var bannerTextStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(5),
                Margin = new Thickness(0, 0, 0, 0)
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
            bannerTextStack.Children.Add(discountLabel);
            var couponLabel = new Label
            {
                Text = "COUPON",
                TextColor = Color.White,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "ProximanovaExtB"
            };
            // The negative top margin pulls "COUPON" toward "DISCOUNT" to close the default line
            // gap, by 10 on iOS and 5 on Android; other platforms keep a zero margin.
            if (Device.RuntimePlatform == Device.iOS)
                couponLabel.Margin = new Thickness(0, -10, 0, 0);
            else if (Device.RuntimePlatform == Device.Android)
                couponLabel.Margin = new Thickness(0, -5, 0, 0);
            else
                couponLabel.Margin = default(Thickness);
            bannerTextStack.Children.Add(couponLabel);
            bannerStack.Children.Add(bannerTextStack);
            leftStack.Children.Add(bannerStack);

            // Uses the same 6:4 split as the outer content grid, but inside the left column, so
            // the title takes 60% and the price 40% of that column's width.
            var detailGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
                },
                Margin = new Thickness(10, -5, 10, 0)
            };

            var titleStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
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
            // The title has no fixed text and shows the bound Title value, wrapping to at most
            // three lines.
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleStack.Children.Add(titleLabel);
            var storeLabel = new Label
            {
                Text = "alroNex Pharmacy",
                TextColor = Color.FromHex("#0070B8"),
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 0, 0),
                FontFamily = "RobotoB"
            };
            titleStack.Children.Add(storeLabel);
            detailGrid.Children.Add(titleStack);

            var priceStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(priceStack, 1);
            var priceLabelStack = new StackLayout();
            var priceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                MaxLines = 2,
                TextColor = Red,
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            // Shows the bound RegPrice value; the arrow stack below has a -20 top margin, so the
            // arrow image sits partly under the price text.
            priceLabel.SetBinding(Label.TextProperty, "RegPrice");
            priceLabelStack.Children.Add(priceLabel);
            priceStack.Children.Add(priceLabelStack);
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
            priceStack.Children.Add(arrowStack);
            detailGrid.Children.Add(priceStack);
            leftStack.Children.Add(detailGrid);

            leftGrid.Children.Add(leftStack);
            contentGrid.Children.Add(leftGrid);

            // The auto row takes the bordered image at its natural height, and the star row gives
            // all remaining height to the redeem area.
            var rightGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };
            Grid.SetColumn(rightGrid, 1);

            var imageBorder = new SfBorder
            {
                Margin = new Thickness(0, 0, 0, 0),
                BorderColor = DarkBlue,
                BorderThickness = new Thickness(1),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(imageBorder, 0);
            // With caching turned off and a zero cache validity, the image is fetched again from
            // the bound ImgLink address each time it loads, not taken from a stored copy.
            var itemImgSource = new UriImageSource
            {
                CacheValidity = new TimeSpan(0L),
                CachingEnabled = false
            };
            itemImgSource.SetBinding(UriImageSource.UriProperty, "ImgLink");
            itemImg.Source = itemImgSource;
            imageBorder.Content = itemImg;
            rightGrid.Children.Add(imageBorder);

            // Both the redeem border and its label start hidden; while hidden they take no space,
            // so the image row gets the full column height.
            var redeemBorder = new SfBorder
            {
                CornerRadius = new Thickness(5),
                BorderThickness = new Thickness(3),
                Margin = new Thickness(10, 0, 5, 0),
                BorderColor = DarkBlue,
                IsVisible = false
            };
            Grid.SetRow(redeemBorder, 1);
            // Points are relative to the brush area, so (0,0) to (1,0) runs the gradient left to
            // right, from light blue at offset 0 to dark blue at offset 1.
            var redeemBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            redeemBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#58DAFF"), Offset = 0f });
            redeemBrush.GradientStops.Add(new GradientStop { Color = DarkBlue, Offset = 1f });
            var redeemStack = new StackLayout
            {
                Background = redeemBrush
            };
            var redeemLabel = new Label
            {
                Text = "CLICK TO REDEEM",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 16,
                TextColor = Color.White,
                FontFamily = "ProximanovaExtB",
                IsVisible = false
            };
            redeemStack.Children.Add(redeemLabel);
            redeemBorder.Content = redeemStack;
            rightGrid.Children.Add(redeemBorder);

            contentGrid.Children.Add(rightGrid);
            outerGrid.Children.Add(contentGrid);

            // The footer grid has one cell; both labels sit in it and are kept apart only by Start
            // and End horizontal options, so long text on either side can overlap the other.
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

            var expiresLabel = new Label
            {
                Text = "EXPIRES 01/10/2023.",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Margin = new Thickness(0, 0, 5, 0)
            };
            // The label's shown text comes from this formatted string, not from the Text set
            // above: a fixed "EXPIRES:" span, a space span, then a span bound to Desc.
            var expiresText = new FormattedString();
            expiresText.Spans.Add(new Span { Text = "EXPIRES:", FontSize = 10, FontFamily = "RobotoB" });
            expiresText.Spans.Add(new Span { Text = " " });
            var descSpan = new Span();
            descSpan.SetBinding(Span.TextProperty, "Desc");
            descSpan.FontSize = 10;
            descSpan.FontFamily = "RobotoB";
            expiresText.Spans.Add(descSpan);
            expiresLabel.FormattedText = expiresText;
            footerGrid.Children.Add(expiresLabel);

            outerGrid.Children.Add(footerGrid);
            // The outer grid becomes the border's single content, and the border, which also owns
            // the name scope set up earlier, is returned as the template root.
            couponBorder.Content = outerGrid;
            return couponBorder;
        }
    }
}
