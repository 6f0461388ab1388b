using System;
using System.IO;
using System.Threading.Tasks;
using alroNex.Models;
using alroNex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace alroNex.Tests
{
    /// <summary>
    /// Starts the app as Android does: the stand-in launches MainActivity, which creates App.
    /// </summary>
    static class AppStart
    {
        public const string Password = "secret123";

        public static Screen Launch(bool freshDevice = true)
        {
            if (freshDevice || Environment.GetEnvironmentVariable("ALRONEX_DATA_DIR") == null)
                Environment.SetEnvironmentVariable("ALRONEX_DATA_DIR", Directory.CreateTempSubdirectory("alronex").FullName);
            return AndroidHost.Start<alroNex.Droid.MainActivity>();
        }

        /// <summary>
        /// A customer of store 1001 made through the app's own data service, as sign-up makes one:
        /// a number from the store's function, a sign-in account (unless account is false), the row in the customer table.
        /// </summary>
        public static CustLoyalty2 NewCustomer(Screen screen, string firstName = "Anna", bool account = true)
        {
            CustLoyalty2 customer = null;
            // Awaited on the UI loop: a .Wait() there would block the continuations the loop has to run.
            screen.OnUi(async () =>
            {
                var service = DependencyService.Get<IStoreDataService>();
                customer = new CustLoyalty2
                {
                    PartitionKey = "host901",
                    RowKey = service.GetCustIdFromURL("901"),
                    Email = Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com",
                    FullName = firstName + ",Smith",
                    Phone = "5551234567",
                    City = "Springfield",
                    Status = "R",
                    StoreName = "alroNex Market",
                    ShopperLevelId = "1",
                    FuelPointBalance = "100",
                    CurrentPointBalance = "250",
                };
                if (account)
                    await service.SignUpFirebaseUser(customer.Email, Password, customer.RowKey, App.Firebasewebapi);
                await service.SaveUser2(customer, "new", "Tblcsthost");
            }).Wait();
            return customer;
        }

        /// <summary>
        /// Launches the app and signs a new customer in on the sign-in page, ending on the main tabs.
        /// </summary>
        public static Screen SignedIn(out CustLoyalty2 customer, string firstName = "Anna")
        {
            var screen = Launch();
            customer = NewCustomer(screen, firstName);
            return SignIn(screen, customer);
        }

        /// <summary>
        /// Signs the customer in on the sign-in page of a launched app, ending on the main tabs.
        /// </summary>
        public static Screen SignIn(Screen screen, CustLoyalty2 customer)
        {
            screen.Do("type txtemail " + customer.Email);
            screen.Do("type txtpass " + Password);
            screen.Do("tap btnNew");
            return screen;
        }
    }
}
