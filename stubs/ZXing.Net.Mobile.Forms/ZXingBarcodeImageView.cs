// Stand-in for ZXing.Net.Mobile.Forms ZXingBarcodeImageView (not the real library): encodes BarcodeValue with ZXing.Net and keeps the pixels.
using System.Diagnostics;
using Xamarin.Forms;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty =
            BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), null, propertyChanged: Encode);
        public static readonly BindableProperty BarcodeFormatProperty =
            BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE, propertyChanged: Encode);
        public static readonly BindableProperty BarcodeOptionsProperty =
            BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), null, propertyChanged: Encode);

        public string BarcodeValue
        {
            get { return (string)GetValue(BarcodeValueProperty); }
            set { SetValue(BarcodeValueProperty, value); }
        }

        public BarcodeFormat BarcodeFormat
        {
            get { return (BarcodeFormat)GetValue(BarcodeFormatProperty); }
            set { SetValue(BarcodeFormatProperty, value); }
        }

        public EncodingOptions BarcodeOptions
        {
            get { return (EncodingOptions)GetValue(BarcodeOptionsProperty); }
            set { SetValue(BarcodeOptionsProperty, value); }
        }

        // The drawn barcode (null while there is no value or the value does not fit the format).
        public PixelData PixelData { get; private set; }

        static void Encode(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ZXingBarcodeImageView)bindable;
            view.PixelData = null;
            if (string.IsNullOrEmpty(view.BarcodeValue))
                return;
            var writer = new BarcodeWriterPixelData
            {
                Format = view.BarcodeFormat,
                Options = view.BarcodeOptions ?? new EncodingOptions { Width = 300, Height = 300 }
            };
            try
            {
                view.PixelData = writer.Write(view.BarcodeValue);
            }
            catch (System.ArgumentException ex)
            {
                // ZXing refuses contents that do not fit the format; the view then stays empty.
                Debug.WriteLine("ZXingBarcodeImageView: " + ex.Message);
            }
        }
    }
}
