using System.Runtime.InteropServices;

namespace OBVITIX
{
    // Managed records of the trade API that the forwarders of Module1 fill and the requests of
    // TALBERIATradeApi send. As in TALBERIAStruct.cs, every char code carries MarshalAs U2 on both
    // accessors; the native side holds it in one byte.

    /// <summary>
    /// 报单. Filled from order query replies and order pushes.
    /// </summary>
    public class TALBERIAOrderField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
        //  经纪公司报单编号
        public string BrokerOrderID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  成交数量
        public double TradeVolume { get; set; }
        //  撤单数量
        public double CancelVolume { get; set; }
        //  成交均价
        public double TradePrice { get; set; }
        //  交易日
        public int TradingDay { get; set; }
        //  委托日期
        public int InsertDate { get; set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  申报时间
        public int ReportTime { get; set; }
        //  报单类型
        public int OrderCommand { get; set; }
        //  最小成交量
        public double MinVolume { get; set; }
        //  止损价
        public double SpringPrice { get; set; }
        //  互换单标志
        public char SwapOrderFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  强平原因
        public char ForceCloseReason { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  错误信息
        public string ErrorMsg { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  报单来源
        public char OrderSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合序号
        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// 成交. The native trade record ends with CombPositionID; OrderPrice, OrderVolume, OrderStatus and TotalTradeVolume come from the order and trade state the callback object keeps (Module1.ve).
    /// </summary>
    public class TALBERIATradeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  成交编号
        public string TradeID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
        //  经纪公司报单编号
        public string BrokerOrderID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  成交数量
        public double TradeVolume { get; set; }
        //  成交价格
        public double TradePrice { get; set; }
        //  交易日
        public int TradingDay { get; set; }
        //  成交时间
        public int TradeTime { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  成交总量
        public double TotalTradeVolume { get; set; }
    }

    /// <summary>
    /// 行权报单.
    /// </summary>
    public class TALBERIAExerciseField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  行权报单编号
        public string ExerciseOrderSysID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  行权引用
        public string ExerciseRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  行权类型
        public char ExerciseType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  委托日期
        public int InsertDate { get; set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  错误信息
        public string ErrorMsg { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  报单来源
        public char OrderSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  平仓标志
        public char CloseFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 锁定报单.
    /// </summary>
    public class TALBERIALockField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  锁定编号
        public string LockOrderSysID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  锁定类型
        public char LockType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  锁定数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  交易日
        public int TradingDay { get; set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  错误信息
        public string ErrorMsg { get; set; }
        //  报单来源
        public char OrderSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 组合报单.
    /// </summary>
    public class TALBERIACombActionField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  组合操作报单编号
        public string CombOrderSysID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合代码
        public string CombStrategyID { get; set; }
        //  组合动作方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  买卖方向
        public char CombDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  组合数量
        public double OrderVolume { get; set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  交易日
        public int TradingDay { get; set; }
        //  委托日期
        public int InsertDate { get; set; }
        //  委托时间
        public int InsertTime { get; set; }
        //  错误信息
        public string ErrorMsg { get; set; }
        //  报单来源
        public char OrderSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 撤单操作 (交易所撤单错误通知).
    /// </summary>
    public class TALBERIAOrderActionField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
        //  经纪公司报单编号
        public string BrokerOrderID { get; set; }
        //  会话编号
        public int SessionID { get; set; }
        //  报单引用
        public string OrderRef { get; set; }
        //  撤单编号
        public string OrderActionRef { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开平标志
        public char OffsetFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单价格
        public double OrderPrice { get; set; }
        //  报单数量
        public double OrderVolume { get; set; }
        //  撤单状态
        public char OrderActionStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  报单状态
        public char OrderStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  交易日
        public int TradingDay { get; set; }
        //  撤单日期
        public int ActionDate { get; set; }
        //  撤单时间
        public int ActionTime { get; set; }
        //  错误信息
        public string ErrorMsg { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  报单来源
        public char OrderSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 客户公告.
    /// </summary>
    public class TALBERIAClientNoticeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  消息正文
        public string MsgContent { get; set; }
        //  消息标题
        public string MsgTitle { get; set; }
        //  消息类型
        public char MsgType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  消息日期
        public int MsgDate { get; set; }
        //  消息时间
        public int MsgTime { get; set; }
    }

    /// <summary>
    /// 合约行情. Five levels of bid and ask.
    /// </summary>
    public class TALBERIADepthMarketDataField
    {
        //  交易日
        public int TradingDay { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  最新价
        public double LastPrice { get; set; }
        //  昨结算价
        public double PreSettlementPrice { get; set; }
        //  昨收盘价
        public double PreClosePrice { get; set; }
        //  开盘价
        public double OpenPrice { get; set; }
        //  最高价
        public double HighestPrice { get; set; }
        //  最低价
        public double LowestPrice { get; set; }
        //  成交量
        public double TradeVolume { get; set; }
        //  成交金额
        public double TradeBalance { get; set; }
        //  持仓量
        public double OpenInterest { get; set; }
        //  收盘价
        public double ClosePrice { get; set; }
        //  结算价
        public double SettlementPrice { get; set; }
        //  涨停价
        public double UpperLimitPrice { get; set; }
        //  跌停价
        public double LowerLimitPrice { get; set; }
        //  昨虚实度
        public double PreDelta { get; set; }
        //  今虚实度
        public double CurrDelta { get; set; }
        //  更新时间
        public int UpdateTime { get; set; }
        //  申买价
        public double BidPrice1 { get; set; }
        //  申买量
        public double BidVolume1 { get; set; }
        //  申卖价
        public double AskPrice1 { get; set; }
        //  申卖量
        public double AskVolume1 { get; set; }
        //  申买价
        public double BidPrice2 { get; set; }
        //  申买量
        public double BidVolume2 { get; set; }
        //  申卖价
        public double AskPrice2 { get; set; }
        //  申卖量
        public double AskVolume2 { get; set; }
        //  申买价
        public double BidPrice3 { get; set; }
        //  申买量
        public double BidVolume3 { get; set; }
        //  申卖价
        public double AskPrice3 { get; set; }
        //  申卖量
        public double AskVolume3 { get; set; }
        //  申买价
        public double BidPrice4 { get; set; }
        //  申买量
        public double BidVolume4 { get; set; }
        //  申卖价
        public double AskPrice4 { get; set; }
        //  申卖量
        public double AskVolume4 { get; set; }
        //  申买价
        public double BidPrice5 { get; set; }
        //  申买量
        public double BidVolume5 { get; set; }
        //  申卖价
        public double AskPrice5 { get; set; }
        //  申卖量
        public double AskVolume5 { get; set; }
        //  均价
        public double AveragePrice { get; set; }
        //  昨持仓量
        public double PreOpenInterest { get; set; }
        //  合约交易状态
        public char InstrumentTradeStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  开仓限制
        public string OpenRestriction { get; set; }
    }

    /// <summary>
    /// 持仓. The volume and money figures are the server's.
    /// </summary>
    public class TALBERIARspQryPositionField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  买卖方向
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  投机套保标志
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  昨持仓量
        public double YdPositionVolume { get; set; }
        //  持仓量
        public double PositionVolume { get; set; }
        //  今持仓量
        public double TodayPositionVolume { get; set; }
        //  可用持仓量
        public double AvailablePositionVolume { get; set; }
        //  今可用持仓量
        public double TodayAvailablePositionVolume { get; set; }
        //  持仓保证金
        public double PositionMargin { get; set; }
        //  权利金
        public double Premium { get; set; }
        //  手续费
        public double Commission { get; set; }
        //  开仓冻结量
        public double OpenFrozenVolume { get; set; }
        //  平仓冻结量
        public double CloseFrozenVolume { get; set; }
        //  组合数量
        public double CombVolume { get; set; }
        //  冻结保证金
        public double FrozenMargin { get; set; }
        //  行权冻结保证金
        public double ExerciseFrozenMargin { get; set; }
        //  冻结权利金
        public double FrozenPremium { get; set; }
        //  冻结手续费
        public double FrozenCommission { get; set; }
        //  开仓量
        public double OpenVolume { get; set; }
        //  平仓量
        public double CloseVolume { get; set; }
        //  开仓金额
        public double OpenBalance { get; set; }
        //  平仓金额
        public double CloseBalance { get; set; }
        //  开仓成本
        public double OpenCost { get; set; }
        //  持仓成本
        public double PositionCost { get; set; }
        //  持仓盈亏
        public double PositionProfit { get; set; }
        //  平仓盈亏
        public double CloseProfit { get; set; }
        //  期权市值
        public double OptionsMarketValue { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
    }

    /// <summary>
    /// 资金账户.
    /// </summary>
    public class TALBERIARspQryTradingAccountField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  昨日余额
        public double YdBalance { get; set; }
        //  昨日持仓保证金
        public double YdPositionMargin { get; set; }
        //  昨日资金权益
        public double YdFundEquity { get; set; }
        //  资金权益
        public double FundEquity { get; set; }
        //  期权市值
        public double OptionsMarketValue { get; set; }
        //  客户权益
        public double Equity { get; set; }
        //  可用资金
        public double AvailableBalance { get; set; }
        //  可取资金
        public double WithdrawBalance { get; set; }
        //  保证金
        public double Margin { get; set; }
        //  冻结保证金
        public double FrozenMargin { get; set; }
        //  行权冻结保证金
        public double ExerciseFrozenMargin { get; set; }
        //  风险度
        public double RiskDegree { get; set; }
        //  权利金
        public double Premium { get; set; }
        //  冻结权利金
        public double FrozenPremium { get; set; }
        //  手续费
        public double Commission { get; set; }
        //  冻结手续费
        public double FrozenCommission { get; set; }
        //  平仓盈亏
        public double CloseProfit { get; set; }
        //  持仓盈亏
        public double PositionProfit { get; set; }
        //  逐日平仓盈亏
        public double CloseProfitByDate { get; set; }
        //  逐日持仓盈亏
        public double PositionProfitByDate { get; set; }
        //  入金
        public double Deposit { get; set; }
        //  出金
        public double Withdraw { get; set; }
        //  货币质押
        public double FundMortgage { get; set; }
        //  仓单质押
        public double WarrantMortgage { get; set; }
        //  冻结资金
        public double FrozenBalance { get; set; }
        //  解冻资金
        public double UnFrozenBalance { get; set; }
        //  套保风险度
        public double HedgeRiskDegree { get; set; }
        //  币种
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 组合可交易数量.
    /// </summary>
    public class TALBERIARspQryCombVolumeField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合代码
        public string CombStrategyID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  买卖方向
        public char CombDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  最大下单数量单位
        public double MaxOrderVolumeUnit { get; set; }
    }

    /// <summary>
    /// 汇率. The rate is for FromCurrencyUnit units of the source currency.
    /// </summary>
    public class TALBERIARspQryExchangeRateField
    {
        //  源币种
        public char FromCurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  目标币种
        public char ToCurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  汇率
        public double ExchangeRate { get; set; }
        //  源币种单位数量
        public double FromCurrencyUnit { get; set; }
    }

    /// <summary>
    /// 银期转账响应.
    /// </summary>
    public class TALBERIARspFundTransField
    {
        //  转账流水号
        public int FundTransSerialID { get; set; }
    }

    /// <summary>
    /// 银期转账流水.
    /// </summary>
    public class TALBERIARspQryFundTransField
    {
        //  资金账户代码
        public string AccountID { get; set; }
        //  交易日
        public int TradingDay { get; set; }
        //  发生日期
        public int OccurDate { get; set; }
        //  发生时间
        public int OccurTime { get; set; }
        //  转账流水号
        public int TransferSerialID { get; set; }
        //  币种
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  发生金额
        public double OccurBalance { get; set; }
        //  后资金额
        public double PostBalance { get; set; }
    }

    /// <summary>
    /// 品种标的关系.
    /// </summary>
    public class TALBERIARspQryOptUnderlyField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  标的类型
        public string UnderlyingType { get; set; }
        //  币种
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  标的状态
        public char UnderlyingStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  涨停价
        public double UpperLimitPrice { get; set; }
        //  跌停价
        public double LowerLimitPrice { get; set; }
        //  标的最高数量
        public double UnderlyingHighAmount { get; set; }
        //  标的最低数量
        public double UnderlyingLowAmount { get; set; }
        //  合约乘数
        public double VolumeMultiple { get; set; }
        //  买入单位
        public int BuyUnit { get; set; }
        //  卖出单位
        public int SellUnit { get; set; }
        //  价格档位
        public int PriceStep { get; set; }
        //  上市日期
        public int MarketDate { get; set; }
        //  退市日期
        public int DelistDate { get; set; }
        //  市价最高数量
        public double UnderlyingMarketHighAmount { get; set; }
        //  市价最低数量
        public double UnderlyingMarketLowAmount { get; set; }
        //  标的名称
        public string UnderlyingName { get; set; }
        //  市价买入单位
        public int MarketBuyUnit { get; set; }
        //  市价卖出单位
        public int MarketSellUnit { get; set; }
        //  标的有效日期
        public int UnderlyingValidDate { get; set; }
        //  更新类型
        public int UpdateType { get; set; }
    }

    /// <summary>
    /// 证券合约现价. Five levels of bid and ask.
    /// </summary>
    public class TALBERIARspQrySecuDepthMarketField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
        //  标的名称
        public string UnderlyingName { get; set; }
        //  最新价
        public double LastPrice { get; set; }
        //  开盘价
        public double OpenPrice { get; set; }
        //  昨收盘价
        public double UnderlyingPreClosePrice { get; set; }
        //  最高价
        public double HighestPrice { get; set; }
        //  最低价
        public double LowestPrice { get; set; }
        //  成交金额
        public double TradeBalance { get; set; }
        //  成交量
        public double TradeVolume { get; set; }
        //  申买价
        public double BidPrice1 { get; set; }
        //  申买量
        public double BidVolume1 { get; set; }
        //  申卖价
        public double AskPrice1 { get; set; }
        //  申卖量
        public double AskVolume1 { get; set; }
        //  申买价
        public double BidPrice2 { get; set; }
        //  申买量
        public double BidVolume2 { get; set; }
        //  申卖价
        public double AskPrice2 { get; set; }
        //  申卖量
        public double AskVolume2 { get; set; }
        //  申买价
        public double BidPrice3 { get; set; }
        //  申买量
        public double BidVolume3 { get; set; }
        //  申卖价
        public double AskPrice3 { get; set; }
        //  申卖量
        public double AskVolume3 { get; set; }
        //  申买价
        public double BidPrice4 { get; set; }
        //  申买量
        public double BidVolume4 { get; set; }
        //  申卖价
        public double AskPrice4 { get; set; }
        //  申卖量
        public double AskVolume4 { get; set; }
        //  申买价
        public double BidPrice5 { get; set; }
        //  申买量
        public double BidVolume5 { get; set; }
        //  申卖价
        public double AskPrice5 { get; set; }
        //  申卖量
        public double AskVolume5 { get; set; }
    }

    /// <summary>
    /// 报单查询. Empty strings leave a condition out.
    /// </summary>
    public class TALBERIAReqQryOrderField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  报单编号
        public string OrderSysID { get; set; }
    }

    /// <summary>
    /// 成交查询.
    /// </summary>
    public class TALBERIAReqQryTradeField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// 行权查询.
    /// </summary>
    public class TALBERIAReqQryExerciseField
    {
        //  交易所
        public string ExchangeID { get; set; }
    }

    /// <summary>
    /// 锁定查询.
    /// </summary>
    public class TALBERIAReqQryLockField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  锁定编号
        public string LockOrderSysID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
    }

    /// <summary>
    /// 组合查询.
    /// </summary>
    public class TALBERIAReqQryCombActionField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合操作报单编号
        public string CombOrderSysID { get; set; }
    }

    /// <summary>
    /// 组合可交易数量查询.
    /// </summary>
    public class TALBERIAReqQryCombVolumeField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  合约代码
        public string InstrumentID { get; set; }
        //  组合代码
        public string CombStrategyID { get; set; }
        //  组合序号
        public string CombPositionID { get; set; }
        //  买卖方向
        public char CombDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }

    /// <summary>
    /// 银期转账请求.
    /// </summary>
    public class TALBERIAReqFundTransField
    {
        //  币种
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  转账方向
        public char TransDirection { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        //  发生金额
        public double OccurBalance { get; set; }
    }

    /// <summary>
    /// 品种标的关系查询.
    /// </summary>
    public class TALBERIAReqQryOptUnderlyField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
    }

    /// <summary>
    /// 证券合约现价查询.
    /// </summary>
    public class TALBERIAReqQrySecuDepthMarketField
    {
        //  交易所
        public string ExchangeID { get; set; }
        //  标的合约代码
        public string UnderlyingInstrID { get; set; }
    }

    /// <summary>
    /// 资金账户查询. Has no members: the account is the logged-in one.
    /// </summary>
    public class TALBERIAReqQryTradingAccountField { }

    /// <summary>
    /// 组合持仓明细查询. Has no members.
    /// </summary>
    public class TALBERIAReqQryPositionCombineDetailField { }

    /// <summary>
    /// 银期转账流水查询. Has no members.
    /// </summary>
    public class TALBERIAReqQryFundTransField { }

    /// <summary>
    /// 客户公告查询. Has no members.
    /// </summary>
    public class TALBERIAReqQryClientNoticeField { }
}
