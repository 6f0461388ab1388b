// Stand-in for Syncfusion.SfBusyIndicator.XForms (not the real library): shows its Title as a Label while IsBusy.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public class SfBusyIndicator : ContentView
    {
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SfBusyIndicator), false);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfBusyIndicator), null);

        public SfBusyIndicator()
        {
            // Only Title shows while IsBusy here, with no animation, unlike Syncfusion's busy
            // indicator, which animates.
            var title = new Label();
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            title.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this));
            Content = title;
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    }
}
