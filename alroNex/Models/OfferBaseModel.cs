/*
 * Describes an offer on a store item in two shapes. OfferBase is a plain class with prices and
 * quantities as Single and period bounds as DateTime. OfferBaseAz derives from the Cosmos Table
 * TableEntity, is keyed by store id and then UPC through its constructor, and holds the same
 * values as strings, so moving between the two means formatting or parsing each value. Both carry
 * three dated price periods, Tpr, Sale and Store, beside the regular and active prices.
 */
using System;
using Microsoft.Azure.Cosmos.Table;

namespace alroNex.Models
{
    public class OfferBase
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

        public Single ActivePrice { get; set; }

        public Single ActiveQty { get; set; }
        public string PriceLvl { get; set; }

        public Single RegPrice { get; set; }

        public Single RegQty { get; set; }

        /// <summary>
        /// Each of the Tpr, Sale and Store groups has a price, a quantity and start and end
        /// DateTime values; DateTime fields left unset are DateTime.MinValue.
        /// </summary>
        public Single TprPrice { get; set; }

        public Single TprQty { get; set; }
        public DateTime TprStartD { get; set; }   

        public DateTime TprEndD { get; set; }   

        public Single SalePrice { get; set; }

        public Single SaleQty { get; set; }
        public DateTime SaleStartD { get; set; }   

        public DateTime SaleEndD { get; set; }   

        public Single StorePrice { get; set; }

        public Single StoreQty { get; set; }

        public DateTime StoreStartD { get; set; }   

        public DateTime StoreEndD { get; set; }

        /// <summary>
        /// FlagDisc and FlagFree are ints, each listed beside its own points fields.
        /// </summary>
        public int FlagDisc { get; set; }

        public int ReedDiscountPoint { get; set; }

        public Single ReedDiscValue { get; set; }

        public int FlagFree { get; set; }

        public int ReedFreePoint { get; set; }

        public int ReedPointProg { get; set; }
    }
    public class OfferBaseAz : TableEntity
    {
        /// <summary>
        /// Needed when the table SDK builds instances from rows; use the two-argument constructor
        /// to set the keys for a new row.
        /// </summary>
        public OfferBaseAz()
        {

        }
        public OfferBaseAz(string storeid, string upc)
        {
            this.PartitionKey = storeid;
            this.RowKey = upc;
        }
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

        /// <summary>
        /// Dates are strings here, so this class does not check their stored format.
        /// </summary>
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
    }
}
