/*
 * Covers the profile page: editing the city, refused edits, sign-out and account deletion. Row
 * reads the customer's stored record from the Tblcsthost table through DataHelper.GetUser2, so
 * tests check what was saved and not only what the screen shows. Profile signs a customer in and
 * opens the profile tab.
 */
using alroNex.Models;
using alroNex.Services;
using Azure.Data.Tables;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class ProfileTests
    {
        static CustLoyalty2 Row(Screen s, CustLoyalty2 customer) =>
            s.Query(() => DataHelper.GetUser2(customer.PartitionKey, customer.RowKey, "Tblcsthost").Result);

        static Screen Profile(out CustLoyalty2 customer)
        {
            var s = AppStart.SignedIn(out customer);
            s.Do("tap btnProfile");
            return s;
        }

        [Fact]
        public void UpdateSavesTheChangedCity()
        {
            var s = Profile(out var customer);
            Assert.Contains("txtCityP = \"Springfield\"", s.Text);
            s.Do("type txtCityP Shelbyville");
            // Ok is given before the tap so the success alert is dismissed.
            s.Answer("Ok");
            s.Do("tap btnupdateprof");
            Assert.Contains("[Alert] Message: Customer updated [Ok]", s.Alerts);
            Assert.Equal("Shelbyville", Row(s, customer).City);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void ProfileOfACustomerWithoutANameShowsTheOtherFields()
        {
            var s = AppStart.Launch();
            var customer = AppStart.NewCustomer(s);
            var row = Row(s, customer);
            // A stored row with no FullName; Replace overwrites the whole entity, so the missing
            // name is written rather than merged away.
            row.FullName = null;
            s.OnUi(() => DependencyService.Get<IStoreDataService>().GetCloudTable2("Tblcsthost").UpsertEntityAsync(row, TableUpdateMode.Replace)).Wait();
            AppStart.SignIn(s, customer);
            s.Do("tap btnProfile");
            Assert.Contains("txtCityP = \"Springfield\"", s.Text);
            // The profile opens with the other fields filled and no alert, so a missing name is
            // tolerated.
            Assert.Empty(s.Alerts);
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData("txtFirstNameP", "", "Please enter the required info (Name and valid Email).")]
        [InlineData("txtPhoneP", "", "Please enter the required info (Name and valid Email).")]
        [InlineData("txtLastNameP", "Sm#th", "Special characters are not allowed")]
        public void UpdateRefusesBadFields(string field, string text, string message)
        {
            var s = Profile(out var customer);
            s.Do($"type {field} \"{text}\"");
            s.Answer("OK");
            s.Do("tap btnupdateprof");
            Assert.Contains(message, s.Alerts[0]);
            // After a refused update the button must not stay disabled, and the stored name keeps
            // the seeded Anna,Smith.
            Assert.DoesNotContain("btnupdateprof \"Update\" [disabled]", s.Text);
            Assert.Equal("Anna,Smith", Row(s, customer).FullName);
        }

        [Fact]
        public void SignOutForgetsTheSavedSignIn()
        {
            var s = Profile(out _);
            s.Answer("Yes");
            s.Do("tap btnSignOut");
            Assert.Contains("[Alert] Sign Out: Are you sure you want to sign out? [No | Yes]", s.Alerts);
            Assert.StartsWith("=== modal 2: SigningPg ===", s.Text);
            // Sign-out clears the saved token under myFirebaseFreshToken to an empty string and
            // returns to SigningPg.
            Assert.Equal("", s.Query(() => Preferences.Get("myFirebaseFreshToken", "")));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void DeleteAccountMarksTheRowAndEndsTheSignIn()
        {
            var s = Profile(out var customer);
            // Replies in order: confirm the deletion, give a reason, then accept three OK alerts.
            s.Answer("Yes", "No longer interested in the app", "OK", "OK", "OK");
            s.Do("tap btnDelAcc");
            Assert.Contains("[Alert] Account Deletion: Account removed. [OK]", s.Alerts);
            Assert.StartsWith("=== SigningPg ===", s.Text);
            // Deletion marks the row's Status DLT rather than removing it, and a new sign-in is
            // refused with UnknownEmailAddress, so the sign-in account is gone too.
            Assert.Equal("DLT", Row(s, customer).Status);
            AppStart.SignIn(s, customer);
            Assert.StartsWith("=== SigningPg ===", s.Text);
            Assert.Contains("[Alert] Alert: UnknownEmailAddress [OK]", s.Text);
            Assert.Empty(s.Errors);
        }
    }
}
