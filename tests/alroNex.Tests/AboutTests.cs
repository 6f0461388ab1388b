/*
 * Drives the store directory through the scripted Screen: sign in, open the directory from the
 * home screen, tap a store card, then read the text, alerts and errors that Do and Answer collect.
 * Replies given with Answer are set up before the tap that raises the alert. The parse theory
 * skips the screens and calls AboutViewModel's private parsers by reflection, to check how contact
 * and hours strings become store entries.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using alroNex.Models;
using alroNex.ViewModels;
using alroNex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class AboutTests
    {
        // The store directory as the home screen's about button opens it (HeroPg.txtAbout_Clicked), then a tap on the
        // seeded store's card.
        static Screen OpenStoreDetails()
        {
            var s = AppStart.SignedIn(out _);
            s.Do("tap socialm");
            s.Do("tap txtAbout");
            s.Do("tap alroNex Market Downtown");
            return s;
        }

        [Fact]
        public void StoreListLoadsAndACardOpensItsDetails()
        {
            var s = OpenStoreDetails();
            Assert.Contains("alroNex Market Riverside", s.Text);
            Assert.Contains("alroNex Rewards Ver:", s.Text);
            // Everything from the popup marker on, so the store checks below look only at the
            // details popup and not at the directory list behind it.
            var popup = s.Text.Substring(s.Text.IndexOf("--- popup PopupstoreDetails"));
            Assert.Contains("alroNex Market Downtown", popup);
            Assert.Contains("8:00 AM - 9:00 PM", popup);
            Assert.DoesNotContain("Closed", popup);
            // Switching to pharmacy hours shows Closed for the seeded store, and the store hours
            // must be gone from the whole screen.
            s.Do("tap btnPharmacyHr");
            Assert.Contains("Closed", s.Text);
            Assert.DoesNotContain("8:00 AM - 9:00 PM", s.Text);
            Assert.Contains("TERMS OF SERVICE", s.Do("tap TERMS"));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void CallAsksThenDialsTheStore()
        {
            var s = OpenStoreDetails();
            // Ok is given before the tap so the call confirmation is accepted and the stub dialer
            // prints the number.
            s.Answer("Ok");
            var output = s.Do("tap btnCall");
            Assert.Contains(s.Alerts, a => a.Contains("Are you sure you want to call 555-010-1001?"));
            Assert.Contains("[PhoneDialer] 555-010-1001", output);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void DirectionsOpenTheStoreAddress()
        {
            // The store address goes into an OpenStreetMap search URL handed to Launcher, whose
            // stub prints it.
            var output = OpenStoreDetails().Do("tap btnMap");
            Assert.Contains("[Launcher] https://www.openstreetmap.org/search?query=100 Main Street Springfield", output);
        }

        // GradientMainColor: "name,phone,address,day hours*day hours;..."; GradientSecondColor in the same form gives
        // Hours2 to the store of the same name.
        [Theory]
        [InlineData("A,555-1,https://m/a,Mon 7:00 AM - 9:00 PM*Sun Closed", "A,555-2,x,Mon 9-5",
            "A 555-1 https://m/a [Mon=7:00 AM - 9:00 PM,Sun=Closed] [Mon=9-5]")]
        [InlineData("A,1,x,Mon 9-5;B,2,y,Tue", "B,3,z,Sat 1-2;a,4,z,Sun 1-2", "A 1 x [Mon=9-5] [] / B 2 y [Tue=] [Sat=1-2]")]
        [InlineData("A,1,x,Mon 9-5", "", "A 1 x [Mon=9-5] []")]
        public void StoreContactsAndHoursParse(string contacts, string pharmacy, string shown)
        {
            // In the second case B's Tue entry has no hours and shows Tue=, and B takes Sat=1-2
            // from the pharmacy string, while lower-case a matches no store, so its pharmacy entry
            // is dropped and A's Hours2 stays empty.
            AppStart.Launch();
            var vm = new AboutViewModel();
            Parse(vm, "GetStoreContact", contacts);
            Parse(vm, "GetStoreContactPharmacy", pharmacy);
            string Hours(System.Collections.Generic.List<DayHours> h) => "[" + string.Join(",", h.Select(d => d.DayOfWeek + "=" + d.Hours)) + "]";
            // Each store prints as name, phone, address, store hours, then pharmacy hours, with
            // stores joined by " / "; an empty pharmacy string leaves every Hours2 as [].
            Assert.Equal(shown, string.Join(" / ", vm.ListStoreContact.Select(c => $"{c.Name} {c.PhoneNumber} {c.Address} {Hours(c.Hours)} {Hours(c.Hours2)}")));
        }

        static void Parse(AboutViewModel vm, string method, string data)
        {
            // Both parsers are private instance methods returning Task<bool>; Wait blocks until
            // parsing ends, so ListStoreContact is complete before the assertion.
            var parse = typeof(AboutViewModel).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            ((Task<bool>)parse.Invoke(vm, new object[] { data })).Wait();
        }
    }
}
