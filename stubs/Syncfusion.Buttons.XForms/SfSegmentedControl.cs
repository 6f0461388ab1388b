// Stand-in for Syncfusion.Buttons.XForms (not the real library): one Button per item in a horizontal StackLayout; a click selects its segment.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum SegmentDisplayMode
    {
        Text,
        TruncatedText
    }

    /// <summary>
    /// Carries no data here, unlike the real control's event arguments, which give the selected
    /// index and value, so handlers must read SelectedIndex instead.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class SfSegmentedControl : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null, (c, n) => c.Build());
        public static readonly BindableProperty SelectedIndexProperty = Create(nameof(SelectedIndex), typeof(int), -1, (c, n) => c.Paint());
        public static readonly BindableProperty ColorProperty = Create(nameof(Color), typeof(Color), Color.Default, (c, n) => c.Paint());
        public static readonly BindableProperty FontColorProperty = Create(nameof(FontColor), typeof(Color), Color.Default, (c, n) => c.Paint());
        public static readonly BindableProperty SelectionTextColorProperty = Create(nameof(SelectionTextColor), typeof(Color), Color.Default, (c, n) => c.Paint());
        /// <summary>
        /// Font size and family, border colour, corner radius, segment height, visible segment
        /// count and display mode are stored but never applied to the buttons, unlike the real
        /// control, which lays out and draws its segments by them.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), typeof(double), 0d, null);
        public static readonly BindableProperty FontFamilyProperty = Create(nameof(FontFamily), typeof(string), null, null);
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), typeof(Color), Color.Default, null);
        public static readonly BindableProperty CornerRadiusProperty = Create(nameof(CornerRadius), typeof(double), 0d, null);
        public static readonly BindableProperty SegmentHeightProperty = Create(nameof(SegmentHeight), typeof(double), 0d, null);
        public static readonly BindableProperty VisibleSegmentsCountProperty = Create(nameof(VisibleSegmentsCount), typeof(int), 0, null);
        public static readonly BindableProperty DisplayModeProperty = Create(nameof(DisplayMode), typeof(SegmentDisplayMode), SegmentDisplayMode.Text, null);

        public SfSegmentedControl()
        {
            Orientation = StackOrientation.Horizontal;
        }

        // Raised when a click on a segment changes the selection.
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        public Color SelectionTextColor { get => (Color)GetValue(SelectionTextColorProperty); set => SetValue(SelectionTextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public double SegmentHeight { get => (double)GetValue(SegmentHeightProperty); set => SetValue(SegmentHeightProperty, value); }
        public int VisibleSegmentsCount { get => (int)GetValue(VisibleSegmentsCountProperty); set => SetValue(VisibleSegmentsCountProperty, value); }
        public SegmentDisplayMode DisplayMode { get => (SegmentDisplayMode)GetValue(DisplayModeProperty); set => SetValue(DisplayModeProperty, value); }

        void Build()
        {
            Children.Clear();
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource)
            {
                int index = Children.Count;
                var segment = new Button { Text = item?.ToString() };
                segment.Clicked += (s, e) => Select(index);
                Children.Add(segment);
            }
            Paint();
        }

        void Select(int index)
        {
            if (index == SelectedIndex)
                return;
            SelectedIndex = index;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        void Paint()
        {
            for (int i = 0; i < Children.Count; i++)
            {
                var segment = (Button)Children[i];
                bool selected = i == SelectedIndex;
                segment.BackgroundColor = selected ? Color : Color.Default;
                segment.TextColor = selected ? SelectionTextColor : FontColor;
            }
        }

        static BindableProperty Create(string name, Type type, object value, Action<SfSegmentedControl, object> changed)
        {
            return BindableProperty.Create(name, type, typeof(SfSegmentedControl), value,
                propertyChanged: changed == null ? null : (BindableProperty.BindingPropertyChangedDelegate)((b, o, n) => changed((SfSegmentedControl)b, n)));
        }
    }
}
