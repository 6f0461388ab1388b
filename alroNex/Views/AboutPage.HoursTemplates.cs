/*
 * Builds in code the view for one opening-hours row: a horizontal StackLayout with a day label on
 * the left and an hours label on the right. Each label gets its text by binding to a property name
 * on the row's BindingContext. The two nested template classes expose this through
 * LoadDataTemplate, and each call returns a new layout.
 */
using Xamarin.Forms;

namespace alroNex.Views
{
    public partial class AboutPage : ContentPage
    {
        private sealed partial class Templates
        {
            internal sealed class OpeningHoursTemplate
            {
                /// <summary>
                /// Each call creates new controls, so rows built from one instance never share
                /// labels.
                /// </summary>
                internal object LoadDataTemplate()
                {
                    // The margin adds 5 above and 5 below to space out consecutive rows, with no
                    // side margin.
                    var layout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 5, 0, 5)
                    };

                    var dayLabel = new Label
                    {
                        FontSize = 13,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        FontFamily = "Roboto",
                        TextColor = Color.Black
                    };
                    // The path "DayOfWeek" is resolved against the BindingContext at run time; a
                    // missing property leaves the label blank rather than throwing.
                    dayLabel.SetBinding(Label.TextProperty, "DayOfWeek");
                    layout.Children.Add(dayLabel);

                    // With EndAndExpand here and StartAndExpand on the day label, the two labels
                    // share the spare width, pushing the hours to the right edge.
                    var hoursLabel = new Label
                    {
                        FontSize = 13,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        TextColor = Color.Black,
                        FontFamily = "Roboto"
                    };
                    hoursLabel.SetBinding(Label.TextProperty, "Hours");
                    layout.Children.Add(hoursLabel);

                    return layout;
                }
            }

            internal sealed class AlternateOpeningHoursTemplate
            {
                /// <summary>
                /// Builds exactly the same row as OpeningHoursTemplate, with the same margins,
                /// fonts, colours and binding paths.
                /// </summary>
                internal object LoadDataTemplate()
                {
                    var layout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 5, 0, 5)
                    };

                    var dayLabel = new Label
                    {
                        FontSize = 13,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        FontFamily = "Roboto",
                        TextColor = Color.Black
                    };
                    dayLabel.SetBinding(Label.TextProperty, "DayOfWeek");
                    layout.Children.Add(dayLabel);

                    var hoursLabel = new Label
                    {
                        FontSize = 13,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        TextColor = Color.Black,
                        FontFamily = "Roboto"
                    };
                    hoursLabel.SetBinding(Label.TextProperty, "Hours");
                    layout.Children.Add(hoursLabel);

                    return layout;
                }
            }
        }
    }
}
