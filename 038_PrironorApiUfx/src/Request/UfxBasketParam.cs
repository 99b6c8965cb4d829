namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// One item of a basket order. It carries no branch or trade unit, and these property names
    /// appear to come from the request that wraps the item list.
    /// </summary>
    public class UfxBasketParam
    {
        /// <summary>
        /// 交易类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 合同引用
        /// </summary>
        public string EntrustReference { get; set; }

    }
}
