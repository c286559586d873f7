/*
 * Describes an office with its name, address, Guid, default flag and last access time.
 */
using System;

namespace Ralnevio.Interfaces.WebInterfaces.Models
{
    public interface ITriMobileOfficeInfo
    {
        string Name { get; set; }
        string Address { get; set; }
        Guid Guid { get; set; }
        bool IsDefault { get; set; }
        DateTime LastAccess { get; set; }
    }
}
