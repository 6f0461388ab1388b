using alroNex.Models;
using System.Collections.ObjectModel;

namespace alroNex.ViewModels
{
    /// <summary>
    /// Coupon screen state: the customer, store and available offers of CustomerBase, plus the
    /// clipped offers, the two selections and the count of available coupons.
    /// </summary>
    public class RewardBase : CustomerBase
    {
        private ObservableCollection<Offer> clippedmainoffer;
        public ObservableCollection<Offer> ClippedMainOffer
        {
            get => clippedmainoffer;
            set => SetProperty(ref clippedmainoffer, value);
        }

        private Offer selectedoffer;
        public Offer SelectedOffer
        {
            get => selectedoffer;
            set => SetProperty(ref selectedoffer, value);
        }

        private Offer selectedofferclip;
        public Offer SelectedOfferClip
        {
            get => selectedofferclip;
            set => SetProperty(ref selectedofferclip, value);
        }

        private int couponcount;
        public int CouponCount
        {
            get => couponcount;
            set => SetProperty(ref couponcount, value);
        }

        private bool shownocplabel;
        public bool ShowNoCpLabel
        {
            get => shownocplabel;
            set => SetProperty(ref shownocplabel, value);
        }
    }
}
