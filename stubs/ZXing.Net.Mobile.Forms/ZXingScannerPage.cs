// Stand-in for ZXing.Net.Mobile.Forms ZXingScannerPage (not the real library): no camera; the code typed on the console screen is the scan.
using System;
using System.Linq;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);
        public event ScanResultDelegate OnScanResult;

        readonly MobileBarcodeScanningOptions options;
        readonly Label topText = new Label();
        readonly Label bottomText = new Label();

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            this.options = options;
            // The "camera": typing a code into this entry (`type scancode 036000291452`) scans it.
            var entry = new Entry { StyleId = "scancode", Placeholder = "type the scanned code" };
            entry.TextChanged += (s, e) =>
            {
                if (!string.IsNullOrEmpty(e.NewTextValue))
                    RaiseScanResult(e.NewTextValue);
            };
            var overlay = customOverlay ?? new StackLayout { Children = { topText, bottomText } };
            Content = new StackLayout { Children = { overlay, entry } };
        }

        public string DefaultOverlayTopText
        {
            get { return topText.Text; }
            set { topText.Text = value; }
        }

        public string DefaultOverlayBottomText
        {
            get { return bottomText.Text; }
            set { bottomText.Text = value; }
        }

        public bool IsScanning { get; set; } = true;
        public bool IsAnalyzing { get; set; } = true;

        // Called by the console host (or the entry above) with the code the camera would have read.
        public void RaiseScanResult(string code)
        {
            if (!IsScanning || !IsAnalyzing)
                return;
            var formats = options?.PossibleFormats;
            var format = formats != null && formats.Count > 0 ? formats[0] : GuessFormat(code);
            OnScanResult?.Invoke(new Result(code, null, new ResultPoint[0], format));
        }

        // A 12, 13 or 8 digit code with a valid check digit reads as UPC-A, EAN-13 or EAN-8; anything else as Code 128.
        static BarcodeFormat GuessFormat(string code)
        {
            var format = BarcodeFormat.CODE_128;
            if (code.All(char.IsDigit))
                format = code.Length == 12 ? BarcodeFormat.UPC_A : code.Length == 13 ? BarcodeFormat.EAN_13
                    : code.Length == 8 ? BarcodeFormat.EAN_8 : BarcodeFormat.CODE_128;
            try
            {
                new MultiFormatWriter().encode(code, format, 0, 0);
                return format;
            }
            catch (ArgumentException)
            {
                return BarcodeFormat.CODE_128;
            }
        }
    }
}
