namespace alroNex.ViewModels
{
    /// <summary>
    /// Sign-in form: the e-mail and password that SigningPg's entries bind.
    /// </summary>
    public class SigninVM : BaseViewModel
    {
        string email = string.Empty;
        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }

        string password = string.Empty;
        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }
    }
}
