// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): a scanner page where what the
// camera sees is typed into an Entry; the "Skann" button reports it as a ZXing.Result.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerPage : ContentPage
    {
        private readonly MobileBarcodeScanningOptions _options;
        private readonly Entry _seen;

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null)
        {
            _options = options;
            _seen = new Entry { Placeholder = "Hva kameraet ser" };
            var scan = new Button { Text = "Skann" };
            scan.Clicked += (s, e) => Scan();

            Content = new StackLayout
            {
                Padding = 10,
                Children = { _seen, scan }
            };
        }

        /// <summary>On from the start, as the app never switches it on; the app switches it off after a result.</summary>
        public bool IsScanning { get; set; } = true;

        public event ScanResultDelegate OnScanResult;

        private void Scan()
        {
            var text = _seen.Text;
            if (!IsScanning || string.IsNullOrEmpty(text))
                return;

            var formats = _options?.PossibleFormats;
            var format = formats != null && formats.Count > 0 ? formats[0] : BarcodeFormat.QR_CODE;
            OnScanResult?.Invoke(new Result(text, null, null, format));
        }
    }
}
