/*
 * Declares the contract callers use to read and write store, offer, loyalty customer, shopping
 * list and device records, plus Firebase sign-up, sign-in and account removal. Most members take a
 * partition key and a table name, so the caller chooses which Azure table each call touches.
 * Lookups are offered both as async tasks and as synchronous bool checks that pass results back
 * through out parameters.
 */
using Azure.Data.Tables;
using alroNex.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Net.Http;
using System.Security.Cryptography;

namespace alroNex.Services
{
    public interface IStoreDataService
    {
        /// <summary>
        /// Returns an Azure Tables client for the table named by tblname.
        /// </summary>
        TableClient GetCloudTable2(string tblname);
        Task<ObservableCollection<StoreLyt2>> GetAllStores2();
        /// <summary>
        /// Same result type as the parameterless overload, with an extra group id argument.
        /// </summary>
        Task<ObservableCollection<StoreLyt2>> GetAllStores2(int groupid);

        Task<ObservableCollection<OfferBaseAz2>> GetOfferData2(string storepk, string tblname);
        StoreLyt2 GetStoreData2(string storepk);
        bool VerifyStoreId2(string storeid);
        /// <summary>
        /// Besides the bool result, this overload passes a store record back through storedata.
        /// </summary>
        bool VerifyStoreId2(string storeid, out StoreLyt2 storedata);
        bool VerifyUserId2(string storepk, string userid, string tblname);
        /// <summary>
        /// The bool reports the outcome and rowkey carries a row key back to the caller.
        /// </summary>
        bool VerifyUserPhone2(string storepk, string phonenumber, out string rowkey, string tblname);
        bool VerifyCustomer2(string phoneOrEmail, out CustLoyalty2 existingCust, string tblname);
        /// <summary>
        /// Bool form of the barcode check, with the customer returned through prmcst.
        /// </summary>
        bool VerifyUserBarcode2(string storepk, string barcode, out CustLoyalty2 prmcst, string tblname);
        /// <summary>
        /// Returns the customer directly instead of a bool plus out parameter.
        /// </summary>
        CustLoyalty2 VerifyUserBarcode2(string storepk, string barcode, string tblname);
        Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname);
        Task<bool> ClipCustCp(Clipcp myUser);
        Task<string> GetCustClippedCoupons(CustLoyalty2 custid);
        Task<string> GetClippingStatus(CustLoyalty2 custid);
        Task<bool> SaveShopList2(ShopList2 lst, string tblname);
        Task<bool> DeleteShopList2(ShopList2 lst, string tblname);
        Task<ObservableCollection<ShopList2>> GetCustShopList2(string custid, string tblname);
        string GetRandomCode2(string storeidpk, string tblname);
        Task<CustLoyalty2> GetUser2(string pk, string rk, string tblname);
        Task<ItemAz2> GetItemPrice2(string pk, string upc, string tblname);
        /// <summary>
        /// Same price lookup with an extra tg argument.
        /// </summary>
        Task<ItemAz2> GetItemPrice2(string pk, string upc, string tblname, string tg);
        Task<bool> SaveDeviceInfo2(DeviceData2 mydevice, string tblname);
        Task<bool> SaveNotif2(string storeid, string custid, string status, string devicetbl);
        Task<DeviceData2> VerifyDeviceStatus2(string storeid, string custid, string tbl);
        bool GetTargetedCustOffer2(string storepk, string offerid, out OfferBaseAz2 offer, string tblname);
        string GetCustIdFromURL(string storeNo);
        /// <summary>
        /// The Firebase calls receive the webapi value from the caller on each call.
        /// </summary>
        Task<bool> SignUpFirebaseUser(string email, string password, string custNo, string webapi);
        Task<bool> VerifyFirebaseUser(string email, string password, string webapi);
        /// <summary>
        /// Get all shopper user level config from azure
        /// </summary>
        Task<ObservableCollection<ShopperConf>> GetShopLevelConf();
        /// <summary>
        /// Returns a string rather than a bool, unlike the other Firebase checks.
        /// </summary>
        Task<string> IsEmailRegisteredInFirebase(string email, string password, string webapi);
        /// <summary>
        /// Remove shopper firebase and azure data
        /// </summary>
        Task<bool> RemoveAcc(string webapi, CustLoyalty2 user);
        /// <summary>
        /// Remove shopper firebase and azure data
        /// </summary>
        Task<bool> RemoveAcc(string webapi, CustLoyalty2 user, string token);
    }
}
