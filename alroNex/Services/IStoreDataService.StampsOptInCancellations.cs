/*
 * Declares the data and messaging operations the sign-up view model resolves through
 * DependencyService: store and customer lookups, stamp and customer saves, opt-in reads,
 * cancellations, emails, Firebase account calls and store listing. Most operations come in pairs,
 * a StoreLyt or CustLoyalty form and a 2 form using StoreLyt2 or CustLoyalty2, and the view model
 * calls the 2 forms on this service. Lookups return a bool for found and hand their data back
 * through out parameters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using alroNex.Models;
using System.Threading.Tasks;
using System;

namespace alroNex.Services
{
    public interface IStoreDataService
    {
        bool VerifyStoreId(string storeid);
        /// <summary>
        /// The view model sets its own out value to null before calling this and copies the result
        /// only after a normal return.
        /// </summary>
        bool VerifyStoreId(string storeid, out StoreLyt storedata);
        bool VerifyStoreId2(string storeid);
        bool VerifyStoreId2(string storeid, out StoreLyt2 storedata);
        Task UpdateUser(CustLoyalty usr, Guid userid, string tblname);
        Task UpdateUser(CustLoyalty2 usr, Guid userid, string tblname);
        /// <summary>
        /// The view model passes rwk straight back to its own caller, using an empty string if the
        /// call throws.
        /// </summary>
        bool VerifyUserPhone(string storepk, string phonenumber, out string rwk, string tblname);
        bool VerifyUserPhone2(string storepk, string phonenumber, out string rwk, string tblname);
        bool VerifyCustomer2(string phonenumber, out CustLoyalty2 existingCust, string tblname);
        bool VerifyUserBarcode(string storepk, string barcode, out CustLoyalty rwk, string tblname);
        /////////////Firebase sign in/////////////
        Task<string> IsEmailRegisteredInFirebase(string myemail, string password, string webapi);
        bool VerifyUserBarcode2(string storepk, string barcode, out CustLoyalty2 rwk, string tblname);
        Task<bool> CustStampUpdate(string storeid, string custpk, int amt, bool optin, Guid currentuser, string tblname);
        Task<bool> CustStampUpdate2(string storeid, string custpk, int amt, bool optin, Guid currentuser, string tblname);
        Task<bool> SaveCustStamp(CustStamp custext);
        Task<bool> SaveCustStamp2(CustStamp2 custext);
        Task<List<CustStamp>> GetCustStamp(string partitionKey, string tblname);
        Task<List<CustStamp2>> GetCustStamp2(string partitionKey);
        string GetRandomCode(string storeidpk, string tblname);
        /// <summary>
        /// The view model prepends 4 to the returned code.
        /// </summary>
        string GetRandomCode2(string storeidpk, string tblname);
        StoreLyt GetStoreData(string storepk);
        StoreLyt2 GetStoreData2(string storepk);
        Task<bool> SaveUser(CustLoyalty myUser, string myflag, string tblname);
        Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname);
        /// <summary>
        /// These return a Task but also have out parameters, so they cannot be declared async; an
        /// implementation must assign isoptin and custsett before it returns the task.
        /// </summary>
        Task<bool> GetUserOptin(string partitionkey, string rowkey, out bool isoptin, out CustLoyalty custsett, string tblname);
        Task<bool> GetUserOptin2(string partitionkey, string rowkey, out bool isoptin, out CustLoyalty2 custsett, string tblname);
        Task<bool> SaveCustCancellation(CustomerCancellation custcancel, string tblname);
        Task<bool> SaveCustCancellation2(CustomerCancellation2 custcancel, string tblname);
        Task<bool> SendGroupEmail(string toemail, string fromemail, string subj, string msg, string auth);
        Task<bool> SendEmail(string to, string subj, string msg, string storename);
        Task<bool> SendEmailCancellation(string to, string subj, string msg, string fromemail, string storename, string cust);
        bool SerializeJsonStore(StoreSett storesetting);
        bool SerializeJsonUser(UserSett usersetting);
        Task<List<StoreLyt>> GetAllStores();
        /// <summary>
        /// The 2 forms return an ObservableCollection, which the view model assigns directly to its
        /// bound list.
        /// </summary>
        Task<ObservableCollection<StoreLyt2>> GetAllStores2();
        Task<List<StoreLyt>> GetAllStores(int storegroupid);
        Task<ObservableCollection<StoreLyt2>> GetAllStores2(int storegroupid);
        Task<bool> PublishMsgToStoreInfo(string storefrontparam, string param, string storepk, string phone, int amtEarned, int amtRedeemed, string exparam);
        Task<CustLoyaltyRow> GetUserSqlAfterSignUp(string partitionkey, string rowkey);
        Task<CustLoyalty2> GetCustInfo(string partitionkey, string rowkey, string custrowkey);
        Task<bool> SignUpFirebaseUser(string email, string password, string custNo, string webapi);
        Task<bool> VerifyFirebaseUser(string email, string password, string webapi);
        /// <summary>
        /// FirebaseToken is an ID token the view model gets from a fresh email and password sign-in
        /// just before the call.
        /// </summary>
        Task<bool> RemoveAcc(string webapi, CustLoyalty2 custadmin, string FirebaseToken);
        /// <summary>
        /// The view model stores the result in CustIdFromURL and does not catch exceptions from
        /// this call.
        /// </summary>
        string GetCustIdFromURL(string storeNo);

    }
}
