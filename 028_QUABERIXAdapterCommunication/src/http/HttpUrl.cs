/*
 * Static endpoint addresses built from a base address that is read once from the app settings,
 * with a built-in default when the setting is absent.
 */
namespace QUABERIX.Adapter.Communication.http
{
    public static class HttpUrl
    {
        /// <summary>
        /// 接口服务地址，取应用配置 QuaberixHttpBaseAddress
        /// </summary>
        public static string BaseAddress = System.Configuration.ConfigurationManager.AppSettings["QuaberixHttpBaseAddress"] ?? "https://api.quaberix.io";
        /// <summary>
        /// These are concatenated during type initialization, so a later change to BaseAddress does
        /// not update them; each ends in "?" for the caller's query text.
        /// </summary>
        public static string FundflowOrderSnapshot = BaseAddress + "/v1/api/info/q-funding?";
        public static string AnnouncementList = BaseAddress + "/v1/api/info/q-announments?";
        public static string AnnouncementContentURL = BaseAddress + "/v1/api/info/q-announcement-detail?";
    }
}
