// Stand-in for Syncfusion.SfBadgeView.XForms (not the real library): shows the badge text as a Label above the wrapped view.
using Xamarin.Forms;

namespace Syncfusion.XForms.BadgeView
{
    public enum BadgePosition
    {
        TopRight
    }

    public enum BadgeType
    {
        Notification
    }

    public class BadgeSetting : BindableObject
    {
        public static readonly BindableProperty BadgePositionProperty = BindableProperty.Create(nameof(BadgePosition), typeof(BadgePosition), typeof(BadgeSetting), BadgePosition.TopRight);
        public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create(nameof(BadgeType), typeof(BadgeType), typeof(BadgeSetting), BadgeType.Notification);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(Point), typeof(BadgeSetting), default(Point));

        public BadgePosition BadgePosition { get => (BadgePosition)GetValue(BadgePositionProperty); set => SetValue(BadgePositionProperty, value); }
        public BadgeType BadgeType { get => (BadgeType)GetValue(BadgeTypeProperty); set => SetValue(BadgeTypeProperty, value); }
        public Point Offset { get => (Point)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public class SfBadgeView : Xamarin.Forms.ContentView
    {
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(SfBadgeView), null);
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfBadgeView), null,
            propertyChanged: (b, o, n) => ((SfBadgeView)b).OnContentViewChanged((View)o, (View)n));
        public static readonly BindableProperty BadgeSettingsProperty = BindableProperty.Create(nameof(BadgeSettings), typeof(BadgeSetting), typeof(SfBadgeView), null);

        readonly StackLayout stack = new StackLayout();

        public SfBadgeView()
        {
            // The badge here is a plain Label stacked above the content, and BadgeSettings is
            // never read. Syncfusion's SfBadgeView draws the badge over a corner of the content.
            var badge = new Label();
            badge.SetBinding(Label.TextProperty, new Binding(nameof(BadgeText), source: this));
            stack.Children.Add(badge);
            Content = stack;
        }

        public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }

        void OnContentViewChanged(View oldView, View newView)
        {
            if (oldView != null)
                stack.Children.Remove(oldView);
            if (newView != null)
                stack.Children.Add(newView);
        }
    }
}

namespace Syncfusion.SfBadgeView.XForms
{
    // Only `using Syncfusion.SfBadgeView.XForms;` lines refer to this namespace.
    internal static class BadgeViewPlaceholder
    {
    }
}
