/*
 * Page that reformats the txtPhoneShp field through DataHelper.PhoneNumberFormatter whenever an
 * entry's text changes.
 */
using alroNex.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopList: ContentPage
    {
        public ShopList()
        {
            InitializeComponent();
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
			// Setting Text raises TextChanged again when the value differs, so the formatted text
			// comes back through this handler.
			txtPhoneShp.Text = DataHelper.PhoneNumberFormatter(e.NewTextValue);
		}
    }
}
