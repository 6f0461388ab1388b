/*
 * Builds the page from its compiled XAML, then binds it to a new HeroPgVm that is given this
 * page's navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using alroNex.ViewModels;
using Syncfusion.SfPopupLayout.XForms;
using Xamarin.Essentials;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeroPg : ContentPage
    {
        public HeroPg()
        {
            InitializeComponent();
            // Passing Navigation lets the view model move between pages.
            BindingContext = new HeroPgVm(Navigation);
        }
    }
}
