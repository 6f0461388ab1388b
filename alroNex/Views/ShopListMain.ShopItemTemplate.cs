/*
 * Builds the shop-list row template: each row is a checkbox bound to an item's Name and Ischecked,
 * with toggles routed to SfCheckBox_StateChanged.
 */
using alroNex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;

namespace alroNex.Views
{
    public partial class ShopListMain : ContentPage
    {
        private DataTemplate CreateShopItemTemplate()
        {
            // The factory runs for each view the list creates, so every checkbox gets its own
            // handler subscription.
            return new DataTemplate(() =>
            {
                var checkBox = new SfCheckBox();
                checkBox.SetBinding(ToggleButton.TextProperty, "Name");
                checkBox.SetValue(ToggleButton.FontSizeProperty, 18d);
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, "Ischecked");
                checkBox.SetValue(ToggleButton.TextColorProperty, Color.Black);
                // One handler serves all rows; it receives the toggled checkbox as sender.
                checkBox.StateChanged += SfCheckBox_StateChanged;
                checkBox.SetValue(ToggleButton.FontFamilyProperty, "Roboto");
                return checkBox;
            });
        }
    }
}
