/*
 * Builds the content view for the sign-up page's terms-agreement popup: a title, an "Agree" button
 * with a note under it, and a button to read the terms, stacked inside a scrollable area. Each
 * button's Clicked event goes to a handler method of this page class, so a tap runs page logic
 * rather than logic in the popup.
 */
using Firebase.Auth;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class SignUp : ContentPage
    {
        private bool flag;
        /// <summary>
        /// Readonly with an initializer of false, so it stays false for every instance.
        /// </summary>
        private readonly bool InitialFlag = false;

        private View CreateTermsPopupContent()
        {
            var titleLabel = new Label
            {
                Text = "alroNex Rewards",
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Black,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "RobotoB"
            };

            // Both stops use the same colour at offsets 0 and 1, so the brush fills the button
            // with one solid colour.
            var gradientBrush = new SfLinearGradientBrush();
            gradientBrush.GradientStops.Add(new SfGradientStop { Color = Color.FromRgb(0, 62, 126), Offset = 0 });
            gradientBrush.GradientStops.Add(new SfGradientStop { Color = Color.FromRgb(0, 62, 126), Offset = 1 });

            var btnSummitPopup = new SfButton
            {
                StyleId = "btnSummitPopup",
                Text = "Agree",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                WidthRequest = 100,
                CornerRadius = new Thickness(20),
                FontFamily = "RobotoB",
                BackgroundGradient = gradientBrush
            };
            // A new button and subscription are made on each call, so each popup built by this
            // method has its own wired button.
            btnSummitPopup.Clicked += btnSummitPopup_Clicked;

            var agreeNoteLabel = new Label
            {
                Text = "*By clicking (Agree) you accept our Terms of Service",
                FontSize = 14,
                TextColor = Color.Black,
                FontFamily = "RobotoB"
            };

            var agreeLayout = new StackLayout
            {
                Margin = new Thickness(0, 30, 0, 0)
            };
            // The order of adding sets the vertical order: the Agree button sits above its
            // explanatory note.
            agreeLayout.Children.Add(btnSummitPopup);
            agreeLayout.Children.Add(agreeNoteLabel);

            var btnTerms = new SfButton
            {
                StyleId = "btnTerms",
                BackgroundColor = Color.LightGray,
                Text = "Read Terms & Conditions",
                Margin = new Thickness(0, 30, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.Black,
                FontSize = 14,
                FontFamily = "RobotoB",
                CornerRadius = new Thickness(20)
            };
            btnTerms.Clicked += btnTerms_Clicked;

            var contentLayout = new StackLayout
            {
                Margin = new Thickness(10)
            };
            // Children stack top to bottom in the order added: title, then the agree block, then
            // the terms button.
            contentLayout.Children.Add(titleLabel);
            contentLayout.Children.Add(agreeLayout);
            contentLayout.Children.Add(btnTerms);

            // Wrapping in a ScrollView keeps all the controls reachable when they are taller than
            // the fixed root height below.
            var scrollView = new ScrollView
            {
                Content = contentLayout
            };

            // The 280-unit height request fixes the popup body's height; any taller content
            // scrolls inside it.
            var rootLayout = new StackLayout
            {
                HeightRequest = 280
            };
            rootLayout.Children.Add(scrollView);
            return rootLayout;
        }
    }
}
