/*
 * Shopping-list orders in two table SDK styles, plus a small checklist type. ShopList derives from
 * the Cosmos Table base and is keyed by customer id and then order id. ShopList2 implements
 * Azure.Data.Tables ITableEntity, keeps its dates as strings and adds a Notes field. Items is a
 * single string in both, so any breakdown of the items is encoded by the caller.
 */
using System;
using Azure;
using TableEntity = Microsoft.Azure.Cosmos.Table.TableEntity;
using ITableEntity = Azure.Data.Tables.ITableEntity;

namespace alroNex.Models
{
    public class ShopList : TableEntity
    {
        public ShopList()
        {

        }
        public ShopList(string custid, string orderid)
        {
            this.PartitionKey = custid;
            this.RowKey = orderid;
        }
        public string CustNumber { get; set; }
        public string OrderNo { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public string Address { get; set; }
        public string ListNickName { get; set; }
        public string PickupOption { get; set; }
        /// <summary>
        /// DateTime.Now is read when each instance is built, so the three dates hold the local
        /// construction time until they are assigned.
        /// </summary>
        public DateTime DeliveryDate { get; set; } = DateTime.Now;
        public DateTime OrderDate { get; set; } = DateTime.Now;
        public DateTime OrderEditDate { get; set; } = DateTime.Now;
        public string DeliverySlot { get; set; }
        public string Items { get; set; }
        public string Comment { get; set; }
        public string OutofStockflag { get; set; }
        public string Status { get; set; }
        public string EmplOrderPro { get; set; }
        public string NetSales { get; set; }
        public string TotalSales { get; set; }
        public string NotificationStatus { get; set; }
        /// <summary>
        /// Itemcount is an int kept apart from Items and is not computed from it here.
        /// </summary>
        public int Itemcount { get; set; }


    }
    /// <summary>
    /// Pairs a name with a checked flag, which is false by default.
    /// </summary>
    public class CheckItem
    {
        public string Name { get; set; }
        public bool Ischecked { get; set; }
    }
    public class ShopList2 : ITableEntity
    {

        public string CustNumber { get; set; }
        public string OrderNo { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public string Address { get; set; }
        public string ListNickName { get; set; }
        public string PickupOption { get; set; }
        /// <summary>
        /// Dates are strings here, unlike the DateTime fields of ShopList.
        /// </summary>
        public string DeliveryDate { get; set; }
        public string OrderDate { get; set; }
        public string OrderEditDate { get; set; }
        public string DeliverySlot { get; set; }
        public string Items { get; set; }
        public string Notes { get; set; }
        public string OutofStockflag { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
        public string EmplOrderPro { get; set; }
        public string NetSales { get; set; }
        public string TotalSales { get; set; }
        public string NotificationStatus { get; set; }
        public int Itemcount { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
    }
}
