using System;

namespace QUABERIX.Common.Config
{
    /// <summary>
    /// 客户端支持的市场，读取应用程序配置appSettings中的同名键（true/false），缺省为false
    /// </summary>
    public class QUABERIXConfigManager
    {
        public bool SupportHSMarket { get { return Read("SupportHSMarket"); } }
        public bool SupportHKMarket { get { return Read("SupportHKMarket"); } }
        public bool SupportUSMarket { get { return Read("SupportUSMarket"); } }
        public bool SupportFutures { get { return Read("SupportFutures"); } }
        public bool SupportFund { get { return Read("SupportFund"); } }
        public bool SupportBonds { get { return Read("SupportBonds"); } }

        private static bool Read(string key)
        {
            bool value;
            return bool.TryParse(System.Configuration.ConfigurationManager.AppSettings[key], out value) && value;
        }
    }
}
