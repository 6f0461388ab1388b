/*
 * Builds a data template that shows each bound step item as a StepView, with its progress and
 * status bound to the item and its two text areas made up of spans. The primary text puts the
 * black title above the gray point description, and the secondary text holds the gray description.
 */
using alroNex.Models;
using Syncfusion.XForms.ProgressBar;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class HeroPg : ContentPage
    {
        private DataTemplate CreateStepTemplate()
        {
            // The factory runs for each item it renders, so each one gets its own new spans and
            // bindings.
            return new DataTemplate(() =>
            {
                var stepView = new StepView { StyleId = "stepView" };
                stepView.SetBinding(StepView.ProgressValueProperty, "ProgressValue");
                stepView.SetBinding(StepView.StatusProperty, "DeatilStepStatus");

                var titleSpan = new Span { FontSize = 14, TextColor = Color.Black };
                titleSpan.SetBinding(Span.TextProperty, "Title");

                var pointSpan = new Span { FontSize = 14, TextColor = Color.Gray };
                pointSpan.SetBinding(Span.TextProperty, "PointDesc");

                var primaryText = new FormattedString();
                primaryText.Spans.Add(titleSpan);
                // Two line breaks leave a blank line between the title and the point description.
                primaryText.Spans.Add(new Span { Text = "\n\n" });
                primaryText.Spans.Add(pointSpan);
                // The composed string is assigned directly, and only its spans are bound to item
                // properties.
                stepView.SetValue(StepView.PrimaryFormattedTextProperty, primaryText);

                var descriptionSpan = new Span { FontSize = 14, TextColor = Color.Gray };
                descriptionSpan.SetBinding(Span.TextProperty, "Description");

                var secondaryText = new FormattedString();
                secondaryText.Spans.Add(descriptionSpan);
                stepView.SetValue(StepView.SecondaryFormattedTextProperty, secondaryText);

                return stepView;
            });
        }
    }
}
