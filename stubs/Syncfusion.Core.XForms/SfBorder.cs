// Stand-in for Syncfusion.Core.XForms (not the real library): a ContentView that keeps the border settings the pages give it.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    /// <summary>
    /// In this stub the border settings are only stored and the content is shown with no border,
    /// unlike Syncfusion's SfBorder, which draws the border around its content.
    /// </summary>
    public class SfBorder : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), typeof(Color), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = Create(nameof(BorderThickness), typeof(Thickness), new Thickness(1));
        public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth), typeof(double), 1d);
        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), typeof(Thickness), default(Thickness));
        public static readonly BindableProperty HasShadowProperty = Create(nameof(HasShadow), typeof(bool), false);
        public static readonly BindableProperty DashArrayProperty = Create(nameof(DashArray), typeof(double[]), null);
        public static readonly BindableProperty ShadowColorProperty = Create(nameof(ShadowColor), typeof(Color), Color.Default);
        public static readonly BindableProperty ShadowOffsetProperty = Create(nameof(ShadowOffset), typeof(Point), default(Point));

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public double[] DashArray { get => (double[])GetValue(DashArrayProperty); set => SetValue(DashArrayProperty, value); }
        public Color ShadowColor { get => (Color)GetValue(ShadowColorProperty); set => SetValue(ShadowColorProperty, value); }
        public Point ShadowOffset { get => (Point)GetValue(ShadowOffsetProperty); set => SetValue(ShadowOffsetProperty, value); }

        static BindableProperty Create(string name, System.Type type, object value)
        {
            return BindableProperty.Create(name, type, typeof(SfBorder), value);
        }
    }
}
