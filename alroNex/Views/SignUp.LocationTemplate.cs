/*
 * Builds in code the location part of the sign-up page: a fixed-height layout holding a margined
 * layout with an SfListView of store rows. The list gets its rows and its selection from the
 * binding context it inherits, since it sets none of its own.
 */
using Xamarin.Forms;
using Syncfusion.ListView.XForms;

namespace alroNex.Views
{
	public partial class SignUp : ContentPage
	{
		private sealed partial class LocationTemplate
		{
			internal object LoadDataTemplate()
			{
				var locationLayout = new StackLayout { HeightRequest = 280 };
				var listLayout = new StackLayout { Margin = new Thickness(10) };
				var listvLocation = new SfListView
				{
					HeightRequest = 200,
					WidthRequest = 150,
					ItemSize = 40,
					ItemTemplate = new DataTemplate(() =>
					{
						var itemLayout = new StackLayout { Padding = new Thickness(10) };
						var storeLabel = new Label { TextColor = Color.Black };
						// Each row shows its item's Param4 value as black text.
						storeLabel.SetBinding(Label.TextProperty, "Param4");
						itemLayout.Children.Add(storeLabel);
						return itemLayout;
					})
				};
				listvLocation.SetBinding(SfListView.ItemsSourceProperty, "ListStoresByCity");
				listvLocation.SetBinding(SfListView.SelectedItemProperty, "SelectedStore");
				listLayout.Children.Add(listvLocation);
				locationLayout.Children.Add(listLayout);
				return locationLayout;
			}
		}
	}
}
