/*
 * Opens the ZXing camera scanner limited to QR codes and returns the decoded text, or null when
 * the scan produces no result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using ZXing;
using ZXing.Mobile;
using TriMobile.Droid;
using TriMobile.Interfaces;
using Xamarin.Forms;
using Application = Android.App.Application;

[assembly: Dependency(typeof(QrCodeScanningService))]
namespace TriMobile.Droid
{
    public class QrCodeScanningService : IQrCodeScanningService
    {
        public async Task<string> ScanAsync()
        {
            
            // TryHarder spends more effort per frame, and limiting formats to QR_CODE keeps other
            // barcode types from being accepted.
            var options = new MobileBarcodeScanningOptions
            {
                TryHarder = true,
                PossibleFormats = new List<BarcodeFormat>
                {
                    BarcodeFormat.QR_CODE
                }
            };

            MobileBarcodeScanner scanner = new MobileBarcodeScanner();
            // Relies on MobileBarcodeScanner.Initialize having run in MainActivity.
            ZXing.Result result = await scanner.Scan(Application.Context, options);
            return result?.Text;
        }
    }
}
