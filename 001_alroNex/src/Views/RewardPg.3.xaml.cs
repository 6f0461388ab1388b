using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace alroNex.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath(@"Views\RewardPg.xaml")]
    public partial class RewardPg : Xamarin.Forms.ContentPage {
	}
}
