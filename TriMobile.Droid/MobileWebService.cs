/*
 * Implements the app's mobile web resource interface on Android by handing calls to a SOAP client
 * created on first use. Auth, EnqueueMobileRequest and GetActionResponseToMobile go to the remote
 * service; the other members return null or false without a network call.
 */
using Ralnevio.Interfaces.WebInterfaces;
using TriMobile.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(MobileWebService))]
namespace TriMobile.Droid
{
    public class MobileWebService : IMobileWebResource
    {
        private MobileWebResource.MobileWebResourceSoapClient _webService;

        /// <summary>
        /// Built lazily and then reused, so every forwarded call shares one client and its channel.
        /// </summary>
        private MobileWebResource.MobileWebResourceSoapClient WebService
        {
            get
            {
                // The endpoint comes from the TRIMOBILE_SERVICE_URL environment variable when it
                // is set, otherwise from the built-in address; BasicHttpBinding speaks plain SOAP
                // over HTTP.
                return _webService ?? (_webService = new MobileWebResource.MobileWebResourceSoapClient(
                    new System.ServiceModel.BasicHttpBinding(),
                    new System.ServiceModel.EndpointAddress(System.Environment.GetEnvironmentVariable("TRIMOBILE_SERVICE_URL") ??
                        "http://mobile.service.example:18080/MobileWebResource.asmx")));
            }
        }

        public string GenerateQr(string siteId, string entityType, string entityUuid)
        {
            return null;
        }

        public string Auth(string qrGuid, string deviceId, string deviceName)
        {
            return WebService.Auth(qrGuid, deviceId, deviceName);
        }

        public string GetDeviceId(string siteId, string qrGuid)
        {
            return null;
        }

        public string GetSql(string siteId)
        {
            return null;
        }

        public string EnqueueMobileRequest(string deviceId, string actionType, string parameter)
        {
            return WebService.EnqueueMobileRequest(deviceId, actionType, parameter);
        }

        public string GetActionResponseToMobile(string deviceId, string actionGuid)
        {
            return WebService.GetActionResponseToMobile(deviceId, actionGuid);
        }

        public string ReportSqlResult(string siteId, string jsonMobileActionInfo)
        {
            return null;
        }

        public string ListLinkedToSiteDevicesAddresses(string siteId)
        {
            return null;
        }

        public bool UpdateEntity(string siteId, string entityUuid, string updateType, int pastDays, int futureDays)
        {
            return false;
        }
    }
}
