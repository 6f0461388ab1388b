/*
 * Backs the shopping-list screens. Commands reload the customer's lists through IStoreDataService,
 * SaveShopList stores the draft list and DeleteShopList removes the selected one. App.CustId must
 * be set first, because it is the partition used for both reading and saving.
 */
using alroNex.Models;
using alroNex.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    /// <summary>
    /// The signed-in customer's shopping lists (partition App.CustId of the ShopListTbl table), the list being
    /// written and the one opened as a checklist.
    /// </summary>
    public class ShopListVM : BaseViewModel
    {
        /// <summary>
        /// Read from app resources when the type is first used; a missing key makes the type fail
        /// to initialize.
        /// </summary>
        static readonly string ShopListTbl = Application.Current.Resources["ShopListTbl"].ToString();
        IStoreDataService mainDataServ;

        public Command GetStoreDataCommand { get; set; }
        public ICommand RefreshCommand { get; }

        public ShopListVM()
        {
            mainDataServ = DependencyService.Get<IStoreDataService>();
            ListShopList2 = new ObservableCollection<ShopList2>();
            SelectedShopListNew2 = new ShopList2();
            ListCheckItems = new ObservableCollection<CheckItem>();

            // Both commands load the lists, but only RefreshCommand then clears IsRefreshing,
            // which it does even after a failed load so the bound refresh indicator always stops.
            GetStoreDataCommand = new Command(async () => await LoadLists());
            RefreshCommand = new Command(async () =>
            {
                await LoadLists();
                IsRefreshing = false;
            });
        }

        /// <summary>
        /// A failed load leaves the lists as they were.
        /// </summary>
        async Task LoadLists()
        {
            try
            {
                await RefreshHistList();
            }
            catch (Exception)
            {
            }
        }

        private ObservableCollection<ShopList2> shoplists;
        public ObservableCollection<ShopList2> ListShopList2
        {
            get => shoplists;
            set => SetProperty(ref shoplists, value);
        }

        private ShopList2 newlist;
        public ShopList2 SelectedShopListNew2
        {
            get => newlist;
            set => SetProperty(ref newlist, value);
        }

        private ShopList2 selected;
        public ShopList2 SelectedShopList2
        {
            get => selected;
            set => SetProperty(ref selected, value);
        }

        private int itemcount;
        public int ItemCount
        {
            get => itemcount;
            set => SetProperty(ref itemcount, value);
        }

        private ObservableCollection<CheckItem> checkitems;
        public ObservableCollection<CheckItem> ListCheckItems
        {
            get => checkitems;
            set => SetProperty(ref checkitems, value);
        }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }

        /// <summary>
        /// Saves the new list under a new key, dated now (sortable text), and starts a blank one.
        /// </summary>
        public async Task<bool> SaveShopList()
        {
            var list = SelectedShopListNew2;
            list.PartitionKey = App.CustId;
            // A fresh GUID row key means each save inserts a new row, so the merge upsert never
            // overwrites an earlier list.
            list.RowKey = Guid.NewGuid().ToString();
            list.OrderDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            bool saved = await mainDataServ.SaveShopList2(list, ShopListTbl);
            if (saved)
            {
                // The draft is replaced only on success, so a failed save keeps the user's input.
                SelectedShopListNew2 = new ShopList2();
            }
            return saved;
        }

        public async Task<bool> DeleteShopList()
        {
            // SelectedShopList2 must be set; a null selection throws inside DeleteShopList2 and
            // the exception reaches the caller.
            bool deleted = await mainDataServ.DeleteShopList2(SelectedShopList2, ShopListTbl);
            if (deleted)
            {
                SelectedShopList2 = null;
            }
            return deleted;
        }

        public async Task RefreshHistList()
        {
            // Replaces the collection instance instead of clearing it, so bindings must follow the
            // ListShopList2 property and not hold on to the old collection.
            ListShopList2 = await mainDataServ.GetCustShopList2(App.CustId, ShopListTbl);
        }
    }
}
