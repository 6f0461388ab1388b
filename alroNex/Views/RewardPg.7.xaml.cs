using alroNex.Models;
using alroNex.Services;
using Syncfusion.SfBadgeView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
	public partial class RewardPg : ContentPage
	{
	}
}
