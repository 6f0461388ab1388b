/*
 * Builds one redeemable coupon card in code, as a Syncfusion SfBorder with a dashed outline
 * holding a two-row grid, and returns it as the item view for a data template. The top row splits
 * 60:40 between a branding, title and price column and a product image column. The bottom row is a
 * fixed-height footer strip. Text and the image URL come from the bindings "Title", "RegPrice",
 * "ImgLink" and "Desc", so they resolve against whatever BindingContext the template host gives
 * the returned card. Each call creates a fresh, independent view tree.
 */
using System;
using System.Collections.Generic;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace alroNex.Views {

	public partial class RewardPg : ContentPage {
		private sealed partial class RedeemCouponTemplate {
			/// <summary>
			/// Returns object rather than View so it can serve as a template's load callback; the
			/// result is always the SfBorder built below.
			/// </summary>
			internal object LoadDataTemplate() {

				var card = new SfBorder();
				var itemImage = new Image();

				// The name scope is attached to the card, so FindByName("ItemImg") on the card
				// resolves to the product image created above. StyleId is given the same name only
				// if nothing has already set one.
				var nameScope = new NameScope();
				NameScope.SetNameScope(card, nameScope);
				((INameScope)nameScope).RegisterName("ItemImg", itemImage);
				if (itemImage.StyleId == null)
					itemImage.StyleId = "ItemImg";

				card.SetValue(SfBorder.BackgroundColorProperty, Color.White);
				card.SetValue(SfBorder.BorderColorProperty, DarkBlue);
				card.SetValue(SfBorder.CornerRadiusProperty, new Thickness(5));
				card.SetValue(SfBorder.BorderThicknessProperty, new Thickness(2));
				// The dash array is read as alternating lengths, here a dash of 3 units followed
				// by a gap of 4.
				card.SetValue(SfBorder.DashArrayProperty, new double[] { 3d, 4d });

				// The header row sizes to its content, while the footer row is fixed at 20 units.
				var mainGrid = new Grid {
					RowDefinitions = {
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = new GridLength(20) }
					}
				};

				// The star widths 6 and 4 give the columns 60% and 40% of the width left after the
				// 10-unit padding. For example, a 320-wide card leaves 300, split into 180 and
				// 120.
				var headerGrid = new Grid {
					ColumnDefinitions = {
						new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
					},
					Padding = new Thickness(10)
				};
				Grid.SetRow(headerGrid, 0);

				var leftGrid = new Grid {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetColumn(leftGrid, 0);

				var leftStack = new StackLayout {
					Margin = new Thickness(5, 0, 0, 5),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};

				var logoImage = new Image {
					Source = "Splash_app_logoC.png",
					WidthRequest = 124d,
					HeightRequest = 38d,
					Aspect = Aspect.AspectFit,
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(0, 0, 0, 0)
				};
				leftStack.Children.Add(logoImage);

				// The badge is a fixed 40-unit-high strip with a Red background, inset 10 units on
				// each side, holding the two stacked words.
				var badgeStack = new StackLayout {
					HeightRequest = 40d,
					Margin = new Thickness(10, 0, 10, 0),
					BackgroundColor = Red,
					Padding = new Thickness(0)
				};
				var badgeTextStack = new StackLayout {
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Padding = new Thickness(5),
					Margin = new Thickness(0, 0, 0, 0)
				};
				var discountLabel = new Label {
					Text = "DISCOUNT",
					TextColor = Color.White,
					FontSize = 16,
					HorizontalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					FontFamily = "ProximanovaExtB"
				};
				badgeTextStack.Children.Add(discountLabel);

				// The OnPlatform value is resolved when it is cast to Thickness. The negative top
				// margin pulls "COUPON" up under "DISCOUNT", by 10 units on iOS and 5 on Android.
				var couponMargin = new OnPlatform<Thickness>();
				couponMargin.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = new Thickness(0, -10, 0, 0) });
				couponMargin.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = new Thickness(0, -5, 0, 0) });
				var couponLabel = new Label {
					Text = "COUPON",
					TextColor = Color.White,
					FontSize = 16,
					HorizontalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					FontFamily = "ProximanovaExtB",
					Margin = (Thickness)couponMargin
				};
				badgeTextStack.Children.Add(couponLabel);
				badgeStack.Children.Add(badgeTextStack);
				leftStack.Children.Add(badgeStack);

				// This grid repeats the 6:4 split inside the left column. Its -5 top margin tucks
				// the title and price up against the badge.
				var detailGrid = new Grid {
					ColumnDefinitions = {
						new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) }
					},
					Margin = new Thickness(10, -5, 10, 0)
				};

				var titleStack = new StackLayout {
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetColumn(titleStack, 0);
				var titleLabel = new Label {
					FontSize = 16,
					FontAttributes = FontAttributes.Bold,
					MaxLines = 3,
					TextColor = DarkBlue,
					FontFamily = "RobotoB"
				};
				// The title text comes from the item's Title property and wraps to at most three
				// lines.
				titleLabel.SetBinding(Label.TextProperty, "Title");
				titleStack.Children.Add(titleLabel);
				var storeLabel = new Label {
					Text = "alroNex Pharmacy",
					TextColor = Color.FromRgb(0, 112, 184),
					FontSize = 10,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness(0, 0, 0, 0),
					FontFamily = "RobotoB"
				};
				titleStack.Children.Add(storeLabel);
				detailGrid.Children.Add(titleStack);

				var priceColumn = new StackLayout {
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetColumn(priceColumn, 1);
				var priceStack = new StackLayout();
				var priceLabel = new Label {
					HorizontalOptions = LayoutOptions.Start,
					MaxLines = 2,
					TextColor = Red,
					FontSize = 18,
					FontAttributes = FontAttributes.Bold
				};
				// RegPrice is bound straight to Text, so the price is shown in whatever string
				// form the bound value has.
				priceLabel.SetBinding(Label.TextProperty, "RegPrice");
				priceStack.Children.Add(priceLabel);
				priceColumn.Children.Add(priceStack);

				// The arrow stack starts hidden, and its -20 top margin would overlap it with the
				// price above once shown.
				var arrowStack = new StackLayout {
					Margin = new Thickness(0, -20, 0, 0),
					IsVisible = false
				};
				var arrowImage = new Image {
					Source = "redarrow.png",
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Aspect = Aspect.AspectFit,
					VerticalOptions = LayoutOptions.Start,
					HeightRequest = 40d
				};
				arrowStack.Children.Add(arrowImage);
				priceColumn.Children.Add(arrowStack);
				detailGrid.Children.Add(priceColumn);
				leftStack.Children.Add(detailGrid);
				leftGrid.Children.Add(leftStack);
				headerGrid.Children.Add(leftGrid);

				var rightGrid = new Grid {
					RowDefinitions = {
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Star }
					},
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(rightGrid, 1);

				// The image frame sits in the auto-height first row of the right column. The
				// hidden redeem button below takes the star row.
				var imageBorder = new SfBorder {
					Margin = new Thickness(0, 0, 0, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(imageBorder, 0);
				imageBorder.SetValue(SfBorder.BorderColorProperty, DarkBlue);
				imageBorder.SetValue(SfBorder.BorderThicknessProperty, new Thickness(1));

				itemImage.Aspect = Aspect.AspectFit;
				itemImage.HeightRequest = 140d;
				itemImage.VerticalOptions = LayoutOptions.Center;
				// The image URI is bound to ImgLink. Caching is turned off and validity is set to
				// zero, so the picture is fetched again rather than served from the image cache.
				var itemSource = new UriImageSource();
				itemSource.SetBinding(UriImageSource.UriProperty, "ImgLink");
				itemSource.CacheValidity = new TimeSpan(0L);
				itemSource.CachingEnabled = false;
				itemImage.Source = itemSource;
				imageBorder.Content = itemImage;
				rightGrid.Children.Add(imageBorder);

				// The redeem button starts hidden, and so does its label; both must be made
				// visible before it shows.
				var redeemBorder = new SfBorder {
					Margin = new Thickness(10, 0, 5, 0),
					IsVisible = false
				};
				Grid.SetRow(redeemBorder, 1);
				redeemBorder.SetValue(SfBorder.CornerRadiusProperty, new Thickness(5));
				redeemBorder.SetValue(SfBorder.BorderThicknessProperty, new Thickness(3));
				redeemBorder.SetValue(SfBorder.BorderColorProperty, DarkBlue);

				// The start and end points run the gradient left to right, from light blue at the
				// left edge to DarkBlue at the right.
				var redeemGradient = new LinearGradientBrush {
					StartPoint = new Point(0, 0),
					EndPoint = new Point(1, 0)
				};
				redeemGradient.GradientStops.Add(new GradientStop { Color = Color.FromRgb(88, 218, 255), Offset = 0f });
				redeemGradient.GradientStops.Add(new GradientStop { Color = DarkBlue, Offset = 1f });

				var redeemStack = new StackLayout {
					Background = redeemGradient
				};
				var redeemLabel = new Label {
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
				headerGrid.Children.Add(rightGrid);
				mainGrid.Children.Add(headerGrid);

				// The footer grid declares no rows or columns, so both labels share its single
				// cell. They are kept apart only by their Start and End horizontal options.
				var footerGrid = new Grid {
					BackgroundColor = DarkBlue,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetRow(footerGrid, 1);

				var validLabel = new Label {
					Text = "Valid with your iRewards card.",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 10,
					TextColor = Color.White,
					FontFamily = "RobotoB",
					Margin = new Thickness(5, 0, 0, 0)
				};
				footerGrid.Children.Add(validLabel);

				// The label's visible text is built from the spans assigned below, so the expiry
				// shown follows the bound Desc value.
				var expiryLabel = new Label {
					Text = "EXPIRES 01/10/2023.",
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					TextColor = Color.White,
					Margin = new Thickness(0, 0, 5, 0)
				};
				var expiryText = new FormattedString();
				expiryText.Spans.Add(new Span {
					Text = "EXPIRES:",
					FontSize = 10,
					FontFamily = "RobotoB"
				});
				// A plain space span separates the fixed "EXPIRES:" prefix from the bound Desc
				// text.
				expiryText.Spans.Add(new Span { Text = " " });
				var descSpan = new Span();
				descSpan.SetBinding(Span.TextProperty, "Desc");
				descSpan.FontSize = 10;
				descSpan.FontFamily = "RobotoB";
				expiryText.Spans.Add(descSpan);
				expiryLabel.FormattedText = expiryText;
				footerGrid.Children.Add(expiryLabel);
				mainGrid.Children.Add(footerGrid);

				// The card's content is set last, after the whole tree has been assembled, and the
				// card is then handed back to the caller.
				card.Content = mainGrid;
				return card;
			}
		}
	}
}
