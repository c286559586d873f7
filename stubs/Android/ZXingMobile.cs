// A stand-in for ZXing.Mobile: the camera is the device, so the picture is the image file that
// TRIMOBILE_CAMERA_IMAGE names, decoded for real with ZXing.Net.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using SkiaSharp;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool TryHarder { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public static void Initialize(Android.App.Application application)
        {
        }

        /// <summary>
        /// No picture, or no code in it, answers null, as a cancelled scan does.
        /// </summary>
        public Task<Result> Scan(Context context, MobileBarcodeScanningOptions options)
        {
            return Task.Run(() =>
            {
                var path = Environment.GetEnvironmentVariable("TRIMOBILE_CAMERA_IMAGE");
                using (var picture = string.IsNullOrEmpty(path) ? null : SKBitmap.Decode(path))
                using (var bitmap = picture?.Copy(SKColorType.Bgra8888))
                {
                    if (bitmap == null) return null;
                    var reader = new BarcodeReaderGeneric();
                    reader.Options.TryHarder = options.TryHarder;
                    reader.Options.PossibleFormats = options.PossibleFormats;
                    return reader.Decode(new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32));
                }
            });
        }
    }
}
