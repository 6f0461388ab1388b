/*
 * Plain customer record with the CustLoyalty fields plus StoreId and CustomerId as ordinary
 * properties, and with no table keys, timestamp or ETag, so it carries a customer's data apart
 * from any table SDK. Age is its only int; the other values are strings, as in the entity classes.
 */
namespace alroNex.Models
{
    public class CustSerilz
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
        /// <summary>
        /// Leaves all strings null and Age at 0.
        /// </summary>
        public CustSerilz()
        {
        }
    }
}
