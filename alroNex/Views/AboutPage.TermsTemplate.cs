/*
 * Builds a standalone view for the about page that shows a centered terms-of-service heading above
 * a small, word-wrapped gray text block, stacked vertically in a layout with a fixed height
 * request. The text label is registered by name in a new name scope attached to that layout, so
 * name lookups on the returned view can find it.
 */
using alroNex.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class AboutPage : ContentPage {
        /// <summary>
        /// Each call creates a new view tree and returns it; nothing is stored on the page.
        /// </summary>
        private View LoadTermsTemplate()
        {
            // The 500-unit height request is fixed no matter how many lines the terms text wraps
            // to.
            var layout = new StackLayout
            {
                HeightRequest = 500d
            };

            var title = new Label
            {
                Margin = new Thickness(0d, 10d, 10d, 0d),
                Text = "TERMS OF SERVICE",
                FontSize = 18d,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "Roboto"
            };

            // StyleId uses the same string the label is registered under below.
            var txtterms = new Label
            {
                StyleId = "txtterms",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10d),
                TextColor = Color.Gray,
                FontFamily = "Roboto",
                Text = "THE APPLICATION PROVIDER RESERVES THE RIGHT, IN ITS SOLE DISCRETION, TO CHANGE, LIMIT, DISCOUNTINUE AND USE ANY ASPECT, CONTENT OR FEATURE OF THIS APPLICATION, AS WELL AS ANY ASPECT PERTAINING TO THE USE OF THE APPLICATION AND THE SERVER THAT WORKS IN CONJUNCTION WITH IT.     IN NO EVENT WILL THE APPLICATION PROVIDER BE LIABLE OR OBLIGATED TO YOU OR ANY THIRD PARTY IN ANY MANNER FOR ANY INDIRECT, SPECIAL, INCIDENTAL, EXEMPLARY, PUNITIVE OR CONSEQUENTIAL DAMAGES AND LOST PROFITS, LOST REVENUES OR FAILURE TO REALIZE ANTICIPATED BUSINESS BENEFITS.     WE SEEK TO PROTECT MERCHANT INFORMATION TO ENSURE THAT IT IS KEPT PRIVATE; HOWEVER, WE CANNOT GUARANTEE THE SECURITY OF ANY MERCHANT OR END USER INFORMATION. UNAUTHORIZED ENTRY OR USE, HARDWARE OR SOFTWARE FAILURE, AND OTHER FACTORS, MAY COMPROMISE THE SECURITY OF MERCHANT INFORMATION AT ANY TIME. WE ACCESS THE MERCHANT INFORMATION USING INDUSTRY-STANDARD TECHNIQUES. WE DO NOT GUARANTEE OR WARRANT THAT SUCH TECHNIQUES WILL PREVENT UNAUTHORIZED ACCESS.",
                FontSize = 8d,
                LineBreakMode = LineBreakMode.WordWrap
            };

            // Each call gets its own scope, so registering "txtterms" again for a new tree does
            // not collide with an earlier registration.
            var nameScope = new NameScope();
            NameScope.SetNameScope(layout, nameScope);
            ((INameScope)nameScope).RegisterName("txtterms", txtterms);

            // Children stack in insertion order, so the title sits above the terms text.
            layout.Children.Add(title);
            layout.Children.Add(txtterms);
            return layout;
        }
    }
}
