using alroNex.ViewModels;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class ShopListMain : ContentPage
    {
#if false
        /// <summary>
        /// Picks the view model once, at construction; a later change to DataPublic.Sdatashharekey
        /// does not rebind an already created page.
        /// </summary>
        public ShopListMain()
        {
            InitializeComponent();

            // Equals is called on the key itself, so a null Sdatashharekey throws here; the match
            // is exact and case-sensitive, and any other value, including empty, falls back to
            // ShopListViewModel.
            if (DataPublic.Sdatashharekey.Equals("Facebook"))
            {
                System.Diagnostics.Debug.WriteLine("bog scphop");
                BindingContext = new FbShopListViewModel();
            }
            else
            {
                BindingContext = new ShopListViewModel();
            }

            
        }

        async void Btnstartlist_Clicked(object sender, EventArgs e)
        {
          // Relative Shell route, so "fromshopmynote" must be registered with Routing for this
          // navigation to resolve.
          await Shell.Current.GoToAsync("fromshopmynote");
        }//Btnstartlist_Clicked
#endif

        // Row of the shopping list: nickname, comment and order date beside a checklist button.
        private DataTemplate CreateShopListItemTemplate()
        {
            // The factory runs once per realized cell, so each row gets its own controls and its
            // own Clicked subscription.
            return new DataTemplate(() =>
            {
                var nickNameLabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.OrangeRed,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "RobotoB"
                };
                nickNameLabel.SetBinding(Label.TextProperty, "ListNickName");

                var commentLabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.Black,
                    Margin = new Thickness(0, -5, 0, 0),
                    FontFamily = "Roboto"
                };
                commentLabel.SetBinding(Label.TextProperty, "Comment");

                var orderDateLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Color.Gray,
                    FontFamily = "Roboto"
                };
                orderDateLabel.SetBinding(Label.TextProperty, "OrderDate");

                var textStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                textStack.Children.Add(nickNameLabel);
                textStack.Children.Add(commentLabel);
                textStack.Children.Add(orderDateLabel);

                // The button is bound to nothing, so every row navigates to the same note screen
                // without passing which list was tapped.
                var startListButton = new SfButton
                {
                    StyleId = "Btnstartlist2",
                    BackgroundColor = Color.WhiteSmoke,
                    Margin = new Thickness(20),
                    CornerRadius = new Thickness(5),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    TextColor = Color.Black,
                    WidthRequest = 60,
                    HeightRequest = 60,
                    FontFamily = "Roboto",
                    Content = new Image
                    {
                        Source = ImageSource.FromFile("checklst.png"),
                        Aspect = Aspect.AspectFit
                    }
                };
                startListButton.Clicked += Btnstartlist_Clicked;

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                rowStack.Children.Add(textStack);
                rowStack.Children.Add(startListButton);

                var border = new SfBorder
                {
                    BorderWidth = 0,
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(5),
                    Content = rowStack
                };

                return new ViewCell { View = border };
            });
        }

    }//partiacl
}//namespace
