using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
#if false // another app's namespaces
using XamarinMobile.ViewModels;
using XamarinMobile.Models;
#endif
using Syncfusion.XForms.ComboBox;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.ProgressBar;
using Syncfusion.XForms.TextInputLayout;
using Syncfusion.XForms.PopupLayout;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace alroNex.Views
{
    public partial class SignUp : ContentPage
    {
#if false // another app's view model and fields
        #region Declaration

        SignUpViewModel model = new SignUpViewModel();

        string TrimCode;
        int count = 0;
        bool isFromForgetPassWord = false;
        bool isIPhoneX;

        #endregion
#endif

        #region Layout

        ScrollView formScrView;
        StackLayout stackpgrbar;
        SfCircularProgressBar signupPgBar;
        StackLayout mainStack;
        StackLayout cityStorePanel;
        SfButton btnSelectcity;
        SfButton btnSelLoc;
        StackLayout fieldsPanel;
        Entry txtActCode;
        Entry txtFirstName;
        Entry txtLastName;
        Entry txtPhone;
        Entry txtEmail;
        Entry txtpassword;
        StackLayout buttonPanel;
        SfButton btnActivate;
        SfButton btnbacktoReg;
        SfButton btnSkip;
        SfPopupLayout popusignup;
        StackLayout monthlayout;
        Button MonthData;
        SfPopupLayout popusignupexist;
        StackLayout signup;
        Button signupexist;
        SfPopupLayout popusignupexistbarcode;
        StackLayout signupbarcode;
        Button signupexistbarcode;
        SfPopupLayout TermsPopup;
        StackLayout Termlayout;
        Button term;
        SfPopupLayout popupstrcoming;
        StackLayout popupstrcom;
        Button popupstrcomm;
        SfPopupLayout popuplocation;
        StackLayout popuploc;
        Button popuplocat;

        /// <summary>
        /// Builds the whole visual tree in code. Bindings such as ProgBar and ShowMainPanel resolve
        /// against the page's binding context.
        /// </summary>
        void InitializeComponent()
        {
            var mainColor = Color.FromHex("#003E7E");
            var rootGrid = new Grid { BackgroundColor = Color.White };

            rootGrid.Children.Add(new Image
            {
                Source = "blueback.png",
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            });

            var formBorder = new SfBorder
            {
                Margin = new Thickness(10, -100, 10, 10),
                CornerRadius = new Thickness(0),
                HasShadow = false,
                BackgroundColor = Color.White,
                BorderColor = Color.White,
                BorderThickness = new Thickness(1),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            formScrView = new ScrollView();
            var formGrid = new Grid { Margin = new Thickness(26) };

            // progress panel shown while the profile is being created
            stackpgrbar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.White
            };
            Grid.SetRow(stackpgrbar, 0);
            stackpgrbar.SetBinding(VisualElement.IsVisibleProperty, "ProgBar", BindingMode.OneWay);

            stackpgrbar.Children.Add(new Image
            {
                Source = "Splash_app_logoC3.png",
                WidthRequest = 200,
                HeightRequest = 180,
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(0)
            });

            signupPgBar = new SfCircularProgressBar
            {
                Margin = new Thickness(0, 5, 0, 0),
                Progress = 100,
                ShowProgressValue = false,
                IsIndeterminate = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                RangeColors = new RangeColorCollection
                {
                    new RangeColor { Color = Color.FromHex("#36BBE1"), Start = 0, End = 25 },
                    new RangeColor { Color = Color.FromHex("#9AEDE1"), Start = 25, End = 50 },
                    new RangeColor { Color = Color.FromHex("#FFDC28"), Start = 50, End = 75 },
                    new RangeColor { Color = Color.FromHex("#71001C"), Start = 75, End = 100 }
                }
            };
            Grid.SetColumn(signupPgBar, 0);
            stackpgrbar.Children.Add(signupPgBar);

            stackpgrbar.Children.Add(new Label
            {
                Text = "Creating Profile....",
                FontSize = 18,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "Roboto"
            });
            formGrid.Children.Add(stackpgrbar);

            // main panel
            mainStack = new StackLayout();
            mainStack.SetBinding(VisualElement.IsVisibleProperty, "ShowMainPanel");

            mainStack.Children.Add(new Image
            {
                Source = "colorlogo.png",
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false
            });

            cityStorePanel = new StackLayout
            {
                Margin = new Thickness(0),
                IsVisible = false
            };

            btnSelectcity = new SfButton
            {
                CornerRadius = new Thickness(30),
                FontSize = 14,
                BackgroundColor = mainColor,
                BorderThickness = new Thickness(1),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                HasShadow = true,
                IsVisible = Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android
            };
            btnSelectcity.Clicked += btnSelectcity_Clicked;

            var cityGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(95, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) }
                },
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 4, 0, 0)
            };
            var cityLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0)
            };
            cityLabel.SetBinding(Label.TextProperty, "Citylbl");
            Grid.SetColumn(cityLabel, 0);
            cityGrid.Children.Add(cityLabel);
            var cityArrow = new Image
            {
                Source = "arrd.png",
                Aspect = Aspect.AspectFit,
                HeightRequest = 30,
                WidthRequest = 30,
                Margin = new Thickness(0)
            };
            Grid.SetColumn(cityArrow, 1);
            cityGrid.Children.Add(cityArrow);
            btnSelectcity.Content = cityGrid;
            cityStorePanel.Children.Add(btnSelectcity);

            btnSelLoc = new SfButton
            {
                BackgroundColor = mainColor,
                BorderThickness = new Thickness(1),
                CornerRadius = new Thickness(30),
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 40,
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                HasShadow = true,
                IsVisible = Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android
            };
            btnSelLoc.Clicked += btnSelLoc_Clicked;

            var storeGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(95, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) }
                },
                Margin = new Thickness(0, 4, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            var storeLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0)
            };
            storeLabel.SetBinding(Label.TextProperty, "Storelbl");
            Grid.SetColumn(storeLabel, 0);
            storeGrid.Children.Add(storeLabel);
            var storeArrow = new Image
            {
                Source = "arrd.png",
                Aspect = Aspect.AspectFit,
                HeightRequest = 30,
                WidthRequest = 30
            };
            Grid.SetColumn(storeArrow, 1);
            storeGrid.Children.Add(storeArrow);
            btnSelLoc.Content = storeGrid;
            cityStorePanel.Children.Add(btnSelLoc);
            mainStack.Children.Add(cityStorePanel);

            // input fields
            fieldsPanel = new StackLayout { Margin = new Thickness(0) };

            txtActCode = new Entry
            {
                TextTransform = TextTransform.Uppercase,
                MaxLength = 10,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontFamily = "Roboto"
            };
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                IsVisible = false,
                Hint = "Code *",
                HelperText = "Enter activation code",
                ContainerType = ContainerType.Filled,
                FocusedColor = Color.FromHex("#00AFA0"),
                InputView = txtActCode
            });

            txtFirstName = new Entry
            {
                Placeholder = "Enter first name",
                PlaceholderColor = Color.Black,
                Keyboard = Keyboard.Text,
                MaxLength = 15,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontSize = 14,
                FontFamily = "Roboto"
            };
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                IsVisible = true,
                ContainerType = ContainerType.None,
                FocusedColor = mainColor,
                InputView = txtFirstName
            });

            txtLastName = new Entry
            {
                Placeholder = "Enter last name",
                PlaceholderColor = Color.Black,
                Keyboard = Keyboard.Text,
                MaxLength = 15,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontSize = 14,
                FontFamily = "Roboto"
            };
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                IsVisible = true,
                ContainerType = ContainerType.None,
                FocusedColor = mainColor,
                InputView = txtLastName
            });

            txtPhone = new Entry
            {
                Placeholder = "Enter phone number",
                PlaceholderColor = Color.Black,
                Keyboard = Keyboard.Numeric,
                MaxLength = 13,
                FontSize = 14,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontFamily = "Roboto"
            };
            txtPhone.TextChanged += txtPhone_TextChanged;
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                Margin = new Thickness(0, -10, 0, 0),
                ContainerType = ContainerType.None,
                FocusedColor = mainColor,
                HelperText = "(must be 10 digits long)",
                InputView = txtPhone
            });

            txtEmail = new Entry
            {
                Placeholder = "Enter email",
                PlaceholderColor = Color.Black,
                Keyboard = Keyboard.Email,
                MaxLength = 36,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontSize = 14,
                FontFamily = "Roboto"
            };
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                Margin = new Thickness(0, -10, 0, 0),
                ContainerType = ContainerType.None,
                IsVisible = true,
                FocusedColor = mainColor,
                InputView = txtEmail
            });

            txtpassword = new Entry
            {
                Placeholder = "Enter password",
                PlaceholderColor = Color.Black,
                Keyboard = Keyboard.Text,
                IsPassword = true,
                MaxLength = 20,
                FontSize = 14,
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                FontFamily = "Roboto"
            };
            fieldsPanel.Children.Add(new SfTextInputLayout
            {
                Margin = new Thickness(0, -10, 0, 0),
                ContainerType = ContainerType.None,
                FocusedColor = mainColor,
                EnablePasswordVisibilityToggle = true,
                HelperText = "(at least 6 characters long)",
                InputView = txtpassword
            });
            mainStack.Children.Add(fieldsPanel);

            // buttons
            buttonPanel = new StackLayout { Margin = new Thickness(0, 10, 0, 0) };
            Grid.SetRow(buttonPanel, 2);

            btnActivate = new SfButton
            {
                Text = "Submit",
                HeightRequest = 36,
                TextColor = Color.White,
                BackgroundColor = mainColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                WidthRequest = 150,
                CornerRadius = new Thickness(20),
                HasShadow = true,
                FontFamily = "Roboto"
            };
            btnActivate.SetBinding(VisualElement.IsEnabledProperty, "ShowMainPanel");
            btnActivate.Clicked += btnActivate_Clicked;
            buttonPanel.Children.Add(btnActivate);

            btnbacktoReg = new SfButton
            {
                Text = "Return",
                HeightRequest = 36,
                Margin = new Thickness(0, 10, 0, 0),
                TextColor = Color.White,
                BackgroundColor = mainColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                WidthRequest = 150,
                CornerRadius = new Thickness(20),
                HasShadow = true,
                FontFamily = "Roboto"
            };
            btnbacktoReg.SetBinding(VisualElement.IsEnabledProperty, "ShowMainPanel");
            btnbacktoReg.Clicked += btnbacktoReg_Clicked;
            buttonPanel.Children.Add(btnbacktoReg);

            btnSkip = new SfButton
            {
                Text = "Skip",
                IsVisible = false,
                TextColor = Color.White,
                FontSize = 14,
                Margin = new Thickness(0, 10, 0, 0),
                BackgroundColor = Color.Transparent,
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.Center
            };
            btnSkip.Clicked += SfButton_Clicked;
            buttonPanel.Children.Add(btnSkip);
            mainStack.Children.Add(buttonPanel);

            formGrid.Children.Add(mainStack);
            formScrView.Content = formGrid;
            formBorder.Content = formScrView;
            rootGrid.Children.Add(formBorder);

            // popups
            popusignup = new SfPopupLayout { IsVisible = false };
            popusignup.Closed += popusignup_Closed;
            popusignup.PopupView = new PopupView
            {
                ShowHeader = false,
                ShowFooter = false,
                ShowCloseButton = false,
                ContentTemplate = new DataTemplate(LoadSignupPopupContent)
            };
            MonthData = new Button
            {
                Text = "ClickToShowPopup",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            monthlayout = new StackLayout();
            monthlayout.Children.Add(MonthData);
            popusignup.Content = monthlayout;
            rootGrid.Children.Add(popusignup);

            popusignupexist = new SfPopupLayout { IsVisible = false };
            popusignupexist.Opened += popusignupexist_Opened;
            popusignupexist.PopupView = new PopupView
            {
                ShowHeader = false,
                ShowFooter = false,
                ShowCloseButton = false,
                ContentTemplate = new DataTemplate(LoadSignupExistPopupContent)
            };
            signupexist = new Button
            {
                Text = "ClickToShowSignup",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            signup = new StackLayout();
            signup.Children.Add(signupexist);
            popusignupexist.Content = signup;
            rootGrid.Children.Add(popusignupexist);

            popusignupexistbarcode = new SfPopupLayout { IsVisible = false };
            popusignupexistbarcode.PopupView = new PopupView
            {
                ShowHeader = false,
                ShowFooter = false,
                ShowCloseButton = false,
                ContentTemplate = new DataTemplate(LoadSignupExistBarcodePopupContent)
            };
            signupexistbarcode = new Button
            {
                Text = "ClickToShowSignupbarcode",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            signupbarcode = new StackLayout();
            signupbarcode.Children.Add(signupexistbarcode);
            popusignupexistbarcode.Content = signupbarcode;
            rootGrid.Children.Add(popusignupexistbarcode);

            TermsPopup = new SfPopupLayout { IsVisible = false };
            TermsPopup.PopupView = new PopupView
            {
                ShowHeader = true,
                HorizontalOptions = LayoutOptions.Center,
                HeaderTitle = "",
                ShowFooter = false,
                ShowCloseButton = true,
                ContentTemplate = new DataTemplate(LoadTermsPopupContent)
            };
            term = new Button
            {
                Text = "ClickToShowPopup",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Termlayout = new StackLayout();
            Termlayout.Children.Add(term);
            TermsPopup.Content = Termlayout;
            rootGrid.Children.Add(TermsPopup);

            popupstrcoming = new SfPopupLayout { IsVisible = false };
            popupstrcoming.Closed += popupstrcoming_Closed;
            popupstrcoming.PopupView = new PopupView
            {
                ShowHeader = false,
                ShowFooter = true,
                ShowCloseButton = true,
                ContentTemplate = new DataTemplate(LoadStoreComingPopupContent)
            };
            popupstrcomm = new Button
            {
                Text = "ClickToShowPopup",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            popupstrcom = new StackLayout();
            popupstrcom.Children.Add(popupstrcomm);
            popupstrcoming.Content = popupstrcom;
            rootGrid.Children.Add(popupstrcoming);

            popuplocation = new SfPopupLayout { IsVisible = false };
            popuplocation.Closed += popupstrcoming_Closed;
            popuplocation.PopupView = new PopupView
            {
                ShowHeader = false,
                ShowFooter = true,
                ShowCloseButton = true,
                ContentTemplate = new DataTemplate(LoadLocationPopupContent)
            };
            popuplocat = new Button
            {
                Text = "ClickToShowPopup",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            popuploc = new StackLayout();
            popuploc.Children.Add(popuplocat);
            popuplocation.Content = popuploc;
            rootGrid.Children.Add(popuplocation);

            Content = rootGrid;
        }

        #endregion

#if false // another app's sign-up (localized texts, activation code, store location, barcode scan): its names exist nowhere here
        #region PageStips
        public SignUp(double windowWidth, double windowHeight, bool isFromForgetPwd, bool isiPhoneX)
        {
            InitializeComponent();

            youAreAboutToQuitLbl.Text = Localization.Resource.YouareabouttoquitCreateTxt;
            stayCreateBtn.Text = Localization.Resource.StayTxt;
            exitCreateBtn.Text = Localization.Resource.ExitTxt;


            youAreAboutToQuitLblex.Text = Localization.Resource.YouareabouttoquitCreateTxt;
            stayCreateBtnex.Text = Localization.Resource.StayTxt;
            exitCreateBtnex.Text = Localization.Resource.ExitTxt;

            monthPopup.Title = Localization.Resource.CancelMessageTxt;
            stayPopupMonth.Text = Localization.Resource.Continue;
            exitCreateBtnMonth.Text = Localization.Resource.Cancel;

            isIPhoneX = isiPhoneX;
            signupMessageLabel.Text = Localization.Resource.Alreadyhasanaccount;
            signupHintLabel.Text = Localization.Resource.Alreadyhasanaccounthint;
            activateCodeinputLayout.Hint = Localization.Resource.ActcodeLbl;
            termsLabel.Text = Localization.Resource.TermsCondtLbl;
            View t = btnSkip;
            View t1 = btnbacktoReg;
            View t2 = btnActivate;

            // The action buttons get a top margin of 10 on Android only.
            if (Device.RuntimePlatform == Device.Android)
            {
                t.Margin = new Thickness(0, 10, 0, 0);
                t1.Margin = new Thickness(0, 10, 0, 0);
                t2.Margin = new Thickness(0, 10, 0, 0);
            }

            // Vertical offset of the scan region: the window height minus a band whose height is
            // width × 260 / 286. For example, a 400 × 800 window gives 800 − 363.6 = 436.4.
            double height = windowHeight - ((windowWidth * 260) / 286);

            var r = System.Drawing.Rectangle.Empty;
            var scanWidth = windowWidth * 0.75;

            // The left edge is (width − 0.75 × width) / 2, i.e. width / 8, so a 400-wide window
            // starts at 50. The region height is fixed at 150 and each value is truncated to an
            // int.
            r = new System.Drawing.Rectangle((int)((windowWidth - scanWidth) / 2), (int)height ,
                (int)scanWidth,
                150);
            barcodeReader.AutoFocusRegionOfInterest = r;

            isFromForgetPassWord = isFromForgetPwd;

            // The reset-code flow blanks the account messages, relabels the code hint, and never
            // fills the city list. This leaves loadCity without its placeholder entry.
            if (isFromForgetPassWord)
            {
                signupMessageLabel.Text = "";
                signupHintLabel.Text = "";
                activateCodeinputLayout.Hint = Localization.Resource.ResetCodeLbl;

            }
            else
            {
                // The placeholder must be item 0, because the location handlers treat
                // SelectedIndex 0 as "nothing picked".
                loadCity.Items.Add(Localization.Resource.SelectCity);
                model.CheckForLastOpenedPage(this, Navigation);
            }
            scrMain.Scrolled += ScrollView_Scrolled;

        }

        void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // Only while the progress panel is visible does scrolling move it. Past min it sits at
            // min from the top; at or above min it is pushed down to max.
            if (stackpgrbar.IsVisible)
            {
                double pos = formScrView.ScrollY;

                int min = 20;
                int max = 80;
                // Taller offsets apply on iPhone X, as passed into the constructor.
                if (isIPhoneX == true)
                {
                    min = 40;
                    max = 100;
                }
                if (pos <= min)
                {
                    stackpgrbar.Margin = new Thickness(0, max, 0, 0);
                }
                else
                {
                    stackpgrbar.Margin = new Thickness(0, min, 0, 0);

                }

            }
        }

        /// <summary>
        /// Re-runs the last-opened-page check every time the page reappears, except in the
        /// reset-code flow.
        /// </summary>
        protected override void OnAppearing()
        {
            isClosed = false;
            if (!isFromForgetPassWord)
            {
                model.CheckForLastOpenedPage(this, Navigation);
            }
        }
        /// <summary>
        /// Returning true always consumes the hardware back button, so this page is never popped by
        /// it. The confirmation popup opens only while signup is visible.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            isClosed = true;
            if (signup.IsVisible)
            {
                popusignup.IsVisible = true;
                return true;

            }

            return true;
        }

        #endregion

        #region Events
        void btnActivate_Clicked(object sender, System.EventArgs e)
        {
            // First-time users type into activateCode; everyone else uses txtActCode.
            if (App.IsFirstTime)
                model.ValidateCode(activateCode.Text);
            else
                model.ValidateCode(txtActCode.Text);
        }
        private void btnNext_Clicked(object sender, EventArgs e)
        {

            // On first run this hides the sign-up content and shows the creating-profile panel;
            // otherwise it reveals the input fields and hides the code panel.
            if (App.IsFirstTime)
            {


                scrMain.IsVisible = true;
                signupContentPage.IsVisible = false;
                signupPgBar.Progress = 10;
                stackpgrbar.IsVisible = true;
            }
            else
            {
                fieldsPanel.IsVisible = true;
                acceptCodeBtnPanel.IsVisible = false;
            }
        }
        private void txtPhone_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Each open panel opens its own leave-confirmation popup first. Only when none is open
        /// does the page return to the sign-up content and reset progress to 0.
        /// </summary>
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            if (signup.IsVisible)
            {
                popusignup.IsVisible = true;
                return;
            }
            else if (SignupBarcode.IsVisible)
            {
                BarcodePop.IsVisible = true;
                return;
            }
            else if (SignupexistsBarcode.IsVisible)
            {
                ExistBarcodePop.IsVisible = true;
                return;
            }
            else if (signupexist.IsVisible)
            {
                popusignupexist.IsVisible = true;
                return;
            }
            scrMain.IsVisible = false;
            btnSkip.IsVisible = true;
            signupContentPage.IsVisible = true;
            signupPgBar.Progress = 0;


        }
        private async void btnSelLoc_Clicked(object sender, EventArgs e)
        {


            try
            {
                // All UI and permission work is queued to the main thread. Exceptions thrown
                // inside the queued lambda do not reach the surrounding catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    btnSelectcity.IsEnabled = false;
                    btnSelLoc.IsEnabled = false;
                    // Index 0 is the placeholder entry added in the constructor; any other index
                    // means a city was picked from the list.
                    if (loadCity.SelectedIndex == 0)
                    {
                        var options = new PermissionRequestOptions
                        {
                            DeniedAlert = Localization.Resource.LocationPermissionMessage
                        };

                        // The -1 start value is never Granted, so a check that fails to assign
                        // leaves the flow on the request path.
                        var permissionStatusLocation = -1;

                        // The indicator dialog is disposed when this block ends, so it covers only
                        // the status check and not the permission request shown afterwards.
                        using (await new ActivityIndicatorDialog("", null, AppConstants.LocationPermission, 0))
                        {
                            permissionStatusLocation = (int)await CrossPermissions.Current.CheckPermissionStatusAsync<MapLocationPermission>();
                        }


                        // The customer is asked only when the permission is not already granted.
                        // If the result lacks the Location key, the status from the check is kept.
                        if (permissionStatusLocation != (int)PermissionStatus.Granted)
                        {

                            var results = await CrossPermissions.Current.RequestPermissionsAsync(options, new MapLocationPermission());
                            //Best practice to always check that the key exists

                            if (results.ContainsKey(Permission.Location))
                                permissionStatusLocation = (int)results[Permission.Location];
                        }


                        if (permissionStatusLocation == (int)PermissionStatus.Granted)
                        {
                            // Only when count is 0 is the store picker opened; otherwise
                            // NotFoundMap is shown instead.
                            if (count == 0)
                            {
                                //setting
                                AppUtils.FromSignup = true;
                                App.LocationSelected = false;
                                App.PerformingOnAppResuming = false;
                                var obj = new CitiesLocalisationData();
                                obj.ProgBar = false;
                                obj.IsCitySelected = false;
                                // The saved localisation data is reset to no city selected and no
                                // progress bar before the store page opens.
                                obj.Save();
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                                    var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                                    Navigation.PushModalAsync(strAppResuming);
                                });

                            }
                            else
                            {
                                NotFoundMap.IsVisible = true;

                            }
                        }


                    }
                    else
                    {
                        if (count == 0)
                        {
                            CurrentLocationDetails app = new CurrentLocationDetails
                            {
                                StoreLattitude = App.UserLattitude,
                                StoreLongitude = App.UserLongitude,
                                LocationName = loadCity.SelectedItem.ToString()
                            };
                            var locationDetails = JsonMapper.ToJson(app);
                            // Stores the picked city name together with the current user
                            // coordinates as JSON under the selected-location key for the store
                            // page to read.
                            App.SetValue(AppConstants.SelectedLocation, locationDetails);
                            App.IsLocationSelected = true;
                            AppUtils.FromSignup = true;
                            App.LocationSelected = false;
                            App.PerformingOnAppResuming = false;
                            var obj = new CitiesLocalisationData();
                            obj.ProgBar = false;
                            obj.IsCitySelected = false;
                            obj.Save();

                            Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                            var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                            Navigation.PushModalAsync(strAppResuming);


                        }
                        else
                        {
                            NotFoundMap.IsVisible = true;
                        }


                    }


                    btnSelectcity.IsEnabled = true;
                    btnSelLoc.IsEnabled = true;

                });

            }


            catch (Exception ex)
            {

            }
        }

        private void Skip_Clicked(object sender, EventArgs e)
        {
            BarcodePop.IsVisible = true;
        }
        private void SfButton_Clicked(object sender, EventArgs e)
        {

            popusignup.IsVisible = true;

        }
        private void Sfbutton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // int.Parse throws if barcoderng.Text is empty or not a whole number.
                await Navigation.PushModalAsync(new Barcode(true, int.Parse(barcoderng.Text), true));
            });

        }

        private void btnSelectcity_Clicked(object sender, EventArgs e)
        {

            try
            {

                Device.BeginInvokeOnMainThread(async () =>
                {
                    btnSelectcity.IsEnabled = false;
                    btnSelLoc.IsEnabled = false;
                    // Index 0 is the placeholder entry, so this branch locates the device instead
                    // of using a picked city.
                    if (loadCity.SelectedIndex == 0)
                    {

                        var options = new PermissionRequestOptions
                        {
                            DeniedAlert = Localization.Resource.LocationPermissionMessage
                        };

                        var permissionStatusLocation = -1;
                        using (await new ActivityIndicatorDialog("", null, AppConstants.LocationPermission, 0))
                        {
                            permissionStatusLocation = (int)await CrossPermissions.Current.CheckPermissionStatusAsync<LocationPermission>();
                        }

                        if (permissionStatusLocation != (int)PermissionStatus.Granted)
                        {

                            var results = await CrossPermissions.Current.RequestPermissionsAsync(options, new LocationPermission());
                            //Best practice to always check that the key exists

                            if (results.ContainsKey(Permission.Location))
                                permissionStatusLocation = (int)results[Permission.Location];                            
                        }


                        if (permissionStatusLocation == (int)PermissionStatus.Granted)
                        {
                            // The continuation contains no await, so the coordinates are written
                            // synchronously when the location task finishes. The await here
                            // therefore completes only after App.UserLattitude and
                            // App.UserLongitude hold the new values read below.
                            await Geolocation.GetLocationAsync(new GeolocationRequest
                            {
                                DesiredAccuracy = GeolocationAccuracy.High,
                                Timeout = TimeSpan.FromSeconds(30)

                            }).ContinueWith(async task =>
                            {
                                // A faulted request, such as a timeout after 30 seconds or
                                // location being disabled, is stored as 0/0 rather than rethrown.
                                if (task.IsFaulted)
                                {
                                    App.UserLongitude = 0;
                                    App.UserLattitude = 0;
                                }
                                else
                                {
                                    if (task.Result != null)
                                    {
                                        App.UserLongitude = task.Result.Longitude;
                                        App.UserLattitude = task.Result.Latitude;
                                    }
                                    else
                                    {
                                        App.UserLongitude = 0;
                                        App.UserLattitude = 0;
                                    }
                                }
                            });


                            // A latitude or longitude of exactly 0 counts as "no fix", because
                            // every failure path above writes 0/0.
                            if (App.UserLattitude != 0 && App.UserLongitude != 0)
                            {
                                //show the g- map

                                if (count == 0)
                                {

                                    App.IsLocationSelected = true;

                                    AppUtils.FromSignup = true;
                                    App.LocationSelected = false;
                                    App.PerformingOnAppResuming = false;
                                    var obj = new CitiesLocalisationData();
                                    obj.ProgBar = false;
                                    obj.IsCitySelected = false;
                                    obj.Save();
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                                        var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                                        Navigation.PushModalAsync(strAppResuming);
                                    });
                                }

                            }
                            else
                            {

                                // If either default coordinate string fails to parse, the catch
                                // block falls back to fixed coordinates so the store page still
                                // gets a position.
                                try
                                {
                                    //not able to find current location , so show default map
                                    double defaultLat = double.Parse(AppConstants.defaultLatitud);
                                    double defaultLong = double.Parse(AppConstants.defaultLongitud);
                                    if (count == 0)
                                    {
                                        App.UserLongitude = defaultLong;
                                        App.UserLattitude = defaultLat;
                                        AppUtils.FromSignup = true;
                                        App.LocationSelected = false;
                                        App.PerformingOnAppResuming = false;
                                        var obj = new CitiesLocalisationData();
                                        obj.ProgBar = false;
                                        obj.IsCitySelected = false;
                                        obj.Save();
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                                            var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                                            Navigation.PushModalAsync(strAppResuming);
                                        });
                                    }
                                }
                                catch
                                {
                                    App.UserLattitude = 25.276987;
                                    App.UserLongitude = 55.296249;
                                    if (count == 0)
                                    {


                                        AppUtils.FromSignup = true;
                                        App.LocationSelected = false;
                                        App.PerformingOnAppResuming = false;
                                        var obj = new CitiesLocalisationData();
                                        obj.ProgBar = false;
                                        obj.IsCitySelected = false;
                                        obj.Save();
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                                            var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                                            Navigation.PushModalAsync(strAppResuming);
                                        });


                                    }
                                }
                            }
                        }

                        btnSelectcity.IsEnabled = true;
                        btnSelLoc.IsEnabled = true;
                    }
                    else
                    {



                        if (count == 0)
                        {
                            CurrentLocationDetails app = new CurrentLocationDetails
                            {
                                StoreLattitude = App.UserLattitude,
                                StoreLongitude = App.UserLongitude,
                                LocationName = loadCity.SelectedItem.ToString()
                            };
                            var locationDetails = JsonMapper.ToJson(app);
                            App.SetValue(AppConstants.SelectedLocation, locationDetails);

                            App.IsLocationSelected = true;
                            // Leaves the store list with exactly one entry and selects it,
                            // whatever it held before.
                            if (total_stores.Items != null) total_stores.Items.Clear();
                            total_stores.Items.Add("Search All Stores");
                            total_stores.SelectedIndex = 0;

                            AppUtils.FromSignup = true;
                            App.LocationSelected = false;
                            App.PerformingOnAppResuming = false;
                            var obj = new CitiesLocalisationData();
                            obj.ProgBar = false;
                            obj.IsCitySelected = false;
                            obj.Save();

                            Color c1 = Color.FromHex(AppConstants.attributeandThemeColorCheck);
                            var strAppResuming = new StoreLocationPage(cityStorePanel, true, false, c1.R, c1.G, c1.B);
                            Navigation.PushModalAsync(strAppResuming);


                        }


                    }//end select location
                    btnSelectcity.IsEnabled = true;
                    btnSelLoc.IsEnabled = true;
                });


            }

            catch (Exception ex)
            {

            }
            // BeginInvokeOnMainThread only queues the lambda, so these lines run before the queued
            // work ends and the buttons are enabled again straight away.
            btnSelectcity.IsEnabled = true;
            btnSelLoc.IsEnabled = true;

        }
        #endregion                

        /// <summary>
        /// isClosed is cleared whenever a confirmation popup closes and set while the
        /// existing-account popup is open or back has been pressed.
        /// </summary>
        private void popusignup_Closed(object sender, EventArgs e)
        {
            isClosed = false;

        }

        private void popusignupexist_Opened(object sender, EventArgs e)
        {
            isClosed = true;
        }

        private void popusignupexist_Closed(object sender, EventArgs e)
        {
            isClosed = false;
        }

        private void popupstrcoming_Closed(object sender, EventArgs e)
        {
            isClosed = false;
        }
#endif
    }
}
