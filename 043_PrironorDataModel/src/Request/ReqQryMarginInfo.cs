namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 查询交易合约保证金预估请求。
    /// </summary>
	public class ReqQryMarginInfo
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 投资者帐户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
		public string TradeUnit { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
		public string ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
		public string Code { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
		public int RequestNum { get; set; }
        /// <summary>
        /// 持仓串:ProductId|InstrumentId|PosiDirection|PosiAmount|多空|;
        /// </summary>
		public string PositionStr { get; set; }
        /// <summary>
        /// 投保类型'1'-投机,'2'-套期保值,'3'-SPD
        /// </summary>
		public char HedgeType { get; set; }
        /// <summary>
        /// 期货公司合约类型
        /// </summary>
		public string FutucodeType { get; set; }
        /// <summary>
        /// 委托方向'1'-买入,'2'-卖出
        /// </summary>
		public char EntrustBs { get; set; }
        /// <summary>
        /// 期货公司交易产品类型 'E'-期货;'X'-期权;'S'-证券
        /// </summary>
		public char FutuProductType { get; set; }
	}
}
