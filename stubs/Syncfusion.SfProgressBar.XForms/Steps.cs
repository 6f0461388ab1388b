// Stand-in for Syncfusion.SfProgressBar.XForms (not the real library): a step bar is a StackLayout of StepViews; each StepView shows its texts and status as Labels.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    // Holds StepView children, given directly or made per item from ItemsSource and ItemTemplate.
    public class SfStepProgressBar : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfStepProgressBar), null,
            propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfStepProgressBar), null,
            propertyChanged: (b, o, n) => BindableLayout.SetItemTemplate(b, (DataTemplate)n));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
    }

    public class StepView : ContentView
    {
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(StepStatus), typeof(StepView), StepStatus.NotStarted);
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create(nameof(ProgressValue), typeof(double), typeof(StepView), 0d);
        public static readonly BindableProperty PrimaryFormattedTextProperty = BindableProperty.Create(nameof(PrimaryFormattedText), typeof(FormattedString), typeof(StepView), null);
        public static readonly BindableProperty SecondaryFormattedTextProperty = BindableProperty.Create(nameof(SecondaryFormattedText), typeof(FormattedString), typeof(StepView), null);

        public StepView()
        {
            var status = new Label();
            status.SetBinding(Label.TextProperty, new Binding(nameof(Status), source: this));
            var primary = new Label();
            primary.SetBinding(Label.FormattedTextProperty, new Binding(nameof(PrimaryFormattedText), source: this));
            var secondary = new Label();
            secondary.SetBinding(Label.FormattedTextProperty, new Binding(nameof(SecondaryFormattedText), source: this));
            Content = new StackLayout { Children = { status, primary, secondary } };
        }

        public StepStatus Status { get => (StepStatus)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
        /// <summary>
        /// This stub shows Status only as its name in a Label and never reads ProgressValue, while
        /// Syncfusion's StepView draws a status marker and a progress line to the next step.
        /// </summary>
        public double ProgressValue { get => (double)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }
        public FormattedString PrimaryFormattedText { get => (FormattedString)GetValue(PrimaryFormattedTextProperty); set => SetValue(PrimaryFormattedTextProperty, value); }
        public FormattedString SecondaryFormattedText { get => (FormattedString)GetValue(SecondaryFormattedTextProperty); set => SetValue(SecondaryFormattedTextProperty, value); }
    }
}
