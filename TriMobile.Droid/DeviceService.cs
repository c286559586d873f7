/*
 * Supplies Android device identity: the Android ID read from the secure settings store, and a
 * readable name made of the build model and device codename joined by a space.
 */
using TriMobile.Interfaces;

using Android.Content;
using Android.OS;
using Android.App;
using Android.Provider;
using Xamarin.Forms;
using TriMobile.Droid;
using TriMobile.Models;
using Application = Android.App.Application;

[assembly: Dependency(typeof(DeviceService))]
namespace TriMobile.Droid
{
    public class DeviceService : IDeviceService
    {
        public string GetDeviceId()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public string GetDeviceName()
        {
            return Build.Model + " " + Build.Device;
        }
    }
}
