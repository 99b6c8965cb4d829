using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易员的策略
    /// </summary>
    public class TraderProducts
    {
        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易员名称
        /// </summary>
        public string TraderName { get; set; }

        /// <summary>
        /// 模块策略
        /// </summary>
        public Dictionary<string, CombProduct> ProductDict { get; set; }

        /// <summary>
        /// 交易员策略
        /// </summary>
        /// <param name="tradeID"></param>
        /// <param name="traderName"></param>
        public TraderProducts(string tradeID, string traderName)
        {
            // Both values are stored as given, with no validation, so null or empty IDs are kept.
            this.TraderId = tradeID;
            this.TraderName = traderName;
            // The dictionary starts empty, so callers can add strategies without a null check.
            this.ProductDict = new Dictionary<string, CombProduct>();
        }
    }

}
