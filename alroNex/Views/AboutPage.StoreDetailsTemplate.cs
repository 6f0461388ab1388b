/*
 * Builds the store details view: a scrolling column with the store name, tappable "Call Us" and
 * "Get Directions" rows, two buttons for store and pharmacy hours, and two bordered hours lists.
 * Store data comes in only through bindings on the view's binding context, starting at
 * SelectedStore, while each section's visibility binds to StoreHoursStack or PharmacyHoursStack on
 * the context itself. Taps go to handlers on root, so root must be set before LoadDataTemplate is
 * called. Each hours list builds its rows through a nested template loader that receives root and
 * a parent chain extended by PrependParents.
 */
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Border;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;
#pragma warning disable
namespace alroNex.Views
{
    public partial class AboutPage : global::Xamarin.Forms.ContentPage
    {
        private sealed partial class StoreDetailsTemplate
        {
            /// <summary>
            /// Each call builds a fresh ScrollView tree with its own NameScope, so the six names
            /// registered below are unique within that call, and repeated loads do not clash. Both
            /// root and parentValues are read here, so a call with either unset fails partway
            /// through.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var _e0 = new ScrollView();
                var _scope = new NameScope();
                NameScope.SetNameScope(_e0, _scope);
                var _e1 = new StackLayout();
                // Fixing the ScrollView at 600 units caps the view's height, and anything taller
                // scrolls inside it.
                _e0.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 600d);
                _e1.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10, 10, 10, 10));
                var _e2 = new Label();
                // Default binding mode on a Label's Text only reads from the source, so a null
                // SelectedStore or Name leaves the title empty.
                _e2.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("SelectedStore.Name", BindingMode.Default));
                _e2.SetValue(Xamarin.Forms.Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("18"));
                _e2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Center);
                _e2.SetValue(Xamarin.Forms.Label.FontFamilyProperty, "Roboto");
                _e2.SetValue(Xamarin.Forms.Label.FontAttributesProperty, new FontAttributesConverter().ConvertFromInvariantString("Bold"));
                _e2.SetValue(Xamarin.Forms.Label.TextColorProperty, Color.Black);
                _e1.Children.Add(_e2);
                var _e3 = new Grid();
                // Three rows are declared, but only rows 0 and 1 are used, by the call and
                // directions buttons. The star row takes any leftover space.
                _e3.SetValue(Xamarin.Forms.Grid.RowDefinitionsProperty, new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,*"));
                _e3.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10, 10, 10, 10));
                _e3.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(0, 10, 0, 0));
                var _e4 = new SfButton();
                ((INameScope)_scope).RegisterName("btnCall", _e4);
                _e4.StyleId = "btnCall";
                _e4.SetValue(Xamarin.Forms.Grid.RowProperty, 0);
                _e4.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Start);
                _e4.SetValue(Syncfusion.XForms.Buttons.SfButton.TextProperty, "Call Us");
                _e4.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 40d);
                // The button carries the current store's phone number in CommandParameter, and no
                // Command is set on it. The tap is handled through Clicked on root, which receives
                // this button as sender.
                _e4.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, new Binding("SelectedStore.PhoneNumber", BindingMode.Default));
                _e4.Clicked += new System.EventHandler<System.EventArgs>(root.btnCall_Clicked);
                _e4.SetValue(Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty, Color.Transparent);
                // A zero margin keeps the call row flush with the grid's padding, while the map
                // button below uses a top margin of 10 to space the two rows.
                _e4.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(0, 0, 0, 0));
                var _e5 = new Grid();
                // Two Auto columns size to their content, icon first and text second, so the row
                // is only as wide as the icon plus the label.
                _e5.SetValue(Xamarin.Forms.Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto"));
                var _e6 = new Image();
                _e6.SetValue(Xamarin.Forms.Grid.ColumnProperty, 0);
                _e6.SetValue(Xamarin.Forms.Grid.RowProperty, 0);
                // Width is requested for the icon image, and its height comes from the font glyph
                // source, so changing the glyph or font family can change the row height.
                _e6.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 26d);
                _e6.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.End);
                var _e7 = new FontImageSource();
                _e7.SetValue(Xamarin.Forms.FontImageSource.FontFamilyProperty, "fontAWbrand");
                _e7.SetValue(Xamarin.Forms.FontImageSource.ColorProperty, new Color(0.08627451211214066, 0.5411764979362488, 0.6784313917160034, 1d));
                _e7.SetValue(Xamarin.Forms.FontImageSource.GlyphProperty, "\uf232");
                _e6.SetValue(Xamarin.Forms.Image.SourceProperty, _e7);
                _e5.Children.Add(_e6);
                var _e8 = new Label();
                _e8.SetValue(Xamarin.Forms.Label.TextProperty, "Use Whatsapp Prescription Service");
                _e8.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _e8.SetValue(Xamarin.Forms.Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("14"));
                // MaxLines 2 lets the longer call-row text wrap onto a second line, and the rest
                // is cut off.
                _e8.SetValue(Xamarin.Forms.Label.MaxLinesProperty, 2);
                _e8.SetValue(Xamarin.Forms.Label.TextColorProperty, Color.Black);
                _e8.SetValue(Xamarin.Forms.Label.FontFamilyProperty, "Roboto");
                _e8.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(5, 0, 0, 0));
                _e8.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.End);
                _e8.SetValue(Xamarin.Forms.Label.TextDecorationsProperty, new TextDecorationConverter().ConvertFromInvariantString("Underline"));
                _e5.Children.Add(_e8);
                // The grid replaces the button's plain content, so the "Call Us" text set above
                // may not be what is drawn. The icon and underlined label are what the user sees.
                _e4.SetValue(Syncfusion.XForms.Buttons.SfButton.ContentProperty, _e5);
                _e3.Children.Add(_e4);
                var _e9 = new SfButton();
                ((INameScope)_scope).RegisterName("btnMap", _e9);
                _e9.StyleId = "btnMap";
                _e9.SetValue(Xamarin.Forms.Grid.RowProperty, 1);
                _e9.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 40d);
                // As with the call button, the store's Address rides on CommandParameter, and
                // root.btnMap_Clicked handles the tap.
                _e9.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, new Binding("SelectedStore.Address", BindingMode.Default));
                _e9.Clicked += new System.EventHandler<System.EventArgs>(root.btnMap_Clicked);
                _e9.SetValue(Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty, Color.Transparent);
                _e9.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(0, 10, 0, 0));
                var _e10 = new Grid();
                _e10.SetValue(Xamarin.Forms.Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto"));
                var _e11 = new Image();
                _e11.SetValue(Xamarin.Forms.Grid.ColumnProperty, 0);
                _e11.SetValue(Xamarin.Forms.Grid.RowProperty, 0);
                _e11.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 24d);
                // The map icon is centred in a 24-unit slot, while the call icon is end-aligned at
                // 26, so the two glyphs line up slightly differently.
                _e11.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Center);
                var _e12 = new FontImageSource();
                _e12.SetValue(Xamarin.Forms.FontImageSource.FontFamilyProperty, "fontProLight");
                _e12.SetValue(Xamarin.Forms.FontImageSource.ColorProperty, new Color(0.08627451211214066, 0.5411764979362488, 0.6784313917160034, 1d));
                _e12.SetValue(Xamarin.Forms.FontImageSource.GlyphProperty, "\uf3c5");
                _e11.SetValue(Xamarin.Forms.Image.SourceProperty, _e12);
                _e10.Children.Add(_e11);
                var _e13 = new Label();
                _e13.SetValue(Xamarin.Forms.Label.TextProperty, "Get Directions");
                _e13.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _e13.SetValue(Xamarin.Forms.Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("14"));
                _e13.SetValue(Xamarin.Forms.Label.TextColorProperty, Color.Black);
                _e13.SetValue(Xamarin.Forms.Label.FontFamilyProperty, "Roboto");
                _e13.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(5, 0, 0, 0));
                _e13.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.End);
                _e13.SetValue(Xamarin.Forms.Label.TextDecorationsProperty, new TextDecorationConverter().ConvertFromInvariantString("Underline"));
                _e10.Children.Add(_e13);
                _e9.SetValue(Syncfusion.XForms.Buttons.SfButton.ContentProperty, _e10);
                _e3.Children.Add(_e9);
                _e1.Children.Add(_e3);
                var _e14 = new StackLayout();
                // The hour buttons sit side by side with a spacing of 20. CenterAndExpand centres
                // the pair and lets it take spare width in the vertical parent.
                _e14.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, StackOrientation.Horizontal);
                _e14.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 20d);
                _e14.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                _e14.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(10, 10, 10, 10));
                var _e15 = new SfButton();
                ((INameScope)_scope).RegisterName("btnStoreHr", _e15);
                _e15.StyleId = "btnStoreHr";
                _e15.SetValue(Syncfusion.XForms.Buttons.SfButton.TextProperty, "Store Hours");
                // The background is set as a brush parsed from a hex string, not as a color,
                // through the VisualElement Background property.
                _e15.SetValue(Xamarin.Forms.VisualElement.BackgroundProperty, new BrushTypeConverter().ConvertFromInvariantString("#168aad"));
                _e15.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 110d);
                _e15.SetValue(Syncfusion.XForms.Buttons.SfButton.TextColorProperty, Color.White);
                _e15.SetValue(Syncfusion.XForms.Buttons.SfButton.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("12"));
                _e15.SetValue(Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new Thickness(5, 5, 5, 5));
                _e15.SetValue(Syncfusion.XForms.Buttons.SfButton.FontFamilyProperty, "Roboto");
                // Neither hour button has a binding, so whatever the handlers on root change must
                // reach the view through the bound StoreHoursStack or PharmacyHoursStack.
                _e15.Clicked += new System.EventHandler<System.EventArgs>(root.btnStoreHr_Clicked);
                _e14.Children.Add(_e15);
                var _e16 = new SfButton();
                ((INameScope)_scope).RegisterName("btnPharmacyHr", _e16);
                _e16.StyleId = "btnPharmacyHr";
                _e16.SetValue(Syncfusion.XForms.Buttons.SfButton.TextProperty, "Pharmacy Hours");
                _e16.SetValue(Xamarin.Forms.VisualElement.BackgroundProperty, new BrushTypeConverter().ConvertFromInvariantString("#168aad"));
                _e16.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 110d);
                _e16.SetValue(Syncfusion.XForms.Buttons.SfButton.TextColorProperty, Color.White);
                _e16.SetValue(Syncfusion.XForms.Buttons.SfButton.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("12"));
                _e16.SetValue(Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new Thickness(5, 5, 5, 5));
                _e16.SetValue(Syncfusion.XForms.Buttons.SfButton.FontFamilyProperty, "Roboto");
                _e16.Clicked += new System.EventHandler<System.EventArgs>(root.btnPharmacyHr_Clicked);
                _e14.Children.Add(_e16);
                _e1.Children.Add(_e14);
                var _e17 = new StackLayout();
                ((INameScope)_scope).RegisterName("StackstoreHours", _e17);
                _e17.StyleId = "StackstoreHours";
                _e17.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(0, 10, 0, 0));
                // Visibility binds to StoreHoursStack on the binding context, not on
                // SelectedStore. The store hours section is shown or hidden apart from the store
                // data it lists.
                _e17.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("StoreHoursStack", BindingMode.Default));
                var _e18 = new SfBorder();
                _e18.SetValue(Syncfusion.XForms.Border.SfBorder.BorderThicknessProperty, new Thickness(0.5, 0.5, 0.5, 0.5));
                _e18.SetValue(Syncfusion.XForms.Border.SfBorder.BorderColorProperty, Color.Black);
                _e18.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(3, 3, 3, 3));
                var _e19 = new StackLayout();
                // BindableLayout makes one child per item in SelectedStore.Hours, each built by
                // the item template. A null or empty collection leaves the bordered box with no
                // rows.
                _e19.SetBinding(Xamarin.Forms.BindableLayout.ItemsSourceProperty, new Binding("SelectedStore.Hours", BindingMode.Default));
                _e19.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(5));
                var _e20 = new DataTemplate();
                // The parent chain runs innermost first: template, list layout, border, section
                // stack, main stack, scroll view, then the chain this template was given. Passing
                // root keeps the row template tied to the same page instance.
                var _e20Loader = new StoreHoursTemplate { parentValues = PrependParents(parentValues, _e20, _e19, _e18, _e17, _e1, _e0), root = root };
                ((IDataTemplate)_e20).LoadTemplate = _e20Loader.LoadDataTemplate;
                _e19.SetValue(Xamarin.Forms.BindableLayout.ItemTemplateProperty, _e20);
                _e18.SetValue(Xamarin.Forms.ContentView.ContentProperty, _e19);
                _e17.Children.Add(_e18);
                _e1.Children.Add(_e17);
                var _e25 = new StackLayout();
                ((INameScope)_scope).RegisterName("StackPharmacyHours", _e25);
                _e25.StyleId = "StackPharmacyHours";
                _e25.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(0, 10, 0, 0));
                // The pharmacy section follows the store section's pattern but binds to
                // PharmacyHoursStack, so both sections can be visible at once or neither.
                _e25.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("PharmacyHoursStack", BindingMode.Default));
                var _e26 = new SfBorder();
                _e26.SetValue(Syncfusion.XForms.Border.SfBorder.BorderThicknessProperty, new Thickness(0.5, 0.5, 0.5, 0.5));
                // A red border, against black for store hours, sets the pharmacy list apart.
                // Otherwise its thickness and padding match.
                _e26.SetValue(Syncfusion.XForms.Border.SfBorder.BorderColorProperty, Color.Red);
                _e26.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(3, 3, 3, 3));
                var _e27 = new StackLayout();
                // Pharmacy rows come from SelectedStore.Hours2, a separate collection from the
                // store's Hours.
                _e27.SetBinding(Xamarin.Forms.BindableLayout.ItemsSourceProperty, new Binding("SelectedStore.Hours2", BindingMode.Default));
                _e27.SetValue(Xamarin.Forms.View.MarginProperty, new Thickness(5));
                var _e28 = new DataTemplate();
                // This uses PharmacyHoursTemplate, not StoreHoursTemplate, so pharmacy rows can
                // have a template different from store rows.
                var _e28Loader = new PharmacyHoursTemplate { parentValues = PrependParents(parentValues, _e28, _e27, _e26, _e25, _e1, _e0), root = root };
                ((IDataTemplate)_e28).LoadTemplate = _e28Loader.LoadDataTemplate;
                _e27.SetValue(Xamarin.Forms.BindableLayout.ItemTemplateProperty, _e28);
                _e26.SetValue(Xamarin.Forms.ContentView.ContentProperty, _e27);
                _e25.Children.Add(_e26);
                _e1.Children.Add(_e25);
                // Content is set only after the whole tree is built. The ScrollView is returned as
                // object because that is the type a DataTemplate loader hands back.
                _e0.Content = _e1;
                return _e0;
            }

            /// <summary>
            /// PrependParents builds a new array with the given parents first and the existing
            /// chain after them, leaving both inputs unchanged. For example, six parents and a
            /// two-item chain give eight slots: indices 0 to 5 hold the parents and 6 to 7 hold the
            /// old chain. A null parentValues makes the length read fail.
            /// </summary>
            private static object[] PrependParents(object[] parentValues, params object[] parents)
            {
                var values = new object[parents.Length + parentValues.Length];
                parents.CopyTo(values, 0);
                parentValues.CopyTo(values, parents.Length);
                return values;
            }
        }
    }
}
