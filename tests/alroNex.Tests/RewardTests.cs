/*
 * Tests the coupon and deal tabs: listing offers, clipping coupons, redeeming one with Done, and
 * pull-to-refresh after the sign-in account has been removed. Clipped coupons must survive a
 * relaunch on the same device (freshDevice: false), which RelaunchOnClipped checks by finding them
 * on the Clipped tab. RemoveValueFromString, the private helper that edits a comma-separated UPC
 * list, is tested on its own through reflection.
 */
using System.Linq;
using System.Reflection;
using alroNex.Models;
using Firebase.Auth;
using Newtonsoft.Json;
using Xamarin.Essentials;
using alroNex.ViewModels;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class RewardTests
    {
        const string Towels = "Paper Towels 6 Roll", Juice = "Orange Juice 52 oz";

        static Screen Coupons(Screen s)
        {
            s.Do("tap Coupons");
            return s;
        }

        // Signs a new customer in and clips two coupons with OK, ending on the Clipped tab.
        static Screen ClipTowelsAndJuice(out CustLoyalty2 customer)
        {
            var s = Coupons(AppStart.SignedIn(out customer));
            // Two OK replies for the two clip confirmations, given before either tap.
            s.Answer("OK", "OK");
            s.Do("tap " + Towels);
            s.Do("tap " + Juice);
            s.Do("tap Clipped Coupons");
            return s;
        }

        // Starts the app again on the same device, signs the customer in, and shows the clipped coupons (Juice stays).
        static Screen RelaunchOnClipped(CustLoyalty2 customer)
        {
            var s = Coupons(AppStart.SignIn(AppStart.Launch(freshDevice: false), customer));
            // Towels, whether clipped or redeemed, must be gone from the offer list on the new
            // launch.
            Assert.DoesNotContain(Towels, s.Text);
            s.Do("tap Clipped Coupons");
            Assert.Contains(Juice, s.Text);
            Assert.Empty(s.Errors);
            return s;
        }

        [Fact]
        public void CouponsTabListsTheAppOffers()
        {
            var s = Coupons(AppStart.SignedIn(out _));
            Assert.Contains(Towels, s.Text);
            Assert.Contains(Juice, s.Text);
            Assert.Contains("Whole Milk 1 Gal", s.Text);
            Assert.DoesNotContain("Pencils", s.Text);
            Assert.Contains("0003600029145.png", s.Text);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void ClippedCouponsMoveToClippedAndStayAfterARelaunch()
        {
            var s = ClipTowelsAndJuice(out var customer);
            // Each clip raises its own confirmation, hence exactly two alerts.
            Assert.Equal(2, s.Alerts.Count(a => a.Contains("The coupon will be added to your account")));
            Assert.Contains(Towels, s.Text);
            Assert.Contains(Juice, s.Text);

            Assert.Contains(Towels, RelaunchOnClipped(customer).Text);
        }

        [Fact]
        public void DoneOnTheBarcodeRemovesTheClippedCouponForGood()
        {
            var s = ClipTowelsAndJuice(out var customer);
            s.Do("tap " + Towels);
            // Tapping a clipped coupon shows its barcode image from barcodeapi.org; Done redeems
            // it, removing it here and, as the relaunch check shows, for good.
            Assert.Contains("barcodeimg https://barcodeapi.org/api/13/003600029145", s.Text);
            s.Do("tap Done");
            Assert.DoesNotContain(Towels, s.Text);
            Assert.Contains(Juice, s.Text);

            Assert.DoesNotContain(Towels, RelaunchOnClipped(customer).Text);
        }

        [Fact]
        public void DealsTabLoadsTheDealBanners()
        {
            var s = AppStart.SignedIn(out _);
            s.Do("tap Deals");
            // Reads the DealVM behind the current page; only the two deal banners are expected.
            var links = s.Query(() => ((DealVM)s.Page.BindingContext).MainOffer.Select(o => o.ImgLink).ToList());
            Assert.Equal(2, links.Count);
            Assert.Contains(links, l => l.Contains("/offers/deal_Coke-Zero_2.50.png"));
            Assert.Contains(links, l => l.Contains("/offers/deal_Bananas_0.59_2099-12-31.png"));
            Assert.Empty(s.Errors);
        }

        // The customer's sign-in account is removed (say, from another phone) while coupons and deals are open: a pull
        // then fails to refresh the sign-in, and the spinner stops instead of the app crashing.
        [Fact]
        public void PullToRefreshThatFailsStopsTheSpinner()
        {
            var s = Coupons(AppStart.SignedIn(out _));
            s.Do("tap Deals");
            // Deleting the Firebase user with the saved token makes the next refresh of the
            // sign-in fail.
            s.OnUi(() => new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi))
                .DeleteUserAsync(JsonConvert.DeserializeObject<FirebaseAuth>(Preferences.Get("myFirebaseFreshToken", "")).FirebaseToken)).Wait();
            s.Do("pull");
            // IsRefreshing must be false after the failed pull on both tabs, with Errors empty, so
            // the failure is caught instead of leaving the spinner on.
            Assert.False(s.Query(() => ((DealVM)s.Page.BindingContext).IsRefreshing));
            s.Do("tap Coupons");
            s.Do("pull");
            Assert.False(s.Query(() => ((RewardVM)s.Page.BindingContext).IsRefreshing));
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData("111,222,333", "222", "111,333")]
        [InlineData("111, 222", "222", "111")]
        [InlineData("222", "222", "na")]
        [InlineData("111", "222", "111")]
        public void RemovingAUpcFromTheClipList(string list, string upc, string left)
        {
            // The UPC and any space after its comma are removed; removing the only entry gives na,
            // and an absent UPC leaves the list as it was.
            var s = AppStart.Launch();
            var remove = typeof(RewardVM).GetMethod("RemoveValueFromString", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(left, s.Query(() => remove.Invoke(new RewardVM(), new object[] { list, upc })));
        }
    }
}
