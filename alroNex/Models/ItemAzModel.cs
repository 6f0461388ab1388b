/*
 * Store item rows in two table SDK styles. ItemAz derives from the Cosmos Table base, and its
 * constructor keys a row by store id and then UPC. ItemAz2 implements Azure.Data.Tables
 * ITableEntity and adds a Tg string. Both repeat StoreId and UPC as ordinary columns, which can
 * differ from the keys if they are set separately.
 */
using System;
using Azure;
using TableEntity = Microsoft.Azure.Cosmos.Table.TableEntity;
using ITableEntity = Azure.Data.Tables.ITableEntity;

namespace alroNex.Models
{
    public class ItemAz : TableEntity
    {
        public ItemAz()
        {

        }
        public ItemAz(string storeid, string upc)
        {
            this.PartitionKey = storeid;
            this.RowKey = upc;
        }

        public string StoreId { get; set; }

        public string UPC { get; set; }
        public string ItemName { get; set; }

        public string ActivePrice { get; set; }

        public string ActiveQty { get; set; }
        public string PriceLvl { get; set; }
        /// <summary>
        /// The four flags are ints, while price, quantity and price level are strings.
        /// </summary>
        public int IS_SCALABLE { get; set; }
        public int IsFoodStamp { get; set; }
        public int IsWIC { get; set; }
        public int IsTaxable { get; set; }


    }
    public class ItemAz2 : ITableEntity
    {
        public string StoreId { get; set; }

        public string UPC { get; set; }
        public string ItemName { get; set; }

        public string ActivePrice { get; set; }

        public string ActiveQty { get; set; }
        public string PriceLvl { get; set; }
        public string Tg { get; set; }
        public int IS_SCALABLE { get; set; }
        public int IsFoodStamp { get; set; }
        public int IsWIC { get; set; }
        public int IsTaxable { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
    }
}
