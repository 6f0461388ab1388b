/*
 * Handles the sign-up page's events. A store code in txtActCode is checked with VerifyStoreId2, an
 * optional offer condition is confirmed, a generated code goes into txtPhone and the terms popup
 * opens; closing it after accepting terms calls Activate2. A separate flow for an existing
 * customer sends a code when popusignupexist opens and checks the typed code. It then either
 * verifies the email or builds a profile on the existing customer number through
 * CreateNewCustAssignedExistCustNo2. The handlers share tmpUser2, tmpStore2, ExistingCust and
 * termsflag, so earlier steps must have set them.
 */
using alroNex.Models;
using alroNex.Services;
using alroNex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
using ActivityIndicator = Xamarin.Forms.ActivityIndicator;
using Picker = Xamarin.Forms.Picker;
using Newtonsoft.Json.Linq;
using Syncfusion.XForms.ComboBox;
using Page = Xamarin.Forms.Page;




namespace alroNex.Views
{
    /// <summary>
    /// A xaml page used specifically for login and signup
    /// </summary>
    public partial class SignUp : ContentPage
    {
        /// <summary>
        /// Fills tmpUser2 with defaults. When ExistingCust has a PartitionKey it carries over
        /// balances, city, birth date, zip and shopper level; otherwise it grants the new-customer
        /// point offer. barcode is stored as RowKey. It then creates the account with
        /// viewModel.Signupfirebaseuser and saves the record with SaveUser2, and a non-empty
        /// greeting opens ConfetiPg. It is async void, so callers continue without waiting and
        /// failures show only through the catch alert.
        /// </summary>
        private async void CreateNewCustAssignedExistCustNo2(string barcode)
        {
            try
            {


                tmpUser2.AltCode = "na";
                tmpUser2.AmountBalance = "$0.00";
                tmpUser2.AvgBuy = "$0.00";
                tmpUser2.BuyRankAllLvl = "0";
                tmpUser2.BuyRankByLvl = "0";
                tmpUser2.DOB = "";
                tmpUser2.DateReg = DateTime.Now.ToLongDateString();
                tmpUser2.Gender = "na";
                tmpUser2.ItemsQty = "0";
                tmpUser2.Lastvisit = DateTime.Now.ToShortDateString();
                tmpUser2.Parm2 = "";
                tmpUser2.Parm3 = "";
                tmpUser2.PointGiven = "";
                tmpUser2.PointRedeem = "";
                tmpUser2.ShopperLvl = "iRewards App";
                tmpUser2.TotalBuy = "";
                tmpUser2.Visits = "";
                // Reads the new-customer offer from the store's Param2 before the branch, because
                // pts is tested again when the greeting is chosen.
                int pts = DataHelper.GetPointoffer(tmpStore2.Param2, DataHelper.OfferType.newcustoff.ToString());

                // A customer counts as new when ExistingCust is null or has an empty PartitionKey;
                // the shopper-level step below uses the same test and must stay in step with this
                // one.
                if (ExistingCust == null || string.IsNullOrEmpty(ExistingCust.PartitionKey))
                {

                    // Example: if GetPointoffer returns 50 and the email is non-blank,
                    // FuelPointBalance becomes "50"; with 0 points or a blank email it becomes
                    // "0".
                    if (pts > 0 && !string.IsNullOrWhiteSpace(tmpUser2.Email))
                    {
                        tmpUser2.FuelPointBalance = pts.ToString();
                    }
                    else
                    {
                        tmpUser2.FuelPointBalance = "0";
                    }


                }
                else
                {
                    tmpUser2.CurrentPointBalance = ExistingCust.CurrentPointBalance;
                    tmpUser2.FuelPointBalance = ExistingCust.FuelPointBalance;
                    tmpUser2.City = ExistingCust.City;
                    tmpUser2.DOB = ExistingCust.DOB;
                    tmpUser2.ZipCode = ExistingCust.ZipCode;
                }


                // The passed barcode becomes the customer's RowKey, replacing any RowKey the
                // caller set earlier.
                tmpUser2.RowKey = barcode;
                tmpUser2.StoreName = tmpStore2.StoreName;




                if (ExistingCust == null || string.IsNullOrEmpty(ExistingCust.PartitionKey))
                {
                    tmpUser2.ShopperLevelId = tmpStore2.Param3; //set min shopper lvl param3
                }
                else
                {
                    // An existing customer keeps their own level id and level name, replacing the
                    // "iRewards App" name set above.
                    tmpUser2.ShopperLevelId = ExistingCust.ShopperLevelId;
                    tmpUser2.ShopperLvl = ExistingCust.ShopperLvl;
                }





                if (tmpStore2 != null && tmpUser2 != null)
                {
                    // All three keys must be non-blank before any remote call;
                    // tmpUser2.PartitionKey is not assigned in this method, so it must already be
                    // set.
                    if (!string.IsNullOrWhiteSpace(tmpStore2.PartitionKey) &&
                        !string.IsNullOrWhiteSpace(tmpStore2.RowKey) &&
                        !string.IsNullOrWhiteSpace(tmpUser2.PartitionKey))
                    {
                        // The account is created first; the popup is dismissed and the record
                        // saved only when this returns true.
                        bool signupsucc = await viewModel.Signupfirebaseuser(tmpUser2.Email, txtpassword.Text, tmpUser2.RowKey, App.Firebasewebapi);
                        if (signupsucc)
                        {
                            popusignupexist.Dismiss();
                            // SaveUser2 is tried with "new" first, and if that returns false the
                            // same record is saved with "edit". strvar stays empty only when both
                            // saves fail, which leads to the "couldn't be created" alert.
                            bool update = await viewModel.SaveUser2(tmpUser2, "new", tmpStore2.MainTableName);
                            string strvar = string.Empty;
                            if (update)
                            {

                                // The greeting text is the same whether or not points were
                                // granted.
                                if (pts > 0 && !string.IsNullOrWhiteSpace(tmpUser2.Email))
                                {
                                    strvar = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                                }
                                else
                                {
                                    strvar = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                                }


                            }
                            else
                            {
                                if (await viewModel.SaveUser2(tmpUser2, "edit", tmpStore2.MainTableName))
                                {
                                    if (pts > 0 && !string.IsNullOrWhiteSpace(tmpUser2.Email))
                                    {
                                        strvar = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                                    }
                                    else
                                    {

                                        strvar = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                                    }
                                }



                            }

                            if (!string.IsNullOrEmpty(strvar))
                            {
                                await Navigation.PushModalAsync(new ConfetiPg(strvar, tmpUser2.Email, txtpassword.Text, App.Firebasewebapi));
                            }
                            else
                            {
                                await DisplayAlert("Alert", "Account couldn't be created. Try again.", "OK");
                            }

                        }
                        else
                        {
                            await DisplayAlert("Error", viewModel.Error + ". Try again.", "Ok");
                            popusignupexist.Dismiss();
                        }

                    }
                    else
                    {
                        viewModel.ShowProgressBar(true, false);
                        ShowMsg("Please fill out all the fields", "Error");
                    }


                }
                else
                {
                    viewModel.ShowProgressBar(true, false);
                    ShowMsg("Please fill out all the fields", "Error");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        private void txtPhone_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reformats each edit; assigning Text raises TextChanged again whenever the value
            // differs, so re-entry stops only once the formatter returns the text unchanged.
            txtPhone.Text = DataHelper.PhoneNumberFormatter(e.NewTextValue);
        }

        private void ShowMsg(string msg, string title)
        {
            // The alert is not awaited, so the caller carries on right after it is shown.
            DisplayAlert(title, msg, "OK");
        }

        private void ShowProgressBar(bool stack, bool pgr)
        {
            // The two flags are applied independently: (true, false) shows the form and hides the
            // progress stack, and (false, false) hides both.
            mainStack.IsVisible = stack;
            stackpgrbar.IsVisible = pgr;
        }



        /// <summary>
        /// Copies a CustLoyalty field by field into a CustSerilz, mapping PartitionKey to StoreId
        /// and RowKey to CustomerId; a null tmp throws NullReferenceException.
        /// </summary>
        private CustSerilz GetUserforSerialization(CustLoyalty tmp)
        {
            return new CustSerilz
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
                ZipCode = tmp.ZipCode
            };
        }

        /// <summary>
        /// Same mapping as GetUserforSerialization but for CustLoyalty2; a field added to one
        /// should be added to the other.
        /// </summary>
        private CustSerilz GetUserforSerialization2(CustLoyalty2 tmp)
        {
            return new CustSerilz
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
                ZipCode = tmp.ZipCode
            };
        }

        /// <summary>
        /// Maps PartitionKey to StoreId and RowKey to StoreName; the other fields keep their names.
        /// </summary>
        private StoreSrlz GetStoreforSerialization(StoreLyt str)
        {

            return new StoreSrlz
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
                OpeningHr = str.OpeningHr
            };
        }


        /// <summary>
        /// Same mapping as GetStoreforSerialization for StoreLyt2; keep the two in step.
        /// </summary>
        private StoreSrlz GetStoreforSerialization2(StoreLyt2 str)
        {

            return new StoreSrlz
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
                OpeningHr = str.OpeningHr
            };
        }

        private void btnSummitPopup_Clicked(object sender, EventArgs e)
        {
            // termsflag must be set before Dismiss, because popusignup_Closed reads it to decide
            // whether to activate.
            termsflag = true;
            popusignup.Dismiss();
        }

        private async void btnproceed_Clicked(object sender, EventArgs e)
        {
            // Opens the profile page for tmpUser2 first, then dismisses both existing-customer
            // popups.
            await Navigation.PushModalAsync(new CustProfilePg(tmpUser2));
            popusignupexist.Dismiss();
            popusignupexistbarcode.Dismiss();
        }

        private void popusignup_Closed(object sender, EventArgs e)
        {
            try
            {
                // Closing without accepting terms skips Activate2 but still re-enables btnSkip,
                // which SfButton_Clicked disabled.
                if (termsflag)
                {
                    Activate2(txtActCode.Text);
                }

                btnSkip.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ShowMsg(ex.Message, "Error");
            }
        }

        private async void popusignupexist_Opened(object sender, EventArgs e)
        {
            try
            {
                // Opening popusignupexist is what sends the code to tmpUser2.Email, so each time
                // the popup is shown a code is sent again.
                await viewModel.SendText2(tmpUser2.Email, "alroNex security code", tmpStore2.StoreName);
            }
            catch (Exception)
            {
                DisplayAlert("Error", "Try again", "OK");
            }
        }

        private async void btnValidatePhone_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Plain string comparison of the typed code with the sent one; everything below
                // runs only on an exact match.
                if (viewModel.ValidationCode == viewModel.ValidationCodeSent)
                {
                    StoreLyt2 tmpStoreIn2;

                    // The email path runs only for an existing customer whose email is non-blank,
                    // not "na" and contains "@"; otherwise the flow goes straight to profile
                    // creation.
                    if (ExistingCust != null && !string.IsNullOrEmpty(txtEmail.Text) && txtEmail.Text != "na" && txtEmail.Text.Contains("@"))
                    {
                        //verify email
                        bool authRes = await viewModel.VerifyEmail(txtEmail.Text, txtpassword.Text, App.Firebasewebapi);

                        // On success the user is sent to sign in with this email. On failure the
                        // same profile-creation steps as the outer else branch run.
                        if (authRes)
                        {
                            await DisplayAlert("Message", "Congratulations! Account verified. Log in or reset your password to continue.", "Ok");
                            await Navigation.PushModalAsync(new SigningPg(txtEmail.Text));
                            popusignupexist.Dismiss();

                        }
                        else
                        {
                            viewModel.VerifyStoreId2("1001", out tmpStoreIn2);  //use the default store
                            tmpStore2 = tmpStoreIn2;

                            tmpUser2.Status = "R";
                            tmpUser2.RowKey = ExistingCust.RowKey;
                            viewModel.CustIdFromURL = ExistingCust.RowKey; //must assign existing custid in order create profile from barcode alert.

                            // CreateNewCustAssignedExistCustNo2 is async void, so this handler
                            // returns before sign-up finishes, and that method's errors are caught
                            // there, not by the catch below.
                            CreateNewCustAssignedExistCustNo2(viewModel.CustIdFromURL);
                        }
                    }
                    else
                    {
                        viewModel.VerifyStoreId2("1001", out tmpStoreIn2);  //use the default store
                        tmpStore2 = tmpStoreIn2;

                        tmpUser2.Status = "R";
                        tmpUser2.RowKey = ExistingCust.RowKey;
                        viewModel.CustIdFromURL = ExistingCust.RowKey; //must assign existing custid in order create profile from barcode alert.

                        CreateNewCustAssignedExistCustNo2(viewModel.CustIdFromURL);
                    }






                }
                else
                {
                    DisplayAlert("Error", "Incorrect number. Try again", "Ok");
                }
            }
            catch (Exception)
            {
                DisplayAlert("Error", "Try again", "OK");
            }
        }

        private void btnTerms_Clicked(object sender, EventArgs e)
        {
            TermsPopup.Show(false);
        }

        private async void scanCustCard()
        {
        }

        private void popupstrcoming_Closed(object sender, EventArgs e)
        {
        }

        async void btnSelLoc_Clicked(object sender, EventArgs e)
        {
            // Only fills the activation code with "1001"; it neither verifies the store nor opens
            // a popup.
            txtActCode.Text = "1001";
        }

        private async void btnSelectcity_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the store-code flow: it disables btnSkip, clears name, email and phone, and looks
        /// up the lowercased code with VerifyStoreId2.
        /// </summary>
        private async void SfButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                btnSkip.IsEnabled = false;
                txtFirstName.Text = string.Empty;
                txtEmail.Text = string.Empty;
                txtPhone.Text = string.Empty;

                StoreLyt2 tmpStoreIn = new StoreLyt2();
                if (viewModel.VerifyStoreId2(txtActCode.Text.ToLower(), out tmpStoreIn))
                {
                    tmpStore2 = tmpStoreIn;

                    string cond = DataHelper.GetPointofferCond(tmpStore2.Param2, DataHelper.OfferType.newcustoffcond.ToString());
                    // "na" means the store has no new-customer condition, so no question is asked.
                    if (cond != "na")
                    {

                        var answer = await DisplayAlert("Question?", cond, "Yes", "No");
                        if (answer)
                        {

                            // The generated code goes into txtPhone; the terms popup opens only
                            // when both it and the store code are non-blank.
                            txtPhone.Text = viewModel.GetRandomCode2(txtActCode.Text.ToLower(), tmpStore2.MainTableName);
                            if (!string.IsNullOrWhiteSpace(txtActCode.Text) && !string.IsNullOrWhiteSpace(txtPhone.Text))
                            {
                                popusignup.Show(false);
                            }
                            else
                            {
                                ShowMsg("Error, Try again.", "Message");
                            }
                        }
                        else
                        {
                            btnSkip.IsEnabled = true;
                        }


                    }
                    else
                    {
                        txtPhone.Text = viewModel.GetRandomCode2(txtActCode.Text.ToLower(), tmpStore2.MainTableName);
                        if (!string.IsNullOrWhiteSpace(txtActCode.Text) && !string.IsNullOrWhiteSpace(txtPhone.Text))
                        {
                            popusignup.Show(false);


                        }
                        else
                        {
                            ShowMsg("Error, Try again.", "Message");
                        }

                        // btnSkip is re-enabled here right after the popup opens, while the
                        // question branch leaves it disabled until popusignup_Closed runs.
                        btnSkip.IsEnabled = true;
                    }





                }
                else
                {
                    // An unknown store code gets the same generic message as a failure while
                    // generating the code.
                    ShowMsg("Error, Try again.", "Message");
                    btnSkip.IsEnabled = true;
                }
            }
            catch (Exception)
            {
                ShowMsg("Error, Try again.", "Message");
                btnSkip.IsEnabled = true;
            }
        }
    }
}
