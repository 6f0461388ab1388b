/*
 * Defines customer-loyalty rows in two table SDK styles. CustLoyalty and CustLoyaltyLookUp derive
 * from the Cosmos Table TableEntity base, which supplies the key, timestamp and ETag members.
 * CustLoyalty2 and CustLoyaltyLookUp2 implement Azure.Data.Tables ITableEntity and declare those
 * members themselves. The constructors of the first pair key rows by store id and then by customer
 * id or by phone number. Most measures are strings, so any arithmetic on balances, totals or visit
 * counts needs parsing first.
 */
using System;
using Azure;
using TableEntity = Microsoft.Azure.Cosmos.Table.TableEntity;
using ITableEntity = Azure.Data.Tables.ITableEntity;

namespace alroNex.Models
{
    /// <summary>
    /// Holds one customer per store: PartitionKey is the store id and RowKey the customer id, so a
    /// second row with the same pair addresses the same entity rather than adding a new one.
    /// </summary>
    public class CustLoyalty : TableEntity
    {
        /// <summary>
        /// The table SDK uses this empty constructor to create an instance before filling it from a
        /// stored row.
        /// </summary>
        public CustLoyalty()
        {

        }
        /// <summary>
        /// Sets only the two keys; every other field stays at its default, with null strings and
        /// Age 0, until assigned.
        /// </summary>
        public CustLoyalty(string storeid, string customerid)
        {
            this.PartitionKey = storeid;
            this.RowKey = customerid;
        }
        /// <summary>
        /// Age is the only int field; the remaining numbers and dates, such as balances, DOB,
        /// DateReg and Lastvisit, are held as strings.
        /// </summary>
        public int Age { get; set; }
        public string AltCode { get; set; }
        public string AmountBalance { get; set; }
        public string AvgBuy { get; set; }
        public string BuyRankAllLvl { get; set; }
        public string BuyRankByLvl { get; set; }
        public string City { get; set; }
        public string CurrentPointBalance { get; set; }
        public string DOB { get; set; }
        public string DateReg { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Gender { get; set; }
        public string ItemsQty { get; set; }
        public string Lastvisit { get; set; }
        public string Parm1 { get; set; }
        public string Parm2 { get; set; }
        public string Parm3 { get; set; }
        public string Phone { get; set; }
        public string PointGiven { get; set; }
        public string PointRedeem { get; set; }
        public string ShopperLevelId { get; set; }
        public string ShopperLvl { get; set; }
        public string Status { get; set; }
        public string StoreName { get; set; }
        public string TotalBuy { get; set; }
        public string Visits { get; set; }
        public string ZipCode { get; set; }
    }

    /// <summary>
    /// Keyed by store id and phone number instead of customer id. The phone lives only in RowKey,
    /// since this class has no Phone property, and CustomerId carries the id that keys CustLoyalty.
    /// </summary>
    public class CustLoyaltyLookUp: TableEntity
    {
        public CustLoyaltyLookUp()
        {

        }
        public CustLoyaltyLookUp(string storeid, string phonenumber)
        {
            this.PartitionKey = storeid;
            this.RowKey = phonenumber;
        }
        public string CustomerId { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// Fields marked nullable start as empty strings, so a newly built lookup has "" rather
        /// than null in them.
        /// </summary>
        public string AltCode { get; set; } = ""; //nullable
        public string AmountBalance { get; set; }
        public string AvgBuy { get; set; }
        public string BuyRankAllLvl { get; set; }
        public string BuyRankByLvl { get; set; }
        public string City { get; set; } = ""; //nullable
        public string CurrentPointBalance { get; set; }
        public string DOB { get; set; }
        public string DateReg { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Gender { get; set; } = ""; //nullable
        public string ItemsQty { get; set; }
        public string Lastvisit { get; set; }
        public string Parm1 { get; set; } = ""; //nullable
        public string Parm2 { get; set; } = ""; //nullable
        public string Parm3 { get; set; } = ""; //nullable
        public string PointGiven { get; set; }
        public string PointRedeem { get; set; }
        public string ShopperLevelId { get; set; }
        public string ShopperLvl { get; set; } = ""; //nullable
        public string Status { get; set; }
        public string StoreName { get; set; }
        public string TotalBuy { get; set; }
        public string Visits { get; set; }
        public string ZipCode { get; set; } = ""; //nullable        
    }
    /// <summary>
    /// Azure.Data.Tables form of CustLoyalty. No constructor sets its keys, so PartitionKey and
    /// RowKey have to be assigned before a write, and StoreId and CustomerId are separate columns
    /// that nothing here keeps in step with them.
    /// </summary>
    public class CustLoyalty2 : ITableEntity
    {
        public string StoreId { get; set; }
        public string CustomerId { get; set; }
        public int Age { get; set; }
        public string AltCode { get; set; }
        public string AmountBalance { get; set; }
        public string AvgBuy { get; set; }
        public string BuyRankAllLvl { get; set; }
        public string BuyRankByLvl { get; set; }
        public string City { get; set; }
        public string CurrentPointBalance { get; set; }
        /// <summary>
        /// FuelPointBalance has no counterpart in CustLoyalty or CustSerilz.
        /// </summary>
        public string FuelPointBalance { get; set; }
        public string DOB { get; set; }
        public string DateReg { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Gender { get; set; }
        public string ItemsQty { get; set; }
        public string Lastvisit { get; set; }
        public string Parm1 { get; set; }
        public string Parm2 { get; set; }
        public string Parm3 { get; set; }
        public string Phone { get; set; }
        public string PointGiven { get; set; }
        public string PointRedeem { get; set; }
        public string ShopperLevelId { get; set; }
        public string ShopperLvl { get; set; }
        public string Status { get; set; }
        public string StoreName { get; set; }
        public string TotalBuy { get; set; }
        public string Visits { get; set; }
        public string ZipCode { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
    }
        /// <summary>
        /// Azure.Data.Tables form of CustLoyaltyLookUp; unlike that class it also has StoreId and
        /// Phone columns, and Phone is among the fields that default to an empty string.
        /// </summary>
        public class CustLoyaltyLookUp2 : ITableEntity
        {
            public string StoreId { get; set; }
            public string CustomerId { get; set; }
            public int Age { get; set; }
            public string AltCode { get; set; } = ""; //nullable
            public string AmountBalance { get; set; }
            public string AvgBuy { get; set; }
            public string BuyRankAllLvl { get; set; }
            public string BuyRankByLvl { get; set; }
            public string City { get; set; } = ""; //nullable
            public string CurrentPointBalance { get; set; }
            public string DOB { get; set; }
            public string DateReg { get; set; }
            public string Email { get; set; }
            public string FullName { get; set; }
            public string Gender { get; set; } = ""; //nullable
            public string ItemsQty { get; set; }
            public string Lastvisit { get; set; }
            public string Parm1 { get; set; } = ""; //nullable
            public string Parm2 { get; set; } = ""; //nullable
            public string Parm3 { get; set; } = ""; //nullable
            public string Phone { get; set; } = ""; //nullable
            public string PointGiven { get; set; }
            public string PointRedeem { get; set; }
            public string ShopperLevelId { get; set; }
            public string ShopperLvl { get; set; } = ""; //nullable
            public string Status { get; set; }
            public string StoreName { get; set; }
            public string TotalBuy { get; set; }
            public string Visits { get; set; }
            public string ZipCode { get; set; } = ""; //nullable        
            public string PartitionKey { get; set; }
            public string RowKey { get; set; }
            public DateTimeOffset? Timestamp { get; set; }
            public ETag ETag { get; set; }
    }
}
