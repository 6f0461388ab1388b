/*
 * Builds the About page in code: a title bar, a scrolling body with a two-column store grid bound
 * to ListStoreContact, and a footer holding two hidden popups whose content comes from template
 * loaders.
 */
using System;
using System.ComponentModel;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;

namespace alroNex.Views
{
    [DesignTimeVisible(false)]
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// Sets BindingContext to a new view model here; the constructor then replaces it with
        /// another instance afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "Primary", Color.FromHex("#2196F3") },
                { "Accent", Color.FromHex("#96D1FF") },
                { "LightTextColor", Color.FromHex("#999999") },
            };

            var titleView = new Grid
            {
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android,
                Background = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Color = Color.FromHex("#168AAD"), Offset = 0f },
                        new GradientStop { Color = Color.FromHex("#168AAD"), Offset = 1f },
                    },
                },
            };
            titleView.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Image
                    {
                        Source = "iconsmall.png",
                        Style = FindStyle("ImageTitlePage"),
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.Start,
                        Margin = new Thickness(0, -5, 0, 0),
                    },
                    new Label
                    {
                        Text = "Stores",
                        Margin = new Thickness(-35, 0, 0, 0),
                        Style = FindStyle("LabelStyleTitlePage"),
                    },
                },
            });
            NavigationPage.SetTitleView(this, titleView);

            BindingContext = new ViewModels.AboutViewModel();

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            var backgroundGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };
            backgroundGrid.Children.Add(new Image
            {
                Source = "heroBack.png",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill,
            });

            var body = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.Transparent,
            };

            var header = new Grid
            {
                HeightRequest = 48,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Background = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Color = Color.FromHex("#58DAFF"), Offset = 0f },
                        new GradientStop { Color = Color.FromHex("#255086"), Offset = 1f },
                    },
                },
            };
            header.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Image
                    {
                        Source = "iconsmall.png",
                        Style = FindStyle("ImageTitlePage"),
                        Margin = new Thickness(5, -5, 0, 0),
                    },
                    new Label
                    {
                        Text = "Stores",
                        Margin = new Thickness(-35, 0, 0, 0),
                        Style = FindStyle("LabelStyleTitlePage"),
                    },
                },
            });
            body.Children.Add(header);

            body.Children.Add(new SfBorder
            {
                Padding = new Thickness(10),
                Margin = new Thickness(20, 40, 20, 20),
                BackgroundColor = Color.WhiteSmoke,
                BorderColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                Content = new StackLayout
                {
                    Padding = new Thickness(10),
                    Children =
                    {
                        new Image
                        {
                            WidthRequest = 36,
                            HorizontalOptions = LayoutOptions.Center,
                            Source = new FontImageSource { FontFamily = "fontProLight", Color = Color.Black, Glyph = "\uF54F" },
                        },
                        new Label
                        {
                            TextColor = Color.Black,
                            Text = "Find Locations, Get Directions, Connect via WhatsApp, and Check Opening Hours",
                            HorizontalOptions = LayoutOptions.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontAttributes = FontAttributes.Bold,
                            MaxLines = 3,
                            FontSize = 14,
                            FontFamily = "Roboto",
                            Margin = new Thickness(0, 5, 0, 0),
                        },
                        new StackLayout
                        {
                            Margin = new Thickness(0, 10, 0, 0),
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Center,
                            Children =
                            {
                                new Image
                                {
                                    WidthRequest = 18,
                                    HorizontalOptions = LayoutOptions.Center,
                                    Source = new FontImageSource { FontFamily = "fontProLight", Color = Color.Black, Glyph = "\uF25A" },
                                },
                                new Label
                                {
                                    Text = "Tap Each Store for More Details",
                                    FontSize = 14,
                                    TextColor = Color.Black,
                                    FontFamily = "Roboto",
                                    VerticalOptions = LayoutOptions.End,
                                },
                            },
                        },
                    },
                },
            });

            var storeCollectionLayout = new StackLayout
            {
                Margin = new Thickness(10, 20, 10, 20),
                VerticalOptions = LayoutOptions.Center,
            };
            var storeCollection = new CollectionView
            {
                HeightRequest = 340,
                SelectionMode = Xamarin.Forms.SelectionMode.Single,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    Span = 2,
                    HorizontalItemSpacing = 10,
                    VerticalItemSpacing = 10,
                },
            };
            storeCollection.SetBinding(ItemsView.ItemsSourceProperty, "ListStoreContact");
            storeCollection.SelectionChanged += CollectionView_SelectionChanged;
            var storeTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)storeTemplate).LoadTemplate = new LocationItemTemplate
            {
                parentValues = new object[] { storeTemplate, storeCollection, storeCollectionLayout, body, backgroundGrid, scrollView, this },
                root = this,
            }.LoadDataTemplate;
            storeCollection.ItemTemplate = storeTemplate;
            storeCollectionLayout.Children.Add(storeCollection);
            body.Children.Add(storeCollectionLayout);

            var footer = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
            };
            var footerContent = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
            };

            var versionSpan = new Span { Text = "1.0", TextColor = Color.Gray, FontFamily = "Roboto" };
            footerContent.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "alroNex Rewards Ver:", TextColor = Color.Gray, FontFamily = "Roboto" },
                        new Span { Text = " " },
                        versionSpan,
                    },
                },
            });

            var termsButton = new SfButton
            {
                BackgroundColor = Color.Transparent,
                Text = "TERMS",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.Gray,
                FontSize = 12,
            };
            termsButton.Clicked += btnTermsabout_Clicked;
            footerContent.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, -5, 0, 0),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Children = { termsButton },
            });

            var termsPopup = new SfPopupLayout { IsVisible = false };
            var termsPopupView = new PopupView
            {
                ShowHeader = true,
                HorizontalOptions = LayoutOptions.Center,
                HeaderTitle = "",
            };
            var termsTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)termsTemplate).LoadTemplate = new TermsTemplate
            {
                parentValues = new object[] { termsTemplate, termsPopupView, termsPopup, footerContent, footer, body, backgroundGrid, scrollView, this },
                root = this,
            }.LoadDataTemplate;
            termsPopupView.ContentTemplate = termsTemplate;
            termsPopup.PopupView = termsPopupView;
            var termsPopupButton = new Xamarin.Forms.Button
            {
                Text = "ClickToShowPopupabout",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            var termsPopupLayout = new StackLayout { Children = { termsPopupButton } };
            termsPopup.Content = termsPopupLayout;
            footerContent.Children.Add(termsPopup);

            var storeDetailsPopup = new SfPopupLayout { IsVisible = false };
            var storeDetailsPopupView = new PopupView
            {
                ShowHeader = true,
                HorizontalOptions = LayoutOptions.Center,
                HeaderTitle = "",
                ShowFooter = false,
            };
            var storeDetailsTemplate = new DataTemplate();
            ((Xamarin.Forms.Internals.IDataTemplate)storeDetailsTemplate).LoadTemplate = new StoreDetailsTemplate
            {
                parentValues = new object[] { storeDetailsTemplate, storeDetailsPopupView, storeDetailsPopup, footerContent, footer, body, backgroundGrid, scrollView, this },
                root = this,
            }.LoadDataTemplate;
            storeDetailsPopupView.ContentTemplate = storeDetailsTemplate;
            storeDetailsPopup.PopupView = storeDetailsPopupView;
            var storeDetailsPopupButton = new Xamarin.Forms.Button
            {
                Text = "ClickToShowPopupabout",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            var storeDetailsPopupLayout = new StackLayout { Children = { storeDetailsPopupButton } };
            storeDetailsPopup.Content = storeDetailsPopupLayout;
            footerContent.Children.Add(storeDetailsPopup);

            footer.Children.Add(footerContent);
            body.Children.Add(footer);
            backgroundGrid.Children.Add(body);
            scrollView.Content = backgroundGrid;

            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            RegisterElementName(nameScope, "CollectionvwStore", storeCollection);
            RegisterElementName(nameScope, "txtversion", versionSpan);
            RegisterElementName(nameScope, "btnTermsabout", termsButton);
            RegisterElementName(nameScope, "TermsPopupAbout", termsPopup);
            RegisterElementName(nameScope, "Termlayoutabout", termsPopupLayout);
            RegisterElementName(nameScope, "termabout", termsPopupButton);
            RegisterElementName(nameScope, "PopupstoreDetails", storeDetailsPopup);
            RegisterElementName(nameScope, "layoutopening", storeDetailsPopupLayout);
            RegisterElementName(nameScope, "openingstores", storeDetailsPopupButton);

            CollectionvwStore = storeCollection;
            txtversion = versionSpan;
            btnTermsabout = termsButton;
            TermsPopupAbout = termsPopup;
            Termlayoutabout = termsPopupLayout;
            termabout = termsPopupButton;
            PopupstoreDetails = storeDetailsPopup;
            layoutopening = storeDetailsPopupLayout;
            openingstores = storeDetailsPopupButton;

            Content = scrollView;
        }

        private Style FindStyle(string key)
        {
            // Page resources win over application resources; a key missing from both throws.
            if (Resources.TryGetValue(key, out var resource))
                return (Style)resource;
            return (Style)Application.Current.Resources[key];
        }

        private static void RegisterElementName(Xamarin.Forms.Internals.INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // StyleId is only filled when unset, so an existing value is kept.
            if (element.StyleId == null)
                element.StyleId = name;
        }
    }
}
