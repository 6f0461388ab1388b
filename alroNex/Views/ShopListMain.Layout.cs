using alroNex.ViewModels;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class ShopListMain : ContentPage
    {
        private Syncfusion.ListView.XForms.SfListView listvShoplst;
        private ListView listvShoplst2;
        private Syncfusion.XForms.Buttons.SfButton btnNewList;
        private Syncfusion.XForms.Buttons.SfButton btnDelOrder;
        private Syncfusion.XForms.PopupLayout.SfPopupLayout popupbarnewlist;
        private StackLayout newlistlayout;
        private Button listnew;
        private Syncfusion.XForms.PopupLayout.SfPopupLayout popupbarchecklist;
        private StackLayout checklistlayout;
        private Button listcheck;

#if false
        public ShopListMain()
        {
            InitializeComponent();

            listvShoplst.SelectedItem = null;

            BindingContext = new ShopListMainViewModel();
        }
#endif

        private void InitializeComponent()
        {
            bool isMobile = Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android;

            // Navigation bar title
            var titleGrid = new Grid
            {
                HeightRequest = 60,
                WidthRequest = 1400,
                IsVisible = isMobile,
                Background = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Color = Color.FromRgb(22, 138, 173), Offset = 0f },
                        new GradientStop { Color = Color.FromRgb(22, 138, 173), Offset = 1f }
                    }
                }
            };

            var titleImage = new Image
            {
                Source = "iconsmall.png",
                Style = (Style)Application.Current.Resources["ImageTitlePage"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, -5, 0, 0)
            };

            var titleLabel = new Label
            {
                Text = "My List",
                Margin = new Thickness(-35, 0, 0, 0),
                Style = (Style)Application.Current.Resources["LabelStyleTitlePage"]
            };

            titleGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { titleImage, titleLabel }
            });

            NavigationPage.SetTitleView(this, titleGrid);

            // In-page header (hidden)
            var headerGrid = new Grid
            {
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Background = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Color = Color.FromRgb(88, 218, 255), Offset = 0f },
                        new GradientStop { Color = Color.FromRgb(37, 80, 134), Offset = 1f }
                    }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var headerImage = new Image
            {
                Source = "iconsmall.png",
                Style = (Style)Application.Current.Resources["ImageTitlePage"],
                IsVisible = true,
                Margin = new Thickness(5, -5, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };

            var headerLabel = new Label
            {
                Text = "My List",
                Margin = new Thickness(-35, 0, 0, 0),
                Style = (Style)Application.Current.Resources["LabelStyleTitlePage"]
            };

            headerGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { headerImage, headerLabel }
            });

            // Lists
            var introLabel = new Label
            {
                Text = "Shop smart and efficiently with your digital shopping list. See you in Stores!",
                MaxLines = 2,
                FontSize = 14,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20),
                FontFamily = "Roboto"
            };

            listvShoplst = new Syncfusion.ListView.XForms.SfListView
            {
                SelectionBackgroundColor = Color.WhiteSmoke,
                ItemSize = 100,
                ItemSpacing = new Thickness(10),
                WidthRequest = 300,
                HeightRequest = 420,
                BackgroundColor = Color.White,
                IsVisible = Device.RuntimePlatform == Device.Android
            };
            listvShoplst.SetBinding(Syncfusion.ListView.XForms.SfListView.ItemsSourceProperty, "ListShopList2");
            listvShoplst.SelectionChanged += listvShoplst_SelectionChanged;
            listvShoplst.SetBinding(Syncfusion.ListView.XForms.SfListView.SelectedItemProperty, "SelectedShopList2");
            var shopListSource = new Syncfusion.DataSource.DataSource();
            shopListSource.SortDescriptors.Add(new Syncfusion.DataSource.SortDescriptor
            {
                PropertyName = "OrderDate",
                Direction = Syncfusion.DataSource.ListSortDirection.Descending
            });
            listvShoplst.SetValue(Syncfusion.ListView.XForms.SfListView.DataSourceProperty, shopListSource);
            listvShoplst.ItemTemplate = new DataTemplate(new ShopListItemTemplate { root = this }.LoadDataTemplate);

            listvShoplst2 = new ListView
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectionMode = ListViewSelectionMode.Single,
                RowHeight = 110,
                WidthRequest = 300,
                HeightRequest = 420,
                BackgroundColor = Color.White,
                IsVisible = Device.RuntimePlatform == Device.iOS
            };
            listvShoplst2.SetBinding(ListView.ItemsSourceProperty, "ListShopList2");
            listvShoplst2.ItemTapped += listvShoplst2_ItemTapped;
            listvShoplst2.SetBinding(ListView.SelectedItemProperty, "SelectedShopList2");
            listvShoplst2.ItemTemplate = new DataTemplate(new ShopListCellTemplate { root = this }.LoadDataTemplate);

            var listBorder = new Syncfusion.XForms.Border.SfBorder
            {
                BorderThickness = new Thickness(1),
                BorderColor = Color.LightGray,
                CornerRadius = new Thickness(5),
                Margin = new Thickness(0, 10, 0, 0),
                Content = new StackLayout
                {
                    Children = { listvShoplst, listvShoplst2 }
                }
            };

            var listsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0),
                Children = { introLabel, listBorder }
            };
            Grid.SetRow(listsLayout, 0);

            // Buttons
            btnNewList = new Syncfusion.XForms.Buttons.SfButton
            {
                Text = "New list...",
                TextColor = Color.Black,
                BackgroundColor = Color.LightGray,
                WidthRequest = 100,
                BorderWidth = 1,
                BorderColor = Color.Gray,
                CornerRadius = new Thickness(5),
                Margin = new Thickness(0),
                FontSize = 14,
                FontFamily = "Roboto"
            };
            btnNewList.Clicked += btnNewList_Clicked;

            btnDelOrder = new Syncfusion.XForms.Buttons.SfButton
            {
                Text = "Delete list",
                IsVisible = false,
                TextColor = Color.Black,
                BackgroundColor = Color.LightGray,
                WidthRequest = 100,
                BorderWidth = 1,
                BorderColor = Color.Gray,
                CornerRadius = new Thickness(5),
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = 14,
                FontFamily = "Roboto"
            };
            btnDelOrder.Clicked += btnDelOrder_Clicked;

            var buttonsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = isMobile ? new Thickness(0, 20, 0, 0) : new Thickness(0),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { btnNewList, btnDelOrder }
                    }
                }
            };
            Grid.SetRow(buttonsLayout, 1);

            // Popups
            listnew = new Button
            {
                Text = "ClickToShowPopupsf",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            newlistlayout = new StackLayout
            {
                Children = { listnew }
            };

            popupbarnewlist = new Syncfusion.XForms.PopupLayout.SfPopupLayout
            {
                IsVisible = false,
                PopupView = new Syncfusion.XForms.PopupLayout.PopupView
                {
                    ShowHeader = false,
                    ContentTemplate = new DataTemplate(new NewListPopupTemplate { root = this }.LoadDataTemplate)
                },
                Content = newlistlayout
            };

            listcheck = new Button
            {
                Text = "ClickToShowPopupscheck",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            checklistlayout = new StackLayout
            {
                Children = { listcheck }
            };

            popupbarchecklist = new Syncfusion.XForms.PopupLayout.SfPopupLayout
            {
                IsVisible = false,
                PopupView = new Syncfusion.XForms.PopupLayout.PopupView
                {
                    ShowHeader = false,
                    ContentTemplate = new DataTemplate(new CheckListPopupTemplate { root = this }.LoadDataTemplate)
                },
                Content = checklistlayout
            };
            popupbarchecklist.Closed += popupbarchecklist_Closed;

            // Page body
            var bodyGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(20),
                Children = { listsLayout, buttonsLayout, popupbarnewlist, popupbarchecklist }
            };

            var backgroundGrid = new Grid
            {
                Children =
                {
                    new Image
                    {
                        Source = "heroBack.png",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Aspect = Aspect.Fill
                    },
                    bodyGrid
                }
            };
            Grid.SetRow(backgroundGrid, 1);

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Margin = new Thickness(0),
                Children = { headerGrid, backgroundGrid }
            };

            var refreshView = new RefreshView
            {
                Content = new ScrollView
                {
                    Content = mainGrid
                }
            };
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            Content = refreshView;
        }

#if false
        private async void listvShoplst_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            listvShoplst.SelectedItem = null;

            var item = e.AddedItems[0] as ShopListHeader;

            await Navigation.PushAsync(new Views.ShopListSub(item));
        }

        private async void listvShoplst2_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            listvShoplst2.SelectedItem = null;

            var item = e.Item as ShopListHeader;

            await Navigation.PushAsync(new Views.ShopListSub(item));
        }

        private async void btnNewList_Clicked(object sender, EventArgs e)
        {
            popupbarnewlist.Show();

            newlistlayout.IsVisible = true;
            checklistlayout.IsVisible = false;

            bool? result = await popupbarnewlist.ShowResultAsync();
        }

        private async void popupbarchecklist_Closed(object sender, EventArgs e)
        {
            // Closing the popup alone leaves the list as it is; only a confirmed delete
            // (btnDelOrder_Clicked) calls this with its own sender.
            if (sender == popupbarchecklist)
                return;

            CrossFirebasePushNotification.Current.Unsubscribe(GlobalLists.ListToleave);

            string email = GlobalLists.emailaddress?.Replace("'", "''");
            string listId = GlobalLists.ListToleave?.Replace("'", "''");

            await new SQL().UpdateCmdAsync($"UPDATE dbo.alroNex_Shoppinglist SET Deleted = 1, DateModified = CURRENT_TIMESTAMP WHERE Email = '{email}' AND ListId = '{listId}'");
        }

        private async void btnDelOrder_Clicked(object sender, EventArgs e)
        {
            popupbarchecklist.Show();

            newlistlayout.IsVisible = false;
            checklistlayout.IsVisible = true;

            bool? result = await popupbarchecklist.ShowResultAsync();
            if (result == true)
                popupbarchecklist_Closed(sender, e);
        }
#endif
    }
    public class MakeUsername
    {
        public string username { get; set; }
        
        public string message { get; set; }

        public string Username
        {
            get { return username; }
            set
            {
                if (username != value) username = value;
            }
        }
        
        public string Message
        {
            get { return message; }
            set
            {
                if (message != value) message = value;
            }
        }
    }
}
