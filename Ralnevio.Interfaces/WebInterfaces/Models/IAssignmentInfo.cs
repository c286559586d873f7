/*
 * Describes an assignment for web clients with its vehicle, number, out and in times, distance,
 * state, Uuid and service usages.
 */
using System;

namespace Ralnevio.Interfaces.WebInterfaces.Models
{
    public interface IAssignmentInfo
    {
        string RegisterNumber { get; set; }
        string VehicleName { get; set; }
        string Number { get; set; }
        DateTime DateTimeOut { get; set; }
        DateTime DateTimeIn { get; set; }
        string HaulDistance { get; set; }
        AssignmentStates State { get; set; }
        Guid Uuid { get; set; }
        IAssignmentServiceUsageInfo[] AssignmentServicesUsages { get; set; }
    }

    public enum AssignmentStates
    {
        /// <summary>
        /// The members have no explicit values, so Draft is 0 and each later state is one more.
        /// </summary>
        Draft, Deficiency, Scheduled, Processing, Completed, Executed, Cancelled, Invoiced, Paid, Rejected, Ready, Responsible
    }
}
