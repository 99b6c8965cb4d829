using System.Configuration;

namespace QUABERIX.Quote
{
    /// <summary>
    /// Addresses of the quote market web services, read from the application settings.
    /// </summary>
    public static class QuoteMarketAddress
    {
        /// <summary>
        /// 备用平台地址（登录与页面），取应用配置 QuoteMarketPlanBAddress
        /// </summary>
        public static string PlanBAddress = ConfigurationManager.AppSettings["QuoteMarketPlanBAddress"] ?? string.Empty;
    }
}
