/*
 * A Xamarin.Forms view shows a customer's spending as a colored progress bar and shows a level
 * name in a label. Two bindable properties drive it: a change to CustomerSpending recomputes the
 * bar through UpdateProgress, and a change to CurrentLevel copies the string into txtCurrent. The
 * bar's fill and color come only from spending, judged against three fixed tiers. The level text
 * is never derived from spending, so callers set both properties separately.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerLevelProgress : ContentView
    {
        public CustomerLevelProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The changed callback runs only on a change, so the default 0.0 never triggers it; the
        /// bar keeps its XAML state until spending is set to another value.
        /// </summary>
        public static readonly BindableProperty CustomerSpendingProperty =
            BindableProperty.Create(propertyName: nameof(CustomerSpending), returnType: typeof(double), declaringType: typeof(CustomerLevelProgress), defaultValue: (double)0.0, propertyChanged: OnCustomerSpendingChanged);

        public double CustomerSpending
        {
            get { return (double)GetValue(CustomerSpendingProperty); }
            set { SetValue(CustomerSpendingProperty, value); }
        }

        /// <summary>
        /// This runs only when the stored value changes, including through bindings.
        /// </summary>
        private static void OnCustomerSpendingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CustomerLevelProgress)bindable;
            view.UpdateProgress();
        }
        /// <summary>
        /// The default is the literal text "CurrentLevel" produced by nameof, and it likewise never
        /// reaches txtCurrent unless a different value is set.
        /// </summary>
        public static readonly BindableProperty CurrentLevelProperty =
           BindableProperty.Create(propertyName: nameof(CurrentLevel), returnType: typeof(string), declaringType: typeof(CustomerLevelProgress), defaultValue: nameof(CurrentLevel), propertyChanged: OnCurrentLevelChanged);

        public string CurrentLevel
        {
            get { return (string)GetValue(CurrentLevelProperty); }
            set { SetValue(CurrentLevelProperty, value); }
        }

        private static void OnCurrentLevelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CustomerLevelProgress)bindable;
            view.UpdateLevels();
        }

        private void UpdateLevels()
        {
            txtCurrent.Text = CurrentLevel;
        }

        private void UpdateProgress()
        {
            const double BronzeMax = 1000.0;
            const double GoldMax = 2000.0;
            const double PlatinumMax = 3000.0;

            double progress = 0.0;
            var progressColor = Color.Blue;

            // Bounds are inclusive, so exactly 1000 shows a full blue bar rather than an empty
            // green one.
            if (CustomerSpending <= BronzeMax)
            {
                progress = CustomerSpending / BronzeMax;
                progressColor = Color.Blue;
            }
            else if (CustomerSpending <= GoldMax)
            {
                // Each tier fills from its own lower bound, so 1500 gives (1500 - 1000) / 1000 =
                // 0.5, a half-full green bar.
                progress = (CustomerSpending - BronzeMax) / (GoldMax - BronzeMax);
                progressColor = Color.Green;
            }
            else
            {
                progress = (CustomerSpending - GoldMax) / (PlatinumMax - GoldMax);
                // Spending above 3000 gives a ratio over 1; for example, 4000 gives (4000 - 2000)
                // / 1000 = 2.0, so the bar is capped at a full 1.0.
                progress = Math.Min(progress, 1.0);
                progressColor = Color.Red;
            }

            // Fill and color are set together from one pass over CustomerSpending, so both always
            // reflect the same tier.
            LevelProgressBar.Progress = progress;
            LevelProgressBar.ProgressColor = progressColor;
        }
    }
}
