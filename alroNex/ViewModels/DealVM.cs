/*
 * Loads deal data for a view: it refreshes the auth token through DataHelper, fetches the store
 * and user records, then lists the store's main-offer images from blob storage and turns each file
 * name into an Offer for MainOffer. Control runs from GetStoreDataCommand or RefreshCommand to
 * ExecuteGetStoreDeals, then executeMethod, then GetStoreUserData, then GetHeroImagesFromContainer
 * with MainStore2's Param1 and Param2. State inherited from the base class (MainStore2, MainUser2,
 * MainOffer, ProgBar) carries results between these steps, so the store fetch must finish before
 * the image fetch reads MainStore2.
 */
using alroNex.Models;
using alroNex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    public class DealVM : DealVMbase
    {
        /// <summary>
        /// Resolved once in the constructor from the Xamarin.Forms DependencyService;
        /// GetStoreUserData uses it for the store and user lookups.
        /// </summary>
        IStoreDataService mainDataServ;
        private bool isRefreshing;

        public Command GetStoreDataCommand { get; set; }
        public ICommand RefreshCommand { get; }

        public DealVM()
        {
            MainOffer = new ObservableCollection<Offer>();
            mainDataServ = DependencyService.Get<IStoreDataService>();

            // Both commands start loads through ExecuteGetStoreDeals, which swallows every
            // exception, so a failed load never escapes a command.
            GetStoreDataCommand = new Command(async () => await ExecuteGetStoreDeals());
            RefreshCommand = new Command(ExecuteRefreshCommand);
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                // Raises change notification on every set, even when the value is unchanged.
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// The load goes through ExecuteGetStoreDeals, so a failure is caught there and
        /// IsRefreshing is still reset.
        /// </summary>
        private async void ExecuteRefreshCommand()
        {
            Task mainmethod = ExecuteGetStoreDeals();
            await mainmethod;

            // When the await returns without throwing, the task is complete, so IsRefreshing is
            // cleared after each load attempt.
            if (mainmethod.IsCompleted)
            {
                IsRefreshing = false;
            }
        }

        private async Task ExecuteGetStoreDeals()
        {
            try
            {
                // Any error from the chain, such as the token refresh or a store lookup, ends here
                // silently; executeMethod has already cleared ProgBar by then.
                await executeMethod();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters: MainStore2 is only set by GetStoreUserData, so the banner fetch must run
        /// after it. If the user is not signed in, MainStore2 keeps its earlier value. ProgBar
        /// is cleared before any exception is rethrown.
        /// </summary>
        private async Task<bool> executeMethod()
        {
            bool outcome = false;
            // Set before any work starts and cleared only on success or in the catch below, so a
            // thrown load never leaves it on.
            ProgBar = true;
            try
            {
                Task GetDataTask = GetStoreUserData();
                await GetDataTask;

                if (GetDataTask.IsCompleted)
                {
                    // If MainStore2 is null here, reading Param1 throws and the catch handles it.
                    // GetHeroImagesFromContainer reports failure by returning false rather than by
                    // throwing, and that result is not checked, so ProgBar clears and outcome is
                    // true even when no images load.
                    Task TaskBckImg = GetHeroImagesFromContainer(MainStore2.Param1, MainStore2.Param2);
                    await TaskBckImg;

                    if (TaskBckImg.IsCompleted)
                    {
                        ProgBar = false;
                        outcome = true;
                    }
                }
            }
            catch (Exception)
            {
                ProgBar = false;
                throw;
            }
            return outcome;
        }

        public async Task<bool> GetHeroImagesFromContainer(string linktemplate, string offernames)
        {
            bool outcome = false;
            string blobname = "";
            // Built fresh and assigned to MainOffer only at the end, so a partial or failed parse
            // leaves the current MainOffer in place.
            ObservableCollection<Offer> offerlist = new ObservableCollection<Offer>();

            //e.g. MAINOFFER,3+%20Tips;REGULAR,3;DISCOUNT,3
            try
            {
                if (!string.IsNullOrWhiteSpace(offernames))
                {
                    string[] offerlist1 = offernames.Split(';');
                    // For the sample above, the first segment splits into MAINOFFER and 3+%20Tips,
                    // so blobname becomes 3+%20Tips and the loop stops; only the first MAINOFFER
                    // entry counts.
                    foreach (string item in offerlist1)
                    {
                        // A segment with no comma makes tt[1] throw, and the catch below then
                        // returns false.
                        string[] tt = item.Split(',');
                        var tuple = new Tuple<string, string>(tt[0], tt[1]);
                        if (tuple.Item1 == "MAINOFFER")
                        {
                            blobname = tuple.Item2;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(blobname))
                    {
                        //1) Get the list of images from blob/container                                
                        List<string> returnlist = await DataHelper.GetListOfferFromBlob(blobname, "deal");
                        // A null or empty list leaves MainOffer unchanged and returns false.
                        if (returnlist != null && returnlist.Count > 0)
                        {
                            //aa_31.00_2020-12-31.png
                            //coke-zero_28.00.png
                            foreach (string item in returnlist)
                            {
                                Offer heroImg = CreateHeroImg(item, linktemplate);
                                offerlist.Add(heroImg);
                            }

                            //2) Populate main offer
                            if (offerlist.Count > 0 && offerlist.Count <= 10)
                            {
                                // Only lists of 1 to 10 images replace MainOffer; eleven or more
                                // are dropped and the result stays false.
                                this.MainOffer = offerlist;
                                outcome = true;
                            }
                        }
                    }                                        
                }
            }
            catch (Exception)
            {               
            }
            // Any exception, including one rethrown by CreateHeroImg, is swallowed and yields
            // false.
            return outcome;
        }

        private Offer CreateHeroImg(string imgInfo, string linktemplate)
        {
            Offer heroImg = new Offer();
            try
            {
                if (!string.IsNullOrEmpty(imgInfo))
                {
                    //aa_31.00_2020-12-31.png
                    //coke-zero_28.00.png
                    if (imgInfo.Contains('_'))
                    {
                        //[img.png] parameter from link will be replaced with this - store-name_title_price_end-date.png
                        int count = imgInfo.Count(x => x == '_');

                        // The underscore count picks the layout. One underscore gives an image
                        // with price and end date hidden. Two give a title and price. Three also
                        // put an end date in CondiDesc. Four or more match no branch, so the Offer
                        // comes back without an ImgLink.
                        string[] mainlist = imgInfo.Split('_');
                        if (count == 1)
                        {
                            //Name only - coke-zero_ --- 8 tips_
                            string id = DateTime.UtcNow.Ticks.ToString();
                            // The full file name replaces the [img.png] placeholder, and the
                            // tick-based timestamp makes each built link differ between calls.
                            string link = linktemplate.Replace("[img.png]", imgInfo) + $"&timestamp={id}";
                            heroImg.ImgLink = link;
                            heroImg.ShowHeroImgPrice = false;
                            heroImg.ShowHeroImgEndDate = false;
                        }
                        else if (count == 2)
                        {
                            //Name and amount - coke-zero_28.00 --- 2 tips_4.90.png
                            Tuple<string, string> tt = new Tuple<string, string>(mainlist[1], mainlist[2]);

                            string id = DateTime.UtcNow.Ticks.ToString();
                            string link = linktemplate.Replace("[img.png]", imgInfo) + $"&timestamp={id}";
                            heroImg.ImgLink = link;
                            // Only the parts after the first underscore are used: x_Cola_4.90.png
                            // gives Title Cola and ActivePrice 4.90 once .png is stripped.
                            heroImg.ActivePrice = tt.Item2.Replace(".png", "");
                            // Titles over 20 characters are cut to 20.
                            if (tt.Item1.Length <= 20)
                            {
                                heroImg.Title = tt.Item1;
                            }
                            else
                            {
                                // Substring(0, 20) keeps the first 20 characters, so a
                                // 25-character title loses its last 5.
                                heroImg.Title = tt.Item1.Substring(0, 20);
                            }
                            heroImg.ShowHeroImgEndDate = false;                            
                        }
                        else if (count == 3)
                        {
                            //Name, amount and expiry - aa_31.00_2020-12-31 --- aa_31.00_2020-12-31.png
                            Tuple<string, string, string> tt = new Tuple<string, string, string>(mainlist[1], mainlist[2], mainlist[3]);

                            string id = DateTime.UtcNow.Ticks.ToString();
                            string link = linktemplate.Replace("[img.png]", imgInfo) + $"&timestamp={id}";
                            heroImg.ImgLink = link;
                            // No .png strip is needed here because the final part carries the
                            // extension; s_t_9.99_end.png gives Title t, ActivePrice 9.99 and
                            // CondiDesc " (end)".
                            heroImg.ActivePrice = tt.Item2;
                            if (tt.Item1.Length <= 20)
                            {
                                heroImg.Title = tt.Item1;
                            }
                            else
                            {
                                heroImg.Title = tt.Item1.Substring(0, 20);
                            }
                            heroImg.CondiDesc = " (" + tt.Item3.Replace(".png", "") + ")";                            
                        }
                    }
                    else
                    {
                        string id = DateTime.UtcNow.Ticks.ToString();
                        string link = linktemplate.Replace("[img.png]", imgInfo) + $"&timestamp={id}";
                        heroImg.ImgLink = link;
                        // Names with no underscore become image-only offers with the text panel
                        // hidden.
                        heroImg.ShowHeroImgPanel = false;
                    }
                }
            }
            catch (Exception)
            {
                // A null linktemplate throws at Replace; the exception goes to
                // GetHeroImagesFromContainer, whose catch turns it into a false result.
                throw;
            }
            return heroImg;
        }
                
        /// <summary>
        /// Returns false in every path. Callers rely only on its completion and on the MainUser2
        /// and MainStore2 values it sets.
        /// </summary>
        public async Task<bool> GetStoreUserData()
        {
            bool outcome = false;

            try
            {
                //Refresh authentication token
                Task refreshAuthToken = DataHelper.GetProfileInformationAndRefreshToken();
                await refreshAuthToken;
                if (refreshAuthToken.IsCompleted)
                {
                    // Read only after the token refresh completes. An empty storeId or App.CustId
                    // skips both lookups and leaves MainUser2 and MainStore2 as they were.
                    string storeId = DataHelper.GetStoreIdFromCustId();

                    //Only when user logged in with valid phone number
                    if (!string.IsNullOrEmpty(storeId) && !string.IsNullOrEmpty(App.CustId))
                    {
                        //1) Store data (helper method that GetUser needs)
                        StoreLyt2 stor = mainDataServ.GetStoreData2(storeId);

                        //2) Adds/Updates to StoreUser table
                        MainUser2 = await mainDataServ.GetUser2(App.CustPk, App.CustId, stor.MainTableName);

                        //3) Store data (helper method that GetUser needs)
                        MainStore2 = stor;
                    }
                }
            }
            catch (Exception)
            {
                // Errors from the token refresh or from either lookup propagate. If GetUser2
                // throws, MainStore2 keeps its old value because it is assigned last.
                throw;
            }
            return outcome;
        }
    }
}
