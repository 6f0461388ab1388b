/*
 * Customer profile view model that passes barcode checks to DataHelper and passes store lookup,
 * save, notification and account removal calls to a StoreDataService it creates itself. The
 * wrappers handle failure in two ways: GetStoreData2, SaveUser2 and SaveNotif2 catch errors and
 * put a message in Error, while the barcode checks and DeleteAcc pass exceptions to the caller.
 */
using alroNex.Models;
using alroNex.Services;
using System;
using System.Threading.Tasks;

namespace alroNex.ViewModels
{
    public class CustomerProfileVM : CustProfileBase
    {

        private IStoreDataService mainDataServ;

        public CustomerProfileVM()
        {
            // Constructed directly rather than resolved through DependencyService, so this view
            // model always uses StoreDataService.
            mainDataServ = new StoreDataService();
        }

        /// <summary>
        /// The returned flag is never set, so this always returns false; the outcome is only
        /// visible through RecoveryCust. Errors are passed on to the caller.
        /// </summary>
        public bool VerifyUserbarcode(string storepk, string tblname)
        {
            bool myresult = false;
            try
            {
                RecoveryCust = DataHelper.VerifyUserBarcode(storepk, CustNoRecov, tblname);
            }
            catch (Exception)
            {
                throw;
            }
            return myresult;
        }
        /// <summary>
        /// Works like VerifyUserbarcode but stores its outcome in RecoveryCust2 and likewise always
        /// returns false. CustNoRecov should be set before calling either check.
        /// </summary>
        public bool VerifyUserbarcode2(string storepk, string tblname)
        {
            bool myresult = false;
            try
            {
                RecoveryCust2 = DataHelper.VerifyUserBarcode2(storepk, CustNoRecov, tblname);
            }
            catch (Exception)
            {
                throw;
            }
            return myresult;
        }

        /// <summary>
        /// On failure this returns the empty StoreLyt2 created above rather than null, with the
        /// exception message in Error. A null returned by the service is passed through as is.
        /// </summary>
        public StoreLyt2 GetStoreData2(string storepk)
        {
            StoreLyt2 result = new StoreLyt2();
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


        /// <summary>
        /// Returns false both when the service reports failure and when it throws; only a throw
        /// sets Error. Error is not cleared on success, so an earlier message can remain.
        /// </summary>
        public async Task<bool> SaveUser2(CustLoyalty2 myUser, string myflag, string tblname)
        {
            bool myres = false;
            try
            {
                myres = await mainDataServ.SaveUser2(myUser, myflag, tblname);
            }
            catch (Exception)
            {
                Error = "Error. Try again.";
            }
            return myres;
        }

        public async Task<bool> SaveNotif2(string storeid, string custid, string status, string devicetbl)
        {
            bool myresult = false;
            try
            {
                myresult = await mainDataServ.SaveNotif2(storeid, custid, status, devicetbl);
            }
            catch (Exception)
            {
                Error = "Error. Try again.";
            }
            return myresult;
        }

        #region DELETE ACC        
        /// <summary>
        /// Unlike the save methods, any exception here reaches the caller, and Error is not set.
        /// </summary>
        public async Task<bool> DeleteAcc(string webapi, CustLoyalty2 myUser)
        {
            
            bool myres = false;
            try
            {
                myres = await mainDataServ.RemoveAcc(webapi, myUser);
            }
            catch (Exception)
            {
                throw;
            }
            return myres;
        }
        #endregion
    }
}
