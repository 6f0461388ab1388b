/*
 * Drives the customer's main loyalty screen: it refreshes the Firebase sign-in, reads the store's
 * settings and the customer's loyalty record, and turns them into display text, a barcode, offer
 * lists, hero images and level progress. The main load runs from GetStoreDataCommand or
 * RefreshCommand through executeMethod2 into GetMainScreenData2. That method must call
 * GetProfileInformationAndRefreshToken first, because it sets App.CustId. It then calls
 * DeserilizeData2, which fills the private link fields, visibility flags and PointValue, and only
 * then fetches the store and customer. MainUser2 and MainStore2 are set before
 * GetHeroImagesFromContainer, GetAttachCustOff and BuildShopperLvlProgress run, because those read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Auth;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Net.Http;
using Newtonsoft.Json;
using alroNex.Models;
using alroNex.Services;
using alroNex.Views;
using Xamarin.Forms;
using Plugin.DeviceInfo;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Essentials;
using Syncfusion.XForms.ProgressBar;

namespace alroNex.ViewModels
{
    /// <summary>
    /// Most properties this class sets but does not declare come from CustomerBase, which also
    /// supplies OnPropertyChanged. These include MainUser2, MainStore2, ProgBar, PointValue, the
    /// Flag properties, Error and myBarcodeFormat.
    /// </summary>
    class MainScreeVM : CustomerBase
    {
        /// <summary>
        /// Read only by GetMainScreenData, which skips all of its work unless both are non-null;
        /// the GetMainScreenData2 path uses App.CustId and MainUser2/MainStore2 instead.
        /// </summary>
        private Models.UserSett usr;
        private Models.StoreSett str;
        /// <summary>
        /// Raw values that DeserilizeData2 takes from the store's Param2 list, one per key such as
        /// FB or PTVAL; a key absent from the list leaves an empty string. The commands below open
        /// the URL fields, and most setting fields become bool properties, where empty or "0" means
        /// off.
        /// </summary>
        private string fb = "", tw = "", ig = "", yt = "", shop = "", email = "", tiktok = "", map = "", showpricechecker ="", targetprice="", showpointbar="", showbanner = "", web = "", webform = "", pointValue = "";
        private string showtgo = "", showsale = "", showtpr = "", showstr = "", showreward = "";

        private IStoreDataService mainDataServ;
        public Command GetStoreDataCommand { get; set; }
        /// <summary>
        /// Created once in the constructor and never replaced. GetMainOffers appends to it and then
        /// assigns this same instance to MainOffer, so both names refer to one collection and
        /// offers from earlier calls stay in it.
        /// </summary>
        private ObservableCollection<Offer> offerlst
        {
            get;
            set;
        }
        /// <summary>
        /// Each command built in the constructor reads its backing field when it runs, not when it
        /// is built. Links filled in by a later DeserilizeData2 are therefore the ones opened;
        /// before the first load they hold empty strings.
        /// </summary>
        public ICommand OpenWebCommandFB { get; set; }
        public ICommand OpenWebCommandTW { get; set; }
        public ICommand OpenWebCommandIG { get; set; }
        public ICommand OpenWebCommandYT { get; set; }
        public ICommand OpenWebCommandShop { get; set; }
        public ICommand OpenWebCommandEmail { get; set; }
        public ICommand OpenWebCommandTiktok { get; set; }
        public ICommand OpenWebCommandMap { get; set; }
        public ICommand OpenWebCommand { get; set; }
        public ICommand OpenWebCommandContactForm { get; set; }
        /// <summary>
        /// Builds commands and empty placeholder models only; no data is fetched until
        /// GetStoreDataCommand or RefreshCommand runs, so the first binding sees blank objects.
        /// </summary>
        public MainScreeVM()
        {

            // The same service instance serves GetMainScreenData2, GetItemMaster2 and
            // BuildShopperLvlProgress for the life of the view model.
            mainDataServ = DependencyService.Get<IStoreDataService>();
            // Goes through ExecuteGetstoredata2, which rethrows, rather than ExecuteGetstoredata,
            // which swallows errors.
            GetStoreDataCommand = new Command(async () => await ExecuteGetstoredata2());

            OpenWebCommandFB = new Command(async () => await Browser.OpenAsync(fb));
            OpenWebCommandTW = new Command(async () => await Browser.OpenAsync(tw));
            OpenWebCommandIG = new Command(async () => await Browser.OpenAsync(ig));
            OpenWebCommandYT = new Command(async () => await Browser.OpenAsync(yt));
            OpenWebCommandShop = new Command(async () => await Browser.OpenAsync(shop));
            OpenWebCommandTiktok = new Command(async () => await Browser.OpenAsync(tiktok));
            OpenWebCommandMap = new Command(async () => await Browser.OpenAsync(map));
            OpenWebCommand = new Command(async () => await Browser.OpenAsync(web));
            OpenWebCommandContactForm = new Command(async () => await Browser.OpenAsync(webform));

            // Opens the device mail composer addressed only to the value read from the EM key,
            // with a fixed subject and an empty body.
            OpenWebCommandEmail = new Command(async () => await SendEmailCust("Customer question", "", new List<string> { email }));

            // Non-null placeholders keep bindings from reading nulls before the first load.
            // GetMainScreenData2 replaces MainUser2 and MainStore2, while MainUser and MainStore
            // are replaced only on the GetMainScreenData path.
            MainUser = new Models.CustLoyalty();
            MainStore = new Models.StoreLyt();
            MainUser2 = new Models.CustLoyalty2();
            MainStore2 = new Models.StoreLyt2();

            MainOffer = new ObservableCollection<Offer>();
            offerlst = new ObservableCollection<Offer>();
            CustIndividualOffer = new ObservableCollection<Models.Offer>();

            // Starts empty because BuildShopperLvlProgress assigns its new list only while this
            // one has no items; on later loads it updates the existing items in place.
            ListLevelProgress = new ObservableCollection<LevelProg>();
            RefreshCommand = new Command(ExecuteRefreshCommand);
        }

        #region parameters for pull to refresh
        /// <summary>
        /// Backing field for the pull-to-refresh spinner; this class only ever clears it, after a
        /// refresh load finishes.
        /// </summary>
        bool isRefreshing = false;
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                // The name string must match the property name exactly, or the bound refresh view
                // never sees the change.
                OnPropertyChanged("IsRefreshing");
            }
        }
        public ICommand RefreshCommand { get; }
        /// <summary>
        /// async void because Command takes a plain Action. It awaits the whole GetMainScreenData2
        /// load through executeMethod2 and only then clears IsRefreshing, so the spinner stays up
        /// for the full load, including its two-second delay.
        /// </summary>
        async void ExecuteRefreshCommand()
        {
            Task mainmethod = executeMethod2();
            await mainmethod;
            if (mainmethod.IsCompleted)
                IsRefreshing = false;
        }
        #endregion


        /// <summary>
        /// Parses the customer's store settings into the private fields and bound flags; it needs
        /// App.CustId set first, which GetProfileInformationAndRefreshToken does. If the customer
        /// id is empty, the store data is null, or its PartitionKey or Param2 is empty, nothing
        /// changes and the fields keep their values from the previous load. flag is never set, so
        /// the result is false on every path and callers only await it.
        /// </summary>
        async Task<bool> DeserilizeData2()
        {
            bool flag = false;

            if (!string.IsNullOrEmpty(App.CustId))
            {
                StoreLyt2 data = DataHelper.GetStoreData2(DataHelper.GetStoreIdFromCustId());
                if (data != null)
                {
                    if (!string.IsNullOrEmpty(data.PartitionKey))
                    {
                        if (!string.IsNullOrEmpty(data.Param2))
                        {
                            // Example: Param2 "FB,fbpage;PTVAL,50;TGP,1" gives fb = "fbpage",
                            // pointValue = "50" and targetprice = "1". Every key not listed, such
                            // as YT, becomes an empty string.
                            fb = GetSocialLink(data.Param2, "FB");
                            tw = GetSocialLink(data.Param2, "TW");
                            ig = GetSocialLink(data.Param2, "IG");
                            yt = GetSocialLink(data.Param2, "YT");
                            shop = GetSocialLink(data.Param2, "SH");
                            email = GetSocialLink(data.Param2, "EM");
                            tiktok = GetSocialLink(data.Param2, "TT");
                            map = GetSocialLink(data.Param2, "MP");
                            web = GetSocialLink(data.Param2, "WEB");
                            webform = GetSocialLink(data.Param2, "FORM");
                            showpricechecker = GetSocialLink(data.Param2, "PCHK");
                            targetprice = GetSocialLink(data.Param2, "TGP");
                            showpointbar = GetSocialLink(data.Param2, "PTBAR");
                            pointValue = GetSocialLink(data.Param2, "PTVAL");

                            // PTVAL is the points-per-dollar figure that GetMainScreenData2 reads
                            // before converting the balance. "50" is kept as it is, while a
                            // missing, blank or "0" value falls back to "100", so a missing
                            // setting becomes 100, not 0.
                            if (!string.IsNullOrWhiteSpace(pointValue) && pointValue != "0")
                            {
                                PointValue = pointValue;
                            }
                            else
                            {
                                PointValue = "100"; //default
                            }

                            // Rule shared by the pairs below: empty, whitespace or "0" turns the
                            // flag off, and any other value turns it on, since the else-if's first
                            // test is true whenever the first if failed. So fb = "1" and fb = a
                            // page address both give FlagFB true.
                            if (string.IsNullOrWhiteSpace(fb) || fb == "0") FlagFB = false;
                            else if (!string.IsNullOrWhiteSpace(fb) || fb == "1") FlagFB = true;

                            if (string.IsNullOrWhiteSpace(web) || web == "0") FlagWeb = false;
                            else if (!string.IsNullOrWhiteSpace(web) || web == "1") FlagWeb = true;

                            if (string.IsNullOrWhiteSpace(webform) || webform == "0") FlagWebForm = false;
                            else if (!string.IsNullOrWhiteSpace(webform) || webform == "1") FlagWebForm = true;

                            if (string.IsNullOrWhiteSpace(yt) || yt == "0") FlagYT = false;
                            else if (!string.IsNullOrWhiteSpace(yt) || yt == "1") FlagYT = true;

                            if (string.IsNullOrWhiteSpace(tw) || tw == "0") FlagTW = false;
                            else if (!string.IsNullOrWhiteSpace(tw) || tw == "1") FlagTW = true;

                            if (string.IsNullOrWhiteSpace(shop) || shop == "0") FlagSH = false;
                            else if (!string.IsNullOrWhiteSpace(shop) || shop == "1") FlagSH = true;

                            if (string.IsNullOrWhiteSpace(ig) || ig == "0") FlagIG = false;
                            else if (!string.IsNullOrWhiteSpace(ig) || ig == "1") FlagIG = true;

                            if (string.IsNullOrWhiteSpace(email) || email == "0") FlagEM = false;
                            else if (!string.IsNullOrWhiteSpace(email) || email == "1") FlagEM = true;

                            if (string.IsNullOrWhiteSpace(tiktok) || tiktok == "0") FlagTT = false;
                            else if (!string.IsNullOrWhiteSpace(tiktok) || tiktok == "1") FlagTT = true;

                            if (string.IsNullOrWhiteSpace(showpricechecker) || showpricechecker == "0") FlagPCHK = false;
                            else if (!string.IsNullOrWhiteSpace(showpricechecker) || showpricechecker == "1") FlagPCHK = true;

                            // IsTargetPrice later makes GetItemMaster2 pass a store id along with
                            // the price lookup.
                            if (string.IsNullOrWhiteSpace(targetprice) || targetprice == "0") IsTargetPrice = false;
                            else if (!string.IsNullOrWhiteSpace(targetprice) || targetprice == "1") IsTargetPrice = true;

                            // Unlike the pairs above, this one uses &&, so ShowPointBar turns on
                            // only for exactly "1". Any other non-empty value, such as "yes",
                            // leaves ShowPointBar as it was.
                            if (string.IsNullOrWhiteSpace(showpointbar) || showpointbar == "0") ShowPointBar = false;
                            else if (!string.IsNullOrWhiteSpace(showpointbar) && showpointbar == "1") ShowPointBar = true;
                        }
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// Hands a message to the platform mail composer. A device without mail support, or any
        /// other failure, is caught and dropped, so the caller gets no error and nothing is written
        /// to Error.
        /// </summary>
        public async Task SendEmailCust(string subject, string body, List<string> recipients)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients
                };

                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs the GetMainScreenData path and discards any exception, so a caller cannot tell a
        /// failure from success.
        /// </summary>
        public async Task ExecuteGetstoredata()
        {
            try
            {
                await executeMethod();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs the GetMainScreenData2 path; unlike ExecuteGetstoredata it rethrows, so exceptions
        /// reach the command that invoked it.
        /// </summary>
        public async Task ExecuteGetstoredata2()
        {
            try
            {
                await executeMethod2();
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        /// <summary>
        /// Shows the progress indicator around one GetMainScreenData call. The awaited task is held
        /// as a plain Task, so its bool result is not read and flag only reports that the call
        /// finished without throwing.
        /// </summary>
        private async Task<bool> executeMethod()
        {
            var flag = false;

            ProgBar = true;
            Task data = GetMainScreenData(); //start
            await data; //wait for ...        
            if (data.IsCompleted)
            {
                ProgBar = false;
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// Same wrapper around GetMainScreenData2, shared by GetStoreDataCommand and the
        /// pull-to-refresh handler. ProgBar is cleared here, and also in GetMainScreenData2's
        /// catch.
        /// </summary>
        private async Task<bool> executeMethod2()
        {
            var flag = false;

            ProgBar = true;

            Task data = GetMainScreenData2(); //start
            await data; //wait for ...        
            if (data.IsCompleted)
            {
                ProgBar = false;
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// Loads the customer through usr, str and the DataHelper table helpers, filling MainUser
        /// and MainStore. It formats the same fields as GetMainScreenData2 but does no token
        /// refresh, point conversion, barcode image, hero images or level progress. Any exception
        /// is caught and returns false.
        /// </summary>
        public async Task<bool> GetMainScreenData() //old
        {
            // Every call waits two seconds before doing any work; GetMainScreenData2 does the
            // same.
            await Task.Delay(2000);
            bool flag = false;
            try
            {
                ProgBar = true;
                if (usr != null && str != null)
                {
                    // Only the first entry of usr.Userstt is used; an empty list throws and ends
                    // in the catch below with false.
                    Models.StoreLyt stor = DataHelper.GetStoreData(usr.Userstt[0].StoreId);
                    Models.CustLoyalty c = await DataHelper.GetUser(usr.Userstt[0].StoreId, usr.Userstt[0].CustomerId, stor.MainTableName);

                    if (c != null && stor != null)
                    {
                        if (!string.IsNullOrWhiteSpace(c.PartitionKey) && !string.IsNullOrWhiteSpace(stor.PartitionKey))
                        {
                            // The device token goes to the shared DataHelper.PushNotTbl table with
                            // status RF, before any field is formatted.
                            await SaveNotifToken(stor.PartitionKey, c.RowKey, DataHelper.PushNotTbl, "RF");

                            // cloy is the same object as c, not a copy, so each assignment below
                            // edits the fetched record itself. That is also why setting
                            // c.ShopperLvl further down shows up in MainUser.
                            CustLoyalty cloy = c;
                            if (!string.IsNullOrWhiteSpace(c.CurrentPointBalance))
                            {
                                cloy.CurrentPointBalance = c.CurrentPointBalance;
                            }
                            else
                            {
                                // A missing balance is shown as "0" rather than blank.
                                cloy.CurrentPointBalance = "0";
                            }

                            // A parseable date gives "Member Since " plus its four-digit year. A
                            // year of 1900 counts as no date, and a null or unparseable value also
                            // yields "Member Since: na".
                            if (c.DateReg != null)
                            {
                                DateTime l2;
                                if (DateTime.TryParse(c.DateReg, out l2))
                                {
                                    if (l2.Year != 1900)
                                        cloy.DateReg = "Member Since " + l2.Year.ToString();
                                    else
                                    {
                                        cloy.DateReg = "Member Since: na";
                                    }
                                }
                                else
                                {
                                    cloy.DateReg = "Member Since: na";
                                }
                            }
                            else
                            {
                                cloy.DateReg = "Member Since: na";
                            }

                            cloy.FullName = DataHelper.GetFirstName(c.FullName);
                            // Same rule as DateReg: a parsed date outside year 1900 becomes the
                            // short date in the device culture, and anything else becomes "na".
                            if (c.Lastvisit != null)
                            {
                                DateTime l;
                                if (DateTime.TryParse(c.Lastvisit, out l))
                                {
                                    if (l.Year != 1900) cloy.Lastvisit = l.ToShortDateString();
                                    else
                                    {
                                        cloy.Lastvisit = "na";
                                    }
                                }
                                else
                                {
                                    cloy.Lastvisit = "na";
                                }
                            }
                            else
                            {
                                cloy.Lastvisit = "na";
                            }
                            // An empty key becomes "na", which is two characters long, so the
                            // barcode rules below leave myBarcodeFormat unchanged for it.
                            if (!string.IsNullOrWhiteSpace(c.RowKey))
                                cloy.RowKey = c.RowKey;
                            else
                                cloy.RowKey = "na";

                            if (string.IsNullOrWhiteSpace(c.ShopperLvl))
                                c.ShopperLvl = "na";

                            //finally assign the result to Parameter
                            MainUser = cloy;
                            MainStore = stor;

                            // Barcode text rule for this path: a key that starts with 4 and is
                            // longer than 10 characters is used as it is, and any 10-character key
                            // gets a 4 in front, so "1234567890" becomes "41234567890". Other
                            // lengths keep myBarcodeFormat from earlier, and CustomerCodeUI adds a
                            // leading #.
                            if (!string.IsNullOrEmpty(cloy.RowKey))
                            {
                                if (cloy.RowKey.StartsWith("4") && cloy.RowKey.Length > 10)
                                {
                                    myBarcodeFormat = cloy.RowKey;

                                }
                                else if (cloy.RowKey.Length == 10)
                                {
                                    myBarcodeFormat = "4" + cloy.RowKey;

                                }
                                CustomerCodeUI = "#" + myBarcodeFormat;
                            }

                            // Param1 serves as the image link template and Param2 as the key list,
                            // but GetAttachCustOff reads MainUser2 and MainStore2, not the
                            // MainUser and MainStore set just above.
                            await GetAttachCustOff(MainStore.Param1, MainStore.Param2);
                            flag = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // No message goes to Error here; the caller sees only the false result and the
                // hidden progress bar.
                flag = false;
                ProgBar = false;
            }
            return flag;
        }
        /// <summary>
        /// Full load for the screen, in a fixed order: token refresh, settings, store and customer
        /// fetch, push token, field formatting, barcode image, hero images, targeted offers, then
        /// level progress. An exception from any step is caught below, leaves the remaining steps
        /// undone and returns false; true means every step finished.
        /// </summary>
        public async Task<bool> GetMainScreenData2() //new
        {
            await Task.Delay(2000);
            bool flag = false;
            try
            {
                ProgBar = true;
                // Must run first: it sets App.CustId, which DeserilizeData2 and the check a few
                // lines below depend on. It also marks IsOnline false when there is no internet.
                Task refreshAuthToken = GetProfileInformationAndRefreshToken();
                await refreshAuthToken;
                // This class only ever sets IsOnline to false, on the no-internet branch of the
                // token step.
                if (refreshAuthToken.IsCompleted && IsOnline)
                {
                    // Runs before the fetch so that PointValue holds the points-per-dollar setting
                    // when the balance is converted below, since that conversion overwrites
                    // PointValue with a dollar string.
                    Task ds = DeserilizeData2();
                    await ds;
                    if (ds.IsCompleted)
                    {
                        var storeid = DataHelper.GetStoreIdFromCustId();
                        if (!string.IsNullOrEmpty(storeid) && !string.IsNullOrEmpty(App.CustId))
                        {
                            // Store row and customer row both come from the store-data service;
                            // the customer is looked up by App.CustPk and App.CustId in the
                            // store's main table.
                            StoreLyt2 stor = mainDataServ.GetStoreData2(storeid);
                            Models.CustLoyalty2 c = await mainDataServ.GetUser2(App.CustPk, App.CustId, stor.MainTableName);

                            if (c != null && stor != null)
                            {
                                if (!string.IsNullOrWhiteSpace(c.PartitionKey) && !string.IsNullOrWhiteSpace(stor.PartitionKey))
                                {
                                    // Device rows live in a per-store table named after the main
                                    // table, so a main table "Abc" gives "AbcDevice".
                                    string devicetbl = stor.MainTableName + "Device";
                                    await SaveNotifToken2(stor.PartitionKey, c.RowKey, devicetbl, "RF");

                                    CustLoyalty2 cloy = c;
                                    // Example: PointValue "100" parses to 100 and is passed with
                                    // the fuel balance to ConvertPointsToDollarAmount, whose
                                    // string then replaces PointValue. A non-numeric PointValue
                                    // parses to 0, and 0 is passed.
                                    if (!string.IsNullOrWhiteSpace(c.FuelPointBalance))
                                    {
                                        cloy.FuelPointBalance = c.FuelPointBalance;

                                        //finding dollar amount.
                                        int result = 0;
                                        int.TryParse(PointValue, out result);
                                        PointValue = DataHelper.ConvertPointsToDollarAmount(cloy.FuelPointBalance, result);
                                    }
                                    else
                                    {
                                        // Without a fuel balance, both balances show "0" and the
                                        // dollar text is fixed at "$0.00".
                                        cloy.CurrentPointBalance = "0";
                                        cloy.FuelPointBalance = "0";

                                        PointValue = "$0.00";
                                    }

                                    if (c.DateReg != null)
                                    {
                                        DateTime l2;
                                        if (DateTime.TryParse(c.DateReg, out l2))
                                        {
                                            if (l2.Year != 1900)
                                                cloy.DateReg = "Member Since " + l2.Year.ToString();
                                            else
                                            {
                                                cloy.DateReg = "Member Since: na";
                                            }
                                        }
                                        else
                                        {
                                            cloy.DateReg = "Member Since: na";
                                        }
                                    }
                                    else
                                    {
                                        cloy.DateReg = "Member Since: na";
                                    }

                                    cloy.FullName = DataHelper.GetFirstName(c.FullName);
                                    // Taken before the empty-value fallback further down, so
                                    // CustKeyBarcodeFormat can stay empty even when
                                    // MainStore2.BarcodeSett becomes "128".
                                    CustKeyBarcodeFormat = stor.BarcodeSett;
                                    if (c.Lastvisit != null)
                                    {
                                        DateTime l;
                                        if (DateTime.TryParse(c.Lastvisit, out l))
                                        {
                                            if (l.Year != 1900) cloy.Lastvisit = l.ToShortDateString();
                                            else
                                            {
                                                cloy.Lastvisit = "na";
                                            }
                                        }
                                        else
                                        {
                                            cloy.Lastvisit = "na";
                                        }
                                    }
                                    else
                                    {
                                        cloy.Lastvisit = "na";
                                    }
                                    if (!string.IsNullOrWhiteSpace(c.RowKey))
                                        cloy.RowKey = c.RowKey;
                                    else
                                        cloy.RowKey = "na";

                                    if (string.IsNullOrWhiteSpace(c.ShopperLvl))
                                        c.ShopperLvl = "na";

                                    //finally assign the result to Parameter
                                    MainUser2 = cloy;
                                    MainStore2 = stor;

                                    // Barcode text rule for this path: a key that starts with 4
                                    // and is longer than 10 characters is kept. A 10-character key
                                    // not starting with 4 gets a 4 in front ("1234567890" becomes
                                    // "41234567890"), and a 10-character key already starting with
                                    // 4 is kept. Any other length, including "na", keeps the
                                    // previous myBarcodeFormat.
                                    if (!string.IsNullOrEmpty(cloy.RowKey))
                                    {
                                        if (cloy.RowKey.StartsWith("4") && cloy.RowKey.Length > 10)
                                        {
                                            myBarcodeFormat = cloy.RowKey;

                                        }
                                        else if (cloy.RowKey.Length == 10 && !cloy.RowKey.StartsWith("4"))
                                        {
                                            myBarcodeFormat = "4" + cloy.RowKey;

                                        }
                                        else if (cloy.RowKey.Length == 10 && cloy.RowKey.StartsWith("4"))
                                        {
                                            myBarcodeFormat = cloy.RowKey;
                                        }
                                        CustomerCodeUI = "#" + myBarcodeFormat;
                                    }

                                    //added this to deselect default barcode setting if 'value' is accidently empty in azure cell.
                                    if (string.IsNullOrEmpty(MainStore2.BarcodeSett))
                                        MainStore2.BarcodeSett = "128";

                                    //start buiding barcode
                                    var myCustBarcode = "https://barcodeapi.org/api/" + MainStore2.BarcodeSett + "/" + myBarcodeFormat;
                                    // The image link puts the symbology from BarcodeSett and the
                                    // customer code in the path of a public barcode web API.
                                    // LinkBarcode and the saved image are built from the same
                                    // address.
                                    LinkBarcode = myCustBarcode;

                                    // A failed download throws into the catch below, so hero
                                    // images, offers and level progress are all skipped for this
                                    // load.
                                    byte[] bytes = await ImageService.DownloadImage(myCustBarcode);
                                    string filename = "alroNexCustomerKey"; //filename can only be "alroNexCustomerKey" because it is in file //Page AttachmentCode
                                    ImageService.SaveToDisk(filename, bytes); //save to device, this is for my code page

                                    // GetHeroImagesFromContainer catches its own errors and only
                                    // sets Error, so a hero failure does not stop the two calls
                                    // after it. GetAttachCustOff and BuildShopperLvlProgress
                                    // rethrow.
                                    await GetHeroImagesFromContainer(MainStore2.Param1, MainStore2.Param2);
                                    await GetAttachCustOff(MainStore2.Param1, MainStore2.Param2);
                                    // Awaited, so a failed level load reaches the catch below and
                                    // the load reports it.
                                    await BuildShopperLvlProgress();
                                    flag = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by a failure in any step above, including the token refresh; ProgBar is
                // hidden but Error is not set here.
                flag = false;
                ProgBar = false;
            }
            return flag;
        }
        private async Task<bool> IsConnected()
        {
            NetworkAccess current = Connectivity.NetworkAccess;

            bool flag = true;
            try
            {
                if (current != NetworkAccess.Internet)
                {
                    flag = false;
                    IsOnline = false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return flag;
        }
        /// <summary>
        /// Uses MainStore2, which the current load path fills. Each failure type sets its own message
        /// in Error.
        /// </summary>
        public void PlacePhoneCall()
        {
            try
            {
                PhoneDialer.Open(MainStore2.Phone);
            }
            catch (ArgumentNullException anEx)
            {
                Error = " Number was null";
            }
            catch (FeatureNotSupportedException ex)
            {
                Error = "Phone Dialer is not supported on this devicel";
            }
            catch (Exception ex)
            {
                Error = "Error. Try again.";
            }
        }
        /// <summary>
        /// Builds the reward offer list shown in MainOffer. It finds the MAINOFFER container name
        /// in offernames, lists that container's files, and loads every store offer from the main
        /// table name plus "Offer". It keeps App offers in the point program that are either free
        /// with a positive point cost or carry a non-zero discount. Needs MainStore2 and MainUser2
        /// loaded; errors are rethrown.
        /// </summary>
        public async Task<bool> GetMainOffers(string linktemplate, string offernames)
        {
            bool flag = false;
            var mainoff = "";
            try
            {
                if (!string.IsNullOrWhiteSpace(offernames))
                {
                    // Every entry must contain a comma, or reading arrimg[1] throws and the
                    // exception propagates. The first entry keyed exactly MAINOFFER wins, so
                    // "hero,h1;MAINOFFER,m1" gives "m1".
                    var baselink = offernames.Split(';'); //format = COKE,coke0813195121;KNORR,knorr0813195136;hero,hero0826145056

                    foreach (var img in baselink)
                    {
                        string[] arrimg = img.Split(',');
                        Tuple<string, string> imgtup = new Tuple<string, string>(arrimg[0], arrimg[1]);
                        if (imgtup.Item1 == "MAINOFFER")
                        {
                            mainoff = imgtup.Item2;
                            break;
                        }
                    }
                    //now ready to pull myimage list from blob container.
                    flag = true;
                }

                // mainoff stays empty when offernames is blank or has no MAINOFFER entry, and is
                // passed on as it is.
                var myfilenames = await DataHelper.GetListOfferFromBlob(mainoff);
                var offertbl = MainStore2.MainTableName + "Offer";
                ObservableCollection<OfferBaseAz2> offerfrmAZ = await DataHelper.GetOfferData2(MainUser2.PartitionKey, offertbl); //all offer available for store

                var filteroffer1 = offerfrmAZ.Where(t => t.Cat == "App" && t.ReedPointProg == 1 && t.ReedFreePoint > 0 && t.FlagFree == 1); //10pts free
                var filteroffer2 = offerfrmAZ.Where(x => x.Cat == "App" && x.ReedPointProg == 1 && x.FlagDisc == 1 && !string.IsNullOrWhiteSpace(x.ReedDiscValue) && x.ReedDiscValue != "0"); //20% off
                // An offer matching both filters appears twice in resultoffer, but the inner loop
                // stops at the first RowKey match, so each file adds at most one Offer.
                var resultoffer = filteroffer1.Concat(filteroffer2);
                if (resultoffer != null && resultoffer.Count() > 0)
                {

                    // Example: a file "x7.png" matches the offer whose RowKey is "x7". The outer
                    // loop stops once offerlst holds more than 20 offers, so a run can end at 21.
                    foreach (var img in myfilenames)
                    {
                        string key = img.Replace(".png", "");
                        foreach (OfferBaseAz2 x in resultoffer)
                        {
                            if (x.RowKey == key)
                            {
                                Offer offer = new Offer();
                                offer.Title = x.ItemName;
                                // Because of the filters, every offer here has FlagFree or
                                // FlagDisc equal to 1, so one of these three labels is always set.
                                if (x.FlagFree == 1 && x.FlagDisc == 0)
                                {
                                    offer.Desc = "Free"; //get form AZ
                                }
                                else if (x.FlagFree == 0 && x.FlagDisc == 1)
                                {
                                    offer.Desc = "Discount"; //get form AZ
                                }
                                else if (x.FlagFree == 1 && x.FlagDisc == 1)
                                {
                                    offer.Desc = "Free-Discount"; //get form AZ
                                }
                                offer.ReedFreePoint = x.ReedFreePoint;
                                offer.ReedDiscValue = x.ReedDiscValue;
                                offer.ReedDiscountPoint = x.ReedDiscountPoint;

                                // The template must carry the literal placeholder [img.png]; the
                                // file name, extension included, replaces it.
                                offer.ImgLink = linktemplate.Replace("[img.png]", img);
                                offer.FlagDisc = x.FlagDisc;
                                offer.FlagFree = x.FlagFree;

                                offerlst.Add(offer);
                                break;
                            }
                        }
                        if (offerlst.Count > 20) break;
                    }
                }
                MainOffer = offerlst;
                
                // ShowReward is only switched off here, when nothing matched; it is never switched
                // on in this class.
                if (offerlst.Count <= 0)
                    ShowReward = false;
            }
            catch (Exception ex)
            {
                throw;
            }

            return flag;
        }
        /// <summary>
        /// Builds the customer's personal offer list from MainUser2.Parm1, a comma list of offer
        /// row keys, and sets ShowTgo to whether any were found. Blank Parm1, or "NA" in any case,
        /// clears ShowTgo and leaves CustIndividualOffer unchanged. flag only reports whether
        /// offernames was non-blank. Errors are rethrown into GetMainScreenData2's catch.
        /// </summary>
        public async Task<bool> GetAttachCustOff(string linktemplate, string offernames)
        {
            bool flag = false;


            ObservableCollection<Offer> tgocst = new ObservableCollection<Offer>();
            try
            {
                if (!string.IsNullOrWhiteSpace(MainUser2.Parm1) && MainUser2.Parm1.ToUpper() != "NA")
                {

                    // Split always returns at least one element, so the check below passes for any
                    // non-blank Parm1. "111,222" gives two keys, and a space after a comma becomes
                    // part of the next key.
                    string[] upclst = MainUser2.Parm1.Split(',');
                    if (upclst != null && upclst.Count() > 0)
                    {
                        var mainoff = "";

                        if (!string.IsNullOrWhiteSpace(offernames))
                        {
                            var baselink = offernames.Split(';'); //format = COKE,coke0813195121;KNORR,knorr0813195136;hero,hero0826145056

                            foreach (var img in baselink)
                            {
                                string[] arrimg = img.Split(',');
                                Tuple<string, string> imgtup = new Tuple<string, string>(arrimg[0], arrimg[1]);
                                if (imgtup.Item1 == "MAINOFFER")
                                {
                                    mainoff = imgtup.Item2;
                                    break;
                                }
                            }

                            flag = true;
                        }

                        var offertbl = MainStore2.MainTableName + "Offer";
                        var offerfrmAZ = await DataHelper.GetOfferData2(MainUser2.PartitionKey, offertbl); //all offer available for store

                        // Keeps only App offers in the EC main category whose RowKey exactly
                        // equals one of the customer's keys. ToList runs the query once, so the
                        // count and the loop below reuse the same results.
                        var resultoffer = offerfrmAZ.Where(t => t.Cat == "App" && t.MainCat == "EC" && upclst.Contains(t.RowKey)).ToList();
                        if (resultoffer != null && resultoffer.Count() > 0)
                        {

                            foreach (OfferBaseAz2 upc in resultoffer)
                            {
                                // These offers get no image link and are always labelled Discount,
                                // whatever their flags.
                                Offer offer = new Offer();
                                offer.Title = upc.ItemName;

                                offer.Desc = "Discount";
                                offer.ReedFreePoint = upc.ReedFreePoint;
                                offer.ReedDiscValue = upc.ReedDiscValue;
                                offer.ReedDiscountPoint = upc.ReedDiscountPoint;
                                offer.FlagDisc = upc.FlagDisc;
                                offer.FlagFree = upc.FlagFree;

                                tgocst.Add(offer);
                                // Stops after the 21st offer.
                                if (tgocst.Count > 20) break;
                            }
                        }
                    }
                    // A new collection replaces CustIndividualOffer on each call, so results never
                    // pile up across loads, unlike offerlst in GetMainOffers.
                    CustIndividualOffer = tgocst;
                    if (CustIndividualOffer.Count > 0)
                        ShowTgo = true;
                    else
                        ShowTgo = false;
                }
                else
                {
                    ShowTgo = false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return flag;
        }
        /// <summary>
        /// Fills ListHeroImg with one Offer per file in the hero folder of the MAINOFFER container,
        /// each built by CreateHeroImg. It returns true only when at least one image was added;
        /// with none, ListHeroImg keeps its previous value. Any exception is caught and reported
        /// through Error, including one from an offernames entry without a comma, so the caller
        /// carries on.
        /// </summary>
        public async Task<bool> GetHeroImagesFromContainer(string linktemplate, string offernames)
        {
            bool flag = false;
            var mainoff = "";
            List<Offer> offerlist = new List<Offer>();
            try
            {
                if (!string.IsNullOrWhiteSpace(offernames))
                {
                    var baselink = offernames.Split(';'); //format = COKE,coke0813195121;KNORR,knorr0813195136;hero,hero0826145056

                    foreach (var img in baselink)
                    {
                        string[] arrimg = img.Split(',');
                        Tuple<string, string> imgtup = new Tuple<string, string>(arrimg[0], arrimg[1]);
                        if (imgtup.Item1 == "MAINOFFER")
                        {
                            mainoff = imgtup.Item2;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(mainoff))
                    {
                        // The second argument selects the hero folder; GetMainOffers calls the
                        // same helper without it.
                        var myfilenames = await DataHelper.GetListOfferFromBlob(mainoff, "hero");
                        if (myfilenames != null && myfilenames.Count > 0)
                        {
                            foreach (string img in myfilenames)
                            {
                                Offer offer = CreateHeroImg(img, linktemplate);
                                offerlist.Add(offer);
                            }

                            if (offerlist.Count > 0)
                            {
                                ListHeroImg = offerlist;
                                flag = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error = "Error getting hero images";
            }
            return flag;
        }
        /// <summary>
        /// Turns one hero file name into an Offer by counting underscores. None gives an image with
        /// the hero panel hidden, and one gives an image with price and end date hidden. Two add
        /// Title and ActivePrice, and three add Title, ActivePrice and a bracketed CondiDesc. Four
        /// or more leave an Offer with no image link. Each link gets the current UTC tick count
        /// appended, so every build yields a different address.
        /// </summary>
        Offer CreateHeroImg(string imgInfo, string linktemplate)
        {
            Offer offer = new Offer();
            try
            {
                if (!string.IsNullOrEmpty(imgInfo))
                {

                    if (imgInfo.Contains('_'))
                    {
                        int underscores = imgInfo.Count(c => c == '_');
                        var imginfor = imgInfo.Split('_'); //MATLOT_SingleOffer20000UP_.09
                        if (underscores == 1)
                        {
                            Tuple<string> lot = new Tuple<string>(imginfor[1]);
                            var link = linktemplate.Replace("[img.png]", imgInfo);
                            string ticks = DateTime.UtcNow.Ticks.ToString();
                            // The timestamp is appended with & rather than ?, which fits a
                            // template that already has a query string.
                            var linktime = link + "&timestamp=" + ticks;
                            offer.ImgLink = linktime;
                            offer.ShowHeroImgPrice = false;
                            offer.ShowHeroImgEndDate = false;
                        }
                        else if (underscores == 2)
                        {
                            // Example: "BRAND_Coffee Deal_.99.png" splits into BRAND, Coffee Deal
                            // and .99.png, giving Title "Coffee Deal" and ActivePrice ".99".
                            Tuple<string, string> lot = new Tuple<string, string>(imginfor[1], imginfor[2]);
                            var link = linktemplate.Replace("[img.png]", imgInfo);
                            string ticks = DateTime.UtcNow.Ticks.ToString();
                            var linktime = link + "&timestamp=" + ticks;
                            offer.ImgLink = linktime;

                            offer.ActivePrice = lot.Item2.Replace(".png", ""); //to establish point program only

                            // Titles over 20 characters are cut to their first 19, so a
                            // 25-character name becomes 19 characters while a 20-character one
                            // stays whole.
                            if (lot.Item1.Length <= 20)
                            {
                                offer.Title = lot.Item1;
                            }
                            else
                            {
                                offer.Title = lot.Item1.Substring(0, 19);
                            }

                            offer.ShowHeroImgEndDate = false;

                        }
                        else if (underscores == 3)
                        {
                            Tuple<string, string, string> lot = new Tuple<string, string, string>(imginfor[1], imginfor[2], imginfor[3]);
                            var link = linktemplate.Replace("[img.png]", imgInfo);
                            string ticks = DateTime.UtcNow.Ticks.ToString();
                            var linktime = link + "&timestamp=" + ticks;
                            offer.ImgLink = linktime;

                            // With three underscores the price segment has no extension to strip;
                            // the extension sits on the last segment. For example,
                            // "A_Deal_.50_Until Friday.png" gives CondiDesc " (Until Friday)".
                            offer.ActivePrice = lot.Item2; //to establish point program only

                            if (lot.Item1.Length <= 20)
                            {
                                offer.Title = lot.Item1;
                            }
                            else
                            {
                                offer.Title = lot.Item1.Substring(0, 19);
                            }

                            offer.CondiDesc = " (" + lot.Item3.Replace(".png", "") + ")"; //(Until 01/05/2020)
                        }

                    }
                    else
                    {
                        var link = linktemplate.Replace("[img.png]", imgInfo);
                        string ticks = DateTime.UtcNow.Ticks.ToString();
                        var linktime = link + "&timestamp=" + ticks;
                        offer.ImgLink = linktime;
                        offer.ShowHeroImgPanel = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return offer;
        }
        /// <summary>
        /// Looks up one key in a list of key,value pairs separated by semicolons. The match is
        /// case-sensitive and the first match wins; an absent key or a blank list gives "".
        /// Example: "FB,page1;YT,chan2" with name "YT" gives "chan2". Only the text up to a second
        /// comma is returned. Every entry, including an empty one after a trailing semicolon, must
        /// contain a comma, or an IndexOutOfRangeException propagates.
        /// </summary>
        public string GetSocialLink(string baselink, string name)
        {
            string link = "";
            if (!string.IsNullOrWhiteSpace(baselink))
            {
                var arrlink = baselink.Split(';'); //format = tw,https://twitter;ig,https://instagram

                foreach (var lnk in arrlink)
                {
                    string[] lnklst = lnk.Split(','); //format = tw,https://twitter
                    Tuple<string, string> lnktup = new Tuple<string, string>(lnklst[0], lnklst[1]);
                    if (lnktup.Item1 == name)
                    {
                        link = lnktup.Item2;
                        break;
                    }
                }
            }
            return link;
        }
        /// <summary>
        /// Only the name "FB" has an effect: it replaces OpenWebCommandFB with a command that opens
        /// the given link. Every other name is ignored.
        /// </summary>
        public async void NavigateToSocial(string socialname, string link)
        {
            if (socialname == "FB")
            {

                OpenWebCommandFB = new Command(async () => await Browser.OpenAsync(link));
            }

        }

        /// <summary>
        /// Looks up one item price through DataHelper, stores it in ItemPrice and returns true when
        /// the result has an item name. On an exception it sets Error, clears the indicator and
        /// returns false.
        /// </summary>
        public async Task<bool> GetItemMaster(string pk, string upc, string tblname)
        {
            bool flag = false;

            ProgBarItemPrice = true;
            var price = new ItemAz();
            try
            {
                price = await DataHelper.GetItemPrice(pk, upc, tblname);
                ItemPrice = price;
                ProgBarItemPrice = false;

                if (!string.IsNullOrWhiteSpace(price.ItemName))
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                Error = "Error. Try again";
                ProgBarItemPrice = false;
            }

            return flag;
        }

        /// <summary>
        /// Price lookup through the store-data service. IsTargetPrice, set from the TGP store
        /// setting, chooses whether a store id is sent along. Returns true when the found item has
        /// a name.
        /// </summary>
        public async Task<bool> GetItemMaster2(string pk, string upc, string tblname)
        {
            bool flag = false;

            ProgBarItemPrice = true;
            var price = new ItemAz2();
            try
            {
                if (IsTargetPrice)
                {
                    // The store id is "0" plus the third and fourth characters of App.CustId, so
                    // "AB12345" gives "012". A customer id shorter than four characters throws and
                    // ends in the catch with Error set.
                    string storeid = "0" + App.CustId.Substring(2, 2);
                    price = await mainDataServ.GetItemPrice2("host901", upc, tblname, storeid);
                    ItemPrice2 = price;
                    // ProgBarItemPrice is cleared here on success, and in the catch after an
                    // exception, where Error is set.
                    ProgBarItemPrice = false;

                    if (!string.IsNullOrWhiteSpace(price.ItemName))
                    {
                        flag = true;
                    }
                }
                else
                {
                    price = await mainDataServ.GetItemPrice2("host901", upc, tblname);
                    ItemPrice2 = price;
                    ProgBarItemPrice = false;

                    if (!string.IsNullOrWhiteSpace(price.ItemName))
                    {
                        flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Error = "Error. Try again";
                ProgBarItemPrice = false;
            }

            return flag;
        }

        /// <summary>
        /// Writes the device's push token for the GetMainScreenData path only when the stored token
        /// is blank or differs from App.PushNotifToken, and App.PushNotifToken is present.
        /// VerifyDeviceStatus runs before the try, so its exceptions reach the caller, while
        /// failures inside the try are dropped and return false.
        /// </summary>
        public async Task<bool> SaveNotifToken(string storeid, string custid, string devicetbl, string status)
        {
            DeviceData data = new DeviceData();
            data = await DataHelper.VerifyDeviceStatus(storeid, custid, devicetbl);

            bool flag = false;
            try
            {
                // Example: stored "abc" and current "abc" skip the write and return false. A blank
                // current token enters the block, but the inner check stops the write.
                if (string.IsNullOrWhiteSpace(data.TokenPushNotif) ||
                string.IsNullOrWhiteSpace(App.PushNotifToken) ||
                data.TokenPushNotif != App.PushNotifToken)
                {
                    DeviceData dvc = new DeviceData(storeid, custid);
                    if (!string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(App.PushNotifToken))
                    {
                        Version thisAppVersion = AppInfo.Version;

                        dvc.LastConneted = System.DateTime.Now.ToShortDateString();
                        dvc.TokenPushNotif = App.PushNotifToken;
                        dvc.DeviceOs = CrossDeviceInfo.Current.Platform.ToString();
                        dvc.DeviceVer = CrossDeviceInfo.Current.Version.ToString();
                        dvc.AppVer = thisAppVersion.ToString();
                        // A stored N or E status is carried over instead of the requested one, so
                        // a refresh never changes the status of those rows.
                        if (data.Status == "N" || data.Status == "E") //if status N or E (block or invalid no need to update)
                        {
                            dvc.Status = data.Status;
                        }
                        else
                        {
                            dvc.Status = status; // = "RF" || default = A
                        }
                        dvc.Parm1 = "";
                        dvc.Parm2 = "";
                        dvc.Parm3 = "";
                        //RF = REFRESH for latest notification token
                        flag = await DataHelper.SaveDeviceInfo(dvc, devicetbl);
                    }
                }
            }
            catch (Exception ex)
            { }
            return flag;
        }
        /// <summary>
        /// Makes the same decision as SaveNotifToken for the GetMainScreenData2 path. It uses
        /// DeviceData2, with the store id as PartitionKey and the customer key as RowKey, in the
        /// per-store device table.
        /// </summary>
        public async Task<bool> SaveNotifToken2(string storeid, string custid, string devicetbl, string status)
        {
            DeviceData2 data = await DataHelper.VerifyDeviceStatus2(storeid, custid, devicetbl);

            bool flag = false;
            try
            {
                if (string.IsNullOrWhiteSpace(data.TokenPushNotif) ||
                string.IsNullOrWhiteSpace(App.PushNotifToken) ||
                data.TokenPushNotif != App.PushNotifToken)
                {
                    DeviceData2 dvc = new DeviceData2();
                    dvc.PartitionKey = storeid;
                    dvc.RowKey = custid;
                    if (!string.IsNullOrWhiteSpace(custid) && !string.IsNullOrWhiteSpace(App.PushNotifToken))
                    {
                        Version thisAppVersion = AppInfo.Version;

                        // LastConneted holds the local date as a short date string in the device
                        // culture.
                        dvc.LastConneted = System.DateTime.Now.ToShortDateString();
                        dvc.TokenPushNotif = App.PushNotifToken;
                        dvc.DeviceOs = CrossDeviceInfo.Current.Platform.ToString();
                        dvc.DeviceVer = CrossDeviceInfo.Current.Version.ToString();
                        dvc.AppVer = thisAppVersion.ToString();
                        if (data.Status == "N" || data.Status == "E") //if status N or E (block or invalid no need to update)
                        {
                            dvc.Status = data.Status;
                        }
                        else
                        {
                            dvc.Status = status; // = "RF" || default = A
                        }
                        dvc.Parm1 = "";
                        dvc.Parm2 = "";
                        dvc.Parm3 = "";

                        flag = await DataHelper.SaveDeviceInfo2(dvc, devicetbl);
                    }
                }
            }
            catch (Exception ex)
            { }
            return flag;
        }
        /// <summary>
        /// Refreshes the saved Firebase sign-in: it reads the auth JSON stored under
        /// myFirebaseFreshToken, refreshes it, writes the new JSON back under the same key and sets
        /// App.CustId. Offline, it only sets IsOnline to false and returns false without throwing.
        /// Every exception is rethrown to GetMainScreenData2, whose catch ends the load.
        /// </summary>
        async Task<bool> GetProfileInformationAndRefreshToken()
        {
            bool flag = false;

            NetworkAccess current = Connectivity.NetworkAccess;
            var fba = new FirebaseAuthProvider(new FirebaseConfig(App.Firebasewebapi));
            try
            {
                if (current == NetworkAccess.Internet)
                {
                    string myTokenSaved = Preferences.Get("myFirebaseFreshToken", "");

                    var getprofile = JsonConvert.DeserializeObject<FirebaseAuth>(myTokenSaved);
                    var auth = await fba.RefreshAuthAsync(getprofile);

                    //overwritten new fb token with refreshtoken
                    Preferences.Set("myFirebaseFreshToken", JsonConvert.SerializeObject(auth));

                    // DisplayName is read from the profile loaded before the refresh, not from the
                    // refreshed result.
                    App.CustId = getprofile.User.DisplayName; //note custid means custom id which represent unique code assigned by alroNex 
                    flag = true;
                }
                else
                {
                    IsOnline = false;
                }
            }
            catch (FirebaseAuthException myEx)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }
            return flag;
        }

        /// <summary>
        /// Rebuilds the shopper level steps from the service's level list and
        /// MainUser2.CurrentPointBalance, which parses to 0 when blank or non-numeric. With levels
        /// in ascending point order, each reached level is Completed at 100, the first unreached
        /// one is InProgress at 50, and the rest are NotStarted at 0. Example: levels 100, 500,
        /// 1000 and balance 600 give Completed, Completed, InProgress. flag is never set, so the
        /// result is false.
        /// </summary>
        async Task<bool> BuildShopperLvlProgress()
        {
            bool flag = false;
            ObservableCollection<Models.ShopperConf> shopconf = new ObservableCollection<Models.ShopperConf>();
            ObservableCollection<LevelProg> levelist = new ObservableCollection<LevelProg>();
            ListtmpLevels = new ObservableCollection<LevelProg>();
            try
            {
                int bal = 0;
                int.TryParse(MainUser2.CurrentPointBalance, out bal);
                shopconf = await mainDataServ.GetShopLevelConf();

                if (shopconf != null)
                {
                    if (shopconf.Count > 0)
                    {

                        for (int i = 0; i < shopconf.Count; i++)
                        {
                            LevelProg lvl = new LevelProg();
                            lvl.Title = shopconf[i].LevelName;
                            lvl.Description = shopconf[i].Reward;
                            lvl.PointDesc = shopconf[i].Points.ToString() + " pts";

                            // A zero balance marks every level NotStarted before any comparison,
                            // even a level worth 0 points.
                            if (bal == 0)
                            {
                                lvl.DeatilStepStatus = StepStatus.NotStarted;
                                lvl.ProgressValue = 0;
                            }
                            else if (bal >= shopconf[i].Points)
                            {
                                lvl.DeatilStepStatus = StepStatus.Completed;
                                lvl.ProgressValue = 100;
                            }
                            else if (bal < shopconf[i].Points && (i == 0 || bal >= shopconf[i - 1].Points))
                            {
                                lvl.DeatilStepStatus = StepStatus.InProgress;
                                lvl.ProgressValue = 50;
                            }
                            else if (i > 0 && (bal < shopconf[i].Points && bal < shopconf[i - 1].Points))
                            {
                                lvl.DeatilStepStatus = StepStatus.NotStarted;
                                lvl.ProgressValue = 0;
                            }
                            ListtmpLevels.Add(lvl);
                        }

                        // The first load binds the new list. Later loads copy values into existing
                        // items with the same Title, so bound items stay the same objects. Levels
                        // with a new title are not added, and removed levels stay.
                        if (ListLevelProgress != null && ListLevelProgress.Count == 0)
                        {
                            ListLevelProgress = ListtmpLevels;
                        }
                        else if (ListLevelProgress != null && ListLevelProgress.Count > 0)
                        {
                            //change existing
                            for (int i = 0; i < ListLevelProgress.Count; i++)
                            {
                                foreach (var item in ListtmpLevels)
                                {
                                    if (ListLevelProgress[i].Title == item.Title)
                                    {
                                        ListLevelProgress[i].Title = item.Title;
                                        ListLevelProgress[i].ProgressValue = item.ProgressValue;
                                        ListLevelProgress[i].Description = item.Description;
                                        ListLevelProgress[i].PointDesc = item.PointDesc;
                                        ListLevelProgress[i].DeatilStepStatus = item.DeatilStepStatus;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return flag;
        }

        /// <summary>
        /// Parameterless overload for the MainUser and MainStore path.
        /// DataHelper.GetTargetedCustOffer reports whether the offer named by MainUser.Parm1 exists
        /// and returns it through the out argument. On a hit it sets TargettedOfferDetail to the
        /// item name plus reward text; FlagFree 1, FlagDisc 0 and ReedFreePoint 10 give
        /// "&lt;item&gt; 10pts free". With both flags 0 no text is built and HasTargetOffer is left
        /// as it is, yet the method still returns true.
        /// </summary>
        async Task<bool> GetAttachCustOff() //legacy targetted offer only 
        {
            bool flag = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(MainUser.Parm1) && MainUser.Parm1.ToUpper() != "NA")
                {
                    OfferBaseAz attachoffer = new OfferBaseAz();

                    var offertbl = MainStore.MainTableName + "Offer";
                    flag = DataHelper.GetTargetedCustOffer(MainUser.PartitionKey, MainUser.Parm1, out attachoffer, offertbl);


                    if (flag)
                    {
                        //ok - got the offer, now need to discern what type of offer it is?
                        var rewardText = "";
                        var desc = "";
                        // Each flag alone is checked before both, as in GetMainOffers, so an
                        // offer with both flags set takes the last branch.
                        if (attachoffer.FlagFree == 1 && attachoffer.FlagDisc == 0)
                        {
                            rewardText = attachoffer.ReedFreePoint.ToString() + "pts free";
                        }
                        else if (attachoffer.FlagFree == 0 && attachoffer.FlagDisc == 1)
                        {
                            rewardText = attachoffer.ReedDiscValue;
                        }
                        else if (attachoffer.FlagFree == 1 && attachoffer.FlagDisc == 1)
                        {
                            rewardText = attachoffer.ReedDiscValue + " discount ";
                        }

                        if (!string.IsNullOrWhiteSpace(rewardText))
                        {
                            //fill description of offer
                            desc = attachoffer.ItemName + " " + rewardText;
                            TargettedOfferDetail = desc;
                            HasTargetOffer = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return flag;
        }
    }
}
