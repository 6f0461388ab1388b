/*
 * Bindable offer model built on OfferBaseAz2. It adds text, an image link, visibility flags for a
 * hero image's panel, price and end date, a clip-button flag and a barcode link. Every setter
 * compares the incoming value with the stored one and raises PropertyChanged through
 * OnPropertyChanged only when they differ. The three hero flags start true, the clip flag false
 * and the barcode link as an empty string.
 */
using System.ComponentModel;

namespace alroNex.Models
{
    public class Offer : OfferBaseAz2, INotifyPropertyChanged
    {
        private string title;
        private string desc;
        private string imgLink;

        /// <summary>
        /// With these defaults a new offer reports true for panel, price and end date until a
        /// caller sets them to false.
        /// </summary>
        private bool showHeroImgPanel = true;
        private bool showHeroImgPrice = true;
        private bool showHeroImgEndDate = true;
        private bool showClipButton;
        /// <summary>
        /// Starting at an empty string rather than null means a first assignment of null counts as
        /// a change and raises a notification.
        /// </summary>
        private string linkBarcodeCp = "";

        public string Title
        {
            get { return title; }
            // String inequality compares contents, so assigning an equal but separate string
            // instance raises no notification.
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string Desc
        {
            get { return desc; }
            set
            {
                if (desc != value)
                {
                    desc = value;
                    OnPropertyChanged("Desc");
                }
            }

        }

        public string ImgLink
        {
            get { return imgLink; }
            set
            {
                if (imgLink != value)
                {
                    imgLink = value;
                    OnPropertyChanged("ImgLink");
                }
            }
        }

        public bool ShowHeroImgPanel
        {
            get { return showHeroImgPanel; }
            set
            {
                if (showHeroImgPanel != value)
                {
                    showHeroImgPanel = value;
                    OnPropertyChanged("ShowHeroImgPanel");
                }
            }
        }

        public bool ShowHeroImgPrice
        {
            get { return showHeroImgPrice; }
            set
            {
                if (showHeroImgPrice != value)
                {
                    showHeroImgPrice = value;
                    OnPropertyChanged("ShowHeroImgPrice");
                }
            }
        }

        public bool ShowHeroImgEndDate
        {
            get { return showHeroImgEndDate; }
            set
            {
                if (showHeroImgEndDate != value)
                {
                    showHeroImgEndDate = value;
                    OnPropertyChanged("ShowHeroImgEndDate");
                }
            }
        }

        public bool ShowClipButton
        {
            get { return showClipButton; }
            set
            {
                if (showClipButton != value)
                {
                    showClipButton = value;
                    OnPropertyChanged("ShowClipButton");
                }
            }
        }

        public string LinkBarcodeCp
        {
            get { return linkBarcodeCp; }
            set
            {
                if (linkBarcodeCp != value)
                {
                    linkBarcodeCp = value;
                    OnPropertyChanged("LinkBarcodeCp");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a derived type can wrap or extend notification. The null-conditional invoke
        /// skips the call when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
