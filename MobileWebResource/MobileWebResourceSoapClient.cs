namespace MobileWebResource {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MobileWebResourceSoapClient : System.ServiceModel.ClientBase<MobileWebResourceSoap>, MobileWebResourceSoap {
        
        public MobileWebResourceSoapClient() {
        }
        
        public MobileWebResourceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MobileWebResourceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileWebResourceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileWebResourceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GenerateQr(string siteId, string entityType, string entityUuid) {
            return base.Channel.GenerateQr(siteId, entityType, entityUuid);
        }
        
        public string Auth(string qrGuid, string deviceId, string deviceName) {
            return base.Channel.Auth(qrGuid, deviceId, deviceName);
        }
        
        public string GetDeviceId(string siteId, string qrGuid) {
            return base.Channel.GetDeviceId(siteId, qrGuid);
        }
        
        public string GetSql(string siteId) {
            return base.Channel.GetSql(siteId);
        }
        
        public string EnqueueMobileRequest(string deviceId, string actionType, string parameter) {
            return base.Channel.EnqueueMobileRequest(deviceId, actionType, parameter);
        }
        
        public string GetActionResponseToMobile(string deviceId, string actionGuid) {
            return base.Channel.GetActionResponseToMobile(deviceId, actionGuid);
        }
        
        public string ReportSqlResult(string siteId, string jsonMobileActionInfo) {
            return base.Channel.ReportSqlResult(siteId, jsonMobileActionInfo);
        }
        
        public string ListLinkedToSiteDevicesAddresses(string siteId) {
            return base.Channel.ListLinkedToSiteDevicesAddresses(siteId);
        }
        
        public bool UpdateEntity(string siteId, string entityUuid, string updateType, int pastDays, int futureDays) {
            return base.Channel.UpdateEntity(siteId, entityUuid, updateType, pastDays, futureDays);
        }
    }
}
