using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 订单点
    /// </summary>
    public class OrderPoint
    {
        /// <summary>
        /// Carried as text as given; nothing in this class reads or checks it.
        /// </summary>
        public string TradeId { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 委托定价模式
        /// </summary>
        public PricePostionMode PricePostionMode { get; set; }
        /// <summary>
        /// 交易方向
        /// </summary>
        public DealDirection DealMode { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdCode { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode { get; set; }
   
        /// <summary>
        /// 携带参数
        /// </summary>
        public object Param { get; set; }

      
    }
}
