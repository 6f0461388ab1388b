using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Microsoft.Azure.Cosmos.Table;
using System.Net.Mail;
using System.Net.Http;
using Microsoft.Azure;
using Azure;
using Azure.Data.Tables;
using Azure.Storage.Blobs;
using Newtonsoft.Json;
using SendGrid;
using SendGrid.Helpers.Mail;
using Xamarin.Essentials;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.Buttons;



namespace alroNex.Views
{
    public partial class ShopListMain : ContentPage
    {

#if false
        public ShopListMain()
        {
            InitializeComponent();


            
        }
#endif

        /// <summary>
        /// Builds one row of the shopping-list view: nickname, comment and order date stacked on
        /// the left, a start button pushed to the right. Bindings are by property name, so each
        /// row's BindingContext must expose ListNickName, Comment and OrderDate, or those labels
        /// stay blank.
        /// </summary>
        private View CreateShopListItem()
        {
            // Only iOS gets a value here; on other platforms the OnPlatform falls back to the
            // default Color.
            var background = new OnPlatform<Color>();
            background.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = Color.Transparent });

            var border = new SfBorder
            {
                BorderWidth = 0,
                CornerRadius = new Thickness(5),
                BackgroundColor = background
            };

            var row = new StackLayout { Orientation = StackOrientation.Horizontal };

            var textStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0)
            };

            var nickNameLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.OrangeRed,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "RobotoB"
            };
            nickNameLabel.SetBinding(Label.TextProperty, "ListNickName");
            textStack.Children.Add(nickNameLabel);

            var commentLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.Black,
                Margin = new Thickness(0, -5, 0, 0),
                FontFamily = "Roboto"
            };
            commentLabel.SetBinding(Label.TextProperty, "Comment");
            textStack.Children.Add(commentLabel);

            var orderDateLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.Gray,
                FontFamily = "Roboto"
            };
            orderDateLabel.SetBinding(Label.TextProperty, "OrderDate");
            textStack.Children.Add(orderDateLabel);

            row.Children.Add(textStack);

            var startButton = new SfButton
            {
                StyleId = "Btnstartlist",
                BackgroundColor = Color.WhiteSmoke,
                Margin = new Thickness(20),
                CornerRadius = new Thickness(5),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.Black,
                WidthRequest = 80,
                FontFamily = "Roboto",
                Content = new Image { Source = "checklst.png", Aspect = Aspect.AspectFit }
            };
            // Every row shares this one handler, so it has to find the list from the sender.
            startButton.Clicked += Btnstartlist_Clicked;
            row.Children.Add(startButton);

            border.Content = row;
            return border;
        }



#if false
        private void Btnstartlist_Clicked(object sender, EventArgs e)
        {

        }
#endif

     
    }
}
