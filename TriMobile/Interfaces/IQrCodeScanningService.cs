/*
 * Contract for an asynchronous scan that returns the QR code's text.
 */
using System.Threading.Tasks;

namespace TriMobile.Interfaces
{
	public interface IQrCodeScanningService
	{
		Task<string> ScanAsync ();
	}
}
