using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace alroNex.Views {
    public partial class RewardPg : Xamarin.Forms.ContentPage {
	}
}
