/*
 * Loads a store, its customer record and the store's app offers, and splits the offers into an
 * available list (MainOffer) and a clipped list (ClippedMainOffer). The split uses comma-separated
 * UPC lists in the customer's Parm1 (clipped) and Parm2 (removed), where empty or "na" means an
 * empty list. A load gets the store and user, then the cloud clip list into Parm1, then builds the
 * available offers and then the clipped ones. Clipping appends a UPC to Parm1 and saves a clip
 * row. Removing moves the UPC from Parm1 to Parm2, saves both rows and rebuilds the clipped list.
 */
using alroNex.Models;
using alroNex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    /// <summary>
    /// Properties such as MainOffer, ClippedMainOffer, MainUser2, MainStore2, ProgBar, CouponCount,
    /// ShowReward and ShowNoCpLabel are set here but declared in RewardBase.
    /// </summary>
    public class RewardVM : RewardBase
    {
        /// <summary>
        /// Resolved from DependencyService in the constructor. Saves and most reads go through it,
        /// but GetAttachCustOff reads the offer table through DataHelper instead.
        /// </summary>
        IStoreDataService mainDataServ;
        public Command GetStoreDataCommand { get; set; }
        public ICommand RefreshCommand { get; }
        private bool isRefreshing;
        /// <summary>
        /// Working list rebuilt by each GetMainOffers call and then assigned to MainOffer, so
        /// afterwards both names point to the same collection.
        /// </summary>
        private ObservableCollection<Offer> offerlst { get; set; }
        public ICommand RemoveCouponCommand { set; get; }
        /// <summary>
        /// GetMainOffers resets this to a new collection, while GetAttachCustOff only appends to
        /// it, so it can hold clipped offers on top of the available ones.
        /// </summary>
        private ObservableCollection<Offer> ClipCouponList { get; set; }
        public RewardVM()
        {
            // The collections and placeholder objects start out empty and non-null, so bindings
            // and any read of MainUser2 or MainStore2 before the first load do not hit null.
            mainDataServ = DependencyService.Get<IStoreDataService>();
            GetStoreDataCommand = new Command(async () => await ExecuteGetstoreReward());
            MainOffer = new ObservableCollection<Offer>();
            ClippedMainOffer = new ObservableCollection<Offer>();
            offerlst = new ObservableCollection<Offer>();
            ClipCouponList  = new ObservableCollection<Offer>();
            MainStore2 = new StoreLyt2();
            MainUser2 = new CustLoyalty2();
            SelectedOffer = new Offer();
            SelectedOfferClip = new Offer();
            RefreshCommand = new Command(ExecuteRefreshCommand);
            // The command takes no parameter and acts on whatever SelectedOfferClip holds when it
            // runs.
            RemoveCouponCommand = new Command(async () => { RemoveCp(); });
            
        }

        private async void RemoveCp()
        {
            try
            {
                // Appends the UPC to the removed list in Parm2. For Parm2 "na" and UPC "0456" this
                // gives "0456", and for Parm2 "0123" it gives "0123,0456".
                if (SelectedOfferClip != null)
                {
                    if (string.IsNullOrEmpty(MainUser2.Parm2) || MainUser2.Parm2 == "na")
                    {
                        // The "na" marker is cleared first so it does not end up as the first
                        // entry of the list.
                        MainUser2.Parm2 = string.Empty;
                        MainUser2.Parm2 = MainUser2.Parm2 + SelectedOfferClip.UPC;
                    }
                    else
                    {
                        MainUser2.Parm2 = MainUser2.Parm2 + "," + SelectedOfferClip.UPC;
                    }
                    // The UPC moves from the clipped list (Parm1) to the removed list (Parm2) in
                    // the customer row; the clip row, which the next load reads Parm1 from, gets
                    // the shorter list too.
                    MainUser2.Parm1 = RemoveValueFromString(MainUser2.Parm1, SelectedOfferClip.UPC);

                    // The customer row is saved first, and the clip row and the on-screen lists
                    // change only when that save returns true. Parm1 and Parm2 in memory have
                    // already changed either way.
                    if (await mainDataServ.SaveUser2(MainUser2, "edit", MainStore2.MainTableName))
                    {
                        await mainDataServ.ClipCustCp(new Clipcp { PartitionKey = "host901", RowKey = MainUser2.RowKey, ClippedCp = MainUser2.Parm1, ChangedDate = DateTime.UtcNow, Status = "N" });
                        ClippedMainOffer.Remove(SelectedOfferClip);
                        // Rebuilds ClippedMainOffer from the shortened Parm1. It replaces the
                        // whole collection, so the list shown matches Parm1 rather than the single
                        // Remove above.
                        await GetAttachCustOff();
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Raises change notification so the pull-to-refresh spinner can be turned off by
        /// ExecuteRefreshCommand.
        /// </summary>
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// The load goes through ExecuteGetstoreReward, so a failure is caught there and the
        /// spinner is still reset.
        /// </summary>
        private async void ExecuteRefreshCommand()
        {
            var t1 = ExecuteGetstoreReward();
            await t1;
            if (t1.IsCompleted)
            {
                IsRefreshing = false;
            }
        }


        private async Task ExecuteGetstoreReward()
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
        /// The order matters. The store and user must be loaded first because every later step
        /// reads MainUser2 and MainStore2. The cloud clip list then overwrites Parm1 before the
        /// offers are filtered against it. ProgBar is cleared on full success and before any
        /// exception is rethrown.
        /// </summary>
        private async Task<bool> executeMethod()
        {
            // Becomes true only when all four load steps finish without throwing.
            bool myresult = false;
            this.ProgBar = true;
            try
            {
                var t1 = GetStoreUserData();
                await t1;
                // Runs after GetStoreUserData because it needs the freshly loaded MainUser2. A
                // non-blank cloud list then replaces Parm1 before any filtering reads it.
                var t1b = GetCustCpListFromCloud(MainUser2);
                await t1b;
                if (t1.IsCompleted && t1b.IsCompleted)
                {
                    // Param1 is the image link template holding an "[img.png]" placeholder, and
                    // Param2 is the semicolon list of "name,file" pairs that GetPicLink and the
                    // parsing below depend on.
                    var t2 = GetMainOffers(MainStore2.Param1, MainStore2.Param2);
                    await t2;
                    if (t2.IsCompleted)
                    {
                        var t3 = GetAttachCustOff();
                        await t3;
                        if (t3.IsCompleted)
                        {
                            this.ProgBar = false;
                            myresult = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.ProgBar = false;
                throw;
            }
            return myresult;
        }
        //get main offer list 
        public async Task<bool> GetMainOffers(string linktemplate, string offernames)
        {
            // Finds the MAINOFFER file name in offernames, lists the image names under it, then
            // reads the store's offer table and keeps rows with Cat "App" and MainCat "EC". It
            // builds one Offer per row and drops those whose UPC appears in Parm1 or Parm2. isOk
            // is true only when offernames is not blank.
            bool isOk = false;
            string filename = "";
            offerlst = new ObservableCollection<Offer> { };
            ClipCouponList = new ObservableCollection<Offer>();
            try
            {

                if (!string.IsNullOrWhiteSpace(offernames))
                {
                    // For "LOGO,a;MAINOFFER,offers" the filename becomes "offers". A segment with
                    // no comma makes myvals[1] throw IndexOutOfRangeException, which reaches the
                    // caller. If no segment is named MAINOFFER, filename stays empty.
                    var clist = offernames.Split(';');
                    foreach (var clip in clist)
                    {
                        var myvals = clip.Split(',');
                        Tuple<string, string> tupl = new Tuple<string, string>(myvals[0], myvals[1]);
                        if (tupl.Item1 == "MAINOFFER")
                        {
                            filename = tupl.Item2;
                            break;
                        }
                    }
                    isOk = true;
                }
                var myfilenames = await DataHelper.GetListOfferFromBlob(filename);
                // For MainTableName "Store7" the table read is "Store7Offer".
                var tableName = MainStore2.MainTableName + "Offer";
                var storeOffers = await mainDataServ.GetOfferData2(MainUser2.PartitionKey, tableName);
                var mylstoffers = storeOffers.Where(t => t.Cat == "App" && t.MainCat == "EC").ToList();
                if (mylstoffers != null)
                {
                    if (mylstoffers.Count() > 0)
                    {
                        foreach (var offer in mylstoffers)
                        {
                            // GetPicLink returns an empty string when no image file name matches
                            // the RowKey, and the else branch then uses the default image link.
                            var link = GetPicLink(offer.RowKey, myfilenames, linktemplate);
                            if (!string.IsNullOrEmpty(link))
                            {
                                Offer myoff = new Offer();
                                myoff.Title = ExtractStrings(offer.ItemName, out var expiry, out var price);
                                myoff.Desc = expiry;
                                myoff.RegPrice = price;
                                myoff.UPC = offer.RowKey;
                                myoff.ImgLink = link;
                                myoff.FlagDisc = offer.FlagDisc;
                                myoff.FlagFree = offer.FlagFree;
                                ClipCouponList.Add(myoff);
                                // A true ShowClipButton marks the offer as clippable in the
                                // available list.
                                myoff.ShowClipButton = true;
                            }
                            else
                            {
                                Offer myoff = new Offer();
                                myoff.Title = ExtractStrings(offer.ItemName, out var expiry, out var price);
                                myoff.Desc = expiry;
                                myoff.RegPrice = price;
                                myoff.UPC = offer.RowKey;
                                myoff.ImgLink = "https://offerstorage.example/logos/defaultimg.png?sig=YOUR_SAS_TOKEN";
                                myoff.FlagDisc = offer.FlagDisc;
                                myoff.FlagFree = offer.FlagFree;
                                ClipCouponList.Add(myoff);
                                myoff.ShowClipButton = true;
                            }
                        }
                    }
                    // Copied into offerlst so the UPC filters below remove items from the shown
                    // list without touching ClipCouponList.
                    if (ClipCouponList != null && ClipCouponList.Count() > 0)
                    {
                        foreach (Offer offer in ClipCouponList)
                        {
                            offerlst.Add(offer);
                        }
                    }

                }
                if ((offerlst.Count > 0) && (!string.IsNullOrEmpty(MainUser2.Parm1) && MainUser2.Parm1 != "na"))
                {
                    // Splitting on both commas and spaces means "111, 222" yields "111" and "222",
                    // so offers with either UPC drop out. If any entry is "na", no filtering
                    // happens.
                    string[] splitValues = MainUser2?.Parm1.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Check if array is not empty or null and doesn't contain "na"
                    if (splitValues != null && !splitValues.Contains("na"))
                    {
                        // Iterate offerlst in reverse to avoid index issues
                        for (int i = offerlst.Count - 1; i >= 0; i--)
                        {
                            if (splitValues.Contains(offerlst[i].UPC))
                            {
                                offerlst.RemoveAt(i);
                            }
                        }
                    }
                }
                // Removed coupons are filtered the same way, so a coupon the user removed does not
                // come back as available.
                if ((offerlst.Count > 0) && (!string.IsNullOrEmpty(MainUser2.Parm2) && MainUser2.Parm2 != "na"))
                {
                    string[] splitValues = MainUser2?.Parm2.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Check if array is not empty or null and doesn't contain "na"
                    if (splitValues != null && !splitValues.Contains("na"))
                    {
                        // Iterate offerlst in reverse to avoid index issues
                        for (int i = offerlst.Count - 1; i >= 0; i--)
                        {
                            if (splitValues.Contains(offerlst[i].UPC))
                            {
                                offerlst.RemoveAt(i);
                            }
                        }
                    }
                }
                // MainOffer now shares its instance with offerlst, so a later MainOffer.Remove in
                // TransferOfferToClipList also shrinks offerlst.
                MainOffer = offerlst;
                CouponCount = MainOffer.Count;
                // ShowReward is only ever cleared here, never set back to true.
                if (offerlst.Count <= 0)
                {
                    ShowReward = false;
                }

            }
            catch (Exception)
            {
                throw;
            }
            return isOk;
        }

        /// <summary>
        /// Splits an item name into title, expiry and price. For "Milk 1gal Exp:12/31 ($3.99)" this
        /// gives Title "Milk 1gal", expiry "12/31" and price "$3.99". Missing parts come back as
        /// empty strings.
        /// </summary>
        private string ExtractStrings(string input, out string expiry, out string price)
        {
            string outputString = "";
            // Define regular expressions to extract the strings
            string expPattern = @"Exp:(\S+)";
            // The lazy match takes the first parenthesised part only, so "A (x) (y)" gives the
            // price "x".
            string parenthesesPattern = @"\((.*?)\)";

            // Extract the strings using regular expressions
            Match expMatch = Regex.Match(input, expPattern);
            Match parenthesesMatch = Regex.Match(input, parenthesesPattern);

            // Check if matches were found and assign values accordingly
            if (expMatch.Success)
            {
                expiry = expMatch.Groups[1].Value;
            }
            else
            {
                expiry = string.Empty;
            }
            if (parenthesesMatch.Success)
            {
                price = parenthesesMatch.Groups[1].Value;
            }
            else
            {
                price = string.Empty;
            }
            // The title pattern needs an opening parenthesis. Without one the fallback keeps the
            // whole trimmed input, so "Bread Exp:1/5" gives the title "Bread Exp:1/5", the expiry
            // "1/5" and an empty price.
            string pattern = @"^(.*?)\s*(Exp:\S+)?\s*\(";

            Match match = Regex.Match(input, pattern);

            if (match.Success)
            {
                outputString = match.Groups[1].Value.Trim();
            }
            else
            {
                outputString = input.Trim();
            }
            return outputString;
        }

        public async Task<bool> GetStoreUserData()
        {
            bool isOk = false;
            try
            {
                // The profile refresh is awaited before the store id is read from DataHelper.
                var myres = DataHelper.GetProfileInformationAndRefreshToken();
                await myres;
                if (myres.IsCompleted)
                {
                    string storeId = DataHelper.GetStoreIdFromCustId();
                    // If the store id or App.CustId is empty, MainStore2 and MainUser2 keep their
                    // earlier values, which on the first run are the empty placeholders from the
                    // constructor.
                    if (!string.IsNullOrEmpty(storeId) && !string.IsNullOrEmpty(App.CustId) )
                    {
                        // GetStoreData2 is called without await, and its MainTableName picks the
                        // table the customer row is read from.
                        var mystore = this.mainDataServ.GetStoreData2(storeId);
                        var myuser = await this.mainDataServ.GetUser2(App.CustPk, App.CustId, mystore.MainTableName);
                        this.MainUser2 = myuser;
                        this.MainStore2 = mystore;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return isOk;
        }
        public async Task<bool> TransferOfferToClipList(Offer mySelectedOffer)
        {
            bool isOk = false;
            try
            {
                if (mySelectedOffer != null && !string.IsNullOrEmpty(mySelectedOffer.UPC))
                {
                    // The clip status decides how Parm1 changes. "S" replaces the list with this
                    // UPC, "N" appends to it, and any other status leaves a non-empty Parm1 as it
                    // is. For Parm1 "111" and UPC "222", "N" gives "111,222" and "S" gives "222".
                    var clipstattus = await mainDataServ.GetClippingStatus(MainUser2);
                    mySelectedOffer.ShowClipButton = false;
                    Offer myoffer = mySelectedOffer;
                    // Drops the first character of the UPC before building the barcode image URL,
                    // so "0123456789012" becomes "123456789012". The UPC is known to be non-empty
                    // from the check above.
                    var barupc = myoffer.UPC.Substring(1);
                    myoffer.LinkBarcodeCp = "https://barcodeapi.org/api/13/" + barupc;
                    ClippedMainOffer.Add(myoffer);
                    // MainOffer is the same instance as offerlst, so the offer leaves both.
                    MainOffer.Remove(mySelectedOffer);
                    if (string.IsNullOrEmpty(MainUser2.Parm1) || MainUser2.Parm1 == "na")
                    {
                        MainUser2.Parm1 = string.Empty;
                        MainUser2.Parm1 = mySelectedOffer.UPC;
                    }
                    else if (!string.IsNullOrEmpty(MainUser2.Parm1) && MainUser2.Parm1 != "na" && clipstattus == "S")
                    {
                        MainUser2.Parm1 = mySelectedOffer.UPC;
                    }
                    else if (!string.IsNullOrEmpty(MainUser2.Parm1) && MainUser2.Parm1 != "na" && clipstattus == "N")
                    {
                        MainUser2.Parm1 = MainUser2.Parm1 + "," + mySelectedOffer.UPC;
                    }

                    // Only the clip row is written here. The new Parm1 is not saved to the
                    // customer row in this method.
                    Clipcp t = new Clipcp();
                    t.PartitionKey = "host901";
                    t.RowKey = MainUser2.RowKey;
                    t.ClippedCp = MainUser2.Parm1;
                    t.ChangedDate = DateTime.UtcNow;
                    t.Status = "N";
                    // The count drops only when the clip row save returns true, and it never goes
                    // below zero.
                    if (await mainDataServ.ClipCustCp(t))
                    {
                        if (CouponCount > 0)
                        {
                            //change coupon count
                            this.CouponCount -= 1;
                        }
                    }
                    isOk = true;
                }

            }
            catch (Exception)
            {
                throw;
            }
            return isOk;
        }

        private async Task<bool> GetAttachCustOff()
        {
            // Rebuilds ClippedMainOffer from Parm1 using the same file-name parsing, image lookup
            // and App/EC filter as GetMainOffers, but keeps only rows whose RowKey is in Parm1.
            // The collection is replaced with an empty one first, so if Parm1 is non-empty but
            // nothing matches, the list stays empty and the no-coupon label stays hidden.
            bool isOk = false;
            string linktemplate = MainStore2.Param1;
            string offernames = MainStore2.Param2;
            string filename = "";
            ObservableCollection<Offer> clippedOffers = new ObservableCollection<Offer>();
            ClippedMainOffer = new ObservableCollection<Offer>();
            try
            {
                // Unlike the other checks, "na" is compared here without regard to case.
                if ((!string.IsNullOrWhiteSpace(MainUser2.Parm1) && MainUser2.Parm1.ToUpper() != "NA"))
                {
                    string[] upclst = MainUser2?.Parm1.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (upclst != null)
                    {
                        if (upclst.Count() > 0)
                        {
                            if (!string.IsNullOrWhiteSpace(offernames))
                            {
                                var clist = offernames.Split(';');
                                foreach (var clip in clist)
                                {
                                    var myvals = clip.Split(',');
                                    Tuple<string, string> tupl = new Tuple<string, string>(myvals[0], myvals[1]);
                                    if (tupl.Item1 == "MAINOFFER")
                                    {
                                        filename = tupl.Item2;
                                        break;
                                    }
                                }
                                isOk = true;
                            }
                            var myfilenames = await DataHelper.GetListOfferFromBlob(filename);
                            var tableName = MainStore2.MainTableName + "Offer";
                            var myoflistA = await DataHelper.GetOfferData2(MainUser2.PartitionKey, tableName);
                            // A null result from the offer read gives a null list here, and the
                            // loop is skipped.
                            var myoflist = myoflistA?.Where(t => t.Cat == "App" && t.MainCat == "EC" && upclst.Contains(t.RowKey)).ToList();
                            if (myoflist != null && myoflist.Count() > 0)
                            {
                                foreach (var offer in myoflist)
                                {
                                    var link = GetPicLink(offer.RowKey, myfilenames, linktemplate);
                                    if (!string.IsNullOrEmpty(link))
                                    {
                                        Offer myoff = new Offer();
                                        myoff.Title = ExtractStrings(offer.ItemName, out var expiry, out var price);
                                        myoff.Desc = expiry;
                                        myoff.RegPrice = price;
                                        myoff.UPC = offer.RowKey;
                                        myoff.ImgLink = link;
                                        myoff.FlagDisc = offer.FlagDisc;
                                        myoff.FlagFree = offer.FlagFree;
                                        // These clipped offers are appended to ClipCouponList as
                                        // well, after whatever GetMainOffers already put there.
                                        ClipCouponList.Add(myoff);
                                        myoff.ShowClipButton = false;
                                        // The barcode link drops the first UPC character, as
                                        // TransferOfferToClipList does. An empty RowKey would
                                        // throw ArgumentOutOfRangeException here.
                                        var myupc = offer.RowKey.Substring(1);
                                        myoff.LinkBarcodeCp = "https://barcodeapi.org/api/13/" + myupc;
                                        clippedOffers.Add(myoff);
                                    }
                                    else
                                    {
                                        Offer myoff = new Offer();
                                        myoff.Title = ExtractStrings(offer.ItemName, out var expiry, out var price);
                                        myoff.Desc = expiry;
                                        myoff.RegPrice = price;
                                        myoff.UPC = offer.RowKey;
                                        myoff.ImgLink = "https://offerstorage.example/logos/defaultimg.png?sig=YOUR_SAS_TOKEN";
                                        myoff.FlagDisc = offer.FlagDisc;
                                        myoff.FlagFree = offer.FlagFree;
                                        ClipCouponList.Add(myoff);
                                        myoff.ShowClipButton = false;
                                        var myupc = offer.RowKey.Substring(1);
                                        myoff.LinkBarcodeCp = "https://barcodeapi.org/api/13/" + myupc;
                                        clippedOffers.Add(myoff);
                                    }
                                }
                            }
                        }
                        this.ClippedMainOffer = clippedOffers;
                        ShowNoCpLabel = false;
                    }
                }
                else
                {
                    // Shown only when Parm1 is blank or "na".
                    ShowNoCpLabel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return isOk;
        }

        /// <summary>
        /// Removes only the first exact match, splitting on commas and spaces as the readers do.
        /// "111,222,333" minus "222" gives "111,333"; "111, 222" minus "222" gives "111". "222"
        /// minus "222" gives "na", the marker the readers treat as empty. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private string RemoveValueFromString(string values, string valueToRemove)
        {
            if (string.IsNullOrEmpty(values))
            {
                return values;
            }
            // Convert the string to a List.
            List<string> list = values.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Remove the value from the List.
            list.Remove(valueToRemove);
            if (list.Count == 0)
            {
                return "na";
            }

            // Convert the List back to a string.
            return string.Join(",", list);
        }



        private async Task<bool> GetCustCpListFromCloud(CustLoyalty2 custid)
        {
            bool isOk = false;
            try
            {
                // Exceptions from this read are swallowed, so the load goes on with the Parm1 from
                // the customer row.
                var clippedcps = await mainDataServ.GetCustClippedCoupons(custid);

                // A blank cloud result keeps the Parm1 already loaded, while a non-blank one
                // overwrites it completely.
                if (!string.IsNullOrWhiteSpace(clippedcps))
                {
                    MainUser2.Parm1 = clippedcps;
                }

            }
            catch (Exception ex)
            {


            }
            return isOk;
        }

        private string GetPicLink(string fileName, List<string> fileNames, string linktemplate)
        {
            // For fileNames ["111.png"], fileName "111" and the template "base/[img.png]?q", this
            // gives "base/111.png?q&timestamp=" followed by the current UTC ticks, so each load
            // yields a fresh link. Replace strips every ".png" in a name, not just a trailing one.
            // A null fileNames list throws NullReferenceException, which is rethrown.
            string link = "";
            try
            {
                foreach (string filename in fileNames)
                {
                    string fname = filename.Replace(".png", "");
                    if (fileName == fname)
                    {
                        var myStringTks = DateTime.UtcNow.Ticks.ToString();
                        link = linktemplate.Replace("[img.png]", filename) + "&timestamp=" + myStringTks;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return link;
        }
        //Refresh Main List 

        public async Task<bool> RefreshMainList()
        {
            // Rebuilds the available list from the current Parm1 and Parm2 without reloading the
            // store, the user or the cloud clip list, and does nothing before those are set.
            bool isok = false;
            try
            {
                if (MainStore2 != null && MainUser2 != null)
                {
                    await GetMainOffers(MainStore2.Param1, MainStore2.Param2);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return isok;
        }
        public async Task<bool> RefreshClipList()
        {
            // Rebuilds only the clipped list from the Parm1 currently in memory, with the same
            // null guard as RefreshMainList.
            bool isok = false;
            try
            {
                if (MainStore2 != null && MainUser2 != null)
                {
                    await GetAttachCustOff();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return isok;
        }
    }
}
