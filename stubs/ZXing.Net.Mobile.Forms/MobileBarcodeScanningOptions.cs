// Stand-in for ZXing.Mobile MobileBarcodeScanningOptions (not the real library): the formats a scan may report.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }
}
