/*
 * Exercises the home screen after sign-in: the customer header, the level steps and price checks
 * by scanned barcode. Scan signs a customer in, opens the price check and feeds a code through the
 * Screen's scan command, and the tests then read the popup text. The level-step theory calls
 * MainScreeVM's private BuildShopperLvlProgress by reflection on a view model given only a point
 * balance.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using alroNex.Models;
using alroNex.Services;
using alroNex.ViewModels;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class HeroTests
    {
        static Screen Scan(string code)
        {
            var s = AppStart.SignedIn(out _);
            s.Do("tap GetProductPrice");
            s.Do("scan " + code);
            return s;
        }

        [Fact]
        public void HomeShowsTheCustomerAfterSignIn()
        {
            var s = AppStart.SignedIn(out var customer, "Bella");
            // \S1\.00 accepts any currency sign before 1.00; Member Since reads na for this
            // customer.
            Assert.Matches(@"Bella\s+Member Since: na\s+100 pts\s+\S1\.00", s.Text);
            Assert.Contains("#4" + customer.RowKey, s.Text);
            Assert.Matches(@"Completed\s+Member[\s\S]*InProgress\s+Silver", s.Text);
            Assert.Matches(@"Fresh-Produce\s+2\.99", s.Text);
            // The customer's key image must be cached on disk after sign-in.
            Assert.NotNull(s.Query(() => ImageService.GetFromDisk("alroNexCustomerKey")));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void PriceCheckShowsTheItemAtTheCustomersPriceLevel()
        {
            var s = Scan("036000291452");
            Assert.Matches(@"--- popup popupitemprice ---[\s\S]*Paper Towels 6 Roll\s+7\.49", s.Text);
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData("123456789012")]
        [InlineData("12")]                // Code 128 shorter than its three-character prefixes
        [InlineData("ABCDEFGHIJKLMNOPQ")] // Code 128 longer than the 13-character key
        public void PriceCheckOfAnUnknownCodeShowsTheMessage(string code)
        {
            var s = Scan(code);
            // Unknown and malformed codes both end in the error popup rather than an exception, so
            // Errors stays empty.
            Assert.Matches(@"--- popup popupsError ---\s+Ooop!\.\.\.Something went wrong\.", s.Text);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void EmailAndCallReachTheStore()
        {
            var s = AppStart.SignedIn(out _);
            // Both buttons hand off to the stubs, which print the store's mail address and phone
            // number.
            Assert.Contains("[Email] to=info@alronex.example", s.Do("tap btnemail"));
            Assert.Contains("[PhoneDialer] 555-010-1001", s.Do("tap btnPhone"));
        }

        [Theory]
        [InlineData("212345006993", "Bananas per lb")]   // UPC-A from "2": its first six digits between zeros
        [InlineData("722776001233", "Whole Milk 1 Gal")] // UPC-A from "722": a zero in front
        [InlineData("4006381333931", "Pencils 12 Pack")] // EAN-13: three digits, five zeros, the next three
        public void ScannedCodesBecomeTheStoresItemKeys(string code, string item)
        {
            var s = Scan(code);
            Assert.Matches(@"--- popup popupitemprice ---[\s\S]*" + Regex.Escape(item), s.Text);
        }

        [Theory]
        [InlineData("0", "NotStarted,NotStarted,NotStarted")]
        [InlineData("50", "InProgress,NotStarted,NotStarted")]
        [InlineData("250", "Completed,InProgress,NotStarted")]
        [InlineData("500", "Completed,Completed,InProgress")]
        public async Task LevelStepsFollowThePointBalance(string balance, string steps)
        {
            // Balances of 50, 250 and 500 mark the step reached InProgress and every earlier step
            // Completed; a balance of 0 leaves all three NotStarted.
            AppStart.Launch();
            var vm = new MainScreeVM { MainUser2 = new CustLoyalty2 { CurrentPointBalance = balance } };
            // Invoke returns the method's Task, which is awaited so ListLevelProgress is filled
            // before the check.
            await (Task)typeof(MainScreeVM).GetMethod("BuildShopperLvlProgress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);
            Assert.Equal(steps, string.Join(",", vm.ListLevelProgress.Select(l => l.DeatilStepStatus)));
        }
    }
}
