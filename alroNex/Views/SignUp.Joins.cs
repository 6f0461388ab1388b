namespace alroNex.Views
{
    /// <summary>
    /// Joins the names the code UI (SignUp.3) reads to the pieces that hold them under other names.
    /// </summary>
    public partial class SignUp
    {
        object LoadSignupPopupContent() => CreateTermsPopupContent();
        object LoadSignupExistPopupContent() => new da { root = this }.LoadDataTemplate();
        object LoadSignupExistBarcodePopupContent() => CreateProceedTemplate().CreateContent();
        object LoadTermsPopupContent() => CreateTermsTemplate().CreateContent();
        object LoadStoreComingPopupContent() => CreateComingSoonTemplate().CreateContent();
        object LoadLocationPopupContent() => new de().LoadDataTemplate();
        void btnbacktoReg_Clicked(object sender, System.EventArgs e) => CloseSignUp();

        sealed partial class da
        {
            internal SignUp root;
        }
    }
}
