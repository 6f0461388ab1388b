using Xamarin.Forms;

namespace alroNex.Views
{
    /// <summary>
    /// The main tabs opened after sign-in; each tab sits in a NavigationPage, since the pages set
    /// NavigationPage.TitleView.
    /// </summary>
    public class MasterTab : TabbedPage
    {
        public MasterTab()
        {
            Children.Add(new NavigationPage(new HeroPg()) { Title = "Home" });
            Children.Add(new NavigationPage(new RewardPg()) { Title = "Coupons" });
            Children.Add(new NavigationPage(new DealsPg()) { Title = "Deals" });
            Children.Add(new NavigationPage(new ShopListMain()) { Title = "My List" });
            Children.Add(new NavigationPage(new ShopList()) { Title = "New List" });
            Children.Add(new NavigationPage(new WeeklyAdPg()) { Title = "Weekly Ad" });
            Children.Add(new NavigationPage(new WeeklyAd()) { Title = "Web Ad" });
        }
    }
}
