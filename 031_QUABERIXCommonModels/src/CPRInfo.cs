using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// One index price record for a product in a market.
    /// </summary>
    public class CPRInfo
    {
        /// <summary>
        /// 商品代码
        /// </summary>
        public string ProdCode { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode { get; set; }

        /// <summary>
        /// 时间（秒）
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// 日期（时间）
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 昨结价
        /// </summary>
        public decimal PreClosePrice { get; set; }

        /// <summary>
        /// 指数价
        /// </summary>
        public decimal Price { get; set; }
    }
}
