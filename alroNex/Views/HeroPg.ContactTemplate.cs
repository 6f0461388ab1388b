using System;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class HeroPg : ContentPage
    {
#if false // another app's phone and about handlers (PhoneDialler, CompanyProfile); alroNex's are in HeroPg.xaml.cs
        /// <summary>
        /// PhoneDialler.Open throws if the number is null or empty, or if the device has no
        /// dialler, and nothing here catches it.
        /// </summary>
        private void btnPhone_Clicked(object sender, EventArgs e)
        {
            PhoneDialler.Open(MainStore2.Phone1fmt);
        }

        /// <summary>
        /// As an async void handler, any exception from the push goes straight to the UI context
        /// instead of back to the button.
        /// </summary>
        private async void txtAbout_Clicked(object sender, EventArgs e)
        {
        // Passing true animates the push onto the shared navigation stack.
        await Core.FaceBusy.FaceNavigation.PushAsync(new CompanyProfile(MainStore2.CompanyName), true);
        }
#endif

        /// <summary>
        /// Builds the popup card in code. Its bindings resolve against whatever BindingContext the
        /// card inherits, so that object must expose the command, flag and MainStore2 members named
        /// below.
        /// </summary>
        private View LoadContactTemplate()
        {
            var contactStack = new StackLayout
            {
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            contactStack.Children.Add(new Image
            {
                Source = ImageSource.FromFile("contact.png"),
                HeightRequest = 100,
                WidthRequest = 100,
                HorizontalOptions = LayoutOptions.Center
            });
            contactStack.Children.Add(new Label
            {
                Text = "We'd like to hear from you. Contact us on social media.",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 16
            });

            var socialStack = new StackLayout
            {
                StyleId = "socialStack",
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 0),
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            var btnFB = new SfButton
            {
                StyleId = "btnFB",
                BackgroundColor = Color.Transparent,
                Content = new Image { Source = ImageSource.FromFile("fc.png"), WidthRequest = 36 }
            };
            // If a bound path is absent from the context, the binding fails silently: the command
            // stays null and IsVisible keeps its default of true.
            btnFB.SetBinding(SfButton.CommandProperty, "OpenWebCommandFB");
            btnFB.SetBinding(VisualElement.IsVisibleProperty, "FlagFB");
            socialStack.Children.Add(btnFB);

            var btnYT = new SfButton
            {
                StyleId = "btnYT",
                Margin = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Content = new Image { Source = ImageSource.FromFile("yt.png"), WidthRequest = 36 }
            };
            btnYT.SetBinding(SfButton.CommandProperty, "OpenWebCommandYT");
            btnYT.SetBinding(VisualElement.IsVisibleProperty, "FlagYT");
            socialStack.Children.Add(btnYT);

            var btnTW = new SfButton
            {
                StyleId = "btnTW",
                Margin = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Content = new Image { Source = ImageSource.FromFile("maps3.png"), WidthRequest = 34 }
            };
            btnTW.SetBinding(SfButton.CommandProperty, "OpenWebCommandTW");
            // This button's visibility follows FlagMP and its command is OpenWebCommandTW.
            // Changing one does not change the other.
            btnTW.SetBinding(VisualElement.IsVisibleProperty, "FlagMP");
            socialStack.Children.Add(btnTW);

            var btnShop = new SfButton
            {
                StyleId = "btnShop",
                Margin = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Content = new Image { Source = ImageSource.FromFile("onlineshop.png"), WidthRequest = 36 }
            };
            btnShop.SetBinding(SfButton.CommandProperty, "OpenWebCommandShop");
            btnShop.SetBinding(VisualElement.IsVisibleProperty, "FlagSH");
            socialStack.Children.Add(btnShop);

            var btnPhone = new SfButton
            {
                StyleId = "btnPhone",
                Margin = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Content = new Image { Source = ImageSource.FromFile("phone.png"), WidthRequest = 36 }
            };
            // The phone button uses a Clicked handler, not a binding. It always shows and reads
            // the static MainStore2 number rather than the binding context.
            btnPhone.Clicked += btnPhone_Clicked;
            socialStack.Children.Add(btnPhone);

            var openingHoursLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                MaxLines = 2,
                Margin = new Thickness(0),
                FontSize = 14,
                TextColor = Color.Black
            };
            // The path is relative to the binding context, unlike the static MainStore2 read by
            // the phone handler.
            openingHoursLabel.SetBinding(Label.TextProperty, "MainStore2.OpeningHr");
            var openingHoursInner = new StackLayout();
            openingHoursInner.Children.Add(openingHoursLabel);
            var openingHoursStack = new StackLayout
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.Center
            };
            openingHoursStack.Children.Add(openingHoursInner);

            var txtAbout = new SfButton
            {
                StyleId = "txtAbout",
                Text = "ABOUT",
                BackgroundColor = Color.Transparent,
                FontSize = 12,
                TextColor = Color.Black
            };
            // The SfBorder corner radius is set as an attached value on the button.
            txtAbout.SetValue(SfBorder.CornerRadiusProperty, new Thickness(5));
            txtAbout.Clicked += txtAbout_Clicked;
            var aboutStack = new StackLayout { Margin = new Thickness(5) };
            aboutStack.Children.Add(txtAbout);

            // A fixed 420 by 320 size, so content taller than this is clipped rather than growing
            // the card.
            var templateRoot = new StackLayout
            {
                HeightRequest = 420,
                WidthRequest = 320
            };
            // The order children are added is their top-to-bottom order on the card.
            templateRoot.Children.Add(contactStack);
            templateRoot.Children.Add(socialStack);
            templateRoot.Children.Add(openingHoursStack);
            templateRoot.Children.Add(aboutStack);
            return templateRoot;
        }
    }
}
