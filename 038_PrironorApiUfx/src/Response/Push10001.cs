using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>  
    /// 成交回报
    /// </summary>
    public class Push10001 : IApiRsp
    {
		/// <summary>
		/// 是否结束
		/// </summary>
		public bool IsEnd;

		/// <summary>
		/// 主题名
		/// </summary>
		public string TopicName { get; set; }

		/// <summary>
		/// 发行方式
		/// </summary>
		public int IssueType { get; set; }

		/// <summary>
		/// 发行日期
		/// </summary>
		public int InitDate { get; set; }

		/// <summary>
		/// 交易单元代码
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 交易客户代码
		/// </summary>
		public string TraderId { get; set; }

		/// <summary>
		/// 产品代码
		/// </summary>
		public string ProdAccount { get; set; }

		/// <summary>
		/// 二级代理商代码
		/// </summary>
		public string BrokerId { get; set; }

		/// <summary>
		/// 客户代码
		/// </summary>
		public string FundAccount { get; set; }

		/// <summary>
		/// 访问平台代码
		/// </summary>
		public char AccessPlatType { get; set; }

		/// <summary>
		/// 营业部代码
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 合约代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 合约名称
		/// </summary>
		public string FutuName { get; set; }

		/// <summary>
		/// 委托状态
		/// </summary>
		public char EntrustStatus { get; set; }

		/// <summary>
		/// 成交数量
		/// </summary>
		public double BusinessAmountTot { get; set; }

		/// <summary>
		/// 买卖方向
		/// </summary>
		public char EntrustBs { get; set; }

		/// <summary>
		/// 投机套保
		/// </summary>
		public char HedgeType { get; set; }

		/// <summary>
		/// 开平标志
		/// </summary>
		public char FuturesDirection { get; set; }

		/// <summary>
		/// 委托号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 成交编号
		/// </summary>
		public string BusinessId { get; set; }

		/// <summary>
		/// 成交时间
		/// </summary>
		public int BusinessTime { get; set; }

		/// <summary>
		/// 结算日期
		/// </summary>
		public int CurrDate { get; set; }

		/// <summary>
		/// 日历时间
		/// </summary>
		public int CurrTime { get; set; }

		/// <summary>
		/// 成交价格
		/// </summary>
		public double FutuBusinessPrice { get; set; }

		/// <summary>
		/// 成交数量
		/// </summary>
		public int BusinessAmount { get; set; }

		/// <summary>
		/// 成交手续费
		/// </summary>
		public double BusinessFare { get; set; }

		/// <summary>
		/// 成交保证金
		/// </summary>
		public double BusinessMargin { get; set; }

		/// <summary>
		/// 合约交易代码类型
		/// </summary>
		public string FutucodeType { get; set; }

		/// <summary>
		/// 序号
		/// </summary>
		public int SerialNo { get; set; }

		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType { get; set; }

		/// <summary>
		/// 成交额
		/// </summary>
		public double BusinessBalance { get; set; }

		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 交易账户
		/// </summary>
		public string PtinvestAccount { get; set; }

		/// <summary>
		/// 操作员代码
		/// </summary>
		public string OperatorNo { get; set; }

		/// <summary>
		/// 机构属性
		/// </summary>
		public char OrganProp { get; set; }

		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo { get; set; }

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo { get; set; }

		/// <summary>
		/// 请求号
		/// </summary>
		public int RequestID { get; set; }

		/// <summary>
		/// 外部委托号
		/// </summary>
		public string PtEntrustReference { get; set; }

		/// <summary>
		/// 成交序号
		/// </summary>
		public int BusinessSerialNo { get; set; }

		/// <summary>
		/// 席位编码
		/// </summary>
		public int PtSessionNo { get; set; }

		/// <summary>
		/// 委托流水号
		/// </summary>
		public int EntrustSerialNo { get; set; }

		/// <summary>
		/// 组合编码
		/// </summary>
		public string CombiNo { get; set; }

		/// <summary>
		/// 期货账户
		/// </summary>
		public string FuturesAccount { get; set; }

		/// <summary>
		/// 报盘标志
		/// </summary>
		public string ReportId { get; set; }

		/// <summary>
		/// 投资者标识
		/// </summary>
		public string FirmId { get; set; }

		/// <summary>
		/// 确认编号
		/// </summary>
		public string ConfirmId { get; set; }

		/// <summary>
		/// 报单来源
		/// </summary>
		public string EntrustOccasion { get; set; }

		/// <summary>
		/// 委托属性
		/// </summary>
		public string EntrustProp { get; set; }

		/// <summary>
		/// 套利代码
		/// </summary>
		public string ArbitCode { get; set; }

		/// <summary>
		/// 持仓方向
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// 客户类型
		/// </summary>
		public int ClientGroup { get; set; }

		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get; set; }

		/// <summary>
		/// 撤销数量
		/// </summary>
		public int WithdrawAmount { get; set; }

		/// <summary>
		/// 委托价格
		/// </summary>
		public double FutuEntrustPrice { get; set; }

		/// <summary>
		/// 批次号
		/// </summary>
		public int BatchNo { get; set; }

		/// <summary>
		/// 委托方式
		/// </summary>
		public char EntrustType { get; set; }

		/// <summary>
		/// 强平原因
		/// </summary>
		public char ForcedropReason { get; set; }

		/// <summary>
		/// 委托价格2
		/// </summary>
		public double FutuEntrustPrice2 { get; set; }

		/// <summary>
		/// 变化委托手续费
		/// </summary>
		public double DeltaEntrustFare { get; set; }

		/// <summary>
		/// 变化成交手续费
		/// </summary>
		public double DeltaBusinessFare { get; set; }

		/// <summary>
		/// 变化委托冻结保证金
		/// </summary>
		public double DeltaEntrustMargin { get; set; }

		/// <summary>
		/// 变化持仓保证金
		/// </summary>
		public double DeltaHoldMargin { get; set; }

		/// <summary>
		/// 变化委托冻结权利金
		/// </summary>
		public double DeltaEntrustPremium { get; set; }

		/// <summary>
		/// 变化权利金
		/// </summary>
		public double DeltaPremium { get; set; }

		/// <summary>
		/// 变化平仓盈亏
		/// </summary>
		public double DeltaDropIncome { get; set; }

		/// <summary>
		/// 变化逐日盯市浮动盈亏
		/// </summary>
		public double DeltaDropIncomeFloat { get; set; }

		/// <summary>
		/// 成交解析
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// Each field is read with its own default, so a missing field never throws. Text
			// fields become "", numbers 0, and flag chars a space rather than '\0'. Code that
			// checks for a missing flag has to test for ' '. Every call overwrites these
			// properties, so a reused instance gets no leftover values for the fields read here.
			// Properties not read here (IsEnd, ErrorNo, ErrorInfo, RequestID, BusinessSerialNo,
			// FuturesAccount and the Delta* amounts among them) are never touched and keep
			// whatever they already held.
			this.TopicName = unPacker.GetStr("topicname", "");
			this.IssueType = unPacker.GetInt("issuetype", 0);
			this.InitDate = unPacker.GetInt("initdate", 0);
			this.TradeUnit = unPacker.GetStr("tradeunit", "");
			this.TraderId = unPacker.GetStr("traderid", "");
			this.ProdAccount = unPacker.GetStr("prodaccount", "");
			this.BrokerId = unPacker.GetStr("brokerid", "");
			this.AccessPlatType = unPacker.GetChar("accessplattype", ' ');
			this.FundAccount = unPacker.GetStr("fundaccount", "");
			this.BranchNo = unPacker.GetInt("branchno", 0);
			// Keys are not spelled in one style: some start with a capital ("Futucode",
			// "Futuname", "Futubusinessprice", "Ptinvestaccount") and some use underscores
			// ("Futures_direction", "combi_no"). Each key is written as the packet field name, so
			// it should not be normalised to match its neighbours.
			this.FutuCode = unPacker.GetStr("Futucode", "");
			this.FutuName = unPacker.GetStr("Futuname", "");
			this.EntrustStatus = unPacker.GetChar("entruststatus", ' ');
			// The running total is read as a double, while the per-fill quantity below is read as
			// an int.
			this.BusinessAmountTot = unPacker.GetDouble("businessamounttot", 0d);
			this.EntrustBs = unPacker.GetChar("entrustbs", ' ');
			this.HedgeType = unPacker.GetChar("hedgetype", ' ');
			// The field name has an underscore and a capital, unlike the entrust flags around it.
			this.FuturesDirection = unPacker.GetChar("Futures_direction", ' ');
			this.EntrustNo = unPacker.GetInt("entrustno", 0);
			this.BusinessId = unPacker.GetStr("businessid", "");
			this.BusinessTime = unPacker.GetInt("businesstime", 0);
			this.CurrDate = unPacker.GetInt("currdate", 0);
			this.CurrTime = unPacker.GetInt("currtime", 0);
			// This is the fill price, not the order price. FutuEntrustPrice is not read here.
			this.FutuBusinessPrice = unPacker.GetDouble("Futubusinessprice", 0d);
			// This is the quantity of this fill alone. The cumulative figure is BusinessAmountTot.
			this.BusinessAmount = unPacker.GetInt("businessamount", 0);
			this.BusinessFare = unPacker.GetDouble("businessfare", 0d);
			this.BusinessMargin = unPacker.GetDouble("businessmargin", 0d);
			// The property name and the key differ: FutucodeType takes its value from
			// "Futucodeflag". Renaming the property does not change which field is read.
			this.FutucodeType = unPacker.GetStr("Futucodeflag", "");
			this.SerialNo = unPacker.GetInt("serialno", 0);
			this.MoneyType = unPacker.GetStr("moneytype", "");
			this.BusinessBalance = unPacker.GetDouble("businessbalance", 0d);
			// ExchangeType takes its value from "exchangeflag", not from a key named after the
			// property.
			this.ExchangeType = unPacker.GetStr("exchangeflag", "");
			this.PtinvestAccount = unPacker.GetStr("Ptinvestaccount", "");
			this.OperatorNo = unPacker.GetStr("operatorno", "");
			this.OrganProp = unPacker.GetChar("organprop", ' ');
			// This is read as text, not a number, so a reference with leading zeros or letters is
			// kept as sent.
			this.PtEntrustReference = unPacker.GetStr("ptentrustreference", "");
			this.PtSessionNo = unPacker.GetInt("ptsessionno", 0);
			this.EntrustSerialNo = unPacker.GetInt("entrustserialno", 0);
			// This is the only key here written in snake_case.
			this.CombiNo = unPacker.GetStr("combi_no", "");
        }
    }
}
