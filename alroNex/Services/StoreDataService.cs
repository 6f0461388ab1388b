/*
 * Reads and writes the app's Azure Table Storage data (stores, offers, customers, shopping lists,
 * item prices, device records and clipped coupons) and wraps Firebase email/password
 * authentication. Every table call goes through GetCloudTable2, which builds a new TableClient
 * from a resource-held account name and SAS token. Lookups return a new empty entity or false when
 * no row matches. Most methods rethrow errors, while the device, coupon-clip and clipped-coupon
 * methods swallow them and return false or empty. SaveUser2 chains into SaveNotif2, and RemoveAcc
 * chains into SaveUser2.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Twilio;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;
using System.Collections.Generic;
using Azure.Data.Tables;
using Azure;
using Azure.Core;
using Azure.Data.Tables.Models;
using alroNex.Models;
using alroNex.Views;
using Azure.Storage.Blobs;
using alroNex.ViewModels;
using Syncfusion.Licensing;
using System.Diagnostics.Contracts;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using System.Linq;
using System.Security.Cryptography;
using Plugin.DeviceInfo;
using Firebase.Auth;

namespace alroNex.Services
{
    internal class StoreDataService: IStoreDataService
    {
        /// <summary>
        /// These static fields are read from the application resources when the type is first used,
        /// so App's resources must already be loaded; a missing key makes type initialization
        /// throw.
        /// </summary>
        static readonly string Cnn2 = Application.Current.Resources["cnn2"].ToString();
        static readonly string azStore = Application.Current.Resources["storetbl"].ToString();
        static readonly string CustIdApiUrl = Application.Current.Resources["CustApiUrl"].ToString();
        static readonly string CustIdApiUrlCode = Application.Current.Resources["CustApiUrlCode"].ToString();
        static readonly string Name = Application.Current.Resources["Name"].ToString();
        public TableClient GetCloudTable2(string tblname)
        {
            // The cnn2 resource is used as a SAS token, not a connection string, and it authorizes
            // every table this class opens.
            string sasToken = Cnn2;
            Uri tableUri = new Uri("https://" + Name + ".table.core.windows.net/" + tblname);
            var credential = new AzureSasCredential(sasToken);
            return new TableClient(tableUri, credential);
        }

        #region Get All Stores/OfferBase
        /// <summary>
        /// Has no await, so the whole query runs on the caller's thread and the returned task is
        /// already complete; the same holds for the other Task-returning lookups here.
        /// </summary>
        public async Task<ObservableCollection<StoreLyt2>> GetAllStores2()
        {
            ObservableCollection<StoreLyt2> items = new ObservableCollection<StoreLyt2>();
            try
            {
                // A null filter returns every row of the store table, and ToList below pulls all
                // pages before any item is added.
                Pageable<StoreLyt2> csts = GetCloudTable2(azStore).Query<StoreLyt2>(filter: (string)null);

                if (csts != null)
                {
                    foreach (var cst in csts.ToList())
                    {
                        items.Add(cst);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return items;

        }

        /// <summary>
        /// Same as the parameterless overload, except that the StoreGroupId filter is evaluated by
        /// the table service, so only stores of that group come back.
        /// </summary>
        public async Task<ObservableCollection<StoreLyt2>> GetAllStores2(int groupid)
        {
            ObservableCollection<StoreLyt2> items = new ObservableCollection<StoreLyt2>();
            try
            {
                Pageable<StoreLyt2> csts = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.StoreGroupId == groupid);

                if (csts != null)
                {
                    foreach (var cst in csts.ToList())
                    {
                        items.Add(cst);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return items;

        }

        public async Task<ObservableCollection<OfferBaseAz2>> GetOfferData2(string storepk, string tblname)
        {
            ObservableCollection<OfferBaseAz2> items = new ObservableCollection<OfferBaseAz2>();
            try
            {
                // Returns the offers of one store: every row in partition storepk of the given
                // table.
                Pageable<OfferBaseAz2> offers = GetCloudTable2(tblname).Query<OfferBaseAz2>(x => x.PartitionKey == storepk);

                if (offers != null)
                {
                    foreach (var off in offers.ToList())
                    {
                        items.Add(off);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return items;
        }

        /// <summary>
        /// True when at least one row exists in partition storeid; the table is queried on every
        /// call.
        /// </summary>
        public bool VerifyStoreId2(string storeid)
        {
            bool res = false;
            try
            {
                Pageable<StoreLyt2> Tbstr = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storeid);
                if (Tbstr != null && Tbstr.Count() > 0) res = true;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }

        public bool VerifyStoreId2(string storeid, out StoreLyt2 storedata)
        {
            // storedata is preset to an empty StoreLyt2, so callers get a non-null object even
            // when false is returned.
            storedata = new StoreLyt2();
            bool res = false;
            try
            {
                Pageable<StoreLyt2> Tbstr = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storeid);
                if (Tbstr != null && Tbstr.Count() > 0)
                {
                    storedata = Tbstr.FirstOrDefault();
                    res = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }

        public bool VerifyUserId2(string storepk, string userid, string tblname)
        {
            bool res = false;
            try
            {
                // Exact lookup by store partition and customer row key. GetRandomCode2 relies on
                // this to detect codes that are already taken.
                Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == userid);
                if (Tbcst != null && Tbcst.Count() > 0) res = true;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }

        public bool VerifyUserPhone2(string storepk, string phonenumber, out string rowkey, string tblname)
        {
            rowkey = "";
            bool resp = false;
            try
            {
                // The filter uses Phone only, so a match may come from any partition. rowkey stays
                // empty when nothing matches; otherwise it is the first match's RowKey.
                Pageable<CustLoyaltyLookUp2> Tbcst = GetCloudTable2(tblname).Query<CustLoyaltyLookUp2>(x => x.Phone == phonenumber);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    CustLoyaltyLookUp2 cst = Tbcst.FirstOrDefault();
                    rowkey = cst.RowKey;
                    resp = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return resp;
        }

        public bool VerifyUserBarcode2(string storepk, string barcode, out CustLoyalty2 prmcst, string tblname)
        {
            prmcst = new CustLoyalty2();
            string code = barcode;
            bool resp = false;
            try
            {
                // Barcodes longer than 11 characters that start with 4 are cut to their first 10;
                // for example, 412345678901 (12 characters) becomes 4123456789. All other barcodes
                // are used unchanged as the row key. A null barcode throws here and is rethrown.
                if(barcode.Length > 11 && barcode.StartsWith("4"))
                {
                    code = barcode.Substring(0, 10);
                }
                else
                {
                    code = barcode;
                }

                Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == code);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    prmcst = Tbcst.FirstOrDefault();
                    resp = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return resp;
        }

        /// <summary>
        /// Unlike the out overload, this one uses the barcode as the row key without cutting it,
        /// and a miss returns an empty CustLoyalty2 instead of false.
        /// </summary>
        public CustLoyalty2 VerifyUserBarcode2(string storepk, string barcode, string tblname)
        {
            var usr = new CustLoyalty2();
            try
            {
                Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == barcode);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    usr = Tbcst.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return usr;
        }

        public async Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname)
        {
            bool blusr = false;
            try
            {
                // A merge upsert creates the row, or updates only the properties set on myUser and
                // leaves other stored properties intact.
                Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(myUser, TableUpdateMode.Merge);

                if (!resp.IsError)
                {
                    blusr = true;

                    // Device rows live in a companion table named after the customer table
                    // (Tblcsthost gives TblcsthostDevice), keyed by the customer's partition and
                    // row key.
                    string devicetbl = tblname + "Device";
                    // A new customer is recorded with device status N, and any other flag with E.
                    // SaveNotif2 swallows its own failures, so blusr reflects only the customer
                    // upsert.
                    if (myflag == "new")
                    {
                        await SaveNotif2(myUser.PartitionKey, myUser.RowKey, "N", devicetbl);
                    }
                    else
                    {
                        await SaveNotif2(myUser.PartitionKey, myUser.RowKey, "E", devicetbl);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return blusr;
        }

        public async Task<bool> SaveShopList2(ShopList2 lst, string tblname)
        {
            bool blusr = false;
            try
            {
                // A merge upsert keyed by the list's own PartitionKey and RowKey, which ShopListVM
                // sets to the customer number and a fresh GUID.
                Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(lst, TableUpdateMode.Merge);

                if (!resp.IsError)
                {
                    blusr = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return blusr;
        }

        public async Task<bool> DeleteShopList2(ShopList2 lst, string tblname)
        {
            bool blusr = false;
            try
            {
                // Deletes by key only, so lst must be non-null and carry both keys.
                Response resp = await GetCloudTable2(tblname).DeleteEntityAsync(lst.PartitionKey,lst.RowKey, default(ETag));

                if (!resp.IsError)
                {
                    blusr = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return blusr;
        }

        public async Task<ObservableCollection<ShopList2>> GetCustShopList2(string custid, string tblname)
        {
            ObservableCollection<ShopList2> items = new ObservableCollection<ShopList2>();
            try
            {
                // The customer number is the partition key, so this returns all lists of one
                // customer.
                Pageable<ShopList2> csts = GetCloudTable2(tblname).Query<ShopList2>(x => x.PartitionKey == custid);

                if (csts != null)
                {
                    foreach (var cst in csts.ToList())
                    {
                        items.Add(cst);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return items;

        }

        /// <summary>
        /// A synchronous store lookup; an unknown storepk returns an empty StoreLyt2, not null.
        /// </summary>
        public StoreLyt2 GetStoreData2(string storepk)
        {
            StoreLyt2 stre = new StoreLyt2();
            try
            {
                Pageable<StoreLyt2> Tbstr = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storepk);
                if (Tbstr != null && Tbstr.Count() > 0)
                {
                    stre = Tbstr.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return stre;
        }

        /// <summary>
        /// Returns an empty CustLoyalty2 when the key pair is absent, so callers must check the
        /// keys instead of testing for null.
        /// </summary>
        public async Task<CustLoyalty2> GetUser2(string pk, string rk, string tblname)
        {
            CustLoyalty2 cst = new CustLoyalty2();
            try
            {
                Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == pk && x.RowKey == rk);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    cst = Tbcst.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return cst;
        }

        /// <summary>
        /// Searches by row key across every partition and returns the first match, so a row key
        /// shared by several partitions yields whichever row the service returns first.
        /// </summary>
        public async Task<CustLoyalty2> GetUser2(string rk, string tblname)
        {
            CustLoyalty2 cst = new CustLoyalty2();
            try
            {
                Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.RowKey == rk);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    cst = Tbcst.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return cst;
        }

        public async Task<ItemAz2> GetItemPrice2(string pk, string upc, string tblname)
        {
            ItemAz2 itm = new ItemAz2();
            try
            {
                Pageable<ItemAz2> Tbitm = GetCloudTable2(tblname).Query<ItemAz2>(x => x.PartitionKey == pk && x.RowKey == upc);
                if (Tbitm != null && Tbitm.Count() > 0)
                {
                    itm = Tbitm.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return itm;
        }

        /// <summary>
        /// Tries two prefixed row keys in order, tg-upc and then PAL-upc, and stops at the first
        /// hit. For example, tg A and upc 123 look up A-123 and then PAL-123. If neither exists, an
        /// empty ItemAz2 is returned.
        /// </summary>
        public async Task<ItemAz2> GetItemPrice2(string pk, string upc, string tblname, string tg)
        {
            ItemAz2 itm = new ItemAz2();
            try
            {
                string updupc = tg + "-" + upc;
                string platupc = "PAL-" + upc;
                string[] upcvariation = new string[] { updupc, platupc};

                foreach (var myupc in upcvariation)
                {
                    Pageable<ItemAz2> Tbitm = GetCloudTable2(tblname).Query<ItemAz2>(x => x.PartitionKey == pk && x.RowKey == myupc);
                    if (Tbitm != null && Tbitm.Count() > 0)
                    {
                        itm = Tbitm.FirstOrDefault();
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return itm;
        }

        /// <summary>
        /// Any failure is caught and reported as false, never thrown.
        /// </summary>
        public async Task<bool> SaveDeviceInfo2(DeviceData2 mydevice, string tblname)
        {
            bool blusr = false;
            try
            {
                Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(mydevice, TableUpdateMode.Merge);

                if (!resp.IsError)
                {
                    blusr = true;
                }
            }
            catch (Exception ex)
            {
                
            }
            return blusr;
        }

        public async Task<bool> SaveNotif2(string storeid, string custid, string status, string devicetbl)
        {
            DeviceData2 mydevice = new DeviceData2();
            mydevice.PartitionKey = storeid;
            mydevice.RowKey = custid;
            bool res = false;
            try
            {
                // Nothing is written unless the customer number and the device's push token are
                // both non-blank; otherwise the result stays false.
                if (!string.IsNullOrWhiteSpace(custid) && !String.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(App.PushNotifToken))
                {
                    Version appVersion1 = AppInfo.Version;
                    // LastConneted is stored as a short date in the device's current culture, so
                    // its text format can differ between devices.
                    mydevice.LastConneted = DateTime.Now.ToShortDateString();
                    mydevice.TokenPushNotif = App.PushNotifToken;
                    mydevice.DeviceOs = CrossDeviceInfo.Current.Platform.ToString();
                    mydevice.DeviceVer = CrossDeviceInfo.Current.Version.ToString();
                    mydevice.AppVer = appVersion1.ToString();
                    mydevice.Status = status;
                    // The parameter fields are written as empty strings, and with merge mode this
                    // overwrites any stored values in them.
                    mydevice.Parm1 = "";
                    mydevice.Parm2 = "";
                    mydevice.Parm3 = "";
                    res = await SaveDeviceInfo2(mydevice, devicetbl);
                }

            }
            catch (Exception ex)
            {
            }
            return res;
        }
        
        /// <summary>
        /// Returns an empty DeviceData2 both when no row exists and when the query fails, so
        /// callers cannot tell the two apart.
        /// </summary>
        public async Task<DeviceData2> VerifyDeviceStatus2(string storeid, string custid, string tbl)
        {
            DeviceData2 mydev = new DeviceData2();
            try
            {
                Pageable<DeviceData2> device = GetCloudTable2(tbl).Query<DeviceData2>(x => x.PartitionKey == storeid && x.RowKey == custid);
                if (device != null && device.Count() > 0)
                {
                    mydev = device.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
            }

            return mydev;
        }
        #endregion

        #region Target Customer
        //Target Customer
        public bool GetTargetedCustOffer2(string storepk, string offerid, out OfferBaseAz2 offer, string tblname)
        {
            offer = new OfferBaseAz2();
            bool resp = false;
            try
            {
                // Looks up one offer by store partition and offer row key in the given table;
                // offer stays an empty OfferBaseAz2 when false is returned.
                Pageable<OfferBaseAz2> Tbcst = GetCloudTable2(tblname).Query<OfferBaseAz2>(x => x.PartitionKey == storepk && x.RowKey == offerid);
                if (Tbcst != null && Tbcst.Count() > 0)
                {
                    offer = Tbcst.FirstOrDefault();
                    resp = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return resp;
        }
        #endregion Target Customer

        #region Random Generator
        //Random generator
        public string GetRandomCode2(string storeidpk, string tblname)
        {
            // Builds 10-character codes from the digits 1 to 9 (zero never appears) and repeats
            // until VerifyUserId2 finds no customer with that row key in the store partition. Each
            // attempt costs one table query. The three loops fill positions 0–2, 3–6 and 7–9 the
            // same way.
            string resp;
            do
            {
                string _chars = "123456789";

                Char[] randomString = new Char[10];
                // One cryptographic generator is created per attempt and disposed once the code is
                // built.
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    for (int i = 0; i < 3; i++)
                    {
                        randomString[i] = _chars[NextRandomIndex(random, _chars.Length)];
                    }

                    for (int i = 3; i < 7; i++)
                    {
                        randomString[i] = _chars[NextRandomIndex(random, _chars.Length)];
                    }
                    for (int i = 7; i < 10; i++)
                    {
                        randomString[i] = _chars[NextRandomIndex(random, _chars.Length)];
                    }
                }
                resp = new string(randomString);
            }while (VerifyUserId2(storeidpk, resp, tblname));
            
            
            return resp;
        }

        private static int NextRandomIndex(RandomNumberGenerator rng, int max)
        {
            byte[] buffer = new byte[1];
            // Rejection sampling avoids modulo bias, with limit set to the largest multiple of max
            // not above 256. With max 9, 256 % 9 is 4, so limit is 252: bytes 252–255 are drawn
            // again, and the rest map evenly onto 0–8 through % 9.
            int limit = 256 - (256 % max);
            do
            {
                rng.GetBytes(buffer);
            } while (buffer[0] >= limit);
            return buffer[0] % max;
        }
        //end of Random generator
        #endregion Random Generator

        #region Get CustId from URL Api
        public string GetCustIdFromURL(string storeNo)
        {
            string custid = "";
            try
            {
                using WebClient wc = new WebClient();
                // storeNo is appended as is, so it must already be URL-safe. The response body is
                // returned verbatim as the customer id.
                string param = "?strprm=" + storeNo + "&code="+ CustIdApiUrlCode;
                // A blocking HTTP GET on the caller's thread; network and HTTP errors surface as
                // WebException and are rethrown.
                custid = wc.DownloadString(CustIdApiUrl + param);
            }
            catch (Exception ex)
            {
                throw;
            }
            return custid;
        }
        #endregion

        #region SignUp Firebase User
        public async Task<bool> SignUpFirebaseUser(string email, string password, string custNo, string webapi)
        {
            bool res = false;
            try
            {
            var auth = new FirebaseAuthProvider(new FirebaseConfig(webapi));
            // custNo becomes the new account's display name, and success means the service
            // returned a token. Auth errors, such as an email already in use, propagate as
            // FirebaseAuthException.
            var firebaseuser = await auth.CreateUserWithEmailAndPasswordAsync(email, password, custNo);
            if (!string.IsNullOrEmpty(firebaseuser.FirebaseToken)) res = true;
            }
            catch (FirebaseAuthException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }
        #endregion

        #region Verify Firebase User
        public async Task<bool> VerifyFirebaseUser(string email, string password, string webapi)
        {
            bool res = false;
            try
            {
                var auth = new FirebaseAuthProvider(new FirebaseConfig(webapi));
                // True when sign-in returns a token; any Firebase error propagates to the caller
                // instead of producing false.
                var firebaseuser = await auth.SignInWithEmailAndPasswordAsync(email, password);
                if (!string.IsNullOrEmpty(firebaseuser.FirebaseToken)) res = true;
            }
            catch (FirebaseAuthException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }
        #endregion 

        #region VerifyCustomer2
        /// <summary>
        /// An input containing @ is matched against Email, and anything else against Phone, across
        /// all partitions. A null or empty input returns false without querying.
        /// </summary>
        public bool VerifyCustomer2(string phoneOrEmail, out CustLoyalty2 existingCust, string tblname)
        {
            existingCust = new CustLoyalty2();
            bool resp = false;
            try
            {
                if (!String.IsNullOrEmpty(phoneOrEmail))
                {
                    if (phoneOrEmail.Contains("@"))
                    {
                        Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.Email == phoneOrEmail);
                        if (Tbcst != null && Tbcst.Count() > 0)
                        {
                            existingCust = Tbcst.FirstOrDefault();
                            resp = true;
                        }
                    }

                    else
                    {
                        Pageable<CustLoyalty2> Tbcst = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.Phone == phoneOrEmail);
                        if (Tbcst != null && Tbcst.Count() > 0)
                        {
                            existingCust = Tbcst.FirstOrDefault();
                            resp = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return resp;
        }
        #endregion

        #region IsEmailRegisteredInFirebase
        public async Task<string> IsEmailRegisteredInFirebase(string email, string password, string webapi)
        {
            string flg = "";
            try
            {
                var auth = new FirebaseAuthProvider(new FirebaseConfig(webapi));
                // The result codes are Success, WrongPassword and WrongEmail, an empty string for
                // any other Firebase reason, and EmailNotVerified for every non-Firebase
                // exception.
                var firebaseuser = await auth.SignInWithEmailAndPasswordAsync(email, password);
                if (!string.IsNullOrEmpty(firebaseuser.FirebaseToken)) flg = "Success";
            }
            catch (FirebaseAuthException ex)
            {
                if (ex.Reason.ToString() == AuthErrorReason.WrongPassword.ToString()) flg = "WrongPassword";
                else if (ex.Reason.ToString() == AuthErrorReason.UnknownEmailAddress.ToString()) flg = "WrongEmail";
            }
            catch (Exception ex)
            {
               flg = "EmailNotVerified";
            }
            return flg;
        }
        #endregion

        #region GetShopLevel
        public async Task<ObservableCollection<ShopperConf>> GetShopLevelConf()
        {
            ObservableCollection<ShopperConf> items = new ObservableCollection<ShopperConf>();
            try
            {
                // Reads the whole TblLevelConfig table with no filter.
                Pageable<ShopperConf> levl = GetCloudTable2("TblLevelConfig").Query<ShopperConf>(filter: (string)null);
                if (levl != null)
                {
                    foreach (var lv in levl.ToList())
                    {
                        items.Add(lv);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return items;

        }
        #endregion

        #region Firebase region
        public async Task<bool> RemoveAcc(string webapi, CustLoyalty2 user)
        {
            bool res = false;
            try
            {
                var auth = new FirebaseAuthProvider(new FirebaseConfig(webapi));
                // The preference must hold serialized FirebaseAuth JSON; its FirebaseToken is the
                // token that authorizes deleting the signed-in account.
                string token = JsonConvert.DeserializeObject<FirebaseAuth>(Preferences.Get("myFirebaseFreshToken", "")).FirebaseToken;
                var delasync = auth.DeleteUserAsync(token);
                await delasync;
                // The Firebase account is deleted and the cached token removed before the table
                // row is touched, so a later table failure leaves the row unchanged while the
                // login is already gone.
                if(delasync.IsCompleted) 
                {
                    int flg = 1;
                    Preferences.Remove("myFirebaseFreshToken");

                    // The customer row is kept but marked as deleted. Phone gets a 00 prefix
                    // (5551234 becomes 005551234), so exact phone lookups no longer match it,
                    // status becomes DLT and DOB is cleared. SaveUser2 with edit also writes an E
                    // device record.
                    if (flg !=0)
                    {
                        //continue delete in azure tables
                        user.Phone = "00" + user.Phone;
                        user.Status = "DLT";
                        user.DOB = "";

                        if (await SaveUser2(user, "edit", "Tblcsthost"))
                        {
                            res = true;
                        }

                    }
                }
            }
            catch (FirebaseAuthException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }

        //for android platform older version compatibility, no get user token
        //from login page to delete authentication
        public async Task<bool> RemoveAcc(string webapi, CustLoyalty2 user, string token)
        {
            bool res = false;
            try
            {
                var auth = new FirebaseAuthProvider(new FirebaseConfig(webapi));
                // Deletes only the Firebase account for the given token and leaves the customer
                // row and stored preference as they are.
                var delasync = auth.DeleteUserAsync(token);
                await delasync;
                if (delasync.IsCompleted)
                {
                    res = true;
                }
            }
            catch (FirebaseAuthException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            return res;
        }

        #endregion

        #region ActivateCoupon
        public async Task<bool> ClipCustCp(Clipcp myUser)
        {
            bool blusr = false;
            try
            {
                // Errors are swallowed, so false covers both a service error response and a thrown
                // exception.
                Response resp = await GetCloudTable2("TblClipCp").UpsertEntityAsync(myUser, TableUpdateMode.Merge);

                if (!resp.IsError)
                {
                    blusr = true;
                }
            }
            catch (Exception ex)
            {

            }
            return blusr;
        }

        public async Task<string> GetCustClippedCoupons(CustLoyalty2 mycustid)
        {
            string allcoupons = "";
            try
            {
                // Clip rows are read from the fixed partition host901, keyed by the customer's
                // RowKey.
                Pageable<Clipcp> cstclp = GetCloudTable2("TblClipCp").Query<Clipcp>(x => x.PartitionKey == "host901" && x.RowKey == mycustid.RowKey);
                if (cstclp.Count() > 0)
                {
                    Clipcp mycst = cstclp.FirstOrDefault();

                    if (mycst != null && !string.IsNullOrEmpty(mycst.RowKey))
                    {
                        Clipcp newclipcp = mycst;
                        string newproccesedcp = "";
                        // Parm2 is treated as a comma-separated list of codes to drop from
                        // ProccessedCP only when it is longer than 2 characters and is not na.
                        if (!String.IsNullOrEmpty(mycustid.Parm2) && mycustid.Parm2.Length > 2 && mycustid != null && mycustid.Parm2 != "na")
                        {
                            if(!String.IsNullOrEmpty(mycst.ProccessedCP))
                            {
                                // Codes are trimmed and set-subtracted, and when any are removed
                                // the shortened list is written back. For example, ProccessedCP
                                // "A, B, C" with Parm2 "B" gives A,C, which is saved.
                                string[] oldcpsplitted = mycst.ProccessedCP.Split(',').Select(item => item.Trim()).ToArray();
                                string[] currclippedsplitted = mycustid.Parm2.Split(',').Select(item => item.Trim()).ToArray();
                                string[] result = oldcpsplitted.Except(currclippedsplitted).ToArray();

                                newproccesedcp = String.Join(",", result);
                                if (oldcpsplitted.Length - result.Length > 0)
                                {
                                    newclipcp.ProccessedCP = newproccesedcp;
                                    await ClipCustCp(newclipcp);
                                }
                            
                            }

                            // ClippedCp counts only when Status is N, and is then joined to the
                            // remaining processed codes with a comma and space; continuing the
                            // example, ClippedCp X gives "X, A,C". If ClippedCp is set but Status
                            // isn't N, the result stays empty.
                            if (!String.IsNullOrEmpty(mycst.ClippedCp) && mycst.Status == "N" && !String.IsNullOrEmpty(newproccesedcp))
                            {
                                allcoupons = mycst.ClippedCp + ", " + newproccesedcp;
                            }
                            else if (!String.IsNullOrEmpty(mycst.ClippedCp) && mycst.Status == "N" && String.IsNullOrEmpty(newproccesedcp))
                            {
                                allcoupons = mycst.ClippedCp;
                            }
                            else if (String.IsNullOrEmpty(mycst.ClippedCp) && !String.IsNullOrEmpty(newproccesedcp))
                            {
                                allcoupons = newproccesedcp;
                            }

                        }
                        else
                        {
                            // Without a usable Parm2, the stored ProccessedCP is combined by the
                            // same rules, unchanged and not written back.
                            if (!String.IsNullOrEmpty(mycst.ClippedCp) && mycst.Status == "N" && !String.IsNullOrEmpty(mycst.ProccessedCP))
                            {
                                allcoupons = mycst.ClippedCp + ", " + mycst.ProccessedCP;
                            }
                            else if (!String.IsNullOrEmpty(mycst.ClippedCp) && mycst.Status == "N" && String.IsNullOrEmpty(mycst.ProccessedCP))
                            {
                                allcoupons = mycst.ClippedCp;
                            }
                            else if (String.IsNullOrEmpty(mycst.ClippedCp) && !String.IsNullOrEmpty(mycst.ProccessedCP))
                            {
                                allcoupons = mycst.ProccessedCP;
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
            }

            // Empty when there is no clip row, when nothing qualifies, or when any step throws.
            return allcoupons;
        }

        //Get Clipping Status
        public Task<string> GetClippingStatus(CustLoyalty2 cust)
        {
            string myclipstatus = ""; 
            try
            {
                // Runs synchronously and wraps the status in a completed task; the status is empty
                // when the customer has no clip row. Errors here are rethrown, unlike in
                // GetCustClippedCoupons.
                Pageable<Clipcp> cstclp = GetCloudTable2("TblClipCp").Query<Clipcp>(x => x.PartitionKey == "host901" && x.RowKey == cust.RowKey);

                if (cstclp.Count() > 0)
                {
                    Clipcp mycst = cstclp.FirstOrDefault();

                    if (mycst != null && !string.IsNullOrEmpty(mycst.RowKey))
                    {
                        myclipstatus = mycst.Status;
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }

            return Task.FromResult(myclipstatus);
        }
        #endregion

    }
}
