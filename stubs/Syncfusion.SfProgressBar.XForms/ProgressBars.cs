// Stand-in for Syncfusion.SfProgressBar.XForms (not the real library): progress bars on the Xamarin.Forms ProgressBar, Progress counted 0..100.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public abstract class ProgressBarBase : Xamarin.Forms.ProgressBar
    {
        // Progress runs from 0 to 100; the Xamarin.Forms ProgressBar below shows it as 0..1.
        public static new readonly BindableProperty ProgressProperty = Create(nameof(Progress), typeof(double), 0d,
            (b, o, n) => ((Xamarin.Forms.ProgressBar)b).Progress = (double)n / 100);
        /// <summary>
        /// SecondaryProgress, IsIndeterminate and TrackColor change nothing on screen here, unlike
        /// in Syncfusion's bars.
        /// </summary>
        public static readonly BindableProperty SecondaryProgressProperty = Create(nameof(SecondaryProgress), typeof(double), 0d, null);
        public static readonly BindableProperty IsIndeterminateProperty = Create(nameof(IsIndeterminate), typeof(bool), false, null);
        public static readonly BindableProperty TrackColorProperty = Create(nameof(TrackColor), typeof(Color), Color.Default, null);

        public new double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public double SecondaryProgress { get => (double)GetValue(SecondaryProgressProperty); set => SetValue(SecondaryProgressProperty, value); }
        public bool IsIndeterminate { get => (bool)GetValue(IsIndeterminateProperty); set => SetValue(IsIndeterminateProperty, value); }
        public Color TrackColor { get => (Color)GetValue(TrackColorProperty); set => SetValue(TrackColorProperty, value); }

        protected static BindableProperty Create(string name, System.Type type, object value, BindableProperty.BindingPropertyChangedDelegate changed)
        {
            return BindableProperty.Create(name, type, typeof(ProgressBarBase), value, propertyChanged: changed);
        }
    }

    public class SfLinearProgressBar : ProgressBarBase
    {
    }

    /// <summary>
    /// Drawn as the same straight bar here, ignoring ShowProgressValue and RangeColors, while
    /// Syncfusion's circular bar draws a ring.
    /// </summary>
    public class SfCircularProgressBar : ProgressBarBase
    {
        public static readonly BindableProperty ShowProgressValueProperty = BindableProperty.Create(nameof(ShowProgressValue), typeof(bool), typeof(SfCircularProgressBar), true);

        public bool ShowProgressValue { get => (bool)GetValue(ShowProgressValueProperty); set => SetValue(ShowProgressValueProperty, value); }
        public RangeColorCollection RangeColors { get; set; } = new RangeColorCollection();
    }

    public class RangeColor
    {
        public Color Color { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
    }

    public class RangeColorCollection : List<RangeColor>
    {
    }
}
