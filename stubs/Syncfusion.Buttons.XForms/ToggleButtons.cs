// Stand-in for Syncfusion.Buttons.XForms (not the real library): check box and radio buttons as Buttons that keep IsChecked; a click toggles.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(bool? isChecked)
        {
            IsChecked = isChecked;
        }

        public bool? IsChecked { get; }
    }

    public class ToggleButton : Button
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(ToggleButton), false,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((ToggleButton)b).OnCheckedChanged((bool?)n));

        public ToggleButton()
        {
            Clicked += (s, e) => Toggle();
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        protected virtual void Toggle()
        {
            // A click turns null or false into true and true into false, so clicking never reaches
            // the indeterminate state, unlike the real check box with IsThreeState set.
            IsChecked = IsChecked != true;
        }

        protected virtual void OnCheckedChanged(bool? isChecked)
        {
            StateChanged?.Invoke(this, new StateChangedEventArgs(isChecked));
        }
    }

    public class SfCheckBox : ToggleButton
    {
    }

    public class SfRadioButton : ToggleButton
    {
        public static readonly BindableProperty CheckedColorProperty = BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(SfRadioButton), Color.Default);

        public Color CheckedColor { get => (Color)GetValue(CheckedColorProperty); set => SetValue(CheckedColorProperty, value); }

        protected override void Toggle()
        {
            IsChecked = true;
        }

        protected override void OnCheckedChanged(bool? isChecked)
        {
            base.OnCheckedChanged(isChecked);
            if (isChecked == true && Parent is SfRadioGroup group)
                group.UncheckOthers(this);
        }
    }

    // Holds radio buttons; at most one of them is checked.
    public class SfRadioGroup : StackLayout
    {
        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is SfRadioButton button && button.IsChecked == true)
                UncheckOthers(button);
        }

        internal void UncheckOthers(SfRadioButton checkedButton)
        {
            foreach (var button in Children.OfType<SfRadioButton>().Where(b => b != checkedButton))
                button.IsChecked = false;
        }
    }
}
