namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// Option code row; ExchangeID ties each code to an exchange so lists can be filtered per
    /// exchange.
    /// </summary>
    public class MtOptCode
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
    }
}
