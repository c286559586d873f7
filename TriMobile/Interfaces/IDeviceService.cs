/*
 * Contract for getting an identifier and a display name for the current device.
 */
namespace TriMobile.Interfaces
{
	public interface IDeviceService
	{
		string GetDeviceId ();

		string GetDeviceName ();
	}
}
