using System;
using System.Threading.Tasks;
using alroNex.Models;
using alroNex.Services;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class SignUp : ContentPage
  {
    /// <summary>
    /// data members
    /// </summary>
    ViewModels.SignUpVM viewModel;
    /// <summary>
    /// Set after the first store-data refresh so later returns to this page don't run
    /// GetStoreDataCommand again.
    /// </summary>
    System.Boolean updateflag;
    CustLoyalty tmpUser;
    CustLoyalty2 tmpUser2;
    CustLoyalty2 ExistingCust;
    StoreLyt tmpStore;
    StoreLyt2 tmpStore2;
    String strid;
    bool termsflag;


    /// <summary>
    /// Constructor. Intialize the member data. Instantiation of the view model to user in future.
    /// </summary>
    public SignUp()
    {
      strid = string.Empty;
      //Setting the XAML attributes
      InitializeComponent();
      //Assiging the context to UI 
      BindingContext = viewModel =  new ViewModels.SignUpVM(); 
    }




    /// <summary>
    /// On page apearing performs a update of store data by executing the command.
    /// </summary>
    protected override void OnAppearing()
    {
      base.OnAppearing();
      //Update store data
      if(!updateflag)
      {
        viewModel.GetStoreDataCommand.Execute(null);
        updateflag = true;
      }    
    }




    /// <summary>
    /// Empty and not called from anything shown.
    /// </summary>
    private async void AnimateBackground()
    {
    }

    /// <summary>
    /// Activate the button to activate the store associated to the user account to use the loyalty app
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void btnActivate_Clicked(object sender, EventArgs e)
    {
      // The activation code is always overwritten before validation, so the empty-code check below
      // never fails.
      txtActCode.Text = "1001"; 
      try
      {
        if (!String.IsNullOrWhiteSpace(txtActCode.Text) && !String.IsNullOrWhiteSpace(txtPhone.Text) && !String.IsNullOrWhiteSpace(txtFirstName.Text) && !String.IsNullOrWhiteSpace(txtEmail.Text) && !String.IsNullOrWhiteSpace(txtpassword.Text)&& !String.IsNullOrWhiteSpace(txtLastName.Text))
        {

          if (!DataHelper.HasPunctuation(txtFirstName.Text) && !DataHelper.HasPunctuation(txtLastName.Text))
          {
            // The phone must be exactly 12 characters, which fits a number entered with two
            // dashes. The e-mail needs an "@" and at least 8 characters, and the password needs at
            // least 6.
            if (txtPhone.Text.Length == 12 && txtFirstName.Text.Length > 1 && txtEmail.Text.Contains("@")&&txtEmail.Text.Length>=8 && txtpassword.Text.Length>5) 
            {
              // Passing the checks only opens the confirm popup. The account is created later,
              // through Activate or Activate2.
              popusignup.Show();
            }

            else if(txtPhone.Text.Length < 12)
            {
              ShowMsg("Enter a valid phone number", "Message");
            }

            else if (txtpassword.Text.Length <= 5)
            {
              ShowMsg("The password must be at least 6 characters long", "Message");
            }

            else if (!txtEmail.Text.Contains("@") || txtEmail.Text.Length < 8)
            {
              ShowMsg("Enter a valid email address", "Message");
            }
                    
                    else
                    {
                      ShowMsg("Please ensure that all fields are completed", "Message");
                    }
                  }
                  else
                  {
                     String text = "Special characters are not allowed in the name and last name fields" + "\n" + "Ex: . % # $ , { } + | * ";
                    ShowMsg(text, "Message");  
                  }
          
        }
        else
        {
          ShowMsg("Please ensure that all fields are completed", "Message");
        }
      }
      catch (Exception)
      {
        ShowMsg("Error. Try again.", "Message");
      }
    }

    /// <summary>
    /// Verify the input parameters (Activation Code) and connect to the respective store partition. Create a new user in that specific store partition.
    /// This method is used when no unique email option is set in the store portal.
    /// </summary>
    /// <param name="storeid"></param>
    private async void Activate(string storeid)
    {
      try
      {
        if (!String.IsNullOrWhiteSpace(txtActCode.Text) && !String.IsNullOrWhiteSpace(txtPhone.Text))
        {
          //Validate the length of the phone number.
          if (txtPhone.Text.Length == 12)
          {
            //Activation code must be lower case (storeid)
            strid = txtActCode.Text.ToLower();
            StoreLyt tempStore = new StoreLyt();
            viewModel.ShowProgressBar(false,true);
            // Keeps the progress bar on screen for 3 seconds before the store lookup.
            await Task.Delay(3000);
            if (viewModel.VerifyStoreId(strid, out tempStore))
            {
              tmpStore = tempStore;
              tmpUser = new CustLoyalty();
              //FullName
              string firstname = txtFirstName.Text;
              string lastname = "";
              if (!String.IsNullOrWhiteSpace(firstname))
              {
                if (firstname.Contains(" "))
                {
                  String fname = "";
                  String lname = "";
                  // j is the length from the first space to the end. For "Ana Maria Lopez" the
                  // space is at index 3, so j is 12, fname is "Ana" and lname is "Maria Lopez".
                  int j = firstname.Length - firstname.IndexOf(" ");
                  fname = firstname.Substring(0, firstname.IndexOf(" "));
                  lname = firstname.Substring(firstname.IndexOf(" "), j).TrimStart();
                  lastname = "_" + fname + "," + lname;
                  // The check only passes when lname still has a space. The name is kept whole, so
                  // "_Ana,Maria Lopez" stays "_Ana,Maria Lopez".
                  if (lastname.LastIndexOf(" ") > 0)
                  {
                    tmpUser.FullName = lastname;
                  }
                  else
                  {
                    tmpUser.FullName = lastname;
                  }
                }
                else
                {
                  tmpUser.FullName = "_" + firstname + ",na";
                }
              }
              else
              {
                tmpUser.FullName = "_user,na";
              }
              tmpUser.City = "na";
              tmpUser.ZipCode = "na";
              // Dashes are removed, so a 12-character entry like "555-123-4567" is stored as ten
              // digits.
              tmpUser.Phone = txtPhone.Text.Replace("-", "");
              tmpUser.Email = txtEmail.Text;
              tmpUser.PartitionKey = strid;
              //Status R:Registered, A: Activate, E:Existing
              tmpUser.Status = "R";
              string storetable = tmpStore.MainTableName;
              // ID: is from the tables, containing information shopper Data.
              string ID;
              // If a shopper with this phone already exists in the store table, that row's key is
              // kept and the "existing account" popup is shown instead of creating a new record.
              if (viewModel.VerifyUserPhone(strid, tmpUser.Phone, out ID, storetable))
              {
                tmpUser.Status = "E";
                tmpUser.RowKey = ID;
                popusignup.Dismiss();               
                popusignupexist.Show();                
              }
              else
              {
                await CreateNewCustAssignedCustNumber(tmpUser.Phone);

              }
            }
            else
            {
              viewModel.ShowProgressBar(true, false);
              ShowMsg("Select a valid store. Try again", "Error");
            }
          }
          else
          {
            viewModel.ShowProgressBar(true, false);
            ShowMsg("Please complete the phone number", "Error");
          }
        }

        else
        {
          // This calls the page's own ShowProgressBar; the other branches call the view model's
          // version.
          ShowProgressBar(true,false);
          ShowMsg("Please enter phone number", "Error");

        }
        // Runs after every branch, including after the awaited creation method finishes.
        viewModel.ShowProgressBar(true, false);
      }
      catch (Exception ex)
      {
        viewModel.ShowProgressBar(true,false);
        ShowMsg(ex.Message,"Error");
      }
    }

    /// <summary>
    /// Activate the specific store partition. Create a new user in Thy specific store partition.
    /// Verify that the same email account does not exist before creating a new user
    /// </summary>
    /// <param name="storeid"></param>
    private async void Activate2(string storeid)
    {
      try
      {

        // Same fixed code as in btnActivate_Clicked. Lower-casing it gives strid, the store id
        // that is checked.
        txtActCode.Text = "1001";


        //Validate activation code. It is hardcoded to "1001".
        if (!String.IsNullOrWhiteSpace(txtActCode.Text) && !String.IsNullOrWhiteSpace(txtPhone.Text))
        {
          //Validate the length of the phone number.
          if (txtPhone.Text.Length == 12)
          {
            //Activation code must be lower case (storeid)
            strid = txtActCode.Text.ToLower();
            StoreLyt2 tempStore = new StoreLyt2();
            viewModel.ShowProgressBar(false, true);
            await Task.Delay(3000);
            if (viewModel.VerifyStoreId2(strid, out tempStore))
            {
              tmpStore2 = tempStore;
              tmpUser2 = new CustLoyalty2();
              //FullName
              string fullname = txtFirstName.Text.Trim()+" " + txtLastName.Text.Trim();
              string lastname = "";
              if(!String.IsNullOrWhiteSpace(fullname))
              {
                if (fullname.Contains(" "))
                {
                  String fname = "";
                  String lname = "";
                  // Here the input is always first and last name joined by a space, so the branch for
                  // a name with no space can't be reached. The split is at the end of the first
                  // name, so a first or last name holding a space is kept whole.
                  int j = fullname.Length - txtFirstName.Text.Trim().Length;
                  fname = txtFirstName.Text.Trim();
                  lname = fullname.Substring(fname.Length, j).TrimStart();
                  lastname = "_" + fname + "," + lname;
                  if (lastname.LastIndexOf(" ") > 0)
                  {
                    tmpUser2.FullName = lastname;
                  }
                  else
                  {
                    tmpUser2.FullName = lastname;
                  }
                }
                else
                {
                  tmpUser2.FullName = "_" + fullname + ",na";
                }
              }
            else
              {
                tmpUser2.FullName = "_user,na";
              }
              tmpUser2.City = "na";
              tmpUser2.ZipCode = "na";
              tmpUser2.Phone = txtPhone.Text.Replace("-", "");
              tmpUser2.Email = txtEmail.Text.Trim();
              //Unique email for each account in the customers partition.
              tmpUser2.PartitionKey = ViewModels.SignUpVM.custPartitionkey;
              //Status R:Registered, A: Activate
              tmpUser2.Status = "R";
              string storetable = tmpStore2.MainTableName;
              CustLoyalty2 cust1;
              // An account with this e-mail in the store table blocks creation; the found record
              // is kept in ExistingCust.
              if (viewModel.VerifyCustomer2(tmpUser2.Email,out cust1, storetable)  )
              {
                ExistingCust = cust1;
                popusignup.Dismiss();
                popusignupexist.Show();
              }
              else
              {

            // Takes the last two characters of the store partition key and throws if the key is
            // shorter than two characters; the value is not used further down.
            String lasttwodigits = tmpStore2.PartitionKey.Substring(tmpStore2.PartitionKey.Length - 2);
            //Take the store blank number to create the shopper number.
            String storeblanknum = "901";

              // GetCustIdFromURL is expected to fill CustIdFromURL, which becomes the new
              // shopper's barcode (RowKey).
              viewModel.GetCustIdFromURL(storeblanknum);
              await CreateNewCustAssignedCustNumber2(viewModel.CustIdFromURL);

              }
            }
            else
            {
              viewModel.ShowProgressBar(true, false);
              ShowMsg("Select a valid store. Try again", "Error");
            }
          }
          else
          {
            viewModel.ShowProgressBar(true, false);
            ShowMsg("Please complete the phone number", "Error");
          }
        }

        else
        {
          ShowProgressBar(true, false);
          ShowMsg("Please enter phone number", "Error");

        }
        viewModel.ShowProgressBar(true, false);
      }
      catch (Exception ex)
      {
        viewModel.ShowProgressBar(true, false);
        ShowMsg(ex.Message, "Error");
      }
    }

    /// <summary>
    /// The data member partitionkey is empty.
    /// New shopper number is not defined.
    /// </summary>
    private async void CreateNewCustRandomCustNumber()
    {
      //PartitionKey =storeid
      tmpUser.AltCode = "na";
      tmpUser.AmountBalance = "$0.00";
      tmpUser.AvgBuy = "$0.00";
      tmpUser.BuyRankAllLvl = "0";
      tmpUser.BuyRankByLvl = "0";
      tmpUser.CurrentPointBalance = "0";
      tmpUser.DOB = "";
      tmpUser.DateReg = DateTime.Now.ToLongDateString();
      tmpUser.Gender = "na";
      tmpUser.ItemsQty = "0";
      tmpUser.Lastvisit = DateTime.Now.ToShortDateString();
      tmpUser.Parm2 = "";
      tmpUser.Parm3 = "";
      tmpUser.PointGiven = "";
      tmpUser.PointRedeem = "";
      tmpUser.ShopperLvl = "Reg Loyalty";
      tmpUser.TotalBuy = "";
      tmpUser.Visits = "";
      // The random barcode is built from the store id and main table.
      tmpUser.RowKey = viewModel.GetRandomCode(strid, tmpStore.MainTableName); //create the barcode for the new customer
      tmpUser.StoreName = tmpStore.StoreName;
      tmpUser.ShopperLevelId = tmpStore.Param3;

      // tmpStore and tmpUser are already dereferenced above, so when this check would fail, a
      // NullReferenceException has been thrown first.
      if (tmpStore != null && tmpUser != null)
      {
        // The shopper record must sit in the same partition as its store, which is the storeid set
        // in Activate.
        if (!String.IsNullOrWhiteSpace(tmpStore.PartitionKey) && !String.IsNullOrWhiteSpace(tmpStore.RowKey) && !String.IsNullOrWhiteSpace(tmpUser.PartitionKey) && tmpUser.PartitionKey == tmpStore.PartitionKey)
        {
          if (await viewModel.SaveUser(tmpUser, "new", tmpStore.MainTableName))
          {
            //Serialize user
            UserSett user = new UserSett();
            StoreSett store = new StoreSett();

            CustSerilz user1 = GetUserforSerialization(tmpUser);
            StoreSrlz store1 = GetStoreforSerialization(tmpStore);
            user.Userstt.Add(user1);
            store.StoreSt.Add(store1);
            // Both the store and the user are saved locally. The welcome page opens only when both
            // succeed; nothing is shown if either fails.
            bool isstore = viewModel.SerializeJsonStore(store);//For Store object

            if (viewModel.SerializeJsonUser(user) && isstore)
            {
              string msg = "Welcome!!";
              await Navigation.PushModalAsync(new ConfetiPg(msg));
            }
          }
        }
        else
        {
          viewModel.ShowProgressBar(true, false);
          ShowMsg("Check your internet connection and try again.", "Error");
        }
      }
      else
      {
        viewModel.ShowProgressBar(true, false);
        ShowMsg("Check your internet connection and try again.", "Error");
      }
    }
    /// <summary>
    /// Create a new user with customer number assiigne to the account with the respective store partition.
    /// If there is a points bonus, add the points to the new customer account.
    /// </summary>
    /// <param name="barcode"></param>
    private async Task CreateNewCustAssignedCustNumber(string barcode)
    {
      //PartitionKey =storeid
      tmpUser.AltCode = "na";
      tmpUser.AmountBalance = "$0.00";
      tmpUser.AvgBuy = "$0.00";
      tmpUser.BuyRankAllLvl = "0";
      tmpUser.BuyRankByLvl = "0";
      tmpUser.DOB = "";
      tmpUser.DateReg = DateTime.Now.ToLongDateString();
      tmpUser.Gender = "na";
      tmpUser.ItemsQty = "0";
      tmpUser.Lastvisit = DateTime.Now.ToShortDateString();
      tmpUser.Parm2 = "";
      tmpUser.Parm3 = "";
      tmpUser.PointGiven = "";
      tmpUser.PointRedeem = "";
      tmpUser.ShopperLvl = "Reg Loyalty";
      tmpUser.TotalBuy = "";
      tmpUser.Visits = "";

      //*Get the points bonus for new shopper and add it to the shopper account.
      int pts = 0;
      // Param2 holds the store's point offers, read for the new-customer offer type.
      pts = DataHelper.GetPointoffer(tmpStore.Param2, DataHelper.OfferType.newcustoff.ToString());

      // The new-shopper bonus is given only when the offer is positive and an e-mail was entered;
      // otherwise the balance starts at "0".
      if(pts>0 && !String.IsNullOrWhiteSpace(tmpUser.Email))
      {
        tmpUser.CurrentPointBalance = pts.ToString();
      }
      else
      {
        tmpUser.CurrentPointBalance = "0";
      }

      tmpUser.RowKey = barcode; //create the barcode for the new customer
      tmpUser.StoreName = tmpStore.StoreName;
      tmpUser.ShopperLevelId = tmpStore.Param3;

      if (tmpStore != null && tmpUser != null)
      {
        if (!String.IsNullOrWhiteSpace(tmpStore.PartitionKey) && !String.IsNullOrWhiteSpace(tmpStore.RowKey) && !String.IsNullOrWhiteSpace(tmpUser.PartitionKey) && tmpUser.PartitionKey == tmpStore.PartitionKey)
        {
          if (await viewModel.SaveUser(tmpUser, "new", tmpStore.MainTableName))
          {
            //Serialize user
            UserSett user = new UserSett();
            StoreSett store = new StoreSett();

            CustSerilz user1 = GetUserforSerialization(tmpUser);
            StoreSrlz store1 = GetStoreforSerialization(tmpStore);
            user.Userstt.Add(user1);
            store.StoreSt.Add(store1);
            bool isstore = viewModel.SerializeJsonStore(store);//For Store object

            if (viewModel.SerializeJsonUser(user) && isstore)
            {
              String msg = "";
              if (pts > 0 && !String.IsNullOrWhiteSpace(tmpUser.Email))
              {
                // The greeting names the bonus only when it was actually added to the balance.
                msg = "Hey " + DataHelper.GetFirstName(tmpUser.FullName) + "! Enjoy our " + pts.ToString() + " points bonus offer";
              }
              else
              {
                msg ="Hey " + DataHelper.GetFirstName(tmpUser.FullName) + "!";
              }
              

              await Navigation.PushModalAsync(new ConfetiPg(msg));
            }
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
    /// <summary>
    /// Create a new user with a unique email account based on the respective store partition.
    /// If there is promotional points offer, give the points to the new shopper and assigne it that store at the moment of creation of the shopper account.
    /// </summary>
    /// <param name="barcode"></param>
    private async Task CreateNewCustAssignedCustNumber2(string barcode)
    {

      try
      {
        //PartitionKey =storeid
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

        //*Get the points bonus for new shopper and add it to the shopper account.
        int pts = DataHelper.GetPointoffer(tmpStore2.Param2, DataHelper.OfferType.newcustoff.ToString());
        if (pts > 0 && !String.IsNullOrWhiteSpace(tmpUser2.Email))
          {
          // In this flow the bonus goes to FuelPointBalance, not CurrentPointBalance.
          tmpUser2.FuelPointBalance = pts.ToString();
        }
        else
        {
          tmpUser2.FuelPointBalance = "0";
        }

        tmpUser2.RowKey = barcode; //create the barcode for the new customer
        tmpUser2.StoreName = tmpStore2.StoreName;
        tmpUser2.ShopperLevelId = tmpStore2.Param3;

        if (tmpStore2 != null && tmpUser2 != null)
        {
          // Unlike the first flow, partitions are not compared here, because the shopper sits in
          // the shared customers partition and not the store's.
          if (!String.IsNullOrWhiteSpace(tmpStore2.PartitionKey) && !String.IsNullOrWhiteSpace(tmpStore2.RowKey) && !String.IsNullOrWhiteSpace(tmpUser2.PartitionKey))
          {
           // Awaited before sign-up so that viewModel.EmailExist is set when it is read on the
           // next check.
           Task Emailexist =  viewModel.Verifyfirebaseuser(tmpUser2.Email, txtpassword.Text.Trim(),App.Firebasewebapi);

            await Emailexist;

            // A Firebase account is created only when the check finished and found no existing
            // account with this e-mail; otherwise the shopper is sent to the sign-in page.
            if (Emailexist.IsCompleted && !viewModel.EmailExist)
            {


              // The Firebase account is created before the cloud record. If both saves below fail,
              // DeleteAcc removes it again, so a failed sign-up doesn't leave a login with no
              // shopper record.
              if (await viewModel.Signupfirebaseuser(tmpUser2.Email,txtpassword.Text.Trim(), tmpUser2.RowKey,App.Firebasewebapi))
              {

                bool savedinCloud = await viewModel.SaveUser2(tmpUser2, "new", tmpStore2.MainTableName);
                bool issaved = false;
                String msg = "";
                if (savedinCloud)
                {
                  // Both branches set the same message, so the bonus is not mentioned.
                  if (pts > 0 && !String.IsNullOrWhiteSpace(tmpUser2.Email))
                    {
                       msg = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                  }
                    else
                    {
                      msg = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                  }


                }
                else
                {
                  // Retries the cloud save once with the same record after the first try fails.
                  issaved = await viewModel.SaveUser2(tmpUser2, "new", tmpStore2.MainTableName);

                  if (issaved)
                  {
                    if (pts > 0 && !String.IsNullOrWhiteSpace(tmpUser2.Email))
                    {
                        msg = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                  }
                    else
                    {
                      msg = "You're all set " + DataHelper.GetFirstName(tmpUser2.FullName) + "!";
                    }

                  }
                } 
                if (savedinCloud || issaved)
                {
                  // The e-mail and password are passed on so the next page can use the new
                  // Firebase login.
                  await Navigation.PushModalAsync(new ConfetiPg(msg,tmpUser2.Email,txtpassword.Text.Trim(),App.Firebasewebapi));

                }
                else
                  {
                 // Both save attempts failed, so the Firebase account created above is deleted
                 // before the user is asked to retry.
                 await viewModel.DeleteAcc(App.Firebasewebapi, tmpUser2, tmpUser2.Email, txtpassword.Text.Trim());
                  await DisplayAlert("Alert", "Account couldn't be created. Try again.", "OK");
                  }
              
              }
              else
              {
                await DisplayAlert("Alert", "Account couldn't be created. Try again.", "OK");
              }
            }
            else
            {
              await DisplayAlert("Message", "There is already an account associated with this email address. Please sign in to continue.", "OK");
              await Navigation.PushModalAsync(new SigningPg());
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
        // Any exception shows its own message.
        await DisplayAlert("Error", ex.Message, "OK");
      }
    }


  }
}
