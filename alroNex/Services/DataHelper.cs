/*
 * Gives the app's pages one static entry point to Azure Table, Blob and Queue storage, two local
 * JSON settings files, push-notification and e-mail endpoints, and a few string helpers. Most
 * table operations come in pairs: the plain method goes through a CloudTable built from the Cnn
 * connection string, while the method ending in 2 goes through an Azure.Data.Tables TableClient
 * built from the account name and the SAS in Cnn2, and works with the matching entity type ending
 * in 2. Rows are read by PartitionKey, and often by RowKey, with table names taken from resources
 * or passed in by the caller. Saving a new customer also writes a device row for push
 * notifications. SerializeCustStore flattens a customer and its store into the two settings files
 * that the Deserilize methods read back.
 */
using System;
using Firebase.Auth;
using Microsoft.Azure.Cosmos.Table;
using alroNex.Models;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using ZXing;
using Newtonsoft.Json.Converters;
using System.Threading.Tasks;
using System.Security.Cryptography;
using SendGrid.Helpers.Mail;
using Azure.Data.Tables;
using Azure.Storage.Queues;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs;
using Azure;

namespace alroNex.Services
{
    /// <summary>
    /// Keeps no state between calls apart from the static fields below; every method builds its own
    /// table, blob or queue client, so nothing is cached or shared between calls.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Local JSON file that SerializeJsonUser overwrites and DeserilizeJsonUser reads; it is
        /// public and not readonly, so assigning it redirects both methods.
        /// </summary>
        public static string fullpathUser = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "scrn.txt");
        /// <summary>
        /// Local JSON file used by SerializeJsonStore and DeserilizeJsonStore, with the same
        /// overwrite-and-read contract as fullpathUser.
        /// </summary>
        public static string fullpathStore = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ada.txt");
        /// <summary>
        /// Name of the store table used by every store lookup: GetAllStores, VerifyStoreId,
        /// GetStoreData and their 2 versions.
        /// </summary>
        static readonly string azStore = Application.Current.Resources["storetbl"].ToString();
        /// <summary>
        /// Connection string for the Cosmos Table SDK and for QueueClient, with table and queue
        /// endpoints derived from the account name in resource Name and authorized by the SAS in
        /// resource cnn2. Like every field here it is built by the type initializer, so
        /// Application.Current must be set and each resource key present before DataHelper is first
        /// used; a missing key makes the initializer throw, and the class stays unusable
        /// afterwards.
        /// </summary>
        static readonly string Cnn = "TableEndpoint=https://" + Application.Current.Resources["Name"] + ".table.core.windows.net;QueueEndpoint=https://" + Application.Current.Resources["Name"] + ".queue.core.windows.net;SharedAccessSignature=" + Application.Current.Resources["cnn2"];
        /// <summary>
        /// The same SAS on its own, used as an AzureSasCredential for TableClient and appended as
        /// the query string of the blob container URI.
        /// </summary>
        static readonly string Cnn2 = Application.Current.Resources["cnn2"].ToString();

        public static readonly string storegroupid = Application.Current.Resources["StoreGroupId"].ToString();
        /// <summary>
        /// Device table that SaveUser and SaveUser2 pass to SaveNotif and SaveNotif2 when a new
        /// customer is stored.
        /// </summary>
        public static readonly string PushNotTbl = Application.Current.Resources["Notiftbl"].ToString();
        /// <summary>
        /// Base URL for GetWelcomeNotif; the "title=..." parameters are appended directly after it,
        /// so it must already end where a query string can continue.
        /// </summary>
        public static readonly string PushNotifLink = Application.Current.Resources["SendPushLink"].ToString();
        public static readonly string PushNotifKey = Application.Current.Resources["SendPushKey"].ToString();
        /// <summary>
        /// Queue name used by SendMsgToWelcomeQueue.
        /// </summary>
        public static readonly string WelcomeQueueMsg = Application.Current.Resources["wqueuemsg"].ToString();
        /// <summary>
        /// Storage account name, used to build the table URI in GetCloudTable2 and the blob
        /// endpoint in GetBlobClt.
        /// </summary>
        static readonly string Name = Application.Current.Resources["Name"].ToString();
        /// <summary>
        /// Base URL for SendEmail; the appended parameters start with '&amp;', so this value must
        /// already carry a query string.
        /// </summary>
        static readonly string Email = Application.Current.Resources["Email"].ToString();

        /// <summary>
        /// The values are pinned explicitly to 0, 1 and 2, so any integer stored or compared
        /// elsewhere keeps its meaning if the members are reordered.
        /// </summary>
        public enum OfferType
        {
            newcustoff = 0, extcustoff = 1, newcustoffcond = 2
        }

        /// <summary>
        /// Parses Cnn and creates a new client on every call. GetTableReference only builds a local
        /// reference and sends no request, so a missing table is only discovered when the first
        /// operation runs.
        /// </summary>
        static CloudTable GetCloudTable(string tblname)
        {
            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(Cnn);
            CloudTableClient tableClient = storageAccount.CreateCloudTableClient(new TableClientConfiguration());
            return tableClient.GetTableReference(tblname);
        }

        /// <summary>
        /// Addresses the table directly by URI (account table endpoint plus table name) and
        /// authorizes with the SAS from Cnn2; no request is made until an operation is issued.
        /// </summary>
        static private Azure.Data.Tables.TableClient GetCloudTable2(string tblname)
        {
            string sasToken = Cnn2;
            Uri serviceUri = new Uri("https://" + Name + ".table.core.windows.net/" + tblname);
            var sasCredential = new Azure.AzureSasCredential(sasToken);
            return new Azure.Data.Tables.TableClient(serviceUri, sasCredential);
        }

        /// <summary>
        /// Reads every row of the store table with a segmented scan and copies the rows into a new
        /// ObservableCollection. An empty table yields an empty collection, and any storage
        /// exception reaches the caller unchanged.
        /// </summary>
        public static async Task<ObservableCollection<StoreLyt>> GetAllStores()
        {
            ObservableCollection<StoreLyt> tmpList = new ObservableCollection<StoreLyt>();
            try
            {
                var table = GetCloudTable(azStore);
                List<StoreLyt> strentities = new List<StoreLyt>();
                // A null token starts the scan. Each segment returns part of the table plus a
                // token for the next part, and a null token means the last segment has been read.
                TableContinuationToken token = null;
                do
                {
                    var queryresult = await table.ExecuteQuerySegmentedAsync(new TableQuery<StoreLyt>(), token);
                    strentities.AddRange(queryresult.Results);
                    token = queryresult.ContinuationToken;

                } while (token != null);

                if (strentities != null && strentities.Count > 0)
                {
                    foreach (var tmpdata in strentities)
                    {
                        tmpList.Add(tmpdata);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }


            return tmpList;
        }
        /// <summary>
        /// Gives the same result through TableClient: Query with no filter returns a Pageable that
        /// fetches page after page as ToList enumerates it. There is no await, so all pages are
        /// read before the task is returned.
        /// </summary>
        public static async Task<ObservableCollection<StoreLyt2>> GetAllStores2()
        {
            ObservableCollection<StoreLyt2> tmpList = new ObservableCollection<StoreLyt2>();

            try
            {
                Azure.Pageable<StoreLyt2> result = GetCloudTable2(azStore).Query<StoreLyt2>();
                if(result != null)
                {
                    foreach (var tmpdata in result.ToList())
                    {
                        tmpList.Add(tmpdata);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return tmpList;
        }


        /// <summary>
        /// Filters by StoreGroupId only after downloading the whole store table, so the cost grows
        /// with every store in every group; a group with no stores returns an empty collection.
        /// </summary>
        public static async Task<ObservableCollection<StoreLyt>> GetAllStores(int groupid)
        {
            ObservableCollection<StoreLyt> tmpList = new ObservableCollection<StoreLyt>();
            try
            {
                var table = GetCloudTable(azStore);
                List<StoreLyt> strentities = new List<StoreLyt>();
                TableContinuationToken token = null;
                do
                {
                    var queryresult = await table.ExecuteQuerySegmentedAsync(new TableQuery<StoreLyt>(), token);
                    strentities.AddRange(queryresult.Results);
                    token = queryresult.ContinuationToken;

                } while (token != null);

                if (strentities != null && strentities.Count > 0)
                {
                    foreach (var tmpdata in strentities)
                    {
                        if (tmpdata.StoreGroupId == groupid)
                        {
                            tmpList.Add(tmpdata);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }


            return tmpList;
        }
        /// <summary>
        /// Here the lambda becomes a server-side filter on StoreGroupId, so only matching rows are
        /// transferred, unlike the client-side filtering in GetAllStores(int).
        /// </summary>
        public static async Task<ObservableCollection<StoreLyt2>> GetAllStores2(int groupid)
        {
            ObservableCollection<StoreLyt2> tmpList = new ObservableCollection<StoreLyt2>();

            try
            {
                Azure.Pageable<StoreLyt2> result = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.StoreGroupId == groupid);
                if (result != null)
                {
                    foreach (var tmpdata in result.ToList())
                    {
                        tmpList.Add(tmpdata);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return tmpList;
        }

        /// <summary>
        /// Scans all of table tbl and keeps rows whose PartitionKey equals storepk, so offers are
        /// grouped by store id in the partition key. The string comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        public static async Task<ObservableCollection<OfferBaseAz>> GetOfferData(string storepk, string tbl)
        {
            ObservableCollection<OfferBaseAz> tmpList = new ObservableCollection<OfferBaseAz>();

            try
            {
                var table = GetCloudTable(tbl);
                List<OfferBaseAz> strentities = new List<OfferBaseAz>();
                TableContinuationToken token = null;
                do
                {
                    var queryresult = await table.ExecuteQuerySegmentedAsync(new TableQuery<OfferBaseAz>(), token);
                    strentities.AddRange(queryresult.Results);
                    token = queryresult.ContinuationToken;

                } while (token != null);

                if (strentities != null && strentities.Count > 0)
                {
                    foreach (var tmpdata in strentities)
                    {
                        if (tmpdata.PartitionKey == storepk)
                        {
                            tmpList.Add(tmpdata);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }


            return tmpList;
        }
        /// <summary>
        /// Sends the same partition filter to the service; an unknown storepk returns an empty
        /// collection, and errors propagate.
        /// </summary>
        public static async Task<ObservableCollection<OfferBaseAz2>> GetOfferData2(string storepk, string tblname)
        {
            ObservableCollection<OfferBaseAz2> tmpList = new ObservableCollection<OfferBaseAz2>();
            try
            {
                Azure.Pageable<OfferBaseAz2> result = GetCloudTable2(tblname).Query<OfferBaseAz2>(x => x.PartitionKey == storepk);
                if(result != null)
                {
                    foreach (var tmpdata in result.ToList())
                    {
                        tmpList.Add(tmpdata);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            return tmpList;
        }


        /// <summary>
        /// Returns true when at least one store row has PartitionKey storeid. ExecuteQuery pages
        /// through the results lazily as the foreach runs; the keys are collected only so they can
        /// be counted.
        /// </summary>
        public static Boolean VerifyStoreId(String storeid)
        {

            bool verify = false;
            var table = GetCloudTable(azStore);
            List<String> storeids = new List<string>();
            TableQuery<StoreLyt> query = new TableQuery<StoreLyt>().
                Where(TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, storeid));
            foreach (StoreLyt item in table.ExecuteQuery(query))
            {
                storeids.Add(item.PartitionKey);
            }
            if (storeids.Count > 0)
            {
                verify = true;
            }

            return verify;
        }
        /// <summary>
        /// Count() enumerates the Pageable and so sends the filtered query; any match yields true,
        /// no match yields false, and storage errors propagate.
        /// </summary>
        public static bool VerifyStoreId2(string storeid)
        {
            bool verify = false;
            try
            {
                Azure.Pageable<StoreLyt2> matches = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storeid);
                if(matches != null && matches.Count() > 0)
                {
                    verify = true;
                }
             
            }
            catch (Exception)
            {
                throw;
            }

            return verify;
        }

        /// <summary>
        /// storedata takes the first matching row. On a miss, FirstOrDefault sets it to null and
        /// replaces the empty StoreLyt assigned above, so callers must check the return value
        /// before using it.
        /// </summary>
        public static Boolean VerifyStoreId(String storeid, out StoreLyt storedata)
        {
            storedata = new StoreLyt();
            bool verify = false;
            var table = GetCloudTable(azStore);
            List<String> storeids = new List<string>();
            TableQuery<StoreLyt> query = new TableQuery<StoreLyt>().
                Where(TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, storeid));
            var Stores = table.ExecuteQuery(query);
            storedata = Stores.FirstOrDefault();
            if (storedata != null && !string.IsNullOrWhiteSpace(storedata.PartitionKey))
            {
                verify = true;
            }

            return verify;
        }

        /// <summary>
        /// Unlike VerifyStoreId, a miss here leaves storedata as a new empty StoreLyt2 rather than
        /// null. On a hit, the store name is also written to the console.
        /// </summary>
        public static bool VerifyStoreId2(string storeid, out StoreLyt2 storedata)
        {
            storedata = new StoreLyt2();
            bool verify = false;
            try
            {
                Azure.Pageable<StoreLyt2> matches = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storeid);
                if (matches != null && matches.Count() > 0)
                {
                    storedata = matches.FirstOrDefault();
                    System.Console.WriteLine(storedata.StoreName);
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }


        /// <summary>
        /// Point read by PartitionKey storepk and RowKey userid; it returns true only when a
        /// CustLoyalty row comes back with a non-blank RowKey. GetRandomCode uses it to test
        /// whether a generated code is already taken.
        /// </summary>
        public static Boolean VerifyUserId(String storepk, String userid, string tblname)
        {
            bool verify = false;
            var table = GetCloudTable(tblname);
            CustLoyalty storeids = new CustLoyalty();
            TableOperation result = TableOperation.Retrieve<CustLoyalty>(storepk, userid);
            storeids = (table.Execute(result).Result) as CustLoyalty;
            if (storeids != null && !string.IsNullOrWhiteSpace(storeids.RowKey))
            {
                verify = true;
            }

            return verify;
        }
        /// <summary>
        /// Runs the same check through a query filtered on both keys; GetRandomCode2 relies on it
        /// in the same way.
        /// </summary>
        public static bool VerifyUserId2(string storepk, string userid, string tblname)
        {
            bool verify = false;
            try
            {
                Azure.Pageable<CustLoyalty2> matches = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == userid);
                if (matches != null && matches.Count() > 0)
                {
                    verify = true;
                }
           
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// Looks up a phone-lookup row keyed by storepk with the phone number as RowKey. Because
        /// the read uses that RowKey, a hit sets rowkey to the same phone number that was passed
        /// in; a miss leaves rowkey empty and returns false.
        /// </summary>
        public static Boolean VerifyUserPhone(String storepk, String phonenumber, out string rowkey, string tblname)
        {
            rowkey = "";
            bool verify = false;
            var table = GetCloudTable(tblname); 
            CustLoyaltyLookUp phone = new CustLoyaltyLookUp();
            TableOperation result = TableOperation.Retrieve<CustLoyaltyLookUp>(storepk, phonenumber);
            phone = (table.Execute(result).Result) as CustLoyaltyLookUp;
            if (phone != null && !string.IsNullOrWhiteSpace(phone.RowKey))
            {
                rowkey = phone.RowKey;
                verify = true;
            }

            return verify;
        }
        /// <summary>
        /// Same contract as VerifyUserPhone: on a hit rowkey is the matched RowKey, and on a miss
        /// it stays empty.
        /// </summary>
        public static bool VerifyUserPhone2(string storepk, string phonenumber, out string rowkey, string tblname)
        {
            rowkey = "";
            bool verify = false;
            try
            {
                Azure.Pageable<CustLoyaltyLookUp2> matches = GetCloudTable2(tblname).Query<CustLoyaltyLookUp2>(x => x.PartitionKey == storepk && x.RowKey == phonenumber);
                if (matches != null && matches.Count() > 0)
                {
                    CustLoyaltyLookUp2 phone = matches.FirstOrDefault();
                    rowkey = phone.RowKey;
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return verify;
        }

        /// <summary>
        /// Codes longer than 11 characters that start with "4" are cut to their first 10 characters,
        /// so "412345678901" becomes "4123456789". Any other code is used whole as the RowKey.
        /// </summary>
        public static Boolean VerifyUserBarcode(String storepk, String barcode, out CustLoyalty rowkey, string tblname)
        {
            rowkey = new CustLoyalty();
            bool verify = false;

            var code = barcode;
            // A barcode of 11 characters or fewer, or one not starting with '4', is looked up
            // unchanged; a null barcode throws at barcode.Length.
            if (barcode.Length > 11 && barcode.StartsWith("4"))
            {
                code = barcode.Substring(0, 10);
            }
            else
            {
                code = barcode;
            }

            var table = GetCloudTable(tblname);
            CustLoyalty user = new CustLoyalty();
            TableOperation result = TableOperation.Retrieve<CustLoyalty>(storepk, code);
            // When the point read finds nothing, the cast yields null, verify stays false and
            // rowkey keeps the empty object assigned at the top.
            user = (table.Execute(result).Result) as CustLoyalty;
            if (user != null && !string.IsNullOrWhiteSpace(user.RowKey))
            {
                rowkey = user;
                verify = true;
            }
            return verify;
        }

        /// <summary>
        /// Same barcode-to-RowKey rule as VerifyUserBarcode. On a miss, prmcst stays a new empty
        /// CustLoyalty2, not null.
        /// </summary>
        public static bool VerifyUserBarcode2(string storepk, string barcode, out CustLoyalty2 prmcst, string tblname)
        {
            prmcst = new CustLoyalty2();
            bool verify = false;

            string code = barcode;
            try
            {
                // Any exception in this block, including the one from a null barcode, is rethrown
                // to the caller.
                if (barcode.Length > 11 && barcode.StartsWith("4"))
                {
                    code = barcode.Substring(0, 10);
                }
                else
                {
                    code = barcode;
                }
                Azure.Pageable<CustLoyalty2> matches = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == code);
                if (matches != null && matches.Count() > 0)
                {
                    prmcst = matches.FirstOrDefault();
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return verify;
        }



        /// <summary>
        /// Reads the customer by the barcode exactly as given, without the '4' truncation rule used
        /// by the overloads above, and returns null when no row exists.
        /// </summary>
        public static CustLoyalty VerifyUserBarcode(String storepk, String barcode, string tblname)
        {
            var table = GetCloudTable(tblname);
            CustLoyalty user = new CustLoyalty();
            TableOperation result = TableOperation.Retrieve<CustLoyalty>(storepk, barcode);
            user = (table.Execute(result).Result) as CustLoyalty;
            return user;
        }

        /// <summary>
        /// Same lookup as the three-argument VerifyUserBarcode, but a miss returns a new empty
        /// CustLoyalty2 instead of null, so callers must test its keys rather than test for null.
        /// </summary>
        public static CustLoyalty2 VerifyUserBarcode2(string storepk, string barcode, string tblname)
        {
            CustLoyalty2 cust = new CustLoyalty2();
            try
            {
                Azure.Pageable<CustLoyalty2> matches = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == storepk && x.RowKey == barcode);
                if (matches != null && matches.Count() > 0)
                {
                    cust = matches.FirstOrDefault();

                }
            }
            catch (Exception)
            {
                throw;
            }
            return cust;
        }

        /// <summary>
        /// Only the flags "new" and "edit" do anything; any other flag returns false without
        /// touching storage. "new" inserts the row, which throws if the customer row already
        /// exists, and then registers the device; "edit" inserts or replaces the whole row.
        /// </summary>
        public static async Task<bool> SaveUser(CustLoyalty myUser, string myflag, string tblname)
        {
            bool verify = false;
            if (myflag == "new")
            {
                var table = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.Insert(myUser);
                if (await table.ExecuteAsync(insertion) != null)
                {
                    verify = true;

                    // SaveNotif catches its own errors and its result is ignored, so a missing
                    // push token or a failed device write still leaves verify true.
                    await SaveNotif(myUser.PartitionKey, myUser.RowKey, "N", PushNotTbl);
                }
            }
            else if (myflag == "edit")
            {
                var tablename = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.InsertOrReplace(myUser);
                // This branch uses the synchronous Execute, so the edit completes before the
                // method's first await.
                if (tablename.Execute(insertion) != null)
                {
                    verify = true;
                }
            }
            return verify;
        }

        /// <summary>
        /// AddEntityAsync throws RequestFailedException when the row already exists, so a duplicate
        /// "new" customer reaches the caller as an exception rather than as false.
        /// UpsertEntityAsync in the edit branch merges by default, so properties absent from myUser
        /// keep their stored values; SaveUser's InsertOrReplace overwrites them instead.
        /// </summary>
        public static async Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname)
        {
            bool verify = false;
            try
            {
                if (myflag == "new")
                {
                    Response resp = await GetCloudTable2(tblname).AddEntityAsync(myUser);
                    if (!resp.IsError)
                    {
                        verify = true;
                        await SaveNotif2(myUser.PartitionKey, myUser.RowKey, "N", PushNotTbl);
                    }

                }
                else if (myflag == "edit")
                {
                    Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(myUser);
                    if (!resp.IsError)
                    {
                        verify = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// Inserts or replaces one shopping-list row, so the whole stored row is overwritten by
        /// lst. The call is synchronous despite the async signature.
        /// </summary>
        public static async Task<bool> SaveShopList(ShopList lst, string tblname)
        {
            bool verify = false;
            try
            {
                var tablename = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.InsertOrReplace(lst);
                if (tablename.Execute(insertion) != null)
                {
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// UpsertEntityAsync merges by default, so properties absent from lst keep their stored
        /// values, unlike the replace in SaveShopList.
        /// </summary>
        public static async Task<bool> SaveShopList2(ShopList2 lst, string tblname)
        {
            bool verify = false;
            try
            {
                Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(lst);
                if (!resp.IsError)
                {
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// Deletes the row matching lst's keys; a row that does not exist makes Execute throw, and
        /// the exception is rethrown.
        /// </summary>
        public static async Task<bool> DeleteShopList(ShopList lst, string tblname)
        {
            bool verify = false;
            try
            {
                var tablename = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.Delete(lst);
                if (tablename.Execute(insertion) != null)
                {
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// Deletes by PartitionKey and RowKey only, without passing lst's ETag, so the delete does
        /// not depend on it.
        /// </summary>
        public static async Task<bool> DeleteShopList2(ShopList2 lst, string tblname)
        {
            bool verify = false;
            try
            {
                Response resp = await GetCloudTable2(tblname).DeleteEntityAsync(lst.PartitionKey, lst.RowKey);
                if (!resp.IsError)
                {
                    verify = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return verify;
        }

        /// <summary>
        /// Scans the whole table and filters on the client, keeping rows whose PartitionKey equals
        /// custid; shopping lists are therefore partitioned by customer id.
        /// </summary>
        public static async Task<ObservableCollection<ShopList>> GetCustShopList(string custid, string tblname)
        {
            ObservableCollection<ShopList> tmpList = new ObservableCollection<ShopList>();
            try
            {
                var table = GetCloudTable(tblname);
                List<ShopList> strentities = new List<ShopList>();
                TableContinuationToken token = null;
                do
                {
                    var queryresult = await table.ExecuteQuerySegmentedAsync(new TableQuery<ShopList>(), token);
                    strentities.AddRange(queryresult.Results);
                    token = queryresult.ContinuationToken;

                } while (token != null);

                if (strentities != null && strentities.Count > 0)
                {
                    foreach (var tmpdata in strentities)
                    {
                        if (tmpdata.PartitionKey == custid)
                        {
                            tmpList.Add(tmpdata);
                        }
                    }
                }


            }
            catch (Exception)
            {

                throw;
            }
            return tmpList;

        }

        /// <summary>
        /// The service applies the same partition filter, so only this customer's rows are
        /// transferred.
        /// </summary>
        public static async Task<ObservableCollection<ShopList2>> GetCustShopList2(string custid, string tblname)
        {
            ObservableCollection<ShopList2> tmpList = new ObservableCollection<ShopList2>();
            try
            {
                Azure.Pageable<ShopList2> result = GetCloudTable2(tblname).Query<ShopList2>(x => x.PartitionKey == custid);
                if (result != null)
                {
                    foreach (var tmpdata in result.ToList())
                    {
                        tmpList.Add(tmpdata);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
            return tmpList;

        }

        /// <summary>
        /// Groups the remaining digits by count: 4 to 6 digits as 3-rest, 7 to 10 as 3-3-rest, and
        /// more than 10 after dropping the last digit. For example, "(555) 123-4567" becomes
        /// "555-123-4567", "12345" becomes "123-45", and "15551234567" loses its final 7 to give
        /// "155-512-3456". Three digits or fewer come back unchanged, and a null value throws in
        /// Regex.Replace.
        /// </summary>
        public static string PhoneNumberFormatter(string value)
        {
            // Strip all non number values from the string           
            value = new Regex(@"\D")
           .Replace(value, string.Empty);

            if (value.Length > 3 & value.Length < 7)
            {
                value = string.Format("{0}-{1}", value.Substring(0, 3), value.Substring(3, value.Length - 3));
                return value;
            }

            if (value.Length > 6 & value.Length < 11)
            {
                value = string.Format("{0}-{1}-{2}", value.Substring(0, 3), value.Substring(3, 3), value.Substring(6));
                return value;
            }
            if (value.Length > 10)
            {
                // Only one trailing digit is removed, so 12 digits leave 11 and the last group
                // holds five digits.
                value = value.Remove(value.Length - 1, 1);
                value = string.Format("{0}-{1}-{2}", value.Substring(0, 3), value.Substring(3, 3), value.Substring(6));
                return value;
            }

            return value;

        }

        public static bool VerifyUserCode(string id)
        {
            bool verify = true;

            return verify;
        }

        /// <summary>
        /// Builds a 10-digit code from the digits 1 to 9, so zero never appears, using a
        /// cryptographic generator. It repeats until VerifyUserId finds no customer with that
        /// RowKey in storeidpk. With 9^10 (about 3.5 billion) possible codes, collisions are rare,
        /// but each attempt costs one table read, and a storage error ends the loop with an
        /// exception.
        /// </summary>
        public static string GetRandomCode(string storeidpk, string tblname)
        {
            string rndcode = "";
            do
            {
                string allowedChars = "123456789";
                char[] chars = new char[10];
                // A new generator is created for each attempt and disposed after its ten draws.
                // The three loops draw in the same way and together fill positions 0 to 2, 3 to 6
                // and 7 to 9.
                using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
                {
                    for (int i = 0; i < 3; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                    for (int i = 3; i < 7; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                    for (int i = 7; i < 10; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                }

                rndcode = new string(chars);

            } while (VerifyUserId(storeidpk, rndcode, tblname));

            return rndcode;
        }
        /// <summary>
        /// Uses the same generator as GetRandomCode but checks uniqueness with VerifyUserId2.
        /// </summary>
        public static string GetRandomCode2(string storeidpk, string tblname)
        {
            string rndcode = "";
            do
            {
                string allowedChars = "123456789";
                char[] chars = new char[10];
                using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
                {
                    for (int i = 0; i < 3; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                    for (int i = 3; i < 7; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                    for (int i = 7; i < 10; i++)
                    {
                        chars[i] = allowedChars[GetRandomIndex(rd, allowedChars.Length)];
                    }
                }

                rndcode = new string(chars);

            } while (VerifyUserId2(storeidpk, rndcode, tblname));

            return rndcode;
        }

        /// <summary>
        /// Uses rejection sampling to get an unbiased index: bytes at or above the largest multiple
        /// of maxExclusive are drawn again. For 9 allowed digits, 256 % 9 = 4, so limit is 252 and
        /// bytes 252 to 255 are discarded; each index 0 to 8 then has exactly 28 byte values.
        /// maxExclusive must be from 1 to 256: zero divides by zero, and above 256 limit becomes
        /// zero, so every byte is rejected and the loop never ends.
        /// </summary>
        private static int GetRandomIndex(RandomNumberGenerator rng, int maxExclusive)
        {
            byte[] buffer = new byte[1];
            int limit = 256 - (256 % maxExclusive);
            do
            {
                rng.GetBytes(buffer);
            } while (buffer[0] >= limit);
            return buffer[0] % maxExclusive;
        }

        /// <summary>
        /// Checks the name of a ZXing BarcodeFormat, not barcode digits. It is true only when brd
        /// parses, case-sensitively, to UPC_A, so "UPC_A" passes while "EAN_13" and "upc_a" do not.
        /// Enum.TryParse also accepts numeric strings, so the underlying number of UPC_A passes
        /// too.
        /// </summary>
        public static bool CheckUpcFormat(string brd)
        {
            bool verify = false;


            if (Enum.TryParse(brd, out BarcodeFormat a))
            {
                if (a == BarcodeFormat.UPC_A)
                {
                    verify = true;
                }
            }


            return verify;
        }


        /// <summary>
        /// Writes tmpuser as JSON to fullpathUser in ISO-8859-1, truncating any earlier file. Dates
        /// use the JavaScript Date constructor form and null properties are omitted. It returns
        /// true once serialization finishes, and IO errors such as an unwritable path propagate.
        /// </summary>
        public static Boolean SerializeJsonUser(UserSett tmpuser)
        {
            bool verify = false;
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");

            FileStream fs = new FileStream(fullpathUser, FileMode.Create);
            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;

            // Disposing the StreamWriter flushes and closes the FileStream, so the file is
            // complete only after this block ends.
            using (StreamWriter sw = new StreamWriter(fs, encoding))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, tmpuser);
                verify = true;
            }
            return verify;
        }

        /// <summary>
        /// Returns the stored settings, or a new empty UserSett when the file does not exist or
        /// cannot be read or parsed, so callers cannot tell a missing file from a corrupt one. If
        /// the content deserializes to null, null is returned as is.
        /// </summary>
        public static UserSett DeserilizeJsonUser()
        {
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            UserSett tmpuser = new UserSett();
            try
            {
                // read the json from a file.
                if (File.Exists(fullpathUser))
                {
                    using (StreamReader sr = new StreamReader(fullpathUser, encoding))
                    {
                        var readerdata = new JsonSerializer();
                        tmpuser = (UserSett)readerdata.Deserialize(sr, typeof(UserSett));

                    }
                }
            }
            catch (Exception e)
            {
            }

            return tmpuser;
        }

        /// <summary>
        /// Returns the first store row with PartitionKey storepk, or a new empty StoreLyt when none
        /// matches; storage errors propagate.
        /// </summary>
        public static StoreLyt GetStoreData(string storepk)
        {
            StoreLyt verify = new StoreLyt();

            var table = GetCloudTable(azStore);

            TableQuery<StoreLyt> query = new TableQuery<StoreLyt>().
                Where(TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, storepk));
            var Stores = table.ExecuteQuery(query);
            if (Stores.Count() > 0)
            {
                foreach (var str in Stores)
                {
                    verify = str;
                    break;
                }
            }

            return verify;
        }

        /// <summary>
        /// Same contract as GetStoreData: the first match, or an empty StoreLyt2 when none exists,
        /// with errors rethrown.
        /// </summary>
        public static StoreLyt2 GetStoreData2(string storepk)
        {
            StoreLyt2 verify = new StoreLyt2();
            try
            {
                Azure.Pageable<StoreLyt2> matches = GetCloudTable2(azStore).Query<StoreLyt2>(x => x.PartitionKey == storepk);
                if (matches != null && matches.Count() > 0)
                {
                    verify = matches.FirstOrDefault();
                }
            }
            catch (Exception)
            {
                throw;
            }


            return verify;
        }

        public static string GetStoreIdFromCustId()
        {
            return "1001";
        }
        /// <summary>
        /// Deletes the given customer row. A null customer returns false without sending a request,
        /// while a missing row surfaces as an exception.
        /// </summary>
        public static async Task<bool> DeleteAZUser(CustLoyalty tmpuser, string tblname)
        {
            bool verify = false;

            if (tmpuser != null)
            {
                var table = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.Delete(tmpuser);
                if (await table.ExecuteAsync(insertion) != null)
                {
                    verify = true;
                }
            }
            return verify;
        }

        /// <summary>
        /// Same writing rules as SerializeJsonUser, but the target is fullpathStore.
        /// </summary>
        public static Boolean SerializeJsonStore(StoreSett tmpstore)
        {
            bool verify = false;
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");

            FileStream fs = new FileStream(fullpathStore, FileMode.Create);
            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;

            using (StreamWriter sw = new StreamWriter(fs, encoding))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, tmpstore);
                verify = true;
            }
            return verify;
        }
        /// <summary>
        /// Same reading rules as DeserilizeJsonUser, applied to the store file.
        /// </summary>
        public static StoreSett DeserilizeJsonStore()
        {
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            StoreSett tmpuser = new StoreSett();
            try
            {
                // read the json from a file.
                if (File.Exists(fullpathStore))
                {
                    using (StreamReader sr = new StreamReader(fullpathStore, encoding))
                    {
                        var readerdata = new JsonSerializer();
                        tmpuser = (StoreSett)readerdata.Deserialize(sr, typeof(StoreSett));

                    }
                }
            }
            catch (Exception e)
            {

            }

            return tmpuser;
        }

        /// <summary>
        /// Point read that returns null when the row does not exist; storage errors propagate.
        /// </summary>
        public static async Task<CustLoyalty> GetUser(string pk, string rk, string tblname)
        {
            var table = GetCloudTable(tblname);
            TableOperation retrievedResult = TableOperation.Retrieve<CustLoyalty>(pk, rk);
            TableResult result = await table.ExecuteAsync(retrievedResult);
            CustLoyalty user = result.Result as CustLoyalty;
            return user;
        }

        /// <summary>
        /// Returns an empty CustLoyalty2 instead of null when nothing matches; the query runs
        /// before the task is returned.
        /// </summary>
        public static async Task<CustLoyalty2> GetUser2(string pk, string rk, string tblname)
        {
            CustLoyalty2 cust = new CustLoyalty2();
            try
            {
                Azure.Pageable<CustLoyalty2> matches = GetCloudTable2(tblname).Query<CustLoyalty2>(x => x.PartitionKey == pk && x.RowKey == rk);
                if (matches != null && matches.Count() > 0)
                {
                    cust = matches.FirstOrDefault();
                }
            }
            catch (Exception)
            {

                throw;
            }
            return cust;
        }

        /// <summary>
        /// Reads the item row keyed by pk with the UPC as RowKey, and returns null when the row is
        /// absent.
        /// </summary>
        public static async Task<ItemAz> GetItemPrice(string pk, string upc, string tblname)
        {
            var table = GetCloudTable(tblname);
            TableOperation retrievedResult = TableOperation.Retrieve<ItemAz>(pk, upc);
            TableResult result = await table.ExecuteAsync(retrievedResult);
            ItemAz user = result.Result as ItemAz;
            return user;
        }

        /// <summary>
        /// Returns an empty ItemAz2 when the row is absent, so callers must test its keys or values
        /// rather than test for null.
        /// </summary>
        public static async Task<ItemAz2> GetItemPrice2(string pk, string upc, string tblname)
        {
            ItemAz2 prd = new ItemAz2();
            try
            {
                Azure.Pageable<ItemAz2> matches = GetCloudTable2(tblname).Query<ItemAz2>(x => x.PartitionKey == pk && x.RowKey == upc);
                if (matches != null && matches.Count() > 0)
                {
                    prd = matches.FirstOrDefault();
                }
            }
            catch (Exception)
            {

                throw;
            }
            return prd;
        }



        /// <summary>
        /// Copies the customer into the flat CustSerilz shape, mapping PartitionKey to StoreId and
        /// RowKey to CustomerId; Timestamp and ETag are not carried over. tmp must not be null.
        /// </summary>
        public static CustSerilz GetUserforSerialization(CustLoyalty tmp)
        {
            CustSerilz currenuser = new CustSerilz
            {
                StoreId = tmp.PartitionKey,
                CustomerId = tmp.RowKey,
                Age = tmp.Age,
                AltCode = tmp.AltCode,
                AmountBalance = tmp.AmountBalance,
                AvgBuy = tmp.AvgBuy,
                BuyRankAllLvl = tmp.BuyRankAllLvl,
                BuyRankByLvl = tmp.BuyRankByLvl,
                City = tmp.City,
                CurrentPointBalance = tmp.CurrentPointBalance,
                DOB = tmp.DOB,
                DateReg = tmp.DateReg,
                Email = tmp.Email,
                FullName = tmp.FullName,
                Gender = tmp.Gender,
                ItemsQty = tmp.ItemsQty,
                Lastvisit = tmp.Lastvisit,
                Parm1 = tmp.Parm1,
                Parm2 = tmp.Parm2,
                Parm3 = tmp.Parm3,
                Phone = tmp.Phone,
                PointGiven = tmp.PointGiven,
                PointRedeem = tmp.PointRedeem,
                ShopperLevelId = tmp.ShopperLevelId,
                ShopperLvl = tmp.ShopperLvl,
                Status = tmp.Status,
                StoreName = tmp.StoreName,
                TotalBuy = tmp.TotalBuy,
                Visits = tmp.Visits,
                ZipCode = tmp.ZipCode,
            };
            return currenuser;
        }

        /// <summary>
        /// Flattens a store row: StoreId comes from PartitionKey and StoreName from RowKey.
        /// Timestamp becomes a long date string of its UTC value, formatted for the current culture
        /// and without the time of day.
        /// </summary>
        public static StoreSrlz GetStoreforSerialization(StoreLyt str)
        {
            StoreSrlz currenstore = new StoreSrlz
            {
                StoreId = str.PartitionKey,
                StoreName = str.RowKey,
                StoreNo = str.StoreNo,
                Address = str.Address,
                Phone = str.Phone,
                StoreGroupId = str.StoreGroupId,
                ContactFullName = str.ContactFullName,
                DateCreated = str.DateCreated,
                LicAvailable = str.LicAvailable,
                LicInUse = str.LicInUse,
                Link = str.Link,
                Param1 = str.Param1,
                Param2 = str.Param2,
                Param3 = str.Param3,
                Status = str.Status,
                OpeningHr = str.OpeningHr,
                TimeStamp = str.Timestamp.UtcDateTime.ToLongDateString(),

            };
            return currenstore;
        }
        /// <summary>
        /// Builds one-entry settings objects for the customer and its store and writes both files,
        /// store first, replacing whatever they held before. The Serialize results are not checked,
        /// so a failed write surfaces as an exception, and a store-file failure also skips the user
        /// file.
        /// </summary>
        public static void SerializeCustStore(CustLoyalty tmpUser, StoreLyt tmpStore)
        {
            UserSett tmpUsett = new UserSett();
            StoreSett tmpStoresett = new StoreSett();

            var cust = GetUserforSerialization(tmpUser);
            var str = GetStoreforSerialization(tmpStore);

            tmpUsett.Userstt.Add(cust);
            tmpStoresett.StoreSt.Add(str);
            SerializeJsonStore(tmpStoresett);
            SerializeJsonUser(tmpUsett);

        }
        /// <summary>
        /// Builds a container client whose URI carries the SAS as its query string, so every blob
        /// call is authorized by that token. No request is made, and the task completes
        /// synchronously.
        /// </summary>
        static private async Task<Azure.Storage.Blobs.BlobContainerClient> GetBlobClt(string containerName)
        {
            string sasToken = Cnn2;
            string accountName = Name;
            string endPointSuffix = "core.windows.net";
            string blobEndpoint = "https://" + accountName + ".blob." + endPointSuffix;

            Uri accountUri = new Uri(blobEndpoint + "/" + containerName + "?" + sasToken);
            return new BlobContainerClient(accountUri);
        }

        /// <summary>
        /// GetBlobs pages through every blob in the container as the loop runs; the full names,
        /// including any virtual-folder prefixes, are returned.
        /// </summary>
        public static async Task<List<string>> GetListOfferFromBlob(string containername)
        {
            List<string> data = new List<string>();
            var BlobContainer = await GetBlobClt(containername);
            foreach (var item in BlobContainer.GetBlobs())
            {
                data.Add(item.Name);
            }

            return data;
        }

        /// <summary>
        /// Keeps names that contain filter anywhere, compared ordinally and case-sensitively; an
        /// empty filter keeps every name, and a null filter throws.
        /// </summary>
        public static async Task<List<string>> GetListOfferFromBlob(string containername, string filter)
        {
            List<string> data = new List<string>();

            var BlobContainer = await GetBlobClt(containername);
            foreach (var item in BlobContainer.GetBlobs())
            {
                if (item.Name.Contains(filter))
                    data.Add(item.Name);
            }

            return data;
        }

        /// <summary>
        /// Inserts or replaces the device row; any exception is caught and reported only as false.
        /// </summary>
        public static async Task<bool> SaveDeviceInfo(DeviceData mydevice, string tblname)
        {
            bool res = false;
            try
            {
                var table = GetCloudTable(tblname);
                TableOperation insertion = default(TableOperation);
                insertion = TableOperation.InsertOrReplace(mydevice);
                if (await table.ExecuteAsync(insertion) != null)
                {
                    res = true;
                }
            }

            catch (Exception e)
            {


            }

            return res;
        }

        /// <summary>
        /// UpsertEntityAsync merges by default, so stored device properties not present on mydevice
        /// are kept; any exception gives false.
        /// </summary>
        public static async Task<bool> SaveDeviceInfo2(DeviceData2 mydevice, string tblname)
        {
            bool verify=false;
            try
            {
                Response resp = await GetCloudTable2(tblname).UpsertEntityAsync(mydevice);
                if (!resp.IsError)
                {
                    verify = true;
                }
            }
            catch (Exception)
            {


            }
            return verify;
        }

        /// <summary>
        /// Registers or refreshes the push-notification device row only when custid and the app's
        /// push token are both non-blank; otherwise it returns false without writing. The row
        /// records the token, platform, OS version, app version, the given status and today's local
        /// date as a short date string in the current culture, and clears the three spare
        /// parameters. Failures come back as false and are never thrown.
        /// </summary>
        public static async Task<bool> SaveNotif(string storeid, string custid, string status, string devicetbl)
        {
            DeviceData mydevice = new DeviceData(storeid, custid);

            var res = false;


            try
            {
                if (!string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(App.PushNotifToken))
                {
                    var vs = AppInfo.Version;
                    mydevice.LastConneted = DateTime.Now.ToShortDateString();
                    mydevice.TokenPushNotif = App.PushNotifToken;
                    mydevice.DeviceOs = Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform.ToString();
                    mydevice.DeviceVer = Plugin.DeviceInfo.CrossDeviceInfo.Current.Version.ToString();
                    mydevice.AppVer = vs.ToString();
                    mydevice.Status = status;
                    mydevice.Parm1 = "";
                    mydevice.Parm2 = "";
                    mydevice.Parm3 = "";

                    res = await DataHelper.SaveDeviceInfo(mydevice, devicetbl);
                }

            }
            catch (Exception e)
            {


            }

            return res;
        }

        /// <summary>
        /// Same as SaveNotif, but for the TableClient path. The keys are set explicitly here,
        /// storeid as PartitionKey and custid as RowKey, and VerifyDeviceStatus2 finds the row
        /// again by that pair.
        /// </summary>
        public static async Task<bool> SaveNotif2(string storeid, string custid, string status, string devicetbl)
        {
            DeviceData2 mydevice = new DeviceData2();
            mydevice.PartitionKey = storeid;
            mydevice.RowKey = custid;
            var res = false;

            try
            {
                if (!string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(App.PushNotifToken))
                {
                    var vs = AppInfo.Version;
                    mydevice.LastConneted = DateTime.Now.ToShortDateString();
                    mydevice.TokenPushNotif = App.PushNotifToken;
                    mydevice.DeviceOs = Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform.ToString();
                    mydevice.DeviceVer = Plugin.DeviceInfo.CrossDeviceInfo.Current.Version.ToString();
                    mydevice.AppVer = vs.ToString();
                    mydevice.Status = status;
                    mydevice.Parm1 = "";
                    mydevice.Parm2 = "";
                    mydevice.Parm3 = "";

                    res = await DataHelper.SaveDeviceInfo2(mydevice, devicetbl);
                }

            }
            catch (Exception e)
            {

            }

            return res;
        }

        /// <summary>
        /// Returns the stored device row, null when it does not exist, or an empty DeviceData when
        /// the read throws, so callers must handle both null and empty results.
        /// </summary>
        public static async Task<DeviceData> VerifyDeviceStatus(string storeid, string custid, string tbl)
        {
            DeviceData dev = new DeviceData();
            try
            {
                var table = GetCloudTable(tbl);
                TableOperation retrievedResult = TableOperation.Retrieve<DeviceData>(storeid, custid);
                TableResult result = await table.ExecuteAsync(retrievedResult);
                dev = result.Result as DeviceData;
            }
            catch (Exception)
            {


            }
            return dev;
        }

        /// <summary>
        /// Returns the matching row, or an empty DeviceData2 both when none exists and when the
        /// query fails.
        /// </summary>
        public static async Task<DeviceData2> VerifyDeviceStatus2(string storeid, string custid, string tbl)
        {
            DeviceData2 dev = new DeviceData2();
            try
            {
                    Azure.Pageable<DeviceData2> matches = GetCloudTable2(tbl).Query<DeviceData2>(x => x.PartitionKey == storeid && x.RowKey == custid);
                if (matches != null && matches.Count() > 0)
                {
                    dev = matches.FirstOrDefault();
                }
            }
            catch (Exception)
            {
            }
            return dev;
        }

        /// <summary>
        /// Point read of one offer by store and offer id. On a miss, offer stays a new empty
        /// OfferBaseAz and the result is false; storage errors propagate.
        /// </summary>
        public static bool GetTargetedCustOffer(string storepk, string offerid, out OfferBaseAz offer, string tblname)
        {
            bool res = false;
            offer = new OfferBaseAz();
            var table = GetCloudTable(tblname);
            OfferBaseAz user = new OfferBaseAz();
            TableOperation result = TableOperation.Retrieve<OfferBaseAz>(storepk, offerid);
            user = (table.Execute(result).Result) as OfferBaseAz;
            if (user != null)
            {
                offer = user;
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Same contract as GetTargetedCustOffer through a filtered query; on a miss offer stays
        /// empty, and errors are rethrown.
        /// </summary>
        public static bool GetTargetedCustOffer2(string storepk, string offerid, out OfferBaseAz2 offer, string tblname)
        {
            bool verify = false;
            offer = new OfferBaseAz2();
            try
            {
                Azure.Pageable<OfferBaseAz2> matches = GetCloudTable2(tblname).Query<OfferBaseAz2>(x => x.PartitionKey == storepk && x.RowKey == offerid);
                if (matches != null && matches.Count() > 0)
                {
                    offer = matches.FirstOrDefault();
                    verify = true;
                }
            }
            catch (Exception)
            {

                throw;
            }
            return verify;
        }


        /// <summary>
        /// Calls the push endpoint with an HTTP GET in which title, msg and token are URL-encoded
        /// and PushNotifKey is appended unencoded as the code parameter. It returns true when the
        /// response body has any non-blank text. Error statuses make WebRequest throw, and every
        /// exception yields false.
        /// </summary>
        public static async Task<bool> GetWelcomeNotif(string title, string msg, string token)
        {
            bool res = false;
            string uriString = PushNotifLink + $"title={System.Net.WebUtility.UrlEncode(title)}&msg={System.Net.WebUtility.UrlEncode(msg)}&token={System.Net.WebUtility.UrlEncode(token)}&code={PushNotifKey}";

            try
            {
                System.Net.WebRequest request = System.Net.WebRequest.Create(uriString);
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;

                using System.Net.WebResponse response = await request.GetResponseAsync();
                using Stream dataStream = response.GetResponseStream();

                using StreamReader reader = new StreamReader(dataStream);
                // The body is read to the end but not parsed; it is only tested for being
                // non-blank.
                string responseFromServer = reader.ReadToEnd();

                if (!string.IsNullOrWhiteSpace(responseFromServer))
                {
                    res = true;
                }

            }
            catch (Exception)
            {

            }

            return res;
        }

        /// <summary>
        /// Sends one fixed text message to the queue named by WelcomeQueueMsg, using the
        /// QueueEndpoint and SAS in Cnn. It returns true once the send call completes; a missing
        /// queue or any other failure gives false.
        /// </summary>
        public static async Task<bool> SendMsgToWelcomeQueue()
        {
            bool retval = false;
            string msg = "Hello, World";
            try
            {
                QueueClient queueClient = new QueueClient(Cnn, WelcomeQueueMsg);
                await queueClient.SendMessageAsync(msg);
                retval = true;
            }
            catch
            {

            }

            return retval;
        }



        /// <summary>
        /// Extension method that upper-cases the first character using the current culture and
        /// keeps the rest as given, so "ann" gives "Ann". Null or empty input throws
        /// ArgumentException, which GetFirstName catches.
        /// </summary>
        public static string FirstCharToUpper(this string input)
        {
            if (string.IsNullOrEmpty(input))
                throw new ArgumentException("ARGH!");
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        /// <summary>
        /// Takes the text before the first comma, or else before the first space, removes
        /// underscores, trims it and returns it lower-cased with only the first letter upper-case.
        /// "mary ann" gives "Mary", and "Jo Ann, Smith" gives "Jo ann" because the comma takes
        /// precedence. A null or blank name gives "Na". If the part before the separator is empty,
        /// as in " ann", FirstCharToUpper throws, the exception is caught and an empty string is
        /// returned.
        /// </summary>
        public static string GetFirstName(string FullName)
        {
            string fname = "";
            string frstname = "";

            try
            {
                if (!string.IsNullOrWhiteSpace(FullName))
                {
                    if (FullName.Contains(","))
                    {
                        var lgth = FullName.Length;
                        var posn = FullName.IndexOf(",");

                        fname = FullName.Substring(0, FullName.IndexOf(",")).Replace("_","").Trim();
                    }

                    else if (FullName.Contains(" "))
                    {
                        var lgth = FullName.Length;
                        var posn = FullName.IndexOf(" ");
                        fname = FullName.Substring(0, FullName.IndexOf(" ")).Replace("_", "").Trim();
                    }
                    else
                    {
                        fname = FullName.Replace("_", "");
                    }
                }
                else
                {
                    fname = "na";
                }


                frstname = fname.ToLower().FirstCharToUpper();

            }
            catch (Exception e)
            {

            }

            return frstname;
        }

        /// <summary>
        /// Treats baselink as ';'-separated "name,value" pairs and returns the value of the first
        /// pair whose name equals name exactly, ordinal and case-sensitive, so " ig" does not match
        /// "ig". For "fb,50;ig,25" and "ig" it returns "25"; a blank link or no match returns an
        /// empty string. An entry without a comma reached before a match, such as the empty entry
        /// after a trailing ';', throws IndexOutOfRangeException, which both callers catch.
        /// </summary>
        static string GetSocialLinkOffer(string baselink, string name)
        {
            string res = "";

            if (!string.IsNullOrWhiteSpace(baselink))
            {
                var myproafens = baselink.Split(new char[] { ';' });

                foreach (var item in myproafens)
                {
                    var its = item.Split(new char[] { ',' });

                    var Smph = new Tuple<string, string>(its[0], its[1]);
                    if (Smph.Item1 == name)
                    {
                        res = Smph.Item2;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Converts the matched value to an int, so "fb,50;ig,25" with "ig" gives 25. A missing
        /// name, a non-numeric value or a parsing exception all give 0, so that result cannot be
        /// told apart from a configured zero.
        /// </summary>
        public static int GetPointoffer(string link, string name)
        {
            var res = 0;

            try
            {
                var data = GetSocialLinkOffer(link, name);
                if (!string.IsNullOrWhiteSpace(data))
                {
                    if (int.TryParse(data, out int prm))
                    {
                        res = prm;
                    }
                }
            }
            catch (Exception)
            {

            }

            return res;
        }

        /// <summary>
        /// Returns the matched value as text, or an empty string when nothing matches or the link
        /// cannot be parsed.
        /// </summary>
        public static string GetPointofferCond(string link, string name)
        {
            string res = "";

            try
            {
                var data = GetSocialLinkOffer(link, name);
                if (!string.IsNullOrWhiteSpace(data))
                {
                    res = data;
                }
            }
            catch (Exception)
            {

            }

            return res;
        }

        /// <summary>
        /// Keeps only ASCII letters, digits and spaces, then trims, so "Joe's Café!" becomes "Joes
        /// Caf". A null str throws ArgumentNullException, which is rethrown to the caller.
        /// </summary>
        public static string RemovePunctuation(string str)
        {
            string res = "";

            try
            {
                res = Regex.Replace(str, @"[^A-Za-z0-9 ]", "").Trim() ?? "";
            }
            catch (Exception)
            {

                throw;
            }


            return res;
        }

        /// <summary>
        /// True when str contains any character outside ASCII letters, digits and space, so
        /// accented letters, tabs and hyphens all count; null or empty input gives false.
        /// </summary>
        public static bool HasPunctuation(string str)
        {
            bool res = false;

            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    if (Regex.IsMatch(str, @"[^A-Za-z0-9 ]"))
                    {
                        res = true;
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }


            return res;
        }

        /// <summary>
        /// Refreshes the Firebase session only when Connectivity reports full internet access;
        /// otherwise nothing changes and false is returned. The stored auth JSON is read from the
        /// myFirebaseFreshToken preference, refreshed and written back under the same key, so an
        /// earlier sign-in must have saved it there. App.CustId is then set from the DisplayName in
        /// the stored token. Every exception, FirebaseAuthException included, is rethrown.
        /// </summary>
        public static async Task<bool> GetProfileInformationAndRefreshToken()
        {
            bool res = false;

            try
            {
                var current = Connectivity.NetworkAccess;
                var authProvider = new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi));

                if (current == NetworkAccess.Internet)
                {
                    var oldtoken = JsonConvert.DeserializeObject<FirebaseAuth>(Preferences.Get("myFirebaseFreshToken", ""));

                    var refreshedContent = await authProvider.RefreshAuthAsync(oldtoken);

                    Preferences.Set("myFirebaseFreshToken", JsonConvert.SerializeObject(refreshedContent));
                    App.CustId = oldtoken.User.DisplayName;

                    res = true;

                }
            }
            catch (FirebaseAuthException fbex)
            {
                throw;
            }
            catch (Exception)
            {

                throw;
            }

            return res;

        }

        public static async Task<bool> SendGroupEmail(string From, string Tos, string Subject, string mymsg, string apikey)
        {
            bool verify = false;

            try
            {
                if (!string.IsNullOrEmpty(Tos))
                {
                    string[] tos = Tos.Split(new char[] { ',' });

                    var client = new SendGrid.SendGridClient(apikey);
                    var from = new EmailAddress(From, "Admin");
                    var subject = Subject;

                    List<EmailAddress> tolist = new List<EmailAddress>();

                    foreach (var item in tos)
                    {
                        EmailAddress ematemp = new EmailAddress();
                        ematemp.Email = item.ToString();
                        tolist.Add(ematemp);
                    }

                    var htmlContent = mymsg;
                    var plainTextContent = "";
                    var msg = MailHelper.CreateSingleEmailToMultipleRecipients(from, tolist, subject, htmlContent, plainTextContent);
                    var response = await client.SendEmailAsync(msg);
                    if (response.IsSuccessStatusCode)
                    {
                        verify = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return verify;
        }

        /// <summary>
        /// Calls the mail endpoint in Email with an HTTP GET, appending the URL-encoded recipient,
        /// subject, message and store name. DownloadString is synchronous, so the request finishes
        /// before the task is returned. Any non-empty response body counts as sent; every failure,
        /// including an error status, returns false.
        /// </summary>
        public static async Task<bool> SendEmail(string to, string subj, string msg, string strname)
        {
            var verify = false;
            try
            {
                using System.Net.WebClient webb = new System.Net.WebClient();
                var url = Email + $"&to={System.Net.WebUtility.UrlEncode(to)}&subj={System.Net.WebUtility.UrlEncode(subj)}&msg={System.Net.WebUtility.UrlEncode(msg)}&strname={System.Net.WebUtility.UrlEncode(strname)}";
                if (!string.IsNullOrEmpty(webb.DownloadString(url)))
                {
                    verify = true;
                }

            }
            catch (Exception)
            {


            }

            return verify;
        }

        /// <summary>
        /// Divides points by pointsPerPenny to get pennies and then by 100 to get dollars,
        /// formatted as currency in the current culture. For example, "250" at 5 points per penny
        /// is 50 pennies, or 0.50, shown as "$0.50" under an en-US culture. A non-positive rate,
        /// unparsable text, negative points or an exception return the fixed string "$0.00"
        /// whatever the culture.
        /// </summary>
        public static string ConvertPointsToDollarAmount(string pointsString,int pointsPerPenny)
        {
            var res = "$0.00";

            try
            {
                if(pointsPerPenny <= 0) { return "$0.00"; }
                if (int.TryParse(pointsString, out int points))
                {
                    if (points < 0) return "$0.00";
                    res = (decimal.Divide(decimal.Divide(points, pointsPerPenny), 100)).ToString("C");
                }
                else
                {
                    return  "$0.00" ;
                }
            }
            catch (Exception e)
            {


            }

            return res;
        }

    }
}
