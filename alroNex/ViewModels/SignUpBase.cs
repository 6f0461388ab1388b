/*
 * Holds what a sign-up page binds to: the customer being built, the stores offered in two model
 * shapes and grouped by city, label text, panel and progress-bar visibility, and the typed and
 * sent validation codes. Only members with backing fields raise change notifications through
 * SetProperty. The auto-properties change silently, so a bound control won't refresh when they are
 * reassigned.
 */
using alroNex.Models;
using System.Collections.ObjectModel;

namespace alroNex.ViewModels
{
    /// <summary>
    /// Sign-up screen state. The properties the page binds notify; the rest are plain. The form
    /// starts shown, and no code counts as sent until a mail went out.
    /// </summary>
    public class SignUpBase : BaseViewModel
    {
        /// <summary>
        /// Plain auto-properties from here down: reassigning one raises no change notification.
        /// </summary>
        public CustLoyalty SignUpCust { get; set; }
        public ObservableCollection<StoreLyt> ListStores { get; set; }
        public ObservableCollection<StoreLyt2> ListStores2 { get; set; }
        public ObservableCollection<string> ListStoresCity { get; set; }
        public ObservableCollection<string> ListStoresCity2 { get; set; }
        public ObservableCollection<StoreLyt2> ListStoresByCity2 { get; set; }
        public bool IsMultiStore { get; set; }
        public string Error { get; set; } = string.Empty;
        public bool IsEmailValid { get; set; }
        public bool EmailExist { get; set; }
        public string ValidationCodeSent { get; set; }
        public string CustIdFromURL { get; set; }

        private ObservableCollection<StoreLyt> liststoresbycity;
        public ObservableCollection<StoreLyt> ListStoresByCity
        {
            get => liststoresbycity;
            set => SetProperty(ref liststoresbycity, value);
        }

        private StoreLyt selectedstore;
        /// <summary>
        /// Declared with new, so it hides the base class's SelectedStore; code reaching this object
        /// through a BaseViewModel reference reads and writes the base member, not this field.
        /// </summary>
        public new StoreLyt SelectedStore
        {
            get => selectedstore;
            set => SetProperty(ref selectedstore, value);
        }

        private string storelbl;
        public string Storelbl
        {
            get => storelbl;
            set => SetProperty(ref storelbl, value);
        }

        private string citylbl;
        public string Citylbl
        {
            get => citylbl;
            set => SetProperty(ref citylbl, value);
        }

        private bool showmainpanel = true;
        public bool ShowMainPanel
        {
            get => showmainpanel;
            set => SetProperty(ref showmainpanel, value);
        }

        private bool progbar;
        public bool ProgBar
        {
            get => progbar;
            set => SetProperty(ref progbar, value);
        }

        private string validationcode = string.Empty;
        /// <summary>
        /// btnValidatePhone_Clicked compares this with ValidationCodeSent by plain string equality;
        /// ValidationCodeSent starts null, so the initial empty entry does not match it.
        /// </summary>
        public string ValidationCode
        {
            get => validationcode;
            set => SetProperty(ref validationcode, value);
        }
    }
}
