/*
 * Supplies the device id and name from the platform IDeviceService. Each is fetched on first read
 * and cached after that.
 */
using TriMobile.Interfaces;
using Xamarin.Forms;

namespace TriMobile.Models
{
    public class DeviceInfo
    {
        private string _deviceId;
        private string _deviceName;
        /// <summary>
        /// Resolved through DependencyService on every access; only the two strings are cached.
        /// </summary>
        public IDeviceService DeviceService => DependencyService.Get<IDeviceService>();

        /// <summary>
        /// A null result from the service is not cached, so the next read asks the service again.
        /// </summary>
        public string DeviceId => _deviceId ?? (_deviceId = DeviceService.GetDeviceId());

        public string DeviceName => _deviceName ?? (_deviceName = DeviceService.GetDeviceName());

        public bool IsAuthorized { get; set; }
    }
}
