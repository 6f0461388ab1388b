/*
 * Describes one row of an Azure Table Storage table: implementing ITableEntity lets the
 * Azure.Data.Tables client map each public property to a column of the same name. Prices,
 * quantities and dates are kept as strings, while the flag and point fields are integers.
 */
using System;
using Azure;
using Azure.Data.Tables;

namespace alroNex.Models
{
    public class OfferBaseAz2 : ITableEntity
    {
        public string StoreId { get; set; }
        public string UPC { get; set; }
        public string MainCat { get; set; }
        public string Cat { get; set; }
        public string TYPE { get; set; }
        public string CPCode { get; set; }
        public string Cpconf { get; set; }
        public string ItemName { get; set; }
        public string CondiDesc { get; set; }
        public string Dept { get; set; }
        public string ActivePrice { get; set; }
        public string ActiveQty { get; set; }
        public string PriceLvl { get; set; }
        public string RegPrice { get; set; }
        public string RegQty { get; set; }
        public string TprPrice { get; set; }
        public string TprQty { get; set; }
        public string TprStartD { get; set; }
        public string TprEndD { get; set; }
        public string SalePrice { get; set; }
        public string SaleQty { get; set; }
        public string SaleStartD { get; set; }
        public string SaleEndD { get; set; }
        public string StorePrice { get; set; }
        public string StoreQty { get; set; }
        public string StoreStartD { get; set; }
        public string StoreEndD { get; set; }
        public int FlagDisc { get; set; }
        public int ReedDiscountPoint { get; set; }
        public string ReedDiscValue { get; set; }
        public int FlagFree { get; set; }
        public int ReedFreePoint { get; set; }
        public int ReedPointProg { get; set; }

        /// <summary>
        /// Together with RowKey, this identifies the row in the table; nothing here sets either, so
        /// callers must fill both before writing.
        /// </summary>
        public string PartitionKey { get; set; }

        public string RowKey { get; set; }

        /// <summary>
        /// The table service sets this on each write, so it stays null on an entity built in code.
        /// </summary>
        public DateTimeOffset? Timestamp { get; set; }

        /// <summary>
        /// Holds the version the service returned, so an update or delete made with it can be
        /// refused if the row changed since it was read.
        /// </summary>
        public ETag ETag { get; set; }
    }
}
