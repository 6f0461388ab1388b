using Firebase.Auth;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using alroNex;
#if false // another app's namespace
using alroNex.Public;
#endif
using alroNex.Services;
#if false // another app's namespaces
using alroNex.DatabaseModel;
using alroNex.Config;
#endif
using Plugin.DeviceInfo;
using Newtonsoft.Json;
using Syncfusion.SfBadgeView.XForms;
using Syncfusion.XForms.ComboBox;

namespace alroNex.Views
{
    public partial class SignUp : ContentPage
    {
#if false // another app's merchant registration (with repeats of the constructor and OnAppearing)
        public SignUp()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // The indicator is hidden when leaving the page, so it is not still showing when the
            // user navigates back.
            indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Collapsed;
        }
        async void NavtoTerms(System.Object sender, System.EventArgs e)
        {
            DependencyService.Get<Dependency.Open.IOpenSetting>().OpenURL($"{PublicVariables.siteUrl}/terms.html", "title", "subtitle", "Ok");
        }
        async void NavtoLogin(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void Register(System.Object sender, System.EventArgs e)
        {
            // The fields are checked top to bottom and only the first empty one is reported. Null
            // and empty text count as missing, but whitespace passes.
            if (string.IsNullOrEmpty(EntName.Text))
            {
                EntName.Focus();
                PublicMethod.ShowMessageBulk("danger", "Merchant Name", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntFirstName.Text))
            {
                EntFirstName.Focus();
                PublicMethod.ShowMessageBulk("danger", "First Name", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntLastName.Text))
            {
                EntLastName.Focus();
                PublicMethod.ShowMessageBulk("danger", "Last Name", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntContactNo.Text))
            {
                EntContactNo.Focus();
                PublicMethod.ShowMessageBulk("danger", "Contact Number", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntEmailAddress.Text))
            {
                PublicMethod.ShowMessageBulk("danger", "Email Address", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntPassword.Text))
            {
                EntPassword.Focus();
                PublicMethod.ShowMessageBulk("danger", "Password", "This field cannot be empty.");
            }
            else if (string.IsNullOrEmpty(EntConfirmPassword.Text))
            {
                EntConfirmPassword.Focus();
                PublicMethod.ShowMessageBulk("danger", "Confirm Password", "This field cannot be empty.");
            }
            else if (!string.Equals(EntPassword.Text, EntConfirmPassword.Text))
            {
                PublicMethod.ShowMessageBulk("danger", "Password", "Password doesn't match.");
            }
            else
            {
                // The duplicate checks run in a fixed order: email, first and last name, contact
                // number, then store name. Only the first match is reported, and no account is
                // created while any of them match.
                if (await UserConnect.EmailCheck(EntEmailAddress.Text))
                {
                    PublicMethod.ShowMessageBulk("warning", "Email Address Check", "Email address already exist.");
                }
                else if (await UserConnect.UNameCheck(EntFirstName.Text, EntLastName.Text))
                {
                    PublicMethod.ShowMessageBulk("warning", "Username Check", "Username is already exist.");
                }
                else if (await UserConnect.isContactNoexist(this.EntContactNo.Text))
                {
                    PublicMethod.ShowMessageBulk("warning", "Contact No Check", "Contact no is already exist.");
                }
                else if (await StoreConnect.isNameexist(EntName.Text))
                {
                    PublicMethod.ShowMessageBulk("warning", "Merchant Name Check", "Merchant name is already exist.");
                }
                else
                {
                    indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Visible;
                    var Authresult = await AuthConnect.Registration(EntEmailAddress.Text, EntConfirmPassword.Text);
                    LoginData result = null;
                    // A null response means the account could not be created. Nothing else has
                    // been written at that point, so the page simply stops and hides the busy
                    // indicator.
                    if (Authresult == null)
                    {
                        indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Collapsed;
                        return;
                    }
                    try
                    {
                        result = JsonConvert.DeserializeObject<LoginData>(Authresult);
                    }
                    catch (JsonSerializationException ex)
                    {
                        string msg = ex.Message;
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Registration", msg.ToString(), "OK");
                        indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Collapsed;
                        return;
                    }
                 
                    // The six-digit code is created on the device and handed to the verification
                    // page with the owner's names and email.
                    int prob = NextSecureNumber(100000, 999999);

                    var verificationObj = new EmailAuthCode
                    {
                        FirstName = EntFirstName.Text,
                        LastName = EntLastName.Text,
                        EmailAddress = EntEmailAddress.Text,
                        AccessCode = prob.ToString()
                    };
                    var JsonVerificationObj = new ListCollection<EmailAuthCode> { verificationObj };

                    // The owner record is keyed by the localId returned from authentication, so it
                    // can only be written after deserialization succeeds. The confirm-password
                    // text is sent; it equals the password because of the earlier check.
                    if (await UserConnect.RegisterOwner(result.localId, this.EntFirstName.Text, this.EntLastName.Text, "CurrentOwner",
                        EntContactNo.Text, EntEmailAddress.Text, "", EntConfirmPassword.Text))
                    {
                        StoreProfile obj = new StoreProfile
                        {
                            Owner = result.localId,
                            Name = this.EntName.Text,
                            EmailAddress = this.EntEmailAddress.Text,
                            PhoneNumber = this.EntContactNo.Text,
                        };
                        // The store is created only after the owner record succeeds, and its Owner
                        // field reuses the same localId. The verification page opens only when
                        // both writes succeed; otherwise the user stays on this page.
                        if (await StoreConnect.RegisterStore(obj))
                        {
                            await Navigation.PushAsync(new EmailAuthCodePage(JsonVerificationObj));
                        }
                        indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Collapsed;
                    }
                }
            }
            // The indicator is hidden on every path that reaches the end of the method, including
            // validation failures and failed owner or store writes.
            indLoading.Visibility = Syncfusion.SfBusyIndicator.XForms.Visibility.Collapsed;

        }

        private static int NextSecureNumber(int minValue, int maxValue)
        {
            var bytes = new byte[4];
            // Both RandomNumberGenerator.Create and GetBytes come from the platform's
            // cryptographic generator, not from System.Random.
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            // The range is 899999, so the result lies from 100000 up to 999998 and always has six
            // digits; maxValue itself is never returned.
            uint range = (uint)(maxValue - minValue);
            // The four random bytes are read as an unsigned value from 0 to 4294967295 and reduced
            // modulo the range. A raw value of 1000000 gives 1000000 % 899999 = 100001, so the
            // code is 200001.
            return (int)(minValue + BitConverter.ToUInt32(bytes, 0) % range);
        }
#endif

        private static DataTemplate CreateTermsTemplate()
        {
            // Each use of the template builds a new layout of fixed height 500 with a title and
            // the terms text.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    HeightRequest = 500
                };

                var title = new Label
                {
                    Margin = new Thickness(0, 10, 10, 0),
                    Text = "TERMS OF SERVICE",
                    FontSize = 18,
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Center,
                    FontFamily = "Roboto"
                };
                layout.Children.Add(title);

                var txtterms = new Label
                {
                    StyleId = "txtterms",
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10),
                    TextColor = Color.Gray,
                    FontFamily = "Roboto",
                    Text = "THE APPLICATION PROVIDER RESERVES THE RIGHT, IN ITS SOLE DISCRETION, TO CHANGE, LIMIT, DISCOUNTINUE AND USE ANY ASPECT, CONTENT OR FEATURE OF THIS APPLICATION, AS WELL AS ANY ASPECT PERTAINING TO THE USE OF THE APPLICATION AND THE SERVER THAT WORKS IN CONJUNCTION WITH IT. IN NO EVENT WILL THE APPLICATION PROVIDER BE LIABLE OR OBLIGATED TO YOU OR ANY THIRD PARTY IN ANY MANNER FOR ANY INDIRECT, SPECIAL, INCIDENTAL, EXEMPLARY, PUNITIVE OR CONSEQUENTIAL DAMAGES AND LOST PROFITS, LOST REVENUES OR FAILURE TO REALIZE ANTICIPATED BUSINESS BENEFITS. WE SEEK TO PROTECT MERCHANT INFORMATION TO ENSURE THAT IT IS KEPT PRIVATE; HOWEVER, WE CANNOT GUARANTEE THE SECURITY OF ANY MERCHANT OR END USER INFORMATION. UNAUTHORIZED ENTRY OR USE, HARDWARE OR SOFTWARE FAILURE, AND OTHER FACTORS, MAY COMPROMISE THE SECURITY OF MERCHANT INFORMATION AT ANY TIME. WE ACCESS THE MERCHANT INFORMATION USING INDUSTRY-STANDARD TECHNIQUES. WE DO NOT GUARANTEE OR WARRANT THAT SUCH TECHNIQUES WILL PREVENT UNAUTHORIZED ACCESS.",
                    FontSize = 8,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                layout.Children.Add(txtterms);

                // The label is registered in its own name scope under "txtterms", so code holding
                // the generated layout can find it by that name. The name matches its StyleId.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(layout, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("txtterms", txtterms);

                return layout;
            });
        }

        private static DataTemplate CreateComingSoonTemplate()
        {
            // This builds a fixed-height panel of 280 with the logo, the bound store name and a
            // "Coming soon" label.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    HeightRequest = 280
                };

                var content = new StackLayout
                {
                    Margin = new Thickness(10)
                };

                var logoLayout = new StackLayout
                {
                    Margin = new Thickness(0, 30, 0, 0)
                };
                logoLayout.Children.Add(new Image
                {
                    Source = "Splash_app_logo",
                    WidthRequest = 46,
                    HeightRequest = 46
                });
                content.Children.Add(logoLayout);

                var textLayout = new StackLayout
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    HorizontalOptions = LayoutOptions.Center
                };

                var storeLabel = new Label
                {
                    FontSize = 22,
                    TextColor = Color.FromHex("#099EDC"),
                    HorizontalOptions = LayoutOptions.Center
                };
                // The text is bound to SelectedStore.Param4 on whatever BindingContext the panel
                // receives. If that path is absent, the label stays empty.
                storeLabel.SetBinding(Label.TextProperty, "SelectedStore.Param4");
                textLayout.Children.Add(storeLabel);

                textLayout.Children.Add(new Label
                {
                    Text = "Coming soon",
                    FontSize = 22,
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Center
                });

                content.Children.Add(textLayout);
                layout.Children.Add(content);

                return layout;
            });
        }

    }
}
