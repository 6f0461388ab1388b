/*
 * Loads one store's contact list for display and provides commands a page can bind to.
 * GetStoreDataCommand runs LoadStoreContacts, which fetches the store record for a fixed key
 * through the injected IStoreDataService. It parses the record's GradientMainColor text into
 * ListStoreContact, then parses GradientSecondColor in the same format and copies those hours onto
 * matching contacts as Hours2. The order matters: the second pass only updates contacts already in
 * ListStoreContact, so it must run after GetStoreContact. The constructor creates the collections
 * so bindings see non-null lists before any load.
 */
using alroNex.Models;
using alroNex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved through the Xamarin.Forms DependencyService, so an IStoreDataService
        /// implementation must be registered before this view model is constructed.
        /// </summary>
        private IStoreDataService mainDataServ;

        public Command GetStoreDataCommand { get; set; }
        public ICommand OpenWebCommand { get; }

        public AboutViewModel()
        {
            mainDataServ = DependencyService.Get<IStoreDataService>();

            GetStoreDataCommand = new Command(
               async () => await ExecuteGetstoredata2());

            // These start empty so bindings have something to show before a load; ListStoreContact
            // is later replaced as a whole, not filled in place.
            ListDaysHours = new ObservableCollection<DayHours>();
            ListStoreContact = new ObservableCollection<StoresContact>();
            SelectedStore = new StoresContact();
            PharmacyListStoreContact = new ObservableCollection<StoresContact>();

            OpenWebCommand = new Command(async () => await Browser.OpenAsync("https://xamarin.com"));
        }

        public async Task ExecuteGetstoredata2()
        {
            try
            {
                await LoadStoreContacts();
            }
            catch (Exception)
            {

                throw;
            }            
        }

        public async Task<bool> LoadStoreContacts()
        {
            bool myresult = false;
            try
            {
                // The key is fixed, so only this one store's record is ever loaded, and the call
                // is synchronous.
                StoreLyt2 stor = mainDataServ.GetStoreData2("1001");

                // Without the main contact text nothing is parsed, and the second text is not read
                // at all.
                if (stor != null && !string.IsNullOrEmpty(stor.GradientMainColor))
                {
                    await GetStoreContact(stor.GradientMainColor);

                    //get store pharmacy
                    await GetStoreContactPharmacy(stor.GradientSecondColor);
                    myresult = true;
                }
            }
            catch (Exception)
            {
                // Any failure is swallowed here, and the result stays false; it is true only when
                // the store list was loaded.
                myresult = false;
            }
            return myresult;
        }


        private ObservableCollection<DayHours> FormatOpeningHours(string myhours)
        {
            ObservableCollection<DayHours> result = new ObservableCollection<DayHours>();

            try
            {
                string[] entries = myhours.Split(',');
                ObservableCollection<DayHours> parsed = new ObservableCollection<DayHours>();

                foreach (string day in entries)
                {
                    string currDay = day.Split(' ')[0];
                    string openHour = day.Substring(day.IndexOf(' ') + 1);

                    parsed.Add(new DayHours
                    {
                        DayOfWeek = currDay,
                        Hours = openHour
                    });
                }

                if (parsed != null && parsed.Count > 1)
                {
                    result = parsed;
                }

                
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Parses records separated by ';', each holding comma-separated name, phone, address and
        /// hours. The hours field holds '*'-separated day entries; each entry's first
        /// space-separated token is the day and the rest is the hours. For example, "A,555,Main
        /// St,SAT 10:00 18:00*SUN 12:00 16:00" gives one contact with two DayHours: SAT "10:00
        /// 18:00" and SUN "12:00 16:00". Null or empty input leaves ListStoreContact unchanged and
        /// returns false.
        /// </summary>
        private async Task<bool> GetStoreContact(string data)
        {
            bool mynewresult = false;
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    //contatc while trunking
                    ObservableCollection<StoresContact> liststorecontact = new ObservableCollection<StoresContact>();

                    //split by ; 1st layer of split
                    string[] mytrunk = data.Split(';');

                    //foreach trunk there is contact and address
                    foreach (String trunksingle in mytrunk)
                    {
                        //2nd layer split for content,value
                        string[] detailonly = trunksingle.Split(',');

                        // A record with fewer than four comma fields throws
                        // IndexOutOfRangeException here, which is rethrown. A comma inside a name
                        // or address shifts every later field.
                        StoresContact currcontact = new StoresContact();
                        currcontact.Name = detailonly[0];
                        currcontact.PhoneNumber = detailonly[1];
                        currcontact.Address = detailonly[2];
                        currcontact.Hours = new List<DayHours>();

                        //format string for day hours
                        //1 SAT 2 SUN 3 10:00 9 18:00
                        string[] daylyhours = detailonly[3].Split('*');

                        foreach (var currday in daylyhours)
                        {
                            string[] currdayonly = currday.Split(' ');

                            string dayid = currdayonly[0];
                            // Joining from index 1 keeps the spaces inside the hours part. A day
                            // entry with no space gives an empty Hours string.
                            string daytime = string.Join(" ", currdayonly, 1, currdayonly.Length - 1);

                            currcontact.Hours.Add(new DayHours { DayOfWeek = dayid, Hours = daytime });
                        }

                        liststorecontact.Add(currcontact);
                    }

                    // The list is assigned only after every record has parsed, so a failure
                    // partway through leaves the previous list in place.
                    ListStoreContact = liststorecontact;
                    mynewresult = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return mynewresult;
        }


        /// <summary>
        /// Parses the same format as GetStoreContact but does not publish its list. It only copies
        /// each parsed contact's Hours onto the ListStoreContact entry with the same Name, as
        /// Hours2.
        /// </summary>
        private async Task<bool> GetStoreContactPharmacy(string data)
        {
            bool mynewresult = false;
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    //contatc while trunking
                    ObservableCollection<StoresContact> liststorecontact = new ObservableCollection<StoresContact>();

                    //split by ; 1st layer of split
                    string[] mytrunk = data.Split(';');

                    //foreach trunk there is contact and address
                    foreach (String trunksingle in mytrunk)
                    {
                        //2nd layer split for content,value
                        string[] detailonly = trunksingle.Split(',');

                        StoresContact currcontact = new StoresContact();
                        currcontact.Name = detailonly[0];
                        currcontact.PhoneNumber = detailonly[1];
                        currcontact.Address = detailonly[2];
                        currcontact.Hours = new List<DayHours>();

                        //format string for day hours
                        //1 SAT 2 SUN 3 10:00 9 18:00
                        string[] daylyhours = detailonly[3].Split('*');

                        foreach (var currday in daylyhours)
                        {
                            string[] currdayonly = currday.Split(' ');

                            string dayid = currdayonly[0];
                            string daytime = string.Join(" ", currdayonly, 1, currdayonly.Length - 1);

                            currcontact.Hours.Add(new DayHours { DayOfWeek = dayid, Hours = daytime });
                        }

                        liststorecontact.Add(currcontact);
                    }

                    if (liststorecontact != null && liststorecontact.Count > 0)
                    {
                        // With nothing loaded by GetStoreContact there is nothing to match, and
                        // the parsed list is discarded.
                        if (ListStoreContact != null && ListStoreContact.Count > 0)
                        {
                            foreach (StoresContact item in ListStoreContact)
                            {
                                foreach (StoresContact pharmitem in liststorecontact)
                                {
                                    // Names must match exactly, including case. The break keeps
                                    // the first match, so a repeated name in this list is ignored.
                                    if (item.Name == pharmitem.Name){
                                        item.Hours2 = pharmitem.Hours;
                                        break;
                                    }
                                }
                            }
                        }
                        
                    }

                    // This is true whenever the input was non-empty and parsed, even if no names
                    // matched.
                    mynewresult = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return mynewresult;
        }

    }


}
