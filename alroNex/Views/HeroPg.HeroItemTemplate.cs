/*
 * Builds the item template for the page: each item is a full-size image from its ImgLink with a
 * white caption box over its bottom-left corner. The caption combines Title, ActivePrice and
 * CondiDesc, and ShowHeroImgPanel decides whether it shows. Visual states scale up the current
 * item and dim the others. Every binding path resolves against the item object set as
 * BindingContext.
 */
using Syncfusion.XForms.Border;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class HeroPg : ContentPage
    {
        private static DataTemplate CreateHeroItemTemplate()
        {
            // The factory lambda runs once per realized item, so each item gets its own views,
            // states and image source rather than sharing one instance.
            return new DataTemplate(() =>
            {
                var root = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // These state names match those that CarouselView applies to its items, so the
                // states only take effect when the template is used by a CarouselView.
                var commonStates = new VisualStateGroup { Name = "CommonStates" };

                var currentItem = new VisualState { Name = "CurrentItem" };
                // The current item is enlarged by 10% and keeps full opacity, while neighbours
                // fade to 0.5 and all other items to 0.25.
                currentItem.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = 1.1 });
                commonStates.States.Add(currentItem);

                var previousItem = new VisualState { Name = "PreviousItem" };
                previousItem.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.5 });
                commonStates.States.Add(previousItem);

                var nextItem = new VisualState { Name = "NextItem" };
                nextItem.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.5 });
                commonStates.States.Add(nextItem);

                var defaultItem = new VisualState { Name = "DefaultItem" };
                defaultItem.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.25 });
                commonStates.States.Add(defaultItem);

                // The group must be attached to the root so that state changes on the item view
                // reach these setters.
                VisualStateManager.GetVisualStateGroups(root).Add(commonStates);

                var imageSource = new UriImageSource
                {
                    CacheValidity = TimeSpan.FromDays(14),
                    CachingEnabled = false
                };
                // The Uri is bound rather than set, so the image follows the item's ImgLink value.
                imageSource.SetBinding(UriImageSource.UriProperty, "ImgLink");

                var image = new Image
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Source = imageSource
                };
                // Neither child is given a row or column, so both sit in the same cell. The image
                // is added first and the caption panel drawn over it.
                root.Children.Add(image);

                // The margin is 20 from the left and 20 from the bottom, and EndAndExpand keeps
                // the 30-high white strip at the bottom.
                var captionPanel = new StackLayout
                {
                    Margin = new Thickness(20, 0, 0, 20),
                    BackgroundColor = Color.White,
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                captionPanel.SetBinding(VisualElement.IsVisibleProperty, "ShowHeroImgPanel");

                var border = new SfBorder
                {
                    BorderThickness = new Thickness(0.5),
                    BorderColor = Color.Black,
                    HasShadow = false
                };

                var caption = new Label
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    HeightRequest = 30,
                    TextColor = Color.Black
                };

                var formattedText = new FormattedString();

                var titleSpan = new Span();
                titleSpan.SetBinding(Span.TextProperty, "Title");
                formattedText.Spans.Add(titleSpan);

                // This fixed two-space span separates the bound title from the price.
                formattedText.Spans.Add(new Span { Text = "  " });

                var priceSpan = new Span
                {
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "Arial",
                    TextColor = Color.Red
                };
                priceSpan.SetBinding(Span.TextProperty, "ActivePrice");
                formattedText.Spans.Add(priceSpan);

                var conditionSpan = new Span
                {
                    FontSize = 10,
                    TextColor = Color.Red
                };
                conditionSpan.SetBinding(Span.TextProperty, "CondiDesc");
                formattedText.Spans.Add(conditionSpan);

                // The label sits inside the border, the border inside the panel, and the panel is
                // added last so it renders above the image.
                caption.FormattedText = formattedText;
                border.Content = caption;
                captionPanel.Children.Add(border);
                root.Children.Add(captionPanel);

                return root;
            });
        }
    }
}
