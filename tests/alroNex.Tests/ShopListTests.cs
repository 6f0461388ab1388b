/*
 * Covers the shopping-list tab: saving a list, the checklist, deletion, the limits on new lists
 * and the delivery form's phone field. WithLists writes lists straight to storage through
 * IStoreDataService.SaveShopList2, then opens the tab and pulls to refresh so the page reads them.
 * Table is the table name held in the app resources under ShopListTbl, and Stored reads back what
 * is kept for a customer.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using alroNex.Models;
using alroNex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace alroNex.Tests
{
    public class ShopListTests
    {
        /// <summary>
        /// Read from Application.Current, so the app must be launched first.
        /// </summary>
        static string Table => Application.Current.Resources["ShopListTbl"].ToString();

        // Lists of the customer already in storage, shown by pulling the lists tab to refresh.
        static Screen WithLists(int count, out CustLoyalty2 customer)
        {
            var s = AppStart.SignedIn(out customer);
            string id = customer.RowKey;
            s.Query(() =>
            {
                var service = DependencyService.Get<IStoreDataService>();
                string table = Table;
                return Task.Run(async () =>
                {
                    // Each list gets RowKey L{i} and nickname List{i} with the same three items;
                    // OrderDate appends i as a single digit, so counts stay below 10.
                    for (int i = 1; i <= count; i++)
                        await service.SaveShopList2(new ShopList2 { PartitionKey = id, RowKey = "L" + i, ListNickName = "List" + i, Items = "Milk\nEggs\nBread", OrderDate = "2024-01-0" + i }, table);
                });
            }).Wait();
            s.Do("tap My List");
            s.Do("pull");
            return s;
        }

        static ShopList2[] Stored(Screen s, string custId) =>
            s.Query(() => DependencyService.Get<IStoreDataService>().GetCustShopList2(custId, Table).Result.ToArray());

        [Fact]
        public void SavedListShowsAfterARelaunch()
        {
            var s = AppStart.SignedIn(out var customer);
            s.Do("tap My List");
            s.Do("tap New list...");
            s.Do("type txtNickName Weekly");
            // The \n pair is passed to the type command; the three stored lines checked after the
            // relaunch show it becomes line breaks.
            s.Do(@"type txtItems Milk\nEggs\nBread");
            s.Answer("OK");
            s.Do("tap Save");
            Assert.Contains("[Alert] Message: List saved", s.Alerts.Last());
            Assert.Contains("Weekly", s.Text);

            // A second launch on the same device; the list is read from storage, not from the
            // screen.
            var again = AppStart.Launch(freshDevice: false);
            var list = Assert.Single(Stored(again, customer.RowKey));
            Assert.Equal("Weekly", list.ListNickName);
            Assert.Equal(3, list.Items.Split('\n').Length);
            Assert.Empty(s.Errors.Concat(again.Errors));
        }

        [Fact]
        public void ChecklistCountsTickedItemsAndStartsAfreshWhenReopened()
        {
            var s = WithLists(1, out _);
            s.Do("tap List1");
            s.Do("tap Btnstartlist");
            s.Do("tap Milk");
            // Two of three ticked shows 2/3; reopening with Btnstartlist resets the count to 0/3
            // and clears every [x] mark.
            Assert.Contains("Items: 2/3", s.Do("tap Eggs"));
            s.Do("tap OK");
            Assert.Contains("Items: 0/3", s.Do("tap Btnstartlist"));
            Assert.DoesNotContain("[x]", s.Text);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void DeleteRemovesTheList()
        {
            var s = WithLists(1, out var customer);
            s.Do("tap List1");
            s.Do("tap Btnstartlist");
            // Yes confirms the delete and OK dismisses the success alert.
            s.Answer("Yes", "OK");
            s.Do("tap Delete");
            Assert.Contains("[Alert] Message: List deleted", s.Alerts.Last());
            Assert.DoesNotContain("List1", s.Text);
            Assert.Empty(Stored(s, customer.RowKey));
            Assert.Empty(s.Errors);
        }

        [Theory]
        [InlineData(4, "", "Milk", "Enter the required information.")]
        [InlineData(4, "Weekly", " ", "Enter the required information.")]
        [InlineData(5, "", "", "Only 5 shopping list are allowed. Delete one and try again.")]
        public void NewListNeedsRoomANicknameAndItems(int lists, string nickname, string items, string message)
        {
            // Four lists leave room, so an empty nickname or blank items fail the required check;
            // at five lists the limit alert comes first, even with both fields empty.
            var s = WithLists(lists, out _);
            s.Answer("OK");
            s.Do("tap New list...");
            s.Do("type txtNickName " + nickname);
            s.Do("type txtItems " + items);
            s.Do("tap Save");
            Assert.Equal($"[Alert] Message: {message} [OK]", s.Alerts.Last());
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void DeliveryFormFormatsThePhoneNumber()
        {
            var s = AppStart.SignedIn(out _);
            s.Do("tap New List");
            // Ten typed digits are grouped three, three and four as they are typed.
            Assert.Contains("txtPhoneShp = \"555-123-4567\"", s.Do("type txtPhoneShp 5551234567"));
        }
    }
}
