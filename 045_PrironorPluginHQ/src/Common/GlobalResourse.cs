namespace Prironor.Plugin.HQ
{
    /// <summary>
    /// 行情插件的公共资源
    /// </summary>
    public class GlobalResourse
    {
        private static readonly GlobalResourse m_instance = new GlobalResourse();

        public static GlobalResourse GetInstance()
        {
            return m_instance;
        }

        /// <summary>
        /// T型报价的行情订阅者
        /// </summary>
        public string TQRecvKEY { get; } = "TQuotes";
    }
}
