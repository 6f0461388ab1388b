/*
 * Shows a page whose whole content is one label reading List.
 */
using Xamarin.Forms;

namespace alroNex.Views
{
    public class List : ContentPage
    {
        public List()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Content = new Label
            {
                Text = "List",
            };
        }
    }
}
