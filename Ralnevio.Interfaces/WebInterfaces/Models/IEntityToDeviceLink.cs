/*
 * Links an entity, by type and Uuid, to a device by id and name, along with past and future day
 * counts.
 */
namespace Ralnevio.Interfaces.WebInterfaces.Models
{
    public interface IEntityToDeviceLink
    {
        string EntityType { get; set; }
        string EntityUuid { get; set; }
        string DeviceId { get; set; }
        string DeviceName { get; set; }
        int PastDays { get; set; }
        int FutureDays { get; set; }
    }
}
