// Stand-in for Syncfusion.Core.XForms (not the real library): gradient brush objects that only keep their stops.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    public abstract class SfGradientBrush
    {
    }

    public class SfLinearGradientBrush : SfGradientBrush
    {
        public IList<SfGradientStop> GradientStops { get; } = new List<SfGradientStop>();
    }

    public class SfGradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }
}
