/*
 * Drives a customer profile screen: it loads a loyalty customer record from store data, splits and
 * cleans its fields into the entry boxes, checks edits and saves them, and also handles profile
 * recovery, sign-out and account deletion. Each Setfields variant reads a stored FullName made of
 * an underscore, the first name, a comma and the last name, and a DOB that is either a parseable
 * date or a compact year plus day-of-year string. Saving always works on the shared cst2 record:
 * Update checks the boxes, asks Fieldschanged whether anything differs from cst2, then
 * SetFieldsForSaving copies the boxes into cst2 before the view model writes it. stor2 is filled
 * when Setfields2 loads a record, and it supplies the table and store details that recovery and
 * deletion need.
 */
using alroNex.Models;
using alroNex.Services;
using alroNex.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustProfilePg : ContentPage
    {
        /// <summary>
        /// Fieldschanged sets this to true when the picker date differs from cst2's stored DOB;
        /// nothing in this class sets it back to false.
        /// </summary>
        bool birthdatechanged;
        /// <summary>
        /// Record loaded on the parameterless constructor path and by SetfieldsRecov; it only feeds
        /// the boxes, since Update saves cst2.
        /// </summary>
        CustLoyalty cst;
        /// <summary>
        /// Store row whose MainTableName names the table that Setfields(CustLoyalty) reads from.
        /// </summary>
        StoreLyt stor;
        /// <summary>
        /// The record that Update, Fieldschanged, SetFieldsForSaving and DeleteAccount read and
        /// write. Setfields2 or SetfieldsRecov2 fill it; when neither has run it stays the empty
        /// instance made in the constructor, which still passes Update's null check.
        /// </summary>
        CustLoyalty2 cst2;
        /// <summary>
        /// Customer handed to the second constructor; OnAppearing reloads from it each time the
        /// page appears.
        /// </summary>
        CustLoyalty2 cst3;
        /// <summary>
        /// Store for the current customer, assigned only in Setfields2; btnFindCust_Clicked and
        /// DeleteAccount read its keys, table name, store name and Param2.
        /// </summary>
        StoreLyt2 stor2;
        /// <summary>
        /// Selects Update's branch: "E" adds a notification and the confetti page after saving, and
        /// any other value returns to MasterTab. Both constructors start it empty.
        /// </summary>
        string custstatus;
        /// <summary>
        /// View model that is also the page's BindingContext; the recovery inputs are read from its
        /// CustNoRecov, NameRecov and EmailRecov properties.
        /// </summary>
        CustomerProfileVM viewmodel;
        /// <summary>
        /// Opens the profile of the signed-in user from saved settings. Setfields is async void, so
        /// the constructor returns before the fields are filled.
        /// </summary>
        public CustProfilePg()
        {
            custstatus = "";
            InitializeComponent();
            BindingContext = viewmodel = new CustomerProfileVM();
            cst = new CustLoyalty();
            cst2 = new CustLoyalty2();
            Title = "Profile";
            Setfields();
        }
        /// <summary>
        /// Opens the profile of a given customer in edit mode: the update link is hidden, the form
        /// is enabled and the button is relabelled. The record is not loaded here; loading waits
        /// for OnAppearing.
        /// </summary>
        public CustProfilePg(CustLoyalty2 tmpcust)
        {
            custstatus = "";
            InitializeComponent();
            BindingContext = viewmodel = new CustomerProfileVM();
            lblupdate.IsVisible = false;
            custstack.IsEnabled = true;
            btnupdateprof.Text = "Update";
            cst2 = new CustLoyalty2();
            cst3 = new CustLoyalty2();
            cst3 = tmpcust;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Only the second constructor sets cst3, so pages built by the parameterless
            // constructor skip this reload. When cst3 is set, every reappearance fetches the
            // record again and overwrites any unsaved text in the boxes.
            if (cst3 != null)
                Setfields2(cst3);
        }
        /// <summary>
        /// Loads the signed-in customer in three steps: user settings give the store and customer
        /// ids, the store row gives the table name, and DataHelper.GetUser fetches the record into
        /// cst. Only the first Userstt entry is used.
        /// </summary>
        async void Setfields()
        {
            UserSett tmp = DataHelper.DeserilizeJsonUser();
            StoreLyt tmp2 = DataHelper.GetStoreData(tmp.Userstt[0].StoreId);
            // GetUser is awaited, so the boxes below are filled after the constructor has returned
            // and the page may already be on screen.
            cst = await DataHelper.GetUser(tmp.Userstt[0].StoreId, tmp.Userstt[0].CustomerId, tmp2.MainTableName);
            if (cst != null)
            {
                if (!string.IsNullOrWhiteSpace(cst.FullName))
                {
                    // FullName is stored as underscore, first, comma, last. For "_ANA,LEE" the
                    // comma is at index 4 and intend is 8 - 4 = 4, so the first box gets "_ANA"
                    // without underscores, "ANA", and the last box gets ",LEE" without commas,
                    // "LEE".
                    if (cst.FullName.Contains(","))
                    {
                        int intend = cst.FullName.Length - cst.FullName.IndexOf(",");
                        txtFirstNameP.Text = cst.FullName.Substring(0, cst.FullName.IndexOf(",")).Replace("_", "");
                        txtLastNameP.Text = (cst.FullName.Substring(cst.FullName.IndexOf(","), intend)).Replace(",", "");
                    }
                    else
                    {
                        // A name with no comma goes entirely into the first-name box, and the
                        // last-name box keeps its previous text.
                        txtFirstNameP.Text = cst.FullName.Replace("_", "");
                    }
                }
                else if (cst.FullName=="na" || string.IsNullOrWhiteSpace(cst.FullName))
                {
                    txtLastNameP.Text = cst.FullName?.Replace("_", "");
                }
                txtEmailP.Text = cst.Email;
                txtCityP.Text = cst.City;
                txtZipCodeP.Text = cst.ZipCode;
                // A DOB of 1/1/1900 is treated the same as a missing one. A DOB that is present
                // but fails to parse leaves the picker unchanged here and is handled by the Status
                // block below.
                if (!string.IsNullOrWhiteSpace(cst.DOB) && cst.DOB != "1/1/1900 12:00:00 AM")
                {
                    DateTime dateResult;
                    if (DateTime.TryParse(cst.DOB, out dateResult))
                    {
                        birthdatePck.Date = dateResult;
                    }
                }
                else
                {
                    // Month and day are both 1, so this parse gives the same date whether the
                    // current culture reads the month or the day first.
                    birthdatePck.Date = DateTime.Parse("1/1/2020 12:00:00 AM");
                }
                DateTime dateResult2;
                // Runs only for records that have a Status and a DOB that DateTime cannot parse.
                // The DOB is then read as a compact year plus day-of-year string, and only the
                // month combo is set from it. GetMonthFromDOB returns an empty string when it
                // cannot read the value, and that selects January.
                if (!string.IsNullOrWhiteSpace(cst.Status))
                {
                    if (!string.IsNullOrWhiteSpace(cst.DOB))
                    {
                        if (!DateTime.TryParse(cst.DOB, out dateResult2))
                        {
                            string x = GetMonthFromDOB(cst.DOB);
                            if (!string.IsNullOrWhiteSpace(x))
                            {
                                // The month name is set through SelectedItem on iOS and through
                                // SelectedValue on other platforms.
                                if(Device.RuntimePlatform=="iOS")
                                cbxProfMonth.SelectedItem = DateTime.Parse(x).ToString("MMMM");
                                else
                                    cbxProfMonth.SelectedValue = DateTime.Parse(x).ToString("MMMM");
                            }
                            else
                            {
                                if(Device.RuntimePlatform=="iOS")
                                cbxProfMonth.SelectedItem = "January";
                                else
                                    cbxProfMonth.SelectedValue = "January";
                            }
                        }
                    }
                }
                // Every branch from here makes inputphone visible and puts Phone into txtPhoneP,
                // whether or not Phone matches RowKey; only the blank-phone case also enables
                // inputphone.
                if (cst.Phone != cst.RowKey)
                {
                    inputphone.IsVisible = true;
                    txtPhoneP.Text = cst.Phone;
                }
                if (cst.Phone == cst.RowKey)
                {
                    inputphone.IsVisible = true;
                    txtPhoneP.Text = cst.Phone;
                }
                if (!string.IsNullOrWhiteSpace(cst.Phone))
                {
                    if (cst.Phone != cst.RowKey)
                    {
                        inputphone.IsVisible = true;
                        txtPhoneP.Text = cst.Phone;
                    }
                    else if (cst.Phone == cst.RowKey)
                    {
                        inputphone.IsVisible = true;
                        txtPhoneP.Text = cst.Phone;
                    }
                }
                else
                {
                    inputphone.IsVisible = true;
                    inputphone.IsEnabled = true;
                    txtPhoneP.Text = cst.Phone;
                }
            }
        }
        /// <summary>
        /// Loads a customer into cst using the given record's PartitionKey and RowKey, from the
        /// table of the store named by that PartitionKey. Unlike the parameterless version, it also
        /// splits space-separated names, sets the month combo from a parseable DOB and locks the
        /// phone box when the phone is the customer's key. Any exception ends in a generic error
        /// alert.
        /// </summary>
        async void Setfields(CustLoyalty myuser)
        {
            try
            {
                stor = DataHelper.GetStoreData(myuser.PartitionKey);
                cst = await DataHelper.GetUser(myuser.PartitionKey, myuser.RowKey, stor.MainTableName);
                if (cst != null)
                {
                    if (!string.IsNullOrWhiteSpace(cst.FullName))
                    {
                        if (cst.FullName.Contains(","))
                        {
                            int intend = cst.FullName.Length - cst.FullName.IndexOf(",");
                            txtFirstNameP.Text = cst.FullName.Substring(0, cst.FullName.IndexOf(",")).Replace("_", "");
                            txtLastNameP.Text = (cst.FullName.Substring(cst.FullName.IndexOf(","), intend)).Replace(",", "");
                        }
                        else if (cst.FullName.Contains(" "))
                        {
                            int intend = cst.FullName.Length - cst.FullName.IndexOf(" ");
                            txtFirstNameP.Text = cst.FullName.Substring(0, cst.FullName.IndexOf(" ")).Replace("_", "");
                            txtLastNameP.Text = (cst.FullName.Substring(cst.FullName.IndexOf(" "), intend)).Replace(",", "").TrimStart();
                        }
                        else
                        {
                            txtFirstNameP.Text = cst.FullName.Replace("_", "");
                        }
                    }
                    else if (cst.FullName == "na" || string.IsNullOrWhiteSpace(cst.FullName))
                    {
                        txtLastNameP.Text = cst.FullName?.Replace("_", "");
                    }
                    if (!string.IsNullOrWhiteSpace(cst.DOB) && cst.DOB != "1/1/1900 12:00:00 AM")
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(cst.DOB, out dateResult))
                        {
                            birthdatePck.Date = dateResult;
                            if (Device.RuntimePlatform == "iOS")
                                cbxProfMonth.SelectedItem = dateResult.ToString("MMMM");
                            else
                                cbxProfMonth.SelectedValue = dateResult.ToString("MMMM");
                        }
                    }
                    else
                    {
                        // A missing or 1/1/1900 DOB resets the picker to 1/1/1900 and the month
                        // combo to January.
                        birthdatePck.Date = DateTime.Parse("1/1/1900 12:00:00 AM");
                        if (Device.RuntimePlatform == "iOS")
                            cbxProfMonth.SelectedItem = "January";
                        else
                            cbxProfMonth.SelectedValue = "January";
                    }
                    DateTime DateResult;
                    // Runs after the block above and can replace its month choice when DOB holds
                    // the compact form instead of a date.
                    if (!string.IsNullOrWhiteSpace(cst.Status))
                    {
                        if (!string.IsNullOrWhiteSpace(cst.DOB))
                        {
                            if (!DateTime.TryParse(cst.DOB, out DateResult))
                            {
                                string x = GetMonthFromDOB(cst.DOB);
                                if (!string.IsNullOrWhiteSpace(x))
                                {
                                    if (Device.RuntimePlatform == "iOS")
                                        cbxProfMonth.SelectedItem = DateTime.Parse(x).ToString("MMMM");
                                    else
                                        cbxProfMonth.SelectedValue = DateTime.Parse(x).ToString("MMMM");
                                }
                                else
                                {
                                    if (Device.RuntimePlatform == "iOS")
                                        cbxProfMonth.SelectedItem = "January";
                                    else
                                        cbxProfMonth.SelectedValue = "January";
                                }
                            }
                        }
                    }
                    txtEmailP.Text = cst.Email;
                    txtCityP.Text = cst.City;
                    txtZipCodeP.Text = cst.ZipCode;
                    // Dashes are removed only for the comparison. With Phone "12-34" and RowKey
                    // "1234" the stripped value matches, so the box shows "12-34" but is locked;
                    // any other phone stays editable.
                    if (!string.IsNullOrWhiteSpace(cst.Phone))
                    {
                        string x="";
                        if (cst.Phone.Contains("-"))
                        {
                            x = cst.Phone.Replace("-", "");
                        }
                        else
                        {
                            x = cst.Phone;
                        }
                        if (x != cst.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst.Phone;
                            txtPhoneP.IsEnabled = true;
                        }
                        else if (x == cst.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst.Phone;
                            txtPhoneP.IsEnabled = false;
                        }
                    }
                    else
                    {
                        // A blank phone is copied as it is, and the box's visibility and enabled
                        // state stay as they were.
                        txtPhoneP.Text = cst.Phone;
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", "Error. Try again", "Ok");
            }
        }

        /// <summary>
        /// Loads cst2, the record that Update saves, using the given record's keys and the table of
        /// the store tied to the current customer id. It requires App.CustId: an empty id shows an
        /// invalid-number alert and loads nothing.
        /// </summary>
        async void Setfields2(CustLoyalty2 myuser)
        {
            try
            {
                if(!string.IsNullOrEmpty(App.CustId))
                {
                    string strid = DataHelper.GetStoreIdFromCustId();
                    // This is the only place stor2 is assigned; recovery and account deletion
                    // later read it.
                    stor2 = DataHelper.GetStoreData2(strid);
                    cst2 = await DataHelper.GetUser2(myuser.PartitionKey, myuser.RowKey, stor2.MainTableName);
                    if (cst2 != null)
                    {
                        if (!string.IsNullOrWhiteSpace(cst2.FullName))
                        {
                            if (cst2.FullName.Contains(","))
                            {
                                int intend = cst2.FullName.Length - cst2.FullName.IndexOf(",");
                                txtFirstNameP.Text = cst2.FullName.Substring(0, cst2.FullName.IndexOf(",")).Replace("_", "");
                                txtLastNameP.Text = (cst2.FullName.Substring(cst2.FullName.IndexOf(","), intend)).Replace(",", "");
                            }
                            else if (cst2.FullName.Contains(" "))
                            {
                                int intend = cst2.FullName.Length - cst2.FullName.IndexOf(" ");
                                txtFirstNameP.Text = cst2.FullName.Substring(0, cst2.FullName.IndexOf(" ")).Replace("_", "");
                                txtLastNameP.Text = (cst2.FullName.Substring(cst2.FullName.IndexOf(" "), intend)).Replace(",", "").TrimStart();
                            }
                            else
                            {
                                txtFirstNameP.Text = cst2.FullName.Replace("_", "");
                            }
                        }
                        else if (cst2.FullName == "na" || string.IsNullOrWhiteSpace(cst2.FullName))
                        {
                            txtLastNameP.Text = cst2.FullName?.Replace("_", "");
                        }
                        // In this version a parseable DOB only moves the picker, and the month
                        // combo is not touched.
                        if (!string.IsNullOrWhiteSpace(cst2.DOB) && cst2.DOB != "1/1/1900 12:00:00 AM")
                        {
                            DateTime dateResult;
                            if (DateTime.TryParse(cst2.DOB, out dateResult))
                            {
                                birthdatePck.Date = dateResult;
                            }
                        }
                        else
                        {
                            birthdatePck.Date = DateTime.Parse("1/1/1900 12:00:00 AM");
                        }
                        DateTime DateResult;
                        // For a compact DOB, the full date that GetMonthFromDOB builds goes to the
                        // picker; an empty or unparseable result falls back to 1/1/1900.
                        if (!string.IsNullOrWhiteSpace(cst2.Status))
                        {
                            if (!string.IsNullOrWhiteSpace(cst2.DOB))
                            {
                                if (!DateTime.TryParse(cst2.DOB, out DateResult))
                                {
                                    string x = GetMonthFromDOB(cst2.DOB);
                                    if (!string.IsNullOrWhiteSpace(x))
                                    {
                                        DateTime tmpdate;
                                        if(DateTime.TryParse(x,out tmpdate))
                                        {
                                            birthdatePck.Date = tmpdate;
                                        }
                                        else
                                        {
                                            birthdatePck.Date = DateTime.Parse("1/1/1900 12:00:00 AM");
                                        }
                                    }
                                    else
                                    {
                                        birthdatePck.Date = DateTime.Parse("1/1/1900 12:00:00 AM");
                                    }
                                }
                            }
                        }
                        txtEmailP.Text = cst2.Email;
                        txtCityP.Text = cst2.City;
                        txtZipCodeP.Text = cst2.ZipCode;
                        // Same phone rule as the other loaders: the box is locked when the
                        // dash-free digits equal RowKey and editable otherwise.
                        if (!string.IsNullOrWhiteSpace(cst2.Phone))
                        {
                            string x = "";
                            if (cst2.Phone.Contains("-"))
                            {
                                x = cst2.Phone.Replace("-", "");
                            }
                            else
                            {
                                x = cst2.Phone;
                            }
                            if (x != cst2.RowKey)
                            {
                                inputphone.IsVisible = true;
                                txtPhoneP.Text = cst2.Phone;
                                txtPhoneP.IsEnabled = true;
                            }
                            else if (x == cst2.RowKey)
                            {
                                inputphone.IsVisible = true;
                                txtPhoneP.Text = cst2.Phone;
                                txtPhoneP.IsEnabled = false;
                            }
                        }
                        else
                        {
                            txtPhoneP.Text = cst2.Phone;
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Message", "Invalid customer No. Try again", "Ok");
                }
            }
            catch(Exception e)
            {
                await DisplayAlert("Message", "Error. Try again", "Ok");
            }
        }

        /// <summary>
        /// Fills the boxes from a record already in hand, without fetching anything, and replaces
        /// cst with it. It returns true only when the record was non-null and every step finished;
        /// a null record or an exception gives false.
        /// </summary>
        async Task<bool> SetfieldsRecov(CustLoyalty myuser)
        {
            cst = myuser;
            bool rt = false;
            try
            {
                if (cst != null)
                {
                    if (!string.IsNullOrWhiteSpace(cst.FullName))
                    {
                        if (cst.FullName.Contains(","))
                        {
                            int intend = cst.FullName.Length - cst.FullName.IndexOf(",");
                            txtFirstNameP.Text = cst.FullName.Substring(0, cst.FullName.IndexOf(",")).Replace("_", "");
                            txtLastNameP.Text = (cst.FullName.Substring(cst.FullName.IndexOf(","), intend)).Replace(",", "");
                        }
                        else if (cst.FullName.Contains(" "))
                        {
                            int intend = cst.FullName.Length - cst.FullName.IndexOf(" ");
                            txtFirstNameP.Text = cst.FullName.Substring(0, cst.FullName.IndexOf(" ")).Replace("_", "");
                            txtLastNameP.Text = (cst.FullName.Substring(cst.FullName.IndexOf(" "), intend)).Replace(",", "").TrimStart();
                        }
                        else
                        {
                            txtFirstNameP.Text = cst.FullName.Replace("_", "");
                        }
                    }
                    else if (cst.FullName == "na" || string.IsNullOrWhiteSpace(cst.FullName))
                    {
                        txtLastNameP.Text = cst.FullName?.Replace("_", "");
                    }
                    txtEmailP.Text = cst.Email;
                    txtCityP.Text = cst.City;
                    txtZipCodeP.Text = cst.ZipCode;
                    // The birth date only reaches the month combo, through SelectedValue on every
                    // platform, and birthdatePck keeps its current date. An unparseable DOB leaves
                    // the combo as it is until the Status block below.
                    if (!string.IsNullOrWhiteSpace(cst.DOB))
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(cst.DOB, out dateResult))
                        {
                            cbxProfMonth.SelectedValue = dateResult.ToString("MMMM");
                        }
                    }
                    else
                    {
                        cbxProfMonth.SelectedValue = "January";
                    }
                    DateTime DateResult;
                    if (!string.IsNullOrWhiteSpace(cst.Status))
                    {
                        if (!string.IsNullOrWhiteSpace(cst.DOB))
                        {
                            if (!DateTime.TryParse(cst.DOB, out DateResult))
                            {
                                string x = GetMonthFromDOB(cst.DOB);
                                if (!string.IsNullOrWhiteSpace(x))
                                {
                                    cbxProfMonth.SelectedValue = DateTime.Parse(x).ToString("MMMM");
                                }
                                else
                                {
                                    cbxProfMonth.SelectedValue = "January";
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(cst.Phone))
                    {
                        string x = "";
                        if (cst.Phone.Contains("-"))
                        {
                            x = cst.Phone.Replace("-", "");
                        }
                        else
                        {
                            x = cst.Phone;
                        }
                        if (x != cst.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst.Phone;
                            txtPhoneP.IsEnabled = true;
                        }
                        else if (x == cst.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst.Phone;
                            txtPhoneP.IsEnabled = false;
                        }
                    }
                    else
                    {
                        txtPhoneP.Text = cst.Phone;
                    }
                    rt = true;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", "Error. Try again", "Ok");
            }
            return rt;
        }

        /// <summary>
        /// Recovery counterpart of SetfieldsRecov for CustLoyalty2. It sets cst2 to the given
        /// record, so a following Update saves changes to that recovered customer.
        /// btnFindCust_Clicked only calls Update when this returns true.
        /// </summary>
        async Task<bool> SetfieldsRecov2(CustLoyalty2 myuser)
        {
            cst2 = myuser;
            bool rt = false;
            try
            {
                if (cst2 != null)
                {
                    if (!string.IsNullOrWhiteSpace(cst2.FullName))
                    {
                        if (cst2.FullName.Contains(","))
                        {
                            int intend = cst2.FullName.Length - cst2.FullName.IndexOf(",");
                            txtFirstNameP.Text = cst2.FullName.Substring(0, cst2.FullName.IndexOf(",")).Replace("_", "");
                            txtLastNameP.Text = (cst2.FullName.Substring(cst2.FullName.IndexOf(","), intend)).Replace(",", "");
                        }
                        else if (cst2.FullName.Contains(" "))
                        {
                            int intend = cst2.FullName.Length - cst2.FullName.IndexOf(" ");
                            txtFirstNameP.Text = cst2.FullName.Substring(0, cst2.FullName.IndexOf(" ")).Replace("_", "");
                            txtLastNameP.Text = (cst2.FullName.Substring(cst2.FullName.IndexOf(" "), intend)).Replace(",", "").TrimStart();
                        }
                        else
                        {
                            txtFirstNameP.Text = cst2.FullName.Replace("_", "");
                        }
                    }
                    else if (cst2.FullName == "na" || string.IsNullOrWhiteSpace(cst2.FullName))
                    {
                        txtLastNameP.Text = cst2.FullName?.Replace("_", "");
                    }
                    txtEmailP.Text = cst2.Email;
                    txtCityP.Text = cst2.City;
                    txtZipCodeP.Text = cst2.ZipCode;
                    // As in SetfieldsRecov, only the month combo follows the DOB here, and the
                    // picker is untouched.
                    if (!string.IsNullOrWhiteSpace(cst2.DOB))
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(cst2.DOB, out dateResult))
                        {
                            cbxProfMonth.SelectedValue = dateResult.ToString("MMMM");
                        }
                    }
                    else
                    {
                        cbxProfMonth.SelectedValue = "January";
                    }
                    DateTime DateResult;
                    if (!string.IsNullOrWhiteSpace(cst2.Status))
                    {
                        if (!string.IsNullOrWhiteSpace(cst2.DOB))
                        {
                            if (!DateTime.TryParse(cst2.DOB, out DateResult))
                            {
                                string x = GetMonthFromDOB(cst2.DOB);
                                if (!string.IsNullOrWhiteSpace(x))
                                {
                                    cbxProfMonth.SelectedValue = DateTime.Parse(x).ToString("MMMM");
                                }
                                else
                                {
                                    cbxProfMonth.SelectedValue = "January";
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(cst2.Phone))
                    {
                        string x = "";
                        if (cst2.Phone.Contains("-"))
                        {
                            x = cst2.Phone.Replace("-", "");
                        }
                        else
                        {
                            x = cst2.Phone;
                        }
                        if (x != cst2.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst2.Phone;
                            txtPhoneP.IsEnabled = true;
                        }
                        else if (x == cst2.RowKey)
                        {
                            inputphone.IsVisible = true;
                            txtPhoneP.Text = cst2.Phone;
                            txtPhoneP.IsEnabled = false;
                        }
                    }
                    else
                    {
                        txtPhoneP.Text = cst2.Phone;
                    }
                    rt = true;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", "Error. Try again", "Ok");
            }
            return rt;
        }
        /// <summary>
        /// Rewrites the phone box through DataHelper.PhoneNumberFormatter on every change. Setting
        /// Text raises this handler again; the cycle ends once the formatter returns the text
        /// already in the box, because an unchanged Text raises no new event.
        /// </summary>
        void txtPhone_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtPhoneP.Text = DataHelper.PhoneNumberFormatter(e.NewTextValue);
        }

        /// <summary>
        /// Starts Update without awaiting it; Update shows its own errors and turns the button back
        /// on.
        /// </summary>
        async void btnupdateprof_Clicked(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Checks the form, decides whether anything changed, copies the boxes into cst2, saves it
        /// through the view model and navigates away on success. The button is disabled first so a
        /// second tap cannot start a parallel save, and every failure path enables it again.
        /// </summary>
        async void Update()
        {
            try
            {
                btnupdateprof.IsEnabled = false;
                // Both constructors create cst2, so this check fails only after a loader has
                // assigned null to it.
                if (cst2!=null)
                {
                    if(!string.IsNullOrWhiteSpace(txtFirstNameP.Text) && !string.IsNullOrWhiteSpace(txtPhoneP.Text) && !string.IsNullOrWhiteSpace(txtEmailP.Text))
                    {
                        if (!DataHelper.HasPunctuation(txtFirstNameP.Text)
                                && !DataHelper.HasPunctuation(txtLastNameP.Text))
                        {
                            // A light email check: the text needs an @, a dot and more than five
                            // characters, so a six-character value with both signs passes and a
                            // five-character one does not.
                            if (txtEmailP.Text.Contains("@") && txtEmailP.Text.Contains(".") && txtEmailP.Text.Length > 5)
                            {
                                // A blank last name is saved as "na". Writing it into the box
                                // means Fieldschanged and SetFieldsForSaving both work from the
                                // same value.
                                if (string.IsNullOrWhiteSpace(txtLastNameP.Text))
                                {
                                    txtLastNameP.Text = "na";
                                }
                                // Commas are refused because the stored FullName uses a comma to
                                // separate first and last names; an extra one would move the split
                                // point when the name is loaded again.
                                if (txtFirstNameP.Text.Contains(",") || txtLastNameP.Text.Contains(","))
                                {
                                    await DisplayAlert("Message", "Error. Don't add (,) to the first name or last name. Try again", "OK");
                                    btnupdateprof.IsEnabled = true;
                                    return;
                                }
                                // Fieldschanged must run before SetFieldsForSaving, because the
                                // latter copies the boxes into cst2 and a comparison made
                                // afterwards would no longer see the old values.
                                bool fieldch = Fieldschanged();
                                SetFieldsForSaving();
                                StoreLyt2 mystore = new StoreLyt2();
                                string strid = DataHelper.GetStoreIdFromCustId();
                                mystore = viewmodel.GetStoreData2(strid);
                                // The saved record is marked "R" unless the E branch below finds
                                // no change. The phone is stored without dashes, and a null phone
                                // becomes an empty string.
                                cst2.Status = "R";
                                if (cst2.Phone != null)
                                {
                                    if (cst2.Phone.Contains("-"))
                                    {
                                        cst2.Phone = cst2.Phone.Replace("-", "");
                                    }
                                }
                                else
                                {
                                    cst2.Phone = "";
                                }
                                bool rt = false;
                                // In both branches an unchanged form counts as a successful save
                                // with no write. Only the E branch then sets Status to "Active" on
                                // the in-memory record.
                                if(custstatus != "E")
                                {
                                    if (fieldch)
                                    {
                                        rt = await viewmodel.SaveUser2(cst2, "edit", mystore.MainTableName);
                                    }
                                    else
                                    {
                                        rt = true;
                                    }
                                    
                                }
                                else if(custstatus == "E")
                                {
                                    if (fieldch)
                                    {
                                        rt = await viewmodel.SaveUser2(cst2,"edit",mystore.MainTableName);
                                    }
                                    else
                                    {
                                        rt = true;
                                        cst2.Status = "Active";
                                    }
                                }
                                // After a save, status E also records a notification through
                                // SaveNotif2 and opens the confetti page with a greeting built
                                // from the lower-cased first name passed through FirstCharToUpper.
                                // Any other status opens MasterTab modally.
                                if (rt)
                                {
                                    if (custstatus == "E")
                                    {
                                        await DataHelper.SaveNotif2(cst2.PartitionKey, cst2.RowKey, "E", DataHelper.PushNotTbl);
                                    }
                                    if(custstatus == "E")
                                    {
                                        string msg = "Hey " + DataHelper.FirstCharToUpper(txtFirstNameP.Text.ToLower()) + "!";
                                        await DisplayAlert("Message", "Customer updated", "Ok");
                                        btnupdateprof.IsEnabled = true;
                                        await Navigation.PushModalAsync(new ConfetiPg(msg));
                                    }
                                    else
                                    {
                                        await DisplayAlert("Message", "Customer updated", "Ok");
                                        btnupdateprof.IsEnabled = true;
                                        await Navigation.PushModalAsync(new MasterTab());
                                    }
                                }
                                else
                                {
                                    await DisplayAlert("Message", "Error. Try again", "OK");
                                    btnupdateprof.IsEnabled = true;
                                }
                            }
                            else
                            {
                                await DisplayAlert("Message", "Please enter a valid Email", "OK");
                                btnupdateprof.IsEnabled = true;
                            }
                        }
                        else
                        {
                            string specialc = "Special characters are not allowed" +
                            "\nin the (Name) and (Last Name) fields:" +
                            "\nEx: . % # $ , { } + | * ";
                            await DisplayAlert("Message", specialc, "OK");
                            btnupdateprof.IsEnabled = true;
                        }
                    }
                    else
                    {
                        await DisplayAlert("Message", "Please enter the required info (Name and valid Email).", "OK");
                        btnupdateprof.IsEnabled = true;
                    }
                }
                else
                {
                    await DisplayAlert("Message", "Error. Try again", "OK");
                    btnupdateprof.IsEnabled = true;
                }
            }
            catch(Exception ex)
            {
                await DisplayAlert("Message", "Error. Try again", "OK");
                btnupdateprof.IsEnabled = true;
            }
        }

        /// <summary>
        /// Copies the boxes into cst2 in stored form: "Ana" and "Lee" become "_ANA,LEE", and a
        /// blank last name becomes ",na". It has no await, so despite the async modifier it
        /// finishes before Update moves to its next line. Errors are swallowed and leave cst2
        /// partly updated.
        /// </summary>
        async void SetFieldsForSaving()
        {
            try
            {
                if(!string.IsNullOrWhiteSpace(txtLastNameP.Text)){
                    cst2.FullName = "_" + txtFirstNameP.Text.ToUpper().Trim() + "," + txtLastNameP.Text.ToUpper().Trim();
                }else{
                    cst2.FullName = "_" + txtFirstNameP.Text.ToUpper().Trim() + ",na";
                }
                cst2.Email = txtEmailP.Text;
                cst2.City = txtCityP.Text;
                cst2.ZipCode = txtZipCodeP.Text;
                cst2.Phone = txtPhoneP.Text;
                // At this point cst2 already holds the new name, email, city, zip and phone but
                // still the old DOB, so a birth-date difference here sets birthdatechanged.
                bool fieldch = Fieldschanged();
                if (fieldch)
                {
                    // DOB is saved as the picker's short date string in the current culture, the
                    // same way on both branches.
                    cst2.DOB = birthdatePck.Date.ToShortDateString();
                }
                else
                {
                    cst2.DOB = birthdatePck.Date.ToShortDateString();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the compact birth-date form: year, then day of year, then a space and the current
        /// time as HH:mm:ss. Jan 5 2023 is day 5, which has one digit, so it gets a zero and
        /// becomes "202305"; Feb 14 2023 is day 45 and becomes "202345"; three-digit days are
        /// appended unchanged.
        /// </summary>
        string FormatDateOfBirth(DateTime mydateprm)
        {
            string rt = "";
            DateTime birthDate = new DateTime(mydateprm.Year,mydateprm.Month,mydateprm.Day);
            int dayofyear = birthDate.DayOfYear;
            int year = birthDate.Year;
            if(dayofyear.ToString().Length < 2)
            {
                rt = year.ToString() + "0" + dayofyear.ToString();
            }
            else
            {
                rt = year.ToString() + dayofyear.ToString();
            }
            return rt +" " + DateTime.Now.ToString("HH:mm:ss");
        }
        /// <summary>
        /// Reads the compact DOB back into a full date string. For "2023045 10:00:00", the part
        /// before the space is "2023045", the year is "2023", and the remainder "045" loses one
        /// leading zero to become "45". Day 45 counted from Jan 1 gives Feb 14 2023, returned in
        /// the current culture's default format. A non-numeric year uses the current year, a
        /// non-numeric day returns the current time, and a value with no space makes Substring
        /// throw, which is caught and gives an empty string.
        /// </summary>
        string GetMonthFromDOB(string prm)
        {
            string rt = "";
            string result = "";
            try
            {
                string restofstr = prm.Substring(0, prm.IndexOf(" ")).Substring(4);
                string tmpresultYear = prm.Substring(0, 4);
                int year = 0;
                int outpyear;
                if(int.TryParse(tmpresultYear,out outpyear))
                {
                    year = outpyear;
                }
                else
                {
                    year = DateTime.Now.Year;
                }
                if (restofstr.StartsWith("0"))
                {
                    result = restofstr.Substring(1);
                }
                else
                {
                    result = restofstr;
                }
                int day;
                if (int.TryParse(result, out day))
                {
                    rt = new DateTime(year, 1, 1).AddDays(day - 1).ToString();
                }
                else
                {
                    rt = DateTime.Now.ToString();
                }
            }
            catch(Exception ex)
            {
            }
            return rt;
        }
        /// <summary>
        /// Reports whether the boxes differ from cst2. It splits cst2.FullName the same way the
        /// loaders do and compares each part, then phone, email, city, zip and birth date. It
        /// returns false when cst2 is null or has no PartitionKey, and on an exception it returns
        /// whatever it had found so far.
        /// </summary>
        bool Fieldschanged()
        {
            bool rt = false;
            // If DOB is missing or unparseable, dbirth stays at DateTime's minimum value, so any
            // picker date counts as a birth-date change.
            DateTime dbirth = new DateTime();
            try
            {
                if (cst2 != null)
                {
                    if (!string.IsNullOrWhiteSpace(cst2.DOB))
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(cst2.DOB, out dateResult))
                        {
                            dbirth = dateResult;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(cst2.PartitionKey))
                    {
                        string myfirstname = "";
                        string mylastname = "";
                        string myphone = "";
                        if (!string.IsNullOrWhiteSpace(cst2.FullName))
                        {
                            if (cst2.FullName.Contains(","))
                            {
                                int intend = cst2.FullName.Length - cst2.FullName.IndexOf(",");
                                myfirstname = (cst2.FullName.Substring(0, cst2.FullName.IndexOf(",")).Replace("_", "")).Trim();
                                mylastname = (cst2.FullName.Substring(cst2.FullName.IndexOf(","), intend)).Replace(",", "").Trim();
                            }
                            else if (cst2.FullName.Contains(" "))
                            {
                                int intend = cst2.FullName.Length - cst2.FullName.IndexOf(" ");
                                myfirstname = (cst2.FullName.Substring(0, cst2.FullName.IndexOf(" ")).Replace("_", "")).Trim();
                                mylastname = (cst2.FullName.Substring(cst2.FullName.IndexOf(" "), intend)).Replace(",", "").Trim();
                            }
                            else
                            {
                                myfirstname = (cst2.FullName.Replace("_", ""));
                            }
                        }
                        if(!string.IsNullOrEmpty(txtPhoneP.Text))
                        {
                            if(txtPhoneP.Text.Contains("-"))
                            {
                                myphone = txtPhoneP.Text.Replace("-", "");
                            }
                            else
                            {
                                myphone = txtPhoneP.Text;
                            }
                        }
                        // The first-name test stands alone, while the others form one else-if
                        // chain, so phone, email, city, zip and birth date are compared only when
                        // the last name matches. All comparisons are exact string tests, so a
                        // difference in letter case also counts as a change.
                        if (txtFirstNameP.Text != myfirstname)
                        {
                            rt = true;
                        }
                        if (txtLastNameP.Text != mylastname)
                        {
                            rt = true;
                        }
                        else if (cst2.Phone != myphone)
                        {
                            rt = true;
                        }
                        else if (cst2.Email != txtEmailP.Text)
                        {
                            rt = true;
                        }
                        else if (cst2.City != txtCityP.Text)
                        {
                            rt = true;
                        }
                        else if (cst2.ZipCode != txtZipCodeP.Text)
                        {
                            rt = true;
                        }
                        else if (dbirth.ToShortDateString() != birthdatePck.Date.ToShortDateString())
                        {
                            rt = true;
                            birthdatechanged = true;
                        }
                        // Checked separately so that birthdatechanged is set even when an earlier
                        // test already ended the chain.
                        if (dbirth.ToShortDateString() != birthdatePck.Date.ToShortDateString())
                        {
                            birthdatechanged = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
            }
            return rt;
        }
        /// <summary>
        /// Leaves the profile for MasterTab without saving.
        /// </summary>
        async void lblupdate_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new MasterTab());
        }

        /// <summary>
        /// Recovers a profile. The customer number must be exactly 10 characters, the first name
        /// must not be blank, and the email must be longer than 8 characters and contain an @. The
        /// lookup uses stor2's keys and table, so stor2 must already be loaded.
        /// </summary>
        async void btnFindCust_Clicked(object sender, EventArgs e)
        {
            try
            {
                if(!string.IsNullOrWhiteSpace(viewmodel.CustNoRecov) && !string.IsNullOrWhiteSpace(viewmodel.NameRecov) && viewmodel.CustNoRecov.Length == 10 && !string.IsNullOrWhiteSpace(viewmodel.EmailRecov) && viewmodel.EmailRecov.Length > 8 &&  viewmodel.EmailRecov.Contains("@"))
                {
                    // RecoveryCust2 is read right after this call, so the lookup must have filled
                    // it by the time the call returns.
                    viewmodel.VerifyUserbarcode2(stor2.PartitionKey, stor2.MainTableName);
                    if (viewmodel.RecoveryCust2 != null)
                    {
                        if(!string.IsNullOrEmpty(viewmodel.RecoveryCust2.RowKey))
                        {
                            // The entered first name must match, ignoring case, the first name
                            // that DataHelper.GetFirstName takes from the record.
                            if (DataHelper.GetFirstName(viewmodel.RecoveryCust2.FullName).ToLower() == viewmodel.NameRecov.ToLower())
                            {
                                string mymsg = "Hi " + viewmodel.RecoveryCust2.FullName + "! We found your profile. Would you like to proceed with the recovery?";
                                if (await DisplayAlert("Question?", mymsg, "Yes", "No"))
                                {
                                    // The recovered record becomes cst2 and fills the boxes. The
                                    // recovery email then replaces the stored one in the box, so
                                    // the following Update saves it if Fieldschanged reports a
                                    // change.
                                    bool rt = await SetfieldsRecov2(viewmodel.RecoveryCust2);
                                    txtEmailP.Text = viewmodel.EmailRecov;
                                    if (rt)
                                    {
                                        Update();
                                    }
                                }
                            }
                            else
                            {
                                await DisplayAlert("Message", "Your first name doesn't match with the name on file. Verify your first name and try again.", "Ok");
                            }
                        }
                        else
                        {
                            await DisplayAlert("Message", "The profile could not be found. Verify phone number and try again.", "Ok");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Message", "The profile could not be found. Verify phone number and try again", "Ok");
                    }
                }
                else { await DisplayAlert("Message", "Please enter phone number, first name and a valid email.", "Ok"); }
            }
            catch(Exception ex)
            {
                await DisplayAlert("Message", "Error. Try again", "Ok");
            }
        }

        void txtcustcard_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Signing out removes the myFirebaseFreshToken preference and shows SigningPg modally on
        /// top of the current pages.
        /// </summary>
        async void btnSignOut_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool answer = await DisplayAlert("Sign Out", "Are you sure you want to sign out?", "Yes", "No");
                if (answer)
                {
                    Preferences.Remove("myFirebaseFreshToken");
                    await Navigation.PushModalAsync(new SigningPg());
                }
            }
            catch(Exception ex)
            {
                DisplayAlert("Message", "Error. Try again", "Ok");
            }
        }
        /// <summary>
        /// DeleteAccount is async void and shows its own alert when it fails.
        /// </summary>
        void btnDelAcc_Clicked(object sender, EventArgs e)
        {
            try
            {
                DeleteAccount();
            }
            catch(Exception ex)
            {
            }
        }
        /// <summary>
        /// Deletes the account after three steps: a warning about losing the points balance, a
        /// reason picked from an action sheet, and a confirmation of that reason. Dismissing the
        /// sheet returns null and stops the flow. Once the view model deletes cst2, the store is
        /// emailed the customer's name, id, date and reason at the address read from stor2.Param2
        /// with key EM.
        /// </summary>
        async void DeleteAccount()
        {
            try
            {
                bool answer = await DisplayAlert("Delete Account", "If you delete your account, your point balance will be completely removed. If you want to keep your points balance, you can simply uninstall the app.\n\nDo you want to proceed with the deletion?", "Yes", "No");
                if (answer)
                {
                    string[] cancellationReasons = new string[]
                            {
                                "No longer interested in the app",
                                "Found an alternative solution",
                                "Not satisfied with the features or functionality",
                                "Personal circumstances have changed"
                            };
                    string selectedReason = await DisplayActionSheet("Select Reason for Cancelling", null, null, cancellationReasons);
                    if (selectedReason != null)
                    {
                        bool confirm = await DisplayAlert("Confirm Deletion", "Confirm reason" +
                                          "\n\nReason: " + selectedReason, "OK", "Cancel");
                        if (confirm)
                        {
                            await DisplayAlert("Account Deletion", "Your account will be removed.", "OK");
                            // If DeleteAcc returns false, nothing more is shown and the page stays
                            // as it is.
                            bool answerdel = await viewmodel.DeleteAcc(App.Firebasewebapi, cst2);
                            if (answerdel)
                            {
                                string storname = stor2.StoreName + "App Account Deletion";
                                string msgrecov = "Customer:" + cst2.FullName + "\n" +
                                                "Id:" + cst2.RowKey + "\n" +
                                                "requested account to be cancelled on " + DateTime.Now.ToShortDateString() + "\n" +
                                                "Reason:" + selectedReason;
                                // The email result only changes the wording of the final alert. In
                                // both cases MainPage is replaced by SigningPg, which drops the
                                // current page stack.
                                bool rt = await DataHelper.SendEmail(DataHelper.GetPointofferCond(stor2.Param2, "EM"), storname, msgrecov, stor2.StoreName);
                                if (rt)
                                {
                                    await DisplayAlert("Account Deletion", "Account removed.", "OK");
                                    Application.Current.MainPage = new SigningPg();
                                }
                                else
                                {
                                    await DisplayAlert("Account Deletion", "Account removed. The store could not be notified of the reason.", "OK");
                                    Application.Current.MainPage = new SigningPg();
                                }
                            }
                        }
                    }
                }    
            }
            catch(Exception ex)
            {
                // Any exception in the flow ends here, including the one thrown when stor2 was
                // never loaded and its fields are read.
                await DisplayAlert("Account Deletion", "Error. Session timeout. Please log out and log back in and try again", "OK");
            }
        }
    }
}
