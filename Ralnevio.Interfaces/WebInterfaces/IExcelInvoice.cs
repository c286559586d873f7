using System.Linq;

namespace Ralnevio.Interfaces.WebInterfaces
{
    /// <summary>
    /// Represents invoice info for Excel report
    /// </summary>
    public interface IExcelInvoice
    {
        /// <summary>
        /// Invoice number
        /// </summary>
        string InvoiceNumber { get; set; }

        /// <summary>
        /// Excel file binary content
        /// </summary>
        byte[] FileData { get; set; }

        /// <summary>
        /// Error message returned from WebService
        /// </summary>
        string ErrorMessage { get; set; }
    }
}
