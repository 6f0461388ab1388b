/*
 * Checks that store 1001's row loads through the app's IStoreDataService and through DataHelper,
 * and that customer numbers built from a prefix differ on each call. Each test launches the app
 * first and runs the service calls inside s.Query.
 */
using alroNex.Services;
using Xamarin.Forms;
using Xunit;

namespace alroNex.Tests
{
    /// <summary>
    /// The app's data service against this machine's storage and store functions.
    /// </summary>
    public class StorageTests
    {
        [Fact]
        public void StoreRowLoadsThroughTheAppsService()
        {
            var s = AppStart.Launch();
            var store = s.Query(() => DependencyService.Get<IStoreDataService>().GetStoreData2("1001"));
            Assert.Equal("Tblcsthost", store.MainTableName);
            Assert.Contains("MAINOFFER,", store.Param2);
            // The static DataHelper route must agree with the service on the main table name.
            Assert.Equal("Tblcsthost", s.Query(() => DataHelper.GetStoreData("1001")).MainTableName);
        }

        [Fact]
        public void CustomerNumbersAreNewEachTime()
        {
            var s = AppStart.Launch();
            var service = s.Query(() => DependencyService.Get<IStoreDataService>());
            // Both calls use the same prefix, so a cached or deterministic result would fail the
            // inequality check below.
            string first = service.GetCustIdFromURL("901");
            string second = service.GetCustIdFromURL("901");
            Assert.StartsWith("901", first);
            Assert.NotEqual(first, second);
        }
    }
}
