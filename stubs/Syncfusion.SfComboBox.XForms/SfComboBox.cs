// Stand-in for Syncfusion.SfComboBox.XForms (not the real library): a Xamarin.Forms Picker whose SelectedValue follows SelectedItem.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    /// <summary>
    /// Being a Picker, this stub opens the platform's own picker to choose an item, while
    /// Syncfusion's SfComboBox shows its own drop-down list under the box.
    /// </summary>
    public class SfComboBox : Picker
    {
        public static readonly BindableProperty ComboBoxSourceProperty = BindableProperty.Create(nameof(ComboBoxSource), typeof(IEnumerable), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((Picker)b).ItemsSource = n as IList ?? (n as IEnumerable)?.Cast<object>().ToList());
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Picker)b).SelectedItem = n);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(SfComboBox), 0d,
            propertyChanged: (b, o, n) => ((Picker)b).FontSize = (double)n);

        public IEnumerable ComboBoxSource { get => (IEnumerable)GetValue(ComboBoxSourceProperty); set => SetValue(ComboBoxSourceProperty, value); }
        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SelectedItemProperty.PropertyName)
                SelectedValue = SelectedItem;
        }
    }
}
