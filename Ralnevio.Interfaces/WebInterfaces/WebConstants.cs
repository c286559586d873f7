/*
 * Holds the shared prefix that starts the error strings web calls return.
 */
namespace Ralnevio.Interfaces.WebInterfaces
{
    public class WebConstants
    {
        public static string ErrorPrefix = "ERROR: ";
    }
}
