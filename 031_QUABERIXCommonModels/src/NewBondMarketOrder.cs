using System;
using QUABERIX.Common.Models;
using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Order record for the new bond market feed; carries no logic, so each field's unit and range
    /// rest on the feed's rules. EntrustPrice is documented as 0.0 to 10.0 in steps of 0.0005, and
    /// nothing here checks that. Both TransactDate and TradeDate hold a trade date, one as DateTime
    /// and one as a YYYYMMDD string; nothing here keeps them in step.
    /// </summary>
    public class NewBondMarketOrder : QuoteCode
    {
        /// <summary>
        /// 记录号
        /// </summary>
        public string RecordNo { get; set; }
        /// <summary>
        /// 申报报盘席位代码
        /// </summary>
        public string ReportSeat { get; set; }
        /// <summary>
        /// 委托价格 0.0-10.0 7位整数 7位小数 并且必须为0.0005的整数倍 [16]
        /// </summary>
        public decimal EntrustPrice { get; set; }
        /// <summary>
        /// 委托数量（百万元连续区间后为百元）
        /// </summary>
        public decimal EntrustAmount { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public NewBondDirection Direction { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public DateTime TransactDate { get; set; }
        /// <summary>
        /// 发生类型 指定是新报单，状态修改，余额修改或是报单成交
        /// </summary>
        public MDStreamType StreamType { get; set; }
        /// <summary>
        /// 订单类型 0 - 不明确 1 - 限价 2 - 市价 3 - 最优五档即时成交剩余转限价 4 - 最优五档即时成交剩余撤销 5 - 全额即时成交或撤销 6 - 本方最优
        /// </summary>
        public string OrderType { get; set; }
        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteID { get; set; }
        /// <summary>
        /// 投资者代码 该字段现已不用
        /// </summary>
        public string MemberID { get; set; }
        /// <summary>
        /// 会员于交易所签署的协议中所订明的投资者代码
        /// 客户（投资者）类型 1 – 个人（境内） 2 – 个人（境外） 3 – 机构（境内） 4 – 机构（境外）
        /// </summary>
        public string InvestorType { get; set; }
        /// <summary>
        /// 投资者卡ID
        /// </summary>
        public string InvestorID { get; set; }
        /// <summary>
        /// 投资者名称
        /// </summary>
        public string InvestorName { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderCode { get; set; }
        /// <summary>
        /// 结算周期
        /// </summary>
        public int SettlePeriod { get; set; }
        /// <summary>
        /// 结算类型 3 – 见券付款 4 –见款付券
        /// </summary>
        public int SettleType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 第二订单编号
        /// </summary>
        public string SecondaryOrderID { get; set; }
        /// <summary>
        /// 行情类别 1 – 连续行情 2 – 成交量加权平均价行情
        /// </summary>
        public int BidTransType { get; set; }
        /// <summary>
        /// 本方执行类型
        /// </summary>
        public NewBondBidExecInstType BidExecInstType { get; set; }
        /// <summary>
        /// 跌停价
        /// </summary>
        public decimal LowLimitPrice { get; set; }
        /// <summary>
        /// 涨停价
        /// </summary>
        public decimal HighLimitPrice { get; set; }
        /// <summary>
        /// 最小下单量
        /// </summary>
        public decimal MinQty { get; set; }
        /// <summary>
        /// 交易日期。格式：YYYYMMDD
        /// </summary>
        public string TradeDate { get; set; }
        /// <summary>
        /// 结算状态
        /// </summary>
        public string ExecType { get; set; }
        /// <summary>
        /// Leaves the quote-code fields to the QuoteCode defaults; callers fill product and market
        /// codes later if needed.
        /// </summary>
        public NewBondMarketOrder()
            : base()
        { }
        /// <summary>
        /// Passes product and market codes straight to QuoteCode, so any checking of them happens
        /// there.
        /// </summary>
        public NewBondMarketOrder(string prodCode, string marketCode)
            : base(prodCode, marketCode)
        { }
        /// <summary>
        /// Same as the two-code constructor, plus a display name handed to QuoteCode.
        /// </summary>
        public NewBondMarketOrder(string prodCode, string marketCode, string name)
            : base(prodCode, marketCode, name)
        {
        }
    }
}
