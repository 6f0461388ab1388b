namespace alroNex.Views
{
    /// <summary>
    /// The popup content loaders and the Return handler that the code-built layout (SignUp.Layout.cs)
    /// wires up; each one calls the method that builds that content or closes the page.
    /// </summary>
    public partial class SignUp
    {
        object LoadSignupPopupContent() => CreateTermsPopupContent();
        object LoadSignupExistPopupContent() => new SignupExistTemplate { root = this }.LoadDataTemplate();
        object LoadSignupExistBarcodePopupContent() => CreateProceedTemplate().CreateContent();
        object LoadTermsPopupContent() => CreateTermsTemplate().CreateContent();
        object LoadStoreComingPopupContent() => CreateComingSoonTemplate().CreateContent();
        object LoadLocationPopupContent() => new LocationTemplate().LoadDataTemplate();
        void btnbacktoReg_Clicked(object sender, System.EventArgs e) => CloseSignUp();

        sealed partial class SignupExistTemplate
        {
            internal SignUp root;
        }
    }
}
