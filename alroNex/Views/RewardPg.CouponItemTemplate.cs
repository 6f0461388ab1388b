/*
 * Builds in code the view tree for one coupon card and returns its outer border. LoadDataTemplate
 * works bottom-up. It fills a left column with the logo, a red DISCOUNT COUPON banner and a bound
 * title and price. It fills a right column with a bound product image and a clip button, then adds
 * a dark footer with validity and expiry text. Every data-driven piece is a binding by property
 * name, so values come from the BindingContext the card later inherits and nothing is read while
 * the tree is built. A fresh name scope on the returned card exposes the product image under the
 * name ItemImg.
 */
using alroNex.Services;
using alroNex.ViewModels;
using alroNex.Views;
using System;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class RewardPg : ContentPage
    {
        private sealed class CouponItemTemplate
        {
            /// <summary>
            /// Each call creates a new, independent set of views, so one call yields one card. The
            /// declared return type is object, but the value returned is always the outer SfBorder
            /// built at the end.
            /// </summary>
            internal object LoadDataTemplate()
            {

                // Store logo and "DISCOUNT COUPON" banner
                var logo = new Image
                {
                    Source = "Splash_app_logoC3.png",
                    WidthRequest = 124,
                    HeightRequest = 38,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 5, 0, 0)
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

                // The negative top margin pulls COUPON up under DISCOUNT so the two words fit
                // together inside the 40-unit red banner. It is -10 on iOS and -5 on Android, and
                // any other platform gets a zero Thickness.
                var couponLabel = new Label
                {
                    Text = "COUPON",
                    TextColor = Color.White,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "ProximanovaExtB",
                    Margin = Device.RuntimePlatform == Device.iOS
                        ? new Thickness(0, -10, 0, 0)
                        : Device.RuntimePlatform == Device.Android
                            ? new Thickness(0, -5, 0, 0)
                            : default(Thickness)
                };

                var bannerText = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(5)
                };
                bannerText.Children.Add(discountLabel);
                bannerText.Children.Add(couponLabel);

                // The side margins of 10 match offerGrid's margins below, so the banner and the
                // title/price row line up on both edges.
                var banner = new StackLayout
                {
                    HeightRequest = 40,
                    Margin = new Thickness(10, 0, 10, 0),
                    BackgroundColor = Red,
                    Padding = new Thickness(0)
                };
                banner.Children.Add(bannerText);

                // Offer title and price
                var titleLabel = new Label
                {
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    MaxLines = 3,
                    TextColor = DarkBlue,
                    FontFamily = "RobotoB"
                };
                // The Title path is resolved against whatever BindingContext the card receives.
                // MaxLines above caps long titles at three lines.
                titleLabel.SetBinding(Label.TextProperty, "Title");

                var storeLabel = new Label
                {
                    Text = "alroNex Pharmacy",
                    TextColor = Color.FromHex("#0070B8"),
                    FontSize = 10,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 0, 0, 0),
                    FontFamily = "RobotoB"
                };

                var titleStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // Grid.Column is an attached property read by whichever Grid becomes the parent,
                // so setting it before the Add below is fine. Here it places titleStack in
                // offerGrid's wider 6-star column.
                Grid.SetColumn(titleStack, 0);
                titleStack.Children.Add(titleLabel);
                titleStack.Children.Add(storeLabel);

                var priceLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    MaxLines = 2,
                    TextColor = Red,
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold
                };
                // RegPrice is bound with no converter or format string, so the label shows the
                // value's text form as is, capped at two lines.
                priceLabel.SetBinding(Label.TextProperty, "RegPrice");

                var priceStack = new StackLayout();
                priceStack.Children.Add(priceLabel);

                var arrowImage = new Image
                {
                    Source = "redarrow.png",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 40,
                    Margin = new Thickness(0, 0, 0, 0)
                };

                var arrowStack = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0)
                };
                arrowStack.Children.Add(arrowImage);

                var priceColumn = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(priceColumn, 1);
                priceColumn.Children.Add(priceStack);
                priceColumn.Children.Add(arrowStack);

                // Star widths split whatever width is left after the 10-unit side margins in a 6:4
                // ratio. For example, 280 units of content width give 168 to the title column and
                // 112 to the price column.
                var offerGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
                    },
                    Margin = new Thickness(10, 0, 10, 0)
                };
                offerGrid.Children.Add(titleStack);
                offerGrid.Children.Add(priceColumn);

                var leftStack = new StackLayout
                {
                    Margin = new Thickness(5, 0, 0, 5),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                leftStack.Children.Add(logo);
                leftStack.Children.Add(banner);
                leftStack.Children.Add(offerGrid);

                // The wrapper grid stretches in both directions and carries the column setting,
                // placing the whole left side in cardGrid's 6-star column.
                var leftGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(leftGrid, 0);
                leftGrid.Children.Add(leftStack);

                // Product picture and clip button
                var itemImg = new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 140,
                    StyleId = "ItemImg"
                };
                // Caching is turned off and CacheValidity is zero, so each load fetches the image
                // from its URI again rather than reusing a stored copy.
                var itemImgSource = new UriImageSource
                {
                    CacheValidity = TimeSpan.Zero,
                    CachingEnabled = false
                };
                // The URI binding is set on the image source rather than on the Image, so the
                // ImgLink value feeds the download address directly.
                itemImgSource.SetBinding(UriImageSource.UriProperty, "ImgLink");
                itemImg.Source = itemImgSource;

                var imageBorder = new SfBorder
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    BorderColor = DarkBlue,
                    BorderThickness = new Thickness(1),
                    Content = itemImg
                };
                // Row 0 of rightGrid is the larger 8-star row, so the product image takes most of
                // the right column's height.
                Grid.SetRow(imageBorder, 0);

                // Start (0,0) and end (1,0) run the gradient horizontally. It goes from the light
                // blue stop at the left edge to DarkBlue at the right edge.
                var clipGradient = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0)
                };
                clipGradient.GradientStops.Add(new GradientStop { Color = Color.FromHex("#58DAFF"), Offset = 0f });
                clipGradient.GradientStops.Add(new GradientStop { Color = DarkBlue, Offset = 1f });

                var clipLabel = new Label
                {
                    Text = "CLIP COUPON",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 16,
                    TextColor = Color.White,
                    FontFamily = "ProximanovaExtB"
                };

                var clipStack = new StackLayout
                {
                    Background = clipGradient
                };
                clipStack.Children.Add(clipLabel);

                var clipBorder = new SfBorder
                {
                    CornerRadius = new Thickness(5),
                    BorderThickness = new Thickness(3),
                    Margin = new Thickness(10, 0, 5, 0),
                    BorderColor = DarkBlue,
                    Content = clipStack
                };
                Grid.SetRow(clipBorder, 1);
                // When ShowClipButton is false, the bordered CLIP COUPON button is hidden, and the
                // image above stays in its own row.
                clipBorder.SetBinding(VisualElement.IsVisibleProperty, "ShowClipButton");

                // Star heights split rightGrid's height 8:2. For example, 200 units give 160 to
                // the image row and 40 to the button row.
                var rightGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(8, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(2, GridUnitType.Star) }
                    }
                };
                Grid.SetColumn(rightGrid, 1);
                rightGrid.Children.Add(imageBorder);
                rightGrid.Children.Add(clipBorder);

                // The card body uses the same 6:4 column split as offerGrid, with 10 units of
                // padding on every side.
                var cardGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
                    },
                    Padding = new Thickness(10)
                };
                Grid.SetRow(cardGrid, 0);
                cardGrid.Children.Add(leftGrid);
                cardGrid.Children.Add(rightGrid);

                // Footer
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

                var expiresValueSpan = new Span
                {
                    FontSize = 10,
                    FontFamily = "RobotoB"
                };
                // The item's Desc value is what appears after the EXPIRES: prefix, in the same
                // 10-point RobotoB style.
                expiresValueSpan.SetBinding(Span.TextProperty, "Desc");

                var expiresText = new FormattedString();
                expiresText.Spans.Add(new Span { Text = "EXPIRES:", FontSize = 10, FontFamily = "RobotoB" });
                // This span supplies the separating space between the prefix and the bound value,
                // and it takes the label's own font settings.
                expiresText.Spans.Add(new Span { Text = " " });
                expiresText.Spans.Add(expiresValueSpan);

                var expiresLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.White,
                    Margin = new Thickness(0, 0, 5, 0),
                    FormattedText = expiresText
                };

                // With no column definitions, both footer labels share one cell and are kept apart
                // only by their Start and End alignment. A long expiry string can therefore run
                // into the validity text.
                var footerGrid = new Grid
                {
                    BackgroundColor = DarkBlue,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(footerGrid, 1);
                footerGrid.Children.Add(validLabel);
                footerGrid.Children.Add(expiresLabel);

                // Row 0 sizes itself to the card body, while the footer row is a fixed 20 units
                // high. That is why the footer labels use a 10-point font.
                var contentGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(20) }
                    }
                };
                contentGrid.Children.Add(cardGrid);
                contentGrid.Children.Add(footerGrid);

                // DashArray 3,4 draws the outer border as 3-unit dashes with 4-unit gaps. Start
                // vertical alignment keeps the card at its natural height instead of stretching to
                // fill its container.
                var card = new SfBorder
                {
                    BackgroundColor = Color.White,
                    BorderColor = DarkBlue,
                    CornerRadius = new Thickness(5),
                    BorderThickness = new Thickness(2),
                    VerticalOptions = LayoutOptions.Start,
                    DashArray = new double[] { 3, 4 },
                    Content = contentGrid
                };

                // Each card gets its own name scope, so a name lookup on the card finds this
                // card's image even when many cards exist. The registered name matches the StyleId
                // given to itemImg.
                var nameScope = new NameScope();
                NameScope.SetNameScope(card, nameScope);
                ((INameScope)nameScope).RegisterName("ItemImg", itemImg);

                return card;
            }
        }
    }
}
