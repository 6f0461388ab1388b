namespace alroNex.Views {
    
    
    public partial class RewardPg {
        
        /// <summary>
        /// Builds the barcode view of the reward page from code rather than markup, and is nested
        /// in RewardPg.
        /// </summary>
        private sealed class BarcodeTemplate {
            public BarcodeTemplate() {
            }
            /// <summary>
            /// Each call creates a fresh label, image and layout and returns only the layout as
            /// object, so every instance gets its own controls and name scope.
            /// </summary>
            internal object LoadDataTemplate() {
                global::Xamarin.Forms.Label label = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Image image = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.StackLayout barcodeStackLayout = new global::Xamarin.Forms.StackLayout();
                // The name scope is attached to the layout, so a lookup of "barcodeimg" made
                // inside this layout resolves to this image.
                global::Xamarin.Forms.Internals.NameScope namescope = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(barcodeStackLayout, namescope);
                ((global::Xamarin.Forms.Internals.INameScope)namescope).RegisterName("barcodeimg", image);
                // A StyleId that is already set is kept; only a null one takes the registered
                // name.
                if ((image.StyleId == null))
                    image.StyleId = "barcodeimg";
                barcodeStackLayout.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                barcodeStackLayout.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                barcodeStackLayout.HeightRequest = 300;
                barcodeStackLayout.WidthRequest = 340;
                label.Text = "SCAN COUPON";
                label.FontSize = 14;
                label.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                label.TextColor = global::Xamarin.Forms.Color.Black;
                label.Margin = new global::Xamarin.Forms.Thickness(0, 20, 0, 0);
                label.FontFamily = "Roboto";
                barcodeStackLayout.Children.Add(label);
                image.Margin = new global::Xamarin.Forms.Thickness(5, 20, 5, 5);
                image.WidthRequest = 146;
                image.Aspect = global::Xamarin.Forms.Aspect.Fill;
                image.HeightRequest = 120;
                global::Xamarin.Forms.UriImageSource imageSource = new global::Xamarin.Forms.UriImageSource();
                // The URI is not fixed here; it is resolved through the path
                // SelectedOfferClip.LinkBarcodeCp against whatever binding context the image
                // source receives.
                imageSource.SetBinding(global::Xamarin.Forms.UriImageSource.UriProperty, new global::Xamarin.Forms.Binding("SelectedOfferClip.LinkBarcodeCp"));
                // With caching on, a repeated request for the same barcode URI can be served from
                // the local image cache.
                imageSource.CachingEnabled = true;
                image.Source = imageSource;
                barcodeStackLayout.Children.Add(image);
                return barcodeStackLayout;
            }
        }
    }
    /// <summary>
    /// Blanks out zero counts for display.
    /// </summary>
    public class ZeroToEmptyConverter : global::Xamarin.Forms.IValueConverter {
        public global::System.Object Convert(global::System.Object value, global::System.Type targetType, global::System.Object parameter, global::System.Globalization.CultureInfo culture) {
            // Only a boxed int of 0 becomes an empty string. Any other value is returned
            // unchanged, so 5 stays 5, and 0L stays 0L because it is not an int.
            if (((value != null) 
                        && (value is int))) {
                global::System.Int32 intValue = ((global::System.Int32)(value));
                if ((intValue == 0)) {
                    return global::System.String.Empty;
                }
            }
            return value;
        }
        
        /// <summary>
        /// Supports one-way use only. A binding that writes back through this converter throws.
        /// </summary>
        public global::System.Object ConvertBack(global::System.Object value, global::System.Type targetType, global::System.Object parameter, global::System.Globalization.CultureInfo culture) {
            throw new global::System.NotSupportedException();
        }
    }
}
