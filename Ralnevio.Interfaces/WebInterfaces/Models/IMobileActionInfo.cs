/*
 * Describes one mobile action: its type, its Guid and parent Guid, SQL text with a query flag, the
 * device id and the response payloads.
 */
using System;

namespace Ralnevio.Interfaces.WebInterfaces.Models
{
    /// <summary>
    /// Unknown is first, so it is the default ActionTypes value.
    /// </summary>
    public enum ActionTypes { Unknown, GetActiveSites, SetAssignmentUsageState, GetAssignments, GetAssignmentServiceUsages }
    public interface IMobileActionInfo
    {
        ActionTypes ActionType { get; set; }
        Guid ActionGuid { get; set; }
        string Sql { get; set; }
        bool IsQuery { get; set; }
        string DeviceId { get; set; }
        Guid ParentActionGuid { get; set; }
        string XmlResponse { get; set; }
        string TriMobileResponse { get; set; }
    }
}
