/*
 * Drives the running app by text commands: tapping the Weekly Ad page's button must open the PDF
 * in the browser, and an opened push notification must write its key and value, with no errors
 * recorded.
 */
using Xunit;

namespace alroNex.Tests
{
    public class WeeklyAdTests
    {
        [Fact]
        public void WeeklyAdButtonOpensThePdf()
        {
            var s = AppStart.SignedIn(out _);
            s.Do("tap Weekly Ad");
            Assert.Contains("[Browser] https://storage.shop.example/weeklysale/weekly-ad.pdf", s.Do("tap Click"));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void OpenedNotificationWritesItsData()
        {
            var s = AppStart.Launch();
            string output = s.Do("push offer=123");
            Assert.Contains("key offer", output);
            Assert.Contains("value 123", output);
            Assert.Empty(s.Errors);
        }
    }
}
