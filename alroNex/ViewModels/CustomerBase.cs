/*
 * Holds bindable customer state: the main and sign-up customer and store records, barcode strings,
 * a point value, level lists, several offer lists, a hero image list, an item price pair and many
 * boolean flags. Each setter uses SetProperty, so PropertyChanged fires only when a property gets
 * a different value or a different collection instance. The constructor creates only MainOffer.
 * Every other reference property starts null, or with the initial value on its field, and callers
 * must assign it before listeners can read items.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using alroNex.Models;
using System.Collections.ObjectModel;

namespace alroNex.ViewModels
{
    public class CustomerBase : INotifyPropertyChanged
    {
        /// <summary>
        /// This field is declared apart from its property and backs CustKeyBarcodeFormat further
        /// down. It starts as an empty string, whereas barcodef, behind myBarcodeFormat, starts
        /// null.
        /// </summary>
        private string custkeybarcode = string.Empty;
        /// <summary>
        /// The point value is held as a string and is null until assigned.
        /// </summary>
        private string pointvalue;
        public string PointValue
        {
            get => pointvalue;
            set => SetProperty(ref pointvalue, value);
        }
        private string linkbarcode;

        public string LinkBarcode
        {
            get => linkbarcode;
            set => SetProperty(ref linkbarcode, value);
        }
        /// <summary>
        /// LinkBarcodeoffline and LinkBarcodeonline are independent flags, both false at start, and
        /// nothing here stops both being true at once.
        /// </summary>
        private bool linkbarcodeoffline;

        public bool LinkBarcodeoffline
        {
            get => linkbarcodeoffline;
            set => SetProperty(ref linkbarcodeoffline, value);
        }
        private bool linkbarcodeonline;

        public bool LinkBarcodeonline
        {
            get => linkbarcodeonline;
            set => SetProperty(ref linkbarcodeonline, value);
        }


        /// <summary>
        /// MainUser and MainUser2 are separate references of different types, so setting one does
        /// not update the other. The same holds for each store and sign-up pair below.
        /// </summary>
        private CustLoyalty mainuser;

        public CustLoyalty MainUser
        {
            get => mainuser;
            set => SetProperty(ref mainuser, value);
        }

        private CustLoyalty2 mainuser2;

        public CustLoyalty2 MainUser2
        {
            get => mainuser2;
            set => SetProperty(ref mainuser2, value);
        }

        private StoreLyt mainstore;

        public StoreLyt MainStore
        {
            get => mainstore;
            set => SetProperty(ref mainstore, value);
        }

        private StoreLyt2 mainstore2;

        public StoreLyt2 MainStore2
        {
            get => mainstore2;
            set => SetProperty(ref mainstore2, value);
        }

        /// <summary>
        /// Sign-up state is kept in its own fields, so filling these leaves MainUser and MainStore
        /// untouched.
        /// </summary>
        private CustLoyalty mainusersignup;
        public CustLoyalty MainUserSignUp
        {
            get => mainusersignup;
            set => SetProperty(ref mainusersignup, value);
        }

        private CustLoyalty2 mainusersignup2;

        public CustLoyalty2 MainUserSignUp2
        {
            get => mainusersignup2;
            set => SetProperty(ref mainusersignup2, value);
        }

        private StoreLyt mainstoresignup;

        public StoreLyt MainStoreSignUp
        {
            get => mainstoresignup;
            set => SetProperty(ref mainstoresignup, value);
        }

        private StoreLyt2 mainstoresignup2;

        public StoreLyt2 MainStoreSignUp2
        {
            get => mainstoresignup2;
            set => SetProperty(ref mainstoresignup2, value);
        }

        private string barcodef;
        public string myBarcodeFormat
        {
            get => barcodef;
            set => SetProperty(ref barcodef, value);
        }

        public string CustKeyBarcodeFormat
        {
            get => custkeybarcode;
            set => SetProperty(ref custkeybarcode, value);
        }

        private string custcodeui;
        public string CustomerCodeUI
        {
            get => custcodeui;
            set => SetProperty(ref custcodeui, value);
        }

        /// <summary>
        /// ShowBanner starts true, unlike every other Show flag in this class, which starts false.
        /// </summary>
        private bool showbanner = true;

        public bool ShowBanner
        {
            get => showbanner;
            set => SetProperty(ref showbanner, value);
        }

        private bool showpricehero;

        public bool ShowPriceHeroLabel
        {
            get => showpricehero;
            set => SetProperty(ref showpricehero, value);
        }

        private bool showheroimgpanel;
        public bool ShowHeroImgPanel
        {
            get => showheroimgpanel;
            set => SetProperty(ref showheroimgpanel, value);
        }
        private bool showenddatehero;

        public bool ShowEndDateHerolabel
        {
            get => showenddatehero;
            set => SetProperty(ref showenddatehero, value);
        }

        /// <summary>
        /// Assigning the value it already holds, for example 2 when it is 2, raises no event, so
        /// listeners hear only real position changes.
        /// </summary>
        private int currentposition;

        public int CurrentPosition
        {
            get => currentposition;
            set => SetProperty(ref currentposition, value);
        }

        private ItemAz itemprice;

        public ItemAz ItemPrice
        {
            get => itemprice;
            set => SetProperty(ref itemprice, value);
        }

        private ItemAz2 itemprice2;

        public ItemAz2 ItemPrice2
        {
            get => itemprice2;
            set => SetProperty(ref itemprice2, value);
        }

        /// <summary>
        /// ListtmpLevels and ListLevelProgress are separate collections, and both start null.
        /// </summary>
        private ObservableCollection<LevelProg> tmplevellist;
        public ObservableCollection<LevelProg> ListtmpLevels
        {
            get => tmplevellist;
            set => SetProperty(ref tmplevellist, value);
        }

        private ObservableCollection<LevelProg> levelprog;

        public ObservableCollection<LevelProg> ListLevelProgress
        {
            get => levelprog;
            set => SetProperty(ref levelprog, value);
        }

        /// <summary>
        /// MainOffer is the only collection this class creates. CustIndividualOffer, ListitmSale,
        /// ListitmTpr and ListitmStor stay null until assigned.
        /// </summary>
        private ObservableCollection<Offer> mainoffer;

        public ObservableCollection<Offer> MainOffer
        {
            get => mainoffer;
            set => SetProperty(ref mainoffer, value);
        }

        private ObservableCollection<Offer> individualoffer;

        public ObservableCollection<Offer> CustIndividualOffer
        {
            get => individualoffer;
            set => SetProperty(ref individualoffer, value);
        }

        private ObservableCollection<Offer> salelist;

        public ObservableCollection<Offer> ListitmSale
        {
            get => salelist;
            set => SetProperty(ref salelist, value);
        }

        private ObservableCollection<Offer> tprlist;

        public ObservableCollection<Offer> ListitmTpr
        {
            get => tprlist;
            set => SetProperty(ref tprlist, value);
        }

        private ObservableCollection<Offer> storlist;

        public ObservableCollection<Offer> ListitmStor
        {
            get => storlist;
            set => SetProperty(ref storlist, value);
        }

        /// <summary>
        /// This is a plain List, not an ObservableCollection, so adding items to it raises nothing.
        /// Assigning the same list instance after changing its contents also raises nothing,
        /// because EqualityComparer finds the reference unchanged. A new list must be assigned for
        /// listeners to be told.
        /// </summary>
        private List<Offer> listheroimg;

        public List<Offer> ListHeroImg
        {
            get => listheroimg;
            set => SetProperty(ref listheroimg, value);
        }

        private string error = string.Empty;
        public string Error
        {
            get => error;
            set => SetProperty(ref error, value);
        }

        private bool progbar;
        public bool ProgBar
        {
            get => progbar;
            set => SetProperty(ref progbar, value);
        }

        private bool hastargetoffer;
        public bool HasTargetOffer
        {
            get => hastargetoffer;
            set => SetProperty(ref hastargetoffer, value);
        }

        private bool hasrewards;

        public bool HasRewards
        {
            get => hasrewards;
            set => SetProperty(ref hasrewards, value);
        }

        /// <summary>
        /// Starts as an empty string, so it is not null until something assigns null.
        /// </summary>
        private string targetofferdetail = "";

        public string TargettedOfferDetail
        {
            get => targetofferdetail;
            set => SetProperty(ref targetofferdetail, value);
        }

        private bool showtgo;

        public bool ShowTgo
        {
            get => showtgo;
            set => SetProperty(ref showtgo, value);
        }

        private bool showsale;

        public bool ShowSale
        {
            get => showsale;
            set => SetProperty(ref showsale, value);
        }

        private bool showtpr;

        public bool ShowTpr
        {
            get => showtpr;
            set => SetProperty(ref showtpr, value);
        }

        private bool showstor;

        public bool ShowStor
        {
            get => showstor;
            set => SetProperty(ref showstor, value);
        }

        private bool showsrwd;

        public bool ShowReward
        {
            get => showsrwd;
            set => SetProperty(ref showsrwd, value);
        }

        //EC Offer
        private bool showec;

        public bool ShowEc
        {
            get => showec;
            set => SetProperty(ref showec, value);
        }

        /// <summary>
        /// A separate flag from ProgBar; changing one does not change the other.
        /// </summary>
        private bool progbaritemprice;
        public bool ProgBarItemPrice
        {
            get => progbaritemprice;
            set => SetProperty(ref progbaritemprice, value);
        }

        /// <summary>
        /// All Flag properties start false except FlagPCHK, which starts true.
        /// </summary>
        private bool flagig;
        public bool FlagIG
        {
            get => flagig;
            set => SetProperty(ref flagig, value);
        }

        private bool flagyt;
        public bool FlagYT
        {
            get => flagyt;
            set => SetProperty(ref flagyt, value);
        }

        private bool flagfb;
        public bool FlagFB
        {
            get => flagfb;
            set => SetProperty(ref flagfb, value);
        }

        private bool flagweb;
        public bool FlagWeb
        {
            get => flagweb;
            set => SetProperty(ref flagweb, value);
        }
        private bool flagwebform;
        public bool FlagWebForm
        {
            get => flagwebform;
            set => SetProperty(ref flagwebform, value);
        }

        private bool flagem;
        public bool FlagEM
        {
            get => flagem;
            set => SetProperty(ref flagem, value);
        }

        private bool flagtiktok;
        public bool FlagTT
        {
            get => flagtiktok;
            set => SetProperty(ref flagtiktok, value);
        }

        private bool flagpricechecker = true;
        public bool FlagPCHK
        {
            get => flagpricechecker;
            set => SetProperty(ref flagpricechecker, value);
        }

        private bool targetprice;
        public bool IsTargetPrice
        {
            get => targetprice;
            set => SetProperty(ref targetprice, value);
        }

        private bool showpointbar;
        public bool ShowPointBar
        {
            get => showpointbar;
            set => SetProperty(ref showpointbar, value);
        }

        /// <summary>
        /// IsOnline starts true, so it reads as online before any code sets it.
        /// </summary>
        private bool isonline = true;

        public bool IsOnline
        {
            get => isonline;
            set => SetProperty(ref isonline, value);
        }

        private string title = string.Empty;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        private bool flagtw;
        public bool FlagTW
        {
            get => flagtw;
            set => SetProperty(ref flagtw, value);
        }
        private bool flagsh;
        public bool FlagSH
        {
            get => flagsh;
            set => SetProperty(ref flagsh, value);
        }

        /// <summary>
        /// Returns true only when the value was stored. The comparison uses
        /// EqualityComparer&lt;T&gt;.Default: strings compare by content, lists and collections by
        /// reference, and bools and ints by value. When onChanged is given, it runs after the store
        /// and before PropertyChanged, but no setter in this class passes one.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The local copy means a handler removed between the check and the call cannot cause a
            // null invocation. With no handlers, the method returns without building event
            // arguments.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// MainOffer is set through its setter, but no handler can be attached during construction,
        /// so OnPropertyChanged returns at its null check. The only effect is an empty collection
        /// ready to receive items.
        /// </summary>
        public CustomerBase()
        {
            MainOffer = new ObservableCollection<Offer>();
        }
    }
}
