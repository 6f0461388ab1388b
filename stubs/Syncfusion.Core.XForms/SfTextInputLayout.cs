// Stand-in for Syncfusion.Core.XForms (not the real library): shows the hint, the input view and the helper text in a StackLayout.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType
    {
        Filled,
        Outlined,
        None
    }

    [ContentProperty(nameof(InputView))]
    public class SfTextInputLayout : ContentView
    {
        public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), null,
            propertyChanged: (b, o, n) => Show(((SfTextInputLayout)b).hint, (string)n));
        public static readonly BindableProperty HelperTextProperty = BindableProperty.Create(nameof(HelperText), typeof(string), typeof(SfTextInputLayout), null,
            propertyChanged: (b, o, n) => Show(((SfTextInputLayout)b).helper, (string)n));
        public static readonly BindableProperty InputViewProperty = BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfTextInputLayout), null,
            propertyChanged: (b, o, n) => ((SfTextInputLayout)b).OnInputViewChanged((View)o, (View)n));
        /// <summary>
        /// FocusedColor, ContainerType and EnablePasswordVisibilityToggle change nothing on screen
        /// in this stub. Syncfusion's control colors the focused input, draws a filled or outlined
        /// container, and adds a button that shows or hides a password.
        /// </summary>
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled);
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(SfTextInputLayout), false);

        /// <summary>
        /// Here the hint stays a fixed Label above the input, while Syncfusion's control shows it
        /// inside the container and floats it up on focus.
        /// </summary>
        readonly Label hint = new Label { IsVisible = false };
        readonly Label helper = new Label { IsVisible = false };
        readonly StackLayout stack = new StackLayout();

        public SfTextInputLayout()
        {
            stack.Children.Add(hint);
            stack.Children.Add(helper);
            Content = stack;
        }

        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public string HelperText { get => (string)GetValue(HelperTextProperty); set => SetValue(HelperTextProperty, value); }
        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty); set => SetValue(EnablePasswordVisibilityToggleProperty, value); }

        static void Show(Label label, string text)
        {
            label.Text = text;
            label.IsVisible = !string.IsNullOrEmpty(text);
        }

        void OnInputViewChanged(View oldView, View newView)
        {
            if (oldView != null)
                stack.Children.Remove(oldView);
            if (newView != null)
                stack.Children.Insert(1, newView);
        }
    }
}
