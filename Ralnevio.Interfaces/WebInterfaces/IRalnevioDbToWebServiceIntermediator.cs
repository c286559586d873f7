/*
 * Declares mobile device registry calls that each take a siteId first. They cover getting a QR
 * code, looking up a link by QR, updating an entity and listing active MAC addresses.
 */
namespace Ralnevio.Interfaces.WebInterfaces
{
    public interface IRalnevioDbToWebServiceIntermediator
    {
        // mobile device registry stuff
        string GetQrCodeForEntity(string siteId, string entityType, string entityUuid);
        string ReceiveIEntityToMacLinkByQr(string siteId, string qrGuid);
        bool UpdateEntityAtHost(string siteId, string entityUuid, string updateType, int pastDays, int futureDays);
        string ListActiveMacAddresses(string siteId);
    }
}
