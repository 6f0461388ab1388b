/*
 * Store settings and app styling in three shapes. StoreLyt derives from the Cosmos Table base, and
 * its constructor keys a row by store id and then store name. StoreLyt2 implements
 * Azure.Data.Tables ITableEntity and adds FirebaseWebapi. StoreSrlz is a plain class with the same
 * fields, no table metadata and a TimeStamp string. All three share defaults for title and slogan
 * size and colour, logo size and background colours, so a new instance holds those values until
 * they are assigned.
 */
using System;
using Azure;
using TableEntity = Microsoft.Azure.Cosmos.Table.TableEntity;
using ITableEntity = Azure.Data.Tables.ITableEntity;

namespace alroNex.Models
{
    /// <summary>
    /// Because PartitionKey is the store id and RowKey the store name, a store saved under a new
    /// name gets a different row key rather than updating the old row.
    /// </summary>
    public class StoreLyt : TableEntity
    {
        /// <summary>
        /// Used by the table SDK when it builds instances from rows.
        /// </summary>
        public StoreLyt()
        {

        }
        public StoreLyt(string storeid, string storename)
        {
            this.PartitionKey = storeid;
            this.RowKey = storename;
        }

        public string StoreId { get; set; }
        public string StoreName { get; set; }
        /// <summary>
        /// StoreNo, StoreGroupId and the two licence counts are ints; the other business fields,
        /// including DateCreated, are strings.
        /// </summary>
        public int StoreNo { get; set; }
        public string OpeningHr { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public int StoreGroupId { get; set; }
        public string ContactFullName { get; set; }
        public string DateCreated { get; set; }
        public int LicAvailable { get; set; }
        public int LicInUse { get; set; }

        public string Link { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string BarcodeSett { get; set; }
        public string TextMsgPhone { get; set; }
        public string TextMsgAuth { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public string MainTableName { get; set; }
        /// <summary>
        /// The defaults give a title size of 24 and a slogan size of 14, both in White, a logo 100
        /// wide by 70 high, and background colours as #-prefixed hex.
        /// </summary>
        public double TitleTextSize { get; set; } = 24;
        public double SloganTextSize { get; set; } = 14;
        public string TitleTextColor { get; set; } = "White";
        public string SloganTextColor { get; set; } = "White";
        public double MainLogoW { get; set; } = 100;
        public double MainLogoH { get; set; } = 70;
        public string BgroundColor1 { get; set; } = "#b8495c";
        public string BgroundColor2 { get; set; } = "#E73C7E";
        /// <summary>
        /// The gradient colours and the member and level text settings have no default, so they
        /// stay null strings and 0 sizes until set.
        /// </summary>
        public string GradientMainColor { get; set; }
        public string GradientSecondColor { get; set; }
        public double MemberNameTextSize { get; set; }
        public string MemberNameTextColor { get; set; }
        public double ShopLevelNameTextSize { get; set; }
        public string ShopLevelNameTextColor { get; set; }
        public string HeroSquareTextColor { get; set; }

    }

    /// <summary>
    /// Mirrors StoreLyt field for field but carries no keys or ETag, and its TimeStamp is a string
    /// rather than the SDK's DateTimeOffset.
    /// </summary>
    public class StoreSrlz
    {
        public string StoreId { get; set; }
        public string StoreName { get; set; }
        public int StoreNo { get; set; }
        public string OpeningHr { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public int StoreGroupId { get; set; }
        public string ContactFullName { get; set; }
        public string DateCreated { get; set; }
        public int LicAvailable { get; set; }
        public int LicInUse { get; set; }

        public string Link { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        /// <summary>
        /// TimeStamp is text, so its format is set by whatever code fills it.
        /// </summary>
        public string TimeStamp { get; set; }
        public string BarcodeSett { get; set; }
        public string TextMsgPhone { get; set; }
        public string TextMsgAuth { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public string MainTableName { get; set; }
        public double TitleTextSize { get; set; } = 24;
        public double SloganTextSize { get; set; } = 14;
        public string TitleTextColor { get; set; } = "White";
        public string SloganTextColor { get; set; } = "White";
        public double MainLogoW { get; set; } = 100;
        public double MainLogoH { get; set; } = 70;
        /// <summary>
        /// The background defaults here are six hex digits without the leading #, unlike those in
        /// StoreLyt and StoreLyt2.
        /// </summary>
        public string BgroundColor1 { get; set; } = "b8495c";
        public string BgroundColor2 { get; set; } = "E73C7E";
        public string GradientMainColor { get; set; }
        public string GradientSecondColor { get; set; }
        public double MemberNameTextSize { get; set; }
        public string MemberNameTextColor { get; set; }
        public double ShopLevelNameTextSize { get; set; }
        public string ShopLevelNameTextColor { get; set; }
        public string HeroSquareTextColor { get; set; }

    }
    /// <summary>
    /// No constructor sets the keys, so PartitionKey and RowKey must be assigned before the row is
    /// written; StoreId and StoreName are separate columns.
    /// </summary>
    public class StoreLyt2 : ITableEntity
    {
                
        public string StoreId { get; set; }
        public string StoreName { get; set; }
        public int StoreNo { get; set; }
        public string OpeningHr { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public int StoreGroupId { get; set; }
        public string ContactFullName { get; set; }
        public string DateCreated { get; set; }
        public int LicAvailable { get; set; }
        public int LicInUse { get; set; }
        public string Link { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string BarcodeSett { get; set; }
        public string TextMsgPhone { get; set; }
        public string TextMsgAuth { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public string MainTableName { get; set; }
        public string GradientMainColor { get; set; }
        public string GradientSecondColor { get; set; }
        public double MemberNameTextSize { get; set; }
        public string MemberNameTextColor { get; set; }
        public double ShopLevelNameTextSize { get; set; }
        public string ShopLevelNameTextColor { get; set; }
        public string HeroSquareTextColor { get; set; }
        public double TitleTextSize { get; set; } = 24;
        public double SloganTextSize { get; set; } = 14;
        public string TitleTextColor { get; set; } = "White";
        public string SloganTextColor { get; set; } = "White";
        public double MainLogoW { get; set; } = 100;
        public double MainLogoH { get; set; } = 70;
        public string BgroundColor1 { get; set; } = "#b8495c";
        public string BgroundColor2 { get; set; } = "#E73C7E";
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }   
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
        /// <summary>
        /// FirebaseWebapi appears only on this class and starts as an empty string rather than
        /// null.
        /// </summary>
        public string FirebaseWebapi { get; set; } = "";

    }
}
