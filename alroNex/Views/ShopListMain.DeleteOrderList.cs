/*
 * Handles the delete-order button for a page whose binding context is either a
 * HomeAddWorkspaceViewModel or an OrderListViewModel, and picks a branch by the exact runtime
 * type. Each branch first looks at ListCheckItems. If no item lacks the shared-from-user flag,
 * edits are refused and a notice row is shown; otherwise the pending items are stamped with table
 * keys and a Deleted status. Cloud writes go through the AzureManager.AzureInstance singleton,
 * mostly on 50 ms delayed continuations, so the bound lists are cleared before the uploads run.
 * The view models' collections are state shared by the handler and those continuations.
 */
using alroNex.Services.AzureService;
using alroNex.ViewModels;
using alroNex.ViewModels.MyModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopListMain : ContentPage
    {
        public ShopListMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is async void, as event handlers are, so the caller never waits for it; only
        /// the else branch awaits anything.
        /// </summary>
        private async void btnDelOrder_Clicked(object sender, EventArgs e)
        {
            // This compares exact types, so only an OrderListViewModel itself reaches the else
            // branch; any other context is cast to HomeAddWorkspaceViewModel.
            if (!this.BindingContext.GetType().Equals(typeof(OrderListViewModel)))
            {
                var ResOrder_ListMain = this.BindingContext as HomeAddWorkspaceViewModel;

                //Shared Item Check. Disallow change
                var SharedCheck = ResOrder_ListMain.ListCheckItems.Where(a => a.OShareLstItemfromUser != true).ToList();
                // SharedCheck holds the items not flagged as shared from another user. A count of
                // zero means every item is shared, or the list is empty; in both cases the list is
                // replaced by one notice row marked Deleted.
                if (SharedCheck.Count <= 0)
                {
                    ResOrder_ListMain.ListCheckItems.Clear();
                    ResOrder_ListMain.ClearItemsOf_OrderList();
                    ResOrder_ListMain.selectedOrderList.OCartStatus = OrderStatus.Deleted;
                    ResOrder_ListMain.ListCheckItems.Add(new OrderItems { Item = "Shared order. No more changes allowed", OCheckStatus = false, rOCartStatus = OrderStatus.Deleted, UPC = "Shared order. No more changes allowed" });
                    return;
                }
                ResOrder_ListMain.ClearItemsOf_OrderList();
                if (ResOrder_ListMain.listOrders.Count > 0)
                {
                    // The order header goes in the "Order_List" partition, keyed by its cart id,
                    // while its items below go in "ItemList".
                    ResOrder_ListMain.selectedOrderList.PartitionKey = "Order_List";
                    ResOrder_ListMain.selectedOrderList.RowKey = ResOrder_ListMain.selectedOrderList.OCartId.ToString();

                    ResOrder_ListMain.listOrders.ForEach(a =>
                    {
                        a.PartitionKey = "ItemList";
                        // The row key joins the list timestamp's ToBinary value, the item name and
                        // the department. For item "Milk" in department "Dairy" it is that number
                        // followed by "-Milk-Dairy", so two items with the same name in one
                        // department get the same key.
                        a.RowKey = ResOrder_ListMain.SelectedShopList2.DateAndTime3.Value.ToBinary() + "-" + a.Item + "-" + ResOrder_ListMain.SelectedDepartment;
                        a.OCartStatus = OrderStatus.Deleted;
                    });
                    ResOrder_ListMain.ItemCount = "0";
                    ResOrder_ListMain.InitDatasetListMainOrder();
                    // A copy is taken because the next line empties listOrders before the delayed
                    // upload reads it.
                    var delOrders = ResOrder_ListMain.listOrders.ToList();
                    ResOrder_ListMain.listOrders.Clear();

                    // The cloud calls run on a thread-pool continuation after 50 ms. The click
                    // handler returns without waiting for them; they upload the copy of the items
                    // marked deleted, taken before listOrders was emptied.
                    Task.Delay(50).ContinueWith(_ =>
                    {
                        AzureManager.AzureInstance.DelDBListDetail(ResOrder_ListMain.selectedOrderList);
                        AzureManager.AzureInstance.AddBatchItems(delOrders);
                        // The sheet key is the same timestamp binary value, then "-sheet0-", then
                        // the list nickname.
                        AzureManager.AzureInstance.AddItemListDetail(ResOrder_ListMain.SelectedShopList2.DateAndTime3.Value.ToBinary().ToString() + "-sheet0-" + ResOrder_ListMain.SelectedShopList2.ListNickName);
                    });
                }
            }
            else
            {
                var ResOrder_ListMain = this.BindingContext as OrderListViewModel;
                var lstorder = ResOrder_ListMain.ListCheckItems;
                // If the "No items to display" placeholder is present, the order has no items
                // left, so the whole order record is deleted by cart id rather than item by item.
                var lstOrder2 = lstorder.Where(a => a.Item == "No items to display").ToList();
                if(lstOrder2.Count > 0)
                {
                    lstorder.Clear();
                    var tsOrdeRes = AzureManager.AzureInstance.DeleteItemByID(ResOrder_ListMain.SelectedOrderList.OCartId.ToString(), "Order_List", ResOrder_ListMain.SelectedOrderList.OUserEmail, ResOrder_ListMain.SelectedOrderList.OShareLst, ResOrder_ListMain.SelectedOrderList.ListNickName);
                    // The delete request is awaited, so the UI thread is not blocked while it runs.
                    if ((await tsOrdeRes).OCartStatus == OrderStatus.Deleted)
                    {
                        // This runs only when the service reports the order as Deleted. In that
                        // case the order list shows a single "No active shopping carts" row. Any
                        // other status falls through, and only the check list stays cleared.
                        List<OrderItems> limstOrder = new List<OrderItems>();
                        if (limstOrder.Count == 0)
                            limstOrder.Add(new OrderItems { Item = "No active shopping carts", UPC = "No active shopping carts", rOCartStatus = OrderStatus.Deleted });
                        ResOrder_ListMain.listOrders1.ReplaceRange(limstOrder);
                        return;
                    }
                }
                else
                {
                    var SharedCheck = ResOrder_ListMain.ListCheckItems.Where(a => a.OShareLstItemfromUser != true).ToList();
                    if (SharedCheck.Count <= 0)
                    {
                        ResOrder_ListMain.listOrders.Clear();

                        // Only checked rows with a non-null item name are collected. Each one is
                        // unchecked, marked Deleted and keyed to the order's partition and cart id
                        // before it is queued.
                        foreach (var check in ResOrder_ListMain.ListCheckItems)
                        {
                            if (check.OCheckStatus == true && check.Item != null)
                            {
                                check.OCheckStatus = false;
                                check.rOCartStatus = OrderStatus.Deleted;
                                check.PartitionKey = "Order_List";
                                check.RowKey = ResOrder_ListMain.SelectedOrderList.OCartId.ToString();
                                ResOrder_ListMain.listOrders.Add(check);
                            }
                        }
                        ResOrder_ListMain.ListCheckItems.Clear();
                        ResOrder_ListMain.ListCheckItems.Add(new OrderItems { Item = "Shared order. No more changes allowed", OCheckStatus = false, rOCartStatus = OrderStatus.Deleted, UPC = "Shared order. No more changes allowed" });

                        // This snapshot matters because listOrders is cleared a few lines below,
                        // before the 50 ms delayed batch runs.
                        var delOrders = ResOrder_ListMain.listOrders.ToList();
                        Task.Delay(50).ContinueWith(_ =>
                        {
                            AzureManager.AzureInstance.AddBatchItems(delOrders);
                        });

                        ResOrder_ListMain.listOrders1.Clear();
                        ResOrder_ListMain.DeleteAtOrderListView();

                        ResOrder_ListMain.listOrders.Clear();
                        ResOrder_ListMain.ListCheckItems.Clear();
                        ResOrder_ListMain.OrderItemSelected = null;

                        // The order header is written back after the local lists are emptied, and
                        // IsDel2 is reset to 0.
                        AzureManager.AzureInstance.Add1Item(ResOrder_ListMain.SelectedOrderList);
                        ResOrder_ListMain.IsDel2 = 0;
                        return;
                    }
                    // Every queued item gets the same partition and the same row key, the cart id,
                    // together with the Deleted status.
                    ResOrder_ListMain.listOrders.ForEach(a =>
                    {
                        a.PartitionKey = "Order_List";
                        a.RowKey = ResOrder_ListMain.SelectedOrderList.OCartId.ToString(); 
                        a.OCartStatus = OrderStatus.Deleted;
                    });
                    // Both continuations run on the UI thread, which owns the bound collections.
                    Task.Delay(50).ContinueWith(_ =>
                    {
                        ResOrder_ListMain.DeleteAtOrderListView();
                        
                        // The upload gets listOrders itself, not a copy. It is cleared only in the
                        // continuation, after the batch task completes.
                        var taskDel = AzureManager.AzureInstance.AddBatchItems(ResOrder_ListMain.listOrders).ContinueWith(r =>
                        {
                            ResOrder_ListMain.listOrders.Clear();
                            ResOrder_ListMain.ListCheckItems.Clear();
                            ResOrder_ListMain.OrderItemSelected = null;
                            AzureManager.AzureInstance.Add1Item(ResOrder_ListMain.SelectedOrderList);
                            ResOrder_ListMain.IsDel2 = 0;
                            return;
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                        // This check runs before the batch continuation above, so ListCheckItems
                        // is not cleared yet. The placeholder is added only when it is already
                        // empty.
                        if (ResOrder_ListMain.ListCheckItems.Count() < 1)
                        {
                            // The placeholder is also assigned to ListCheckItemsColl, and Message
                            // is set to "Passed".
                            ResOrder_ListMain.ListCheckItems.Add(new OrderItems { Item = "No items to display", OCheckStatus = false, rOCartStatus = OrderStatus.Deleted, UPC = "No items to display" });
                            ResOrder_ListMain.ListCheckItemsColl = ResOrder_ListMain.ListCheckItems;
                            ResOrder_ListMain.Message = "Passed";
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
             }
        }

    }
}
