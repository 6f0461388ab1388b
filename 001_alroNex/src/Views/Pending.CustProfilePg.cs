// TEMPORARY, signup branch only: lets SignUp.2's btnproceed_Clicked compile until the profile group brings
// CustProfilePg into the build. Delete this file when merging after that group (it then clashes: CS0111).
namespace alroNex.Views
{
    public partial class CustProfilePg : Xamarin.Forms.ContentPage
    {
        public CustProfilePg(alroNex.Models.CustLoyalty2 tmpcust) { }
    }
}
