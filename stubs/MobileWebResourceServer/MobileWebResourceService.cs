// A working replacement for the company's web service: links devices to offices by their QR codes
// and answers the app's queued requests from the data file. Links, requests and states live in
// memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using MobileWebResource;
using Ralnevio.Interfaces.WebInterfaces;
using Ralnevio.Interfaces.WebInterfaces.Models;

namespace MobileWebResourceServer
{
    public class MobileWebResourceService : MobileWebResourceSoap
    {
        private const string QrGuid = "QrGuid";
        private const string Assignments = "Assignments";

        private readonly object _lock = new object();
        private readonly JsonArray _offices;
        private readonly Dictionary<string, HashSet<Guid>> _links = new Dictionary<string, HashSet<Guid>>();
        private readonly Dictionary<Guid, (string DeviceId, ActionTypes ActionType, string Parameter)> _requests =
            new Dictionary<Guid, (string, ActionTypes, string)>();

        /// <param name="data">The offices: ITriMobileOfficeInfo's fields, the QrGuid of the office's QR
        /// code, and its Assignments in IAssignmentInfo's fields.</param>
        public MobileWebResourceService(string data)
        {
            _offices = JsonNode.Parse(data).AsArray();
        }

        public string Auth(string qrGuid, string deviceId, string deviceName)
        {
            lock (_lock)
            {
                Guid.TryParse(qrGuid, out var qr);
                var office = _offices.FirstOrDefault(o => qr != Guid.Empty && GuidOf(o, QrGuid) == qr);
                if (office == null)
                {
                    return WebConstants.ErrorPrefix + "Неизвестный QR-код";
                }
                if (!_links.ContainsKey(deviceId))
                {
                    _links[deviceId] = new HashSet<Guid>();
                }
                var officeGuid = GuidOf(office, nameof(ITriMobileOfficeInfo.Guid));
                _links[deviceId].Add(officeGuid);
                return officeGuid.ToString();
            }
        }

        public string EnqueueMobileRequest(string deviceId, string actionType, string parameter)
        {
            lock (_lock)
            {
                if (!_links.ContainsKey(deviceId))
                {
                    return WebConstants.ErrorPrefix + "Устройство не привязано ни к одному офису";
                }
                if (!Enum.IsDefined(typeof(ActionTypes), actionType ?? ""))
                {
                    return WebConstants.ErrorPrefix + $"Неизвестное действие \"{actionType}\"";
                }
                var actionGuid = Guid.NewGuid();
                _requests[actionGuid] = (deviceId, (ActionTypes)Enum.Parse(typeof(ActionTypes), actionType), parameter);
                return actionGuid.ToString();
            }
        }

        public string GetActionResponseToMobile(string deviceId, string actionGuid)
        {
            lock (_lock)
            {
                if (!Guid.TryParse(actionGuid, out var guid) || !_requests.TryGetValue(guid, out var request) || request.DeviceId != deviceId)
                {
                    return WebConstants.ErrorPrefix + "Запрос не найден";
                }
                _requests.Remove(guid);
                var offices = _offices.Where(o => _links[deviceId].Contains(GuidOf(o, nameof(ITriMobileOfficeInfo.Guid)))).ToList();
                var assignments = offices.SelectMany(o => o[Assignments]?.AsArray() ?? new JsonArray());
                switch (request.ActionType)
                {
                    case ActionTypes.GetActiveSites:
                        return Zip(new JsonArray(offices.Select(o =>
                        {
                            var office = o.DeepClone().AsObject();
                            office.Remove(QrGuid);
                            office.Remove(Assignments);
                            return (JsonNode)office;
                        }).ToArray()));
                    case ActionTypes.GetAssignments:
                        return Zip(new JsonArray(assignments.Select(a => a.DeepClone()).ToArray()));
                    case ActionTypes.SetAssignmentUsageState:
                        var usage = JsonNode.Parse(request.Parameter);
                        var stored = assignments
                            .SelectMany(a => a[nameof(IAssignmentInfo.AssignmentServicesUsages)]?.AsArray() ?? new JsonArray())
                            .FirstOrDefault(u => GuidOf(u, nameof(IAssignmentServiceUsageInfo.Uuid)) == GuidOf(usage, nameof(IAssignmentServiceUsageInfo.Uuid)));
                        if (stored == null)
                        {
                            return WebConstants.ErrorPrefix + "Услуга не найдена";
                        }
                        stored[nameof(IAssignmentServiceUsageInfo.State)] = usage[nameof(IAssignmentServiceUsageInfo.State)].DeepClone();
                        return Zip(stored);
                    default:
                        return WebConstants.ErrorPrefix + $"Действие \"{request.ActionType}\" не поддерживается";
                }
            }
        }

        private static Guid GuidOf(JsonNode node, string name)
        {
            return Guid.Parse((string)node[name]);
        }

        /// <summary>
        /// JSON, gzipped and then base64-encoded, as the app reads it.
        /// </summary>
        private static string Zip(JsonNode node)
        {
            using (var zipped = new MemoryStream())
            {
                using (var gzip = new GZipStream(zipped, CompressionMode.Compress))
                {
                    var json = Encoding.UTF8.GetBytes(node.ToJsonString());
                    gzip.Write(json, 0, json.Length);
                }
                return Convert.ToBase64String(zipped.ToArray());
            }
        }

        public string GenerateQr(string siteId, string entityType, string entityUuid) => throw new NotSupportedException();

        public string GetDeviceId(string siteId, string qrGuid) => throw new NotSupportedException();

        public string GetSql(string siteId) => throw new NotSupportedException();

        public string ReportSqlResult(string siteId, string jsonMobileActionInfo) => throw new NotSupportedException();

        public string ListLinkedToSiteDevicesAddresses(string siteId) => throw new NotSupportedException();

        public bool UpdateEntity(string siteId, string entityUuid, string updateType, int pastDays, int futureDays) => throw new NotSupportedException();
    }
}
