namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 交易所类型
    /// </summary>
    public class Exchange
    {
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName { get; set; }
    }
}
