/*
 * Launcher activity that starts the Xamarin.Forms app on Android, preparing the ZXing scanner and
 * enabling experimental CollectionView before Forms is initialized and App is loaded.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using TriMobile.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TriMobile.Interfaces;
using ZXing.Mobile;

namespace TriMobile.Droid
{
    [Activity(Label = "TriMobile", Icon = "@drawable/Triceps", Theme = "@style/MainTheme", MainLauncher = true, 
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Layout resources are assigned before base.OnCreate, which inflates the tab bar and
            // toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            MobileBarcodeScanner.Initialize(Application);

            // Forms flags must be set before Forms.Init to take effect.
            Forms.SetFlags("CollectionView_Experimental");

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
