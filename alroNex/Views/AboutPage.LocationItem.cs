using Plugin.DeviceInfo;
using System;
using System.ComponentModel;
using System.Linq;
using alroNex.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
	public partial class AboutPage : ContentPage
	{
#if false
		public string dsPHPID { get; set; }

		public AboutPage ()
		{
			InitializeComponent ();
      
		}
		
        async void btnMap_Clicked(object sender, EventArgs e)
          {
              try
              {
                var address = ((Syncfusion.XForms.Buttons.SfButton)sender).CommandParameter as string;
                // The address comes from the button's bound "Address" value, so it is only as good
                // as the item data.
                var latlong =  await Geocoding.GetLocationsAsync(address);
                // An address that geocodes to nothing gives null here, and the user is told the
                // map cannot be opened.
                Location location = latlong.FirstOrDefault();
                if (location == null)
                {
                    Utilities.DisplayToast.DisplayToastMessage("Unable to open Map.");
                    return;
                }
                  // The map pin always carries this fixed name whichever location was tapped, and
                  // NavigationMode.None opens the place without starting turn-by-turn directions.
                  var options = new MapLaunchOptions {Name = "Harbor Depot", NavigationMode = NavigationMode.None};
                 await Map.OpenAsync(location.Latitude, location.Longitude, options);
              } 
              catch (Exception ex)
              {
                  Utilities.ErrorLogging.Log(ex.Message, "Getting Locations from LocationsService", "MyDepot");

              }
          }
        void btnCall_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The number is the bound "PhoneNumber" value; a null or empty number makes the
                // dialer throw, and the catch logs it.
                var number = ((Syncfusion.XForms.Buttons.SfButton)sender).CommandParameter as string;
                PhoneDialer.Open(number);
            }
            catch (Exception ex)
            {
                Utilities.ErrorLogging.Log(ex.Message, "Gettiing Locations from LocationsService", "MyDepot");
                return;
            }


        }
        void ShowHoursButton_Clicked(object sender, EventArgs e)
        {
            try
            {

                 // A null "Hours" binding counts as empty text, so the default hours are shown.
                 string strstatus = ((Syncfusion.XForms.Buttons.SfButton)sender).CommandParameter as string ?? "";

                    // Only text naming "Weekdays", "Mon" or "Sat" counts as real hours, and
                    // anything else falls back to the fixed default hours below.
                    if (strstatus.Contains("Weekdays") || strstatus.Contains("Mon") || strstatus.Contains("Sat"))
                    {
                        Utilities.DisplayToast.DisplayToastMessage(strstatus);
                    }
                    else
                    {
                        Utilities.DisplayToast.DisplayToastMessage("Open Weekdays 8:30am - 4:30pm & Sat 9am - 12pm");
                    }

                return;
            }
            catch (Exception ex)
            {
                Utilities.ErrorLogging.Log(ex.Message, "Getting Locations from LocationsService", "MyDepot");
            }
        }
#endif

        // Item layout of a single location: logo, name and the call, directions and hours buttons
        View CreateLocationItem()
        {
            var border = new Syncfusion.XForms.Border.SfBorder
            {
                BorderThickness = new Thickness(0.5),
                BorderColor = Color.Red,
                BackgroundColor = Color.White
            };

            var itemLayout = new StackLayout
            {
                Margin = new Thickness(1, 14, 1, 14),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // The negative top margin pulls the logo and name upward into the item's 14-unit top
            // margin.
            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, -20, 0, 0)
            };
            // Two auto rows are defined but the children sit in rows 1 and 2; the grid adds the
            // missing row itself, so row 0 stays empty.
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var logoImage = new Image
            {
                Source = "imartsmall.png",
                HeightRequest = 56,
                WidthRequest = 56,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(logoImage, 1);
            headerGrid.Children.Add(logoImage);

            var nameLabel = new Label
            {
                FontSize = 12,
                MaxLines = 1,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -20, 0, 0),
                FontFamily = "Roboto"
            };
            Grid.SetRow(nameLabel, 2);
            // Binds to "Name" on the item's BindingContext, so each location's data object must
            // expose these property names.
            nameLabel.SetBinding(Label.TextProperty, "Name");
            headerGrid.Children.Add(nameLabel);

            itemLayout.Children.Add(headerGrid);

            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 14, 0, 0),
                IsVisible = false
            };

            var btnCall = new Syncfusion.XForms.Buttons.SfButton
            {
                StyleId = "btnCall",
                Text = "Call",
                BackgroundColor = Color.White
            };
            // The phone number rides on CommandParameter so the shared click handler can read it
            // from the sender.
            btnCall.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, "PhoneNumber");
            btnCall.Clicked += btnCall_Clicked;

            var callGrid = new Grid();
            // Two equal star columns split the button width evenly between icon and text.
            callGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            callGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            var callLabel = new Label
            {
                Text = "Call Us",
                FontSize = 14,
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.End,
                FontFamily = "Roboto",
                Margin = new Thickness(-10, 0, 0, 0)
            };
            Grid.SetColumn(callLabel, 1);
            callGrid.Children.Add(callLabel);

            var callImage = new Image
            {
                Source = "wapsmall.png",
                WidthRequest = 22,
                HeightRequest = 22,
                Aspect = Aspect.AspectFit
            };
            Grid.SetColumn(callImage, 0);
            callGrid.Children.Add(callImage);

            btnCall.Content = callGrid;
            actionsLayout.Children.Add(btnCall);

            var btnMap = new Syncfusion.XForms.Buttons.SfButton
            {
                StyleId = "btnMap",
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 10, 0, 0)
            };
            // The bound address is read back from CommandParameter when directions are requested.
            btnMap.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, "Address");
            btnMap.Clicked += btnMap_Clicked;

            var mapGrid = new Grid();
            mapGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            mapGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            var mapLabel = new Label
            {
                Text = "Directions",
                FontSize = 14,
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.End,
                FontFamily = "Roboto",
                Margin = new Thickness(-10, 0, 0, 0)
            };
            Grid.SetColumn(mapLabel, 1);
            mapGrid.Children.Add(mapLabel);

            var mapImage = new Image
            {
                Source = "mapsmall.png",
                WidthRequest = 22,
                HeightRequest = 22,
                Aspect = Aspect.AspectFit
            };
            Grid.SetColumn(mapImage, 0);
            mapGrid.Children.Add(mapImage);

            btnMap.Content = mapGrid;
            actionsLayout.Children.Add(btnMap);

            itemLayout.Children.Add(actionsLayout);

            var hoursButton = new Syncfusion.XForms.Buttons.SfButton
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Roboto",
                Margin = new Thickness(14)
            };
            hoursButton.Clicked += ShowHoursButton_Clicked;
            // The hours text is passed through CommandParameter and checked in the click handler
            // before it is shown.
            hoursButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, "Hours");

            var hoursLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            var hoursImage = new Image
            {
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Center,
                Source = new FontImageSource
                {
                    FontFamily = "fontProReg",
                    Color = Color.Black,
                    Glyph = "\uF05A"
                }
            };
            hoursLayout.Children.Add(hoursImage);

            hoursButton.Content = hoursLayout;
            itemLayout.Children.Add(hoursButton);

            border.Content = itemLayout;
            return border;
        }
    }
}
