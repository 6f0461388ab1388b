/*
 * Builds the page's components, then gives the page a new MasterViewModel as its binding context.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace alroNex.Views
{
    public partial class MasterPage : ContentPage
    {
        public MasterPage()
        {
            InitializeComponent();

            // Each page instance gets its own view model, so bindings resolve against that object.
            this.BindingContext = new MasterViewModel();

        }
        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var currentSelection = e.CurrentSelection;
            if (currentSelection == null)
                return;
        }
    }
}
