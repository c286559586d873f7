namespace Ralnevio.Interfaces.WebInterfaces
{
    /// <summary>
    /// The explicit values keep each name tied to its number if these are stored or sent as
    /// numbers.
    /// </summary>
    public enum EntityUpdateTypes {Update=0, Remove=1}

    /// <summary>
    /// Links a mobile device to an entity through a QR code: GenerateQr gives the qr_guid, Auth
    /// binds a device to it, and GetDeviceId reads the binding back.
    /// </summary>
    public interface IMobileWebResource
    {
        /// <summary>
        /// Генерирует код для QR.
        /// </summary>
        /// <param name="siteId">Id предприятия (Db.Sys.IDbVersionInfo)</param>
        /// <param name="entityType">Тип сущности</param>
        /// <param name="entityUuid">Uuid сущности</param>
        /// <returns>Строка с кодом. В случае ошибки возвращает код начинающийся с "ERROR: "</returns>
        string GenerateQr(string siteId, string entityType, string entityUuid);

        /// <summary>
        /// Линкует deviceId с ревизией.
        /// </summary>
        /// <param name="qrGuid">qr_guid - код из GenerateQr</param>
        /// <param name="deviceId">Id устройства (Mac address)</param>
        /// <param name="deviceName">Имя устройства</param>
        string Auth(string qrGuid, string deviceId, string deviceName);

        /// <summary>
        /// Возвращает deviceId для ревизии.
        /// </summary>
        /// <param name="siteId">Id предприятия (Db.Sys.IDbVersionInfo)</param>
        /// <param name="qrGuid">qr_guid - код из GenerateQr</param>
        /// <returns>Строка с id. В случае ошибки возвращает код начинающийся с "ERROR: "</returns>
        string GetDeviceId(string siteId, string qrGuid);

        /// <summary>
        /// Если есть сформированные для выдачи запросы SQL, то последовательно переносит их из serverDb в siteDb 
        /// и возвращает строку SQL, если запросов нет, возвращает стропу null.
        /// </summary>
        string GetSql(string siteId);
        /// <summary>
        /// Queues a request from a device; the matching response is later fetched with
        /// GetActionResponseToMobile using the action guid.
        /// </summary>
        string EnqueueMobileRequest(string deviceId, string actionType, string parameter);

        /// <param name="deviceId">Id устройства (Mac address)</param>
        string GetActionResponseToMobile(string deviceId, string actionGuid);

        /// <summary>
        /// Принимает результат от мобильного устройства, проставляет пометку в siteDb и переносит записи в serverDb.
        /// </summary>
        string ReportSqlResult(string siteId, string jsonMobileActionInfo);

        // mobile device registry stuff
        string ListLinkedToSiteDevicesAddresses(string siteId);

        /// <summary>
        /// Активирует обновление сущности в указанном предприятии.
        /// </summary>
        /// <param name="pastDays">Количество дней обновления записей в прошлое</param>
        /// <param name="futureDays">Количество дней обновления записей в будущее</param>
        bool UpdateEntity(string siteId, string entityUuid, string updateType, int pastDays, int futureDays);
    }
}
