/*
 * Follows sign-up and sign-in from the sign-in page. Submit fills the sign-up form and taps
 * Submit; later steps agree to the terms, confirm a mailed code or read an alert. Row finds a
 * customer's stored record by email through VerifyCustomer2, so tests check the saved name, phone
 * and balances. Each test starts a fresh launch, and NewEmail gives a new random address so runs
 * don't meet accounts already stored.
 */
using System;
using alroNex.Models;
using alroNex.Services;
using alroNex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class SignUpTests
    {
        /// <summary>
        /// Ten hex characters of a new Guid before the domain.
        /// </summary>
        static string NewEmail() => Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";

        // On the sign-in page: opens sign-up, fills the form and taps Submit.
        static void Submit(Screen s, string first, string last, string phone, string email, string password)
        {
            s.Do("tap btnSigning");
            s.Do("type txtFirstName " + first);
            s.Do("type txtLastName " + last);
            s.Do("type txtPhone " + phone);
            s.Do("type txtEmail " + email);
            s.Do("type txtpassword " + password);
            s.Do("tap Submit");
        }

        static CustLoyalty2 Row(Screen s, string email) => s.Query(() =>
        {
            DependencyService.Get<IStoreDataService>().VerifyCustomer2(email, out var row, "Tblcsthost");
            return row;
        });

        [Theory]
        [InlineData("Anna", "Smith", "_Anna,Smith")]
        [InlineData("Mary Ann", "De Luca", "_Mary Ann,De Luca")]
        public void NewCustomerSignsUpAndEndsOnMainTabs(string first, string last, string fullName)
        {
            var s = AppStart.Launch();
            string email = NewEmail();
            Submit(s, first, last, "5551234567", email, AppStart.Password);
            s.Do("tap Read Terms & Conditions");
            Assert.Contains("TERMS OF SERVICE", s.Text);
            s.Do("tap Close");
            s.Do("tap Agree");
            // The welcome uses only the first word of the first name: Mary Ann gives "You're all
            // set Mary".
            Assert.Contains("You're all set " + first.Split(' ')[0], s.Text);
            s.Do("tap Get Started");
            Assert.Contains("=== modal 3: MasterTab", s.Text);
            var row = Row(s, email);
            // New sign-ups store FullName as an underscore, then first and last name joined by a
            // comma.
            Assert.Equal(fullName, row.FullName);
            Assert.Equal("5551234567", row.Phone);
            // App.CustId must equal the stored RowKey, so the session belongs to the new row.
            Assert.Equal(row.RowKey, s.Query(() => App.CustId));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void SignUpWithAMailThatHasASignInAccountKeepsTheProgressUntilTheAlert()
        {
            var s = AppStart.Launch();
            string email = NewEmail();
            // Creates a sign-in account for the address first, so the sign-up meets one that
            // already exists.
            s.OnUi(() => DependencyService.Get<IStoreDataService>().SignUpFirebaseUser(email, AppStart.Password, "9010000000", App.Firebasewebapi)).Wait();
            Submit(s, "Anna", "Smith", "5551234567", email, AppStart.Password);
            s.Do("tap Agree");
            Assert.Contains("[Alert] Message: There is already an account associated with this email address.", s.Text);
            // The progress text stays behind the alert and no btnActivate shows; only after OK
            // does the app return to SigningPg.
            Assert.Contains("Creating Profile....", s.Text);
            Assert.DoesNotContain("btnActivate", s.Text);
            s.Do("OK");
            Assert.Contains("=== modal 2: SigningPg ===", s.Text);
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData(true, "Congratulations! Account verified", "=== modal 2: SigningPg ===", "Bea,Smith")]
        [InlineData(false, "", "=== modal 2: ConfetiPg ===", "_Bea,Jones")]
        public void ExistingCustomerConfirmsTheMailedCode(bool account, string alert, string page, string name)
        {
            // When the existing customer already has a sign-in account, the right code only
            // confirms it and returns to sign-in, keeping the old name Bea,Smith; without one,
            // sign-up goes on to ConfetiPg and the row takes the new name _Bea,Jones. Either way
            // the row keeps its key and its 250 and 100 point balances.
            var s = AppStart.Launch();
            var old = AppStart.NewCustomer(s, "Bea", account);
            Submit(s, "Bea", "Jones", "5559876543", old.Email, AppStart.Password);
            s.Do("tap Agree");
            Assert.Contains("Your profile exists", s.Text);
            // The code entry has neither a name nor a hint: it is typed into by its type name.
            var vm = s.Query(() => (SignUpVM)s.Page.BindingContext);
            // A wrong code, 0000x, must raise the error alert and leave the page open for another
            // try.
            s.Do("type Entry 0000x");
            s.Do("tap VERIFY");
            Assert.Contains("[Alert] Error: Incorrect number. Try again [Ok]", s.Text);
            s.Do("Ok");
            // ValidationCodeSent is read from the view model as four digits and typed back to
            // pass.
            Assert.Matches("^[0-9]{4}$", vm.ValidationCodeSent);
            s.Do("type Entry " + vm.ValidationCodeSent);
            s.Answer("Ok");
            s.Do("tap VERIFY");
            // With no account the expected alert is empty, which any joined alert text contains.
            Assert.Contains(alert, string.Join("\n", s.Alerts));
            Assert.Contains(page, s.Text);
            var row = Row(s, old.Email);
            Assert.Equal((old.RowKey, name, "250", "100"), (row.RowKey, row.FullName, row.CurrentPointBalance, row.FuelPointBalance));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void SignInShowsTheAlertForAWrongPasswordAndOpensMainTabsForTheRightOne()
        {
            var s = AppStart.Launch();
            Assert.StartsWith("=== SigningPg ===", s.Text);
            var customer = AppStart.NewCustomer(s);
            s.Do("type txtemail " + customer.Email);
            s.Do("type txtpass wrong-password");
            s.Do("tap btnNew");
            Assert.Contains("[Alert] Alert: WrongPassword [OK]", s.Text);
            s.Do("OK");
            s.Do("type txtpass " + AppStart.Password);
            s.Do("tap btnNew");
            Assert.Contains("=== modal 1: MasterTab", s.Text);
            Assert.Equal(customer.RowKey, s.Query(() => App.CustId));
            // A relaunch on the same device pre-fills the email last used to sign in.
            s = AppStart.Launch(freshDevice: false);
            Assert.Contains($"txtemail = \"{customer.Email}\"", s.Text);
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData("", "Smith", "5551234567", "anna@example.com", "secret123", "Please ensure that all fields are completed")]
        [InlineData("An.na", "Smith", "5551234567", "anna@example.com", "secret123", "Special characters are not allowed")]
        [InlineData("Anna", "Sm#th", "5551234567", "anna@example.com", "secret123", "Special characters are not allowed")]
        [InlineData("Anna", "Smith", "555123", "anna@example.com", "secret123", "Enter a valid phone number")]
        [InlineData("Anna", "Smith", "5551234567", "annaexample.com", "secret123", "Enter a valid email address")]
        [InlineData("Anna", "Smith", "5551234567", "a@b.com", "secret123", "Enter a valid email address")]
        [InlineData("Anna", "Smith", "5551234567", "anna@example.com", "abc12", "The password must be at least 6 characters long")]
        public void SubmitChecksTheForm(string first, string last, string phone, string email, string password, string message)
        {
            var s = AppStart.Launch();
            Submit(s, first, last, phone, email, password);
            Assert.Contains("[Alert] Message: " + message, s.Text);
            // popusignup must not appear, and Return leads back to SigningPg.
            Assert.DoesNotContain("popusignup", s.Text);
            s.Do("OK");
            s.Do("tap Return");
            Assert.StartsWith("=== SigningPg ===", s.Text);
        }
    }
}
