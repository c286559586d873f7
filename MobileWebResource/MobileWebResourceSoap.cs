namespace MobileWebResource {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="MobileWebResource.MobileWebResourceSoap")]
    public interface MobileWebResourceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GenerateQr", ReplyAction="*")]
        string GenerateQr(string siteId, string entityType, string entityUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Auth", ReplyAction="*")]
        string Auth(string qrGuid, string deviceId, string deviceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDeviceId", ReplyAction="*")]
        string GetDeviceId(string siteId, string qrGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSql", ReplyAction="*")]
        string GetSql(string siteId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/EnqueueMobileRequest", ReplyAction="*")]
        string EnqueueMobileRequest(string deviceId, string actionType, string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetActionResponseToMobile", ReplyAction="*")]
        string GetActionResponseToMobile(string deviceId, string actionGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReportSqlResult", ReplyAction="*")]
        string ReportSqlResult(string siteId, string jsonMobileActionInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListLinkedToSiteDevicesAddresses", ReplyAction="*")]
        string ListLinkedToSiteDevicesAddresses(string siteId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UpdateEntity", ReplyAction="*")]
        bool UpdateEntity(string siteId, string entityUuid, string updateType, int pastDays, int futureDays);
    }
}
