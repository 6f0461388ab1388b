/*
 * Backs the customer sign-up screens. It loads the stores of the configured group and derives the
 * city picker and the per-city store list from them. It also checks stores, phones, barcodes and
 * emails through the data layer, sends four-digit codes by SMS or email, and wraps Firebase
 * sign-up, lookup and account removal. Members without the 2 suffix call DataHelper with StoreLyt
 * and CustLoyalty, while the 2 members use the IStoreDataService resolved in the constructor with
 * StoreLyt2 and CustLoyalty2. Most methods turn a failure into a false or default result, usually
 * with a message in Error; GetCustIdFromURL and DeleteAcc let exceptions through.
 */
using System;
using Firebase.Auth;
using System.Collections.ObjectModel;
using alroNex.Models;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Forms;
using alroNex.Services;
using System.Net;
using System.Security.Cryptography;
using Twilio;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;

namespace alroNex.ViewModels
{
    public class SignUpVM : SignUpBase
    {
        /// <summary>
        /// These static values are read from the application resources once, when the class is
        /// first used, so the resources must already hold these keys before any instance is
        /// created.
        /// </summary>
        private static readonly string azStore = Application.Current.Resources["storetbl"].ToString();
        private static readonly string Cnn = Application.Current.Resources["cnn2"].ToString();
        /// <summary>
        /// Used as the account id for TwilioClient.Init in the SMS overload of SendText; the auth
        /// token comes from the caller.
        /// </summary>
        private static readonly string TextMsgId = Application.Current.Resources["TextMsgAccId"].ToString();
        public static readonly string custPartitionkey = Application.Current.Resources["UserPartitionKey"].ToString();

        /// <summary>
        /// Read per instance, unlike the static values above; executeMethod2 parses it with
        /// int.Parse, so it must hold a whole number.
        /// </summary>
        readonly string storegroupid = Application.Current.Resources["StoreGroupId"].ToString();

        /// <summary>
        /// Working lists: each load or filter fills one of these and then assigns it to a bound
        /// property of the base class, so a successful load hands the UI a new collection instance.
        /// </summary>
        private ObservableCollection<StoreLyt> lststr;
        private ObservableCollection<StoreLyt2> lststr2;
        private ObservableCollection<StoreLyt> lststrbycity;
        private ObservableCollection<StoreLyt2> lststrbycity2;
        /// <summary>
        /// City names taken from Param5, rebuilt on each group load and exposed through
        /// ListStoresCity and ListStoresCity2.
        /// </summary>
        public ObservableCollection<string> lstcities;
        public ObservableCollection<string> lstcities2;

        public Command GetStoreDataCommand { get; set; }

        private IStoreDataService mainDataServ;

        public SignUpVM()
        {
            // Resolved before the command is built, because the command and every member with the
            // 2 suffix go through mainDataServ.
            mainDataServ = DependencyService.Get<IStoreDataService>();
            // The command always takes the StoreLyt2 path: ExecuteGetstoredata2, then
            // executeMethod2, then GetMainStores2(int), which calls GetAllStores2 for the group.
            GetStoreDataCommand = new Command(async () => await ExecuteGetstoredata2());

            SignUpCust = new CustLoyalty();
            lststr = new ObservableCollection<StoreLyt>();
            lststr2 = new ObservableCollection<StoreLyt2>();
        }
        /// <summary>
        /// Exceptions stop here and are not written to Error, so a failed load leaves the lists and
        /// labels as they were.
        /// </summary>
        async Task ExecuteGetstoredata()
        {
            try
            {
                await executeMethod();

            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Same as ExecuteGetstoredata but for the StoreLyt2 path the command uses.
        /// </summary>
        async Task ExecuteGetstoredata2()
        {
            try
            {
                await executeMethod2();

            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Takes the group id from DataHelper, not from the resource field used by executeMethod2.
        /// Once await returns normally the task has completed, so this returns true whether or not
        /// GetMainStores found stores; a faulted task throws at the await instead.
        /// </summary>
        async Task<bool> executeMethod()
        {
            int id = int.Parse(DataHelper.storegroupid);
            bool result = false;
            Task data = GetMainStores(id);
            await data;
            if (data.IsCompleted)
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Parses the per-instance storegroupid; a non-numeric value throws FormatException, which
        /// ExecuteGetstoredata2 absorbs.
        /// </summary>
        async Task<bool> executeMethod2()
        {
            int id = int.Parse(storegroupid);

            bool result = false;
            Task data = GetMainStores2(id);
            await data;
            if (data.IsCompleted)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Loads every store regardless of group. ListStores is replaced only when the result is
        /// non-empty, so a null or empty reply keeps the previous list and returns false.
        /// </summary>
        async Task<bool> GetMainStores()
        {
            bool r = false;
            if (ListStores == null)
            {
                ListStores = new ObservableCollection<StoreLyt>();
            }
            lststr = await DataHelper.GetAllStores();


            if (lststr != null && lststr.Count > 0)
            {
                ListStores = lststr;
                r = true;
            }
            return r;
        }
        /// <summary>
        /// Same rules as GetMainStores() but through the service with StoreLyt2.
        /// </summary>
        async Task<bool> GetMainStores2()
        {
            bool r = false;
            if (ListStores2 == null)
            {
                ListStores2 = new ObservableCollection<StoreLyt2>();
            }
            lststr2 = await mainDataServ.GetAllStores2();

            if (lststr2 != null && lststr2.Count > 0)
            {
                ListStores2 = lststr2;
                r = true;
            }
            return r;
        }
        /// <summary>
        /// Loads one group and, from the same result, fills the city picker and sets either the
        /// multi-store labels or the single-store labels.
        /// </summary>
        async Task<bool> GetMainStores(int groupid)
        {
            bool result = false;
            try
            {
                if (ListStores == null)
                {
                    ListStores = new ObservableCollection<StoreLyt>();
                }
                lststr = await DataHelper.GetAllStores(groupid);
                if (lststr != null)
                {
                    if (lststr.Count > 0)
                    {
                        ListStores = lststr;
                        result = true;
                    }
                    //to display the cities in the dropdown
                    var citieslst = lststr.OrderBy(x => x.Status).ThenBy(x => x.Param5).ThenBy(x => x.Param5).Select(x => x.Param5).Distinct();
                    // Select never returns null, so only the count matters here; an empty group
                    // skips the picker and the labels and leaves result false.
                    if (citieslst != null && citieslst.Count() > 0)
                    {
                        lstcities = new ObservableCollection<string>();
                        foreach (var item in citieslst)
                        {
                            lstcities.Add(item);
                            if (lstcities.Count > 0)
                            {
                                // Assigned on every pass, but always with the same lstcities
                                // instance that the loop keeps filling.
                                ListStoresCity = lstcities;
                            }
                        }
                        //check if there is only one store
                        if (citieslst.Count() > 1)
                        {
                            IsMultiStore = true;
                            Storelbl = "Select store *";
                            Citylbl = "Select city";
                        }
                        else
                        {
                            Storelbl = "12 Sample Street";
                            Citylbl = "Sampleton";
                        }

                    }
                }
            }
            catch (Exception ex)
            {
            }

            return result;
        }
        /// <summary>
        /// Differs from GetMainStores(int) in using the service and StoreLyt2, and in having no
        /// single-city branch: with one city, IsMultiStore, Storelbl and Citylbl keep whatever
        /// values they already had.
        /// </summary>
        async Task<bool> GetMainStores2(int groupid)
        {
            bool result = false;
            try
            {
                if (ListStores2 == null)
                {
                    ListStores2 = new ObservableCollection<StoreLyt2>();
                }
                lststr2 = await mainDataServ.GetAllStores2(groupid);
                if (lststr2 != null)
                {
                    if (lststr2.Count > 0)
                    {
                        ListStores2 = lststr2;
                        result = true;
                    }
                    //to display the cities in the dropdown
                    var citieslst = lststr2.OrderBy(x => x.Status).ThenBy(x => x.Param5).ThenBy(x => x.Param5).Select(x => x.Param5).Distinct();
                    if (citieslst != null && citieslst.Count() > 0)
                    {
                        lstcities2 = new ObservableCollection<string>();
                        foreach (var item in citieslst)
                        {
                            lstcities2.Add(item);
                            if (lstcities2.Count > 0)
                            {
                                ListStoresCity2 = lstcities2;
                            }
                        }
                        //check if there is only one store
                        if (citieslst.Count() > 1)
                        {
                            IsMultiStore = true;
                            Storelbl = "Select store*";
                            Citylbl = "Select city*";
                        }

                    }
                }
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Returns false and puts the exception message in Error if the lookup throws.
        /// </summary>
        public bool VerifyStoreId(string storeid)
        {
            bool result = false;

            try
            {
                result = DataHelper.VerifyStoreId(storeid);

            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        public bool VerifyStoreId2(string storeid)
        {
            bool result = false;

            try
            {
                result = mainDataServ.VerifyStoreId2(storeid);

            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        /// <summary>
        /// storedata stays null when the lookup throws, because it is assigned only after the call
        /// returns. A failure here sets ShowMainPanel instead of Error.
        /// </summary>
        public bool VerifyStoreId(string storeid, out StoreLyt storedata)
        {
            storedata = null;
            bool result = false;

            try
            {
                // This object is always replaced, because the callee must assign an out argument.
                StoreLyt st = new StoreLyt();
                result = DataHelper.VerifyStoreId(storeid, out st);
                storedata = st;

            }
            catch (Exception e)
            {
                ShowMainPanel = true;
            }

            return result;
        }
        /// <summary>
        /// Same contract as VerifyStoreId, with StoreLyt2 from the service.
        /// </summary>
        public bool VerifyStoreId2(string storeid, out StoreLyt2 storedata)
        {
            storedata = null;
            bool result = false;

            try
            {
                StoreLyt2 st = new StoreLyt2();
                result = mainDataServ.VerifyStoreId2(storeid, out st);
                storedata = st;

            }
            catch (Exception e)
            {
                ShowMainPanel = true;
            }

            return result;
        }
        /// <summary>
        /// rwk is an empty string, not null, when the lookup throws; otherwise it holds whatever
        /// the data call put in its out argument.
        /// </summary>
        public bool VerifyUserPhone(string storepk, string phonenumber, out string rwk, string tblname)
        {
            rwk = "";
            bool result = false;
            try
            {
                string s;
                result = DataHelper.VerifyUserPhone(storepk, phonenumber, out s, tblname);
                rwk = s;
            }
            catch (Exception x)
            {
                Error = x.Message;
            }

            return result;
        }
        public bool VerifyUserPhone2(string storepk, string phonenumber, out string rwk, string tblname)
        {
            rwk = "";
            bool result = false;
            try
            {
                string s;
                result = mainDataServ.VerifyUserPhone2(storepk, phonenumber, out s, tblname);
                rwk = s;
            }
            catch (Exception x)
            {
                Error = x.Message;
            }

            return result;
        }

        /// <summary>
        /// existingCust starts as a new CustLoyalty2, so after an exception the caller gets an
        /// empty object rather than null. After a normal return it holds the service's value
        /// instead.
        /// </summary>
        public bool VerifyCustomer2(string phoneOrEmail, out CustLoyalty2 existingCust, string tblname)
        {
            existingCust = new CustLoyalty2();
            bool result = false;
            try
            {
                CustLoyalty2 s;
                result = mainDataServ.VerifyCustomer2(phoneOrEmail, out s, tblname);
                existingCust = s;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }

            return result;
        }
        /////////////////Firebase/////////////////
        public async Task<bool> VerifyEmail(string email, string password, string webapi)
        {

            try
            {
                string r = await mainDataServ.IsEmailRegisteredInFirebase(email, password, webapi);
                // WrongPassword still means an account exists for the address, so both strings set
                // IsEmailValid and any other reply clears it. After an exception IsEmailValid
                // keeps its previous value, and that value is what gets returned.
                if (r == "WrongPassword" || r == "Success")
                {
                    IsEmailValid = true;
                }
                else
                    IsEmailValid = false;
            }
            catch (FirebaseAuthException e)
            {
                // FirebaseAuthException supplies the Firebase reason code; any other failure gets
                // a fixed message.
                Error = e.Reason.ToString();
            }
            catch (Exception x)
            {
                Error = "Error, Try again.";

            }
            return IsEmailValid;
        }

        /// <summary>
        /// Same pattern as VerifyCustomer2: customer is a new empty CustLoyalty if the lookup
        /// throws.
        /// </summary>
        public bool VerifyUserbarcode(string storepk, string barcode, out CustLoyalty customer, string tblname)
        {
            customer = new CustLoyalty();
            bool result = false;
            try
            {
                CustLoyalty s;
                result = DataHelper.VerifyUserBarcode(storepk, barcode, out s, tblname);
                customer = s;
            }
            catch (Exception x)
            {
                Error = x.Message;
            }

            return result;
        }
        public bool VerifyUserbarcode2(string storepk, string barcode, out CustLoyalty2 customer, string tblname)
        {
            customer = new CustLoyalty2();
            bool result = false;
            try
            {
                CustLoyalty2 s;
                result = mainDataServ.VerifyUserBarcode2(storepk, barcode, out s, tblname);
                customer = s;
            }
            catch (Exception x)
            {
                Error = x.Message;
            }

            return result;
        }
        /// <summary>
        /// Prefixes the data layer's code with 4, so a returned 123456 becomes 4123456 and a null
        /// gives just 4. Exceptions are not caught here.
        /// </summary>
        public string GetRandomCode(string storeidpk, string tblname)
        {

            string s = DataHelper.GetRandomCode(storeidpk, tblname);

            return "4" + s;
        }
        public string GetRandomCode2(string storeidpk, string tblname)
        {

            string s = mainDataServ.GetRandomCode2(storeidpk, tblname);

            return "4" + s;
        }
        /// <summary>
        /// On an exception this returns a new empty StoreLyt rather than null; a null returned by
        /// the data call is passed through unchanged.
        /// </summary>
        public StoreLyt GetStoreData(string storepk)
        {
            var result = new StoreLyt();

            try
            {
                result = DataHelper.GetStoreData(storepk);


            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        public StoreLyt2 GetStoreData2(string storepk)
        {
            var result = new StoreLyt2();

            try
            {
                result = mainDataServ.GetStoreData2(storepk);


            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        public async Task<bool> SaveUser(CustLoyalty myUser, string myflag, string tblname)
        {
            bool result = false;

            try
            {
                result = await DataHelper.SaveUser(myUser, myflag, tblname);

            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        /// <summary>
        /// Unlike SaveUser, this replaces the exception text with a fixed message.
        /// </summary>
        public async Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname)
        {
            bool result = false;
            try
            {
                result = await mainDataServ.SaveUser2(myUser, myflag, tblname);
            }
            catch (Exception ex)
            {
                Error = "Error. Try again.";
            }

            return result;
        }
        /// <summary>
        /// Returns false and puts the message in Error when serialization throws.
        /// </summary>
        public bool SerializeJsonStore(StoreSett tmpstore)
        {
            bool result = false;

            try
            {
                result = DataHelper.SerializeJsonStore(tmpstore);
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        public bool SerializeJsonUser(UserSett tmpusersett)
        {
            bool result = false;

            try
            {
                result = DataHelper.SerializeJsonUser(tmpusersett);
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Draws four bytes from the cryptographic generator, reads them as an unsigned 32-bit
        /// value and takes it modulo maxExclusive, giving 0 to maxExclusive - 1. Bytes that read as
        /// 123456789 with a bound of 9999 give 9135. maxExclusive must be positive, because zero
        /// makes the modulo divide by zero.
        /// </summary>
        private static int GetSecureRandomNumber(int maxExclusive)
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxExclusive);
            }
        }

        /// <summary>
        /// Sends a four-digit code by SMS through Twilio. The code is stored in ValidationCodeSent
        /// only when Twilio returns a message Sid, so a failed send leaves the previous code in
        /// place.
        /// </summary>
        public bool SendText(string to, string fromnumber, string auth)
        {
            bool result = false;

            try
            {
                TwilioClient.Init(TextMsgId, auth);

                string pin;
                // With a bound of 9999, codes run from 0000 to 9998; D4 pads short values, so 42
                // becomes 0042.
                int num = GetSecureRandomNumber(9999);
                pin = num.ToString("D4");
                string msg = "Your alroNex Rewards security code is:" + pin;

                var toi = new PhoneNumber(to);
                var from = new PhoneNumber(fromnumber);

                var message = MessageResource.Create(toi, from: from, body: msg);

                if (!string.IsNullOrWhiteSpace(message.Sid))
                {
                    result = true;
                    ValidationCodeSent = pin;
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        /////////////////Store To Group Email////////////////

        public async Task<bool> SendText(string to, string fromnumber, string auth, string email)
        {
            // Email form of the code: the bare code goes out as the message body through
            // SendGroupEmail with a fixed subject, and email is passed as the sender address.
            bool result = false;

            try
            {
                int num = GetSecureRandomNumber(9999);
                string randomcode = num.ToString("D4");
                result = await DataHelper.SendGroupEmail(to, email, "Your alroNex security code is:", randomcode, auth);
                if (result)
                {
                    result = true;
                    ValidationCodeSent = randomcode;
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        /////////////////Store To Customer Email////////////////

        public async Task<bool> SendText2(string to, string subj, string storename)
        {
            // Emails the code to a customer inside a fixed sentence, with the subject and store
            // name from the caller; ValidationCodeSent changes only when SendEmail reports
            // success.
            bool result = false;

            try
            {
                int num = GetSecureRandomNumber(9999);
                string randomcode = num.ToString("D4");
                string msg = "Your alroNex security code is:" + randomcode;
                result = await DataHelper.SendEmail(to, subj, msg, storename);
                if (result)
                {
                    ValidationCodeSent = randomcode;
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return result;
        }
        /// <summary>
        /// stack drives ShowMainPanel and pgr drives ProgBar, so the page can switch between the
        /// form and the progress bar in one call.
        /// </summary>
        public void ShowProgressBar(bool stack, bool pgr)
        {
            ShowMainPanel = stack;
            ProgBar = pgr;
        }
        /// <summary>
        /// Requests a welcome notification with an HTTP GET. Title, msg and token are URL-encoded
        /// so that spaces, &amp; or = inside them cannot break the query string. Returns true only
        /// if the response body contains non-blank text; any exception, including an HTTP error
        /// status, gives false.
        /// </summary>
        public async Task<bool> GetWelcomeNotif(string title, string msg, string token)
        {
            bool result = false;
            string wnUrl = "http://localhost:7071/api/FctSendFirebaseMsgTorrovo";
            string urlPath = wnUrl + "?title=" + WebUtility.UrlEncode(title) + "&msg=" + WebUtility.UrlEncode(msg) + "&token=" + WebUtility.UrlEncode(token);
            try

            {
                WebRequest request = WebRequest.Create(urlPath);
                using (WebResponse response = await request.GetResponseAsync())
                using (System.IO.Stream s = response.GetResponseStream())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                {
                    var myres = sr.ReadToEnd();
                    if (!string.IsNullOrWhiteSpace(myres))
                    {
                        result = true;
                    }
                }

            }
            catch (Exception e)
            {
            }


            return result;
        }
        /// <summary>
        /// Fills ListStoresByCity with the loaded stores whose Param5 equals city, ordered by
        /// Status. Where never returns null, so a city with no stores still returns true and binds
        /// an empty list. An empty ListStores returns false and leaves ListStoresByCity as it was.
        /// </summary>
        public bool GetStoresByCity(string city)
        {
            lststrbycity = new ObservableCollection<StoreLyt>();
            bool result = false;
            try
            {
                if (ListStores != null)
                {
                    if (ListStores.Count > 0)
                    {
                        var byCity = ListStores.Where(x => x.Param5 == city).OrderBy(x => x.Status);
                        if (byCity != null)
                        {
                            foreach (var item in byCity)
                            {
                                lststrbycity.Add(item);
                            }
                            ListStoresByCity = lststrbycity;
                            result = true;
                        }
                    }
                }
                else
                {
                    // With no store list loaded, a single fixed placeholder store is appended. The
                    // existing list is kept, so each repeated call adds another copy.
                    if (ListStoresByCity == null)
                    {
                        ListStoresByCity = new ObservableCollection<StoreLyt>();
                    }
                    StoreLyt st = new StoreLyt("an100gi", "Sample Market");
                    st.Param4 = "12 Sample Street";
                    st.Status = "Active";
                    st.Link = "https://store-sample.example/logos/icon.png?sp=r&st=2022-06-09T14:18:40Z&se=2090-06-09T22:18:40Z&spr=https&sv=2020-08-04&sr=c&sig=SAS_SIGNATURE_PLACEHOLDER";
                    ListStoresByCity.Add(st);

                    result = true;
                }
            }
            catch (Exception x)
            {
                Error = "Error. Try again";
            }


            return result;
        }
        /// <summary>
        /// Same rules as GetStoresByCity, applied to ListStores2 and ListStoresByCity2.
        /// </summary>
        public bool GetStoresByCity2(string city)
        {
            lststrbycity2 = new ObservableCollection<StoreLyt2>();
            bool result = false;
            try
            {
                if (ListStores2 != null)
                {
                    if (ListStores2.Count > 0)
                    {
                        var byCity = ListStores2.Where(x => x.Param5 == city).OrderBy(x => x.Status);
                        if (byCity != null)
                        {
                            foreach (var item in byCity)
                            {
                                lststrbycity2.Add(item);
                            }
                            ListStoresByCity2 = lststrbycity2;
                            result = true;
                        }
                    }
                }
                else
                {
                    if (ListStoresByCity2 == null)
                    {
                        ListStoresByCity2 = new ObservableCollection<StoreLyt2>();
                    }
                    StoreLyt2 st = new StoreLyt2();
                    st.PartitionKey = "an100gi";
                    st.RowKey = "Sample Market";
                    st.Param4 = "12 Sample Street, Sampleton";
                    st.Status = "Active";
                    st.Link = "https://store-sample.example/logos/icon.png?sp=r&st=2022-06-09T14:18:40Z&se=2090-06-09T22:18:40Z&spr=https&sv=2020-08-04&sr=c&sig=SAS_SIGNATURE_PLACEHOLDER";
                    ListStoresByCity2.Add(st);

                    result = true;
                }
            }
            catch (Exception x)
            {
                Error = "Error. Try again";
            }


            return result;
        }
        /// <summary>
        /// Always resets ListStoresByCity first. If the lookup returns a store with a PartitionKey,
        /// that store becomes the only list entry; otherwise the list stays empty and a placeholder
        /// goes into SelectedStore instead.
        /// </summary>
        public void SetSelectedStoreByDefault()
        {
            ListStoresByCity = new ObservableCollection<StoreLyt>();

            try
            {
                // GetStoreData catches its own errors and sets Error, so a failed lookup arrives
                // here as an object to test rather than as an exception.
                StoreLyt theStore = GetStoreData("an100gi");
                if (theStore != null && !string.IsNullOrEmpty(theStore.PartitionKey))
                {
                    ListStoresByCity.Add(theStore);
                }
                else
                {
                    SelectedStore = new StoreLyt("an100gi", "Sample Market");
                    SelectedStore.Link = "https://store-sample.example/logos/icon.png?sp=r&st=2022-06-09T14:18:40Z&se=2090-06-09T22:18:40Z&spr=https&sv=2020-08-04&sr=c&sig=SAS_SIGNATURE_PLACEHOLDER";
                    SelectedStore.Status = "Active";
                    SelectedStore.Param4 = "12 Sample Street";
                }
            }
            catch (Exception x)
            {
            }


        }

        /// <summary>
        /// The catch rethrows with throw;, so any service exception reaches the caller with its
        /// original stack trace.
        /// </summary>
        public void GetCustIdFromURL(string storeNo)
        {
            try
            {
                CustIdFromURL = mainDataServ.GetCustIdFromURL(storeNo);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Firebase method

        public async Task<bool> Signupfirebaseuser(string email, string password, string custNo, string webapi)
        {
            // Reports a FirebaseAuthException by its reason and any other failure by a fixed
            // message, returning false in both cases.
            bool result = false;
            try
            {
                result = await mainDataServ.SignUpFirebaseUser(email, password, custNo, webapi);
            }
            catch (FirebaseAuthException e)
            {
                Error = e.Reason.ToString();
            }
            catch (Exception)
            {
                Error = "Error, Try again.";
            }

            return result;
        }

        public async Task<bool> Verifyfirebaseuser(string email, string password, string webapi)
        {

            // EmailExist is assigned only on success, so after an exception the previous value is
            // returned.
            try
            {
                EmailExist = await mainDataServ.VerifyFirebaseUser(email, password, webapi);
            }
            catch (FirebaseAuthException e)
            {
                Error = e.Reason.ToString();
            }
            catch (Exception)
            {
                Error = "Error, Try again.";
            }
            return EmailExist;
        }

        //Delete account
        public async Task<bool> DeleteAcc(string webapi, CustLoyalty2 myUser, string email, string password)
        {
            // Signs in again with the given email and password to get a fresh ID token, then asks
            // the service to remove the account with it. An empty token returns false without
            // calling RemoveAcc, and any exception, such as a failed sign-in, goes to the caller.
            bool result = false;
            
            try
            {
                var authProvider = new FirebaseAuthProvider(new FirebaseConfig(webapi));
                var auth = await authProvider.SignInWithEmailAndPasswordAsync(email, password);
                var idToken = auth.FirebaseToken; // User's ID Token

                if (!string.IsNullOrEmpty(idToken))
                {
                    result = await mainDataServ.RemoveAcc(webapi, myUser, idToken);
                }
            }
            catch (Exception)
            {

                throw;
            }


            return result;
        }
    }
}
