// Stand-in for Syncfusion.SfBarcode.XForms (not the real library): shows the barcode's Text as a Label instead of bars.
using Xamarin.Forms;

namespace Syncfusion.SfBarcode.XForms
{
    public enum BarcodeSymbolType
    {
        UpcBarcode
    }

    public class SfBarcode : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfBarcode), null);
        public static readonly BindableProperty SymbologyProperty = BindableProperty.Create(nameof(Symbology), typeof(BarcodeSymbolType), typeof(SfBarcode), BarcodeSymbolType.UpcBarcode);
        public static readonly BindableProperty DarkBarColorProperty = BindableProperty.Create(nameof(DarkBarColor), typeof(Color), typeof(SfBarcode), Color.Black);

        public SfBarcode()
        {
            // Only Text is shown as a Label here, and Symbology and DarkBarColor are ignored,
            // while Syncfusion's SfBarcode draws the bars for the text.
            var text = new Label();
            text.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            Content = text;
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public BarcodeSymbolType Symbology { get => (BarcodeSymbolType)GetValue(SymbologyProperty); set => SetValue(SymbologyProperty, value); }
        public Color DarkBarColor { get => (Color)GetValue(DarkBarColorProperty); set => SetValue(DarkBarColorProperty, value); }
    }
}
