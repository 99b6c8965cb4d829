using System;

namespace Prironor.DataModel.TradeCalc
{
    /// <summary>
    /// Input to the calculation layer carrying how many cancel actions were made for one account
    /// and contract.
    /// </summary>
    public class CalcActionOrderCount
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo;    //营业部编号
        public string FundAccount;  //资金账号
        public string Operator; //操作员
        public string ExchangeID;   //市场ID
        public string InstrumentID; //合约ID
        public int ActionCount; //委托撤单的次数
        public CalcActionOrderCount()
        {
        }
    }

    /// <summary>
    /// Input for an automatic position action; AutoType distinguishes the two kinds noted on its
    /// field.
    /// </summary>
    public class CalcAutoPositionInfo
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo;    //营业部编号
        public string FundAccount;  //资金账号
        public string Operator; //操作员
        public string ExchangeID;   //交易所代码
        public string InstrumentID; //合约代码
        public char Direction;  //买卖方向
        public char OffsetFlag; //开平标志
        public char HedgeType;  //投机套保标志
        public int OrderVolume; //数量
        public char AutoType;   //开平类型(0-自动减仓 1-自动拆仓)

        public CalcAutoPositionInfo()
        {
        }
    }

    /// <summary>
    /// One depth snapshot with five bid and five ask levels held as flat numbered fields rather
    /// than arrays, so code reading level n must name BidPriceN, BidVolumeN, AskPriceN and
    /// AskVolumeN explicitly.
    /// </summary>
    public class CalcDepthMarketData
    {
        public char DataType;   //类型
        /// <summary>
        /// TradingDay, UpdateTime and UpdateMillisec are plain integers, so any conversion to a
        /// date or time happens in the code that reads them.
        /// </summary>
        public int TradingDay;  //交易日
        public string InstrumentID; //合约代码
        public string ExchangeID;   //交易所代码
        public double LastPrice;    //最新价
        public double PreSettlementPrice;   //上次结算价
        public double PreClosePrice;    //昨收盘
        public int PreOpenInterest; //昨持仓量
        public double OpenPrice;    //今开盘
        public double HighestPrice; //最高价
        public double LowestPrice;  //最低价
        /// <summary>
        /// Volume and OpenInterest are 32-bit ints, so a count beyond Int32.MaxValue cannot be
        /// stored in them.
        /// </summary>
        public int Volume;  //数量
        public double Turnover; //成交金额
        public int OpenInterest;    //持仓量
        public double ClosePrice;   //今收盘
        public double SettlementPrice;  //本次结算价
        public double UpperLimitPrice;  //涨停板价
        public double LowerLimitPrice;  //跌停板价
        public double PreDelta; //昨虚实度
        public double CurrDelta;    //今虚实度
        public int UpdateTime;  //最后修改时间
        public int UpdateMillisec;  //最后修改毫秒
        public double BidPrice1;    //申买价一
        public int BidVolume1;  //申买量一
        public double AskPrice1;    //申卖价一
        public int AskVolume1;  //申卖量一
        public double BidPrice2;    //申买价二
        public int BidVolume2;  //申买量二
        public double AskPrice2;    //申卖价二
        public int AskVolume2;  //申卖量二
        public double BidPrice3;    //申买价三
        public int BidVolume3;  //申买量三
        public double AskPrice3;    //申卖价三
        public int AskVolume3;  //申卖量三
        public double BidPrice4;    //申买价四
        public int BidVolume4;  //申买量四
        public double AskPrice4;    //申卖价四
        public int AskVolume4;  //申卖量四
        public double BidPrice5;    //申买价五
        public int BidVolume5;  //申买量五
        public double AskPrice5;    //申卖价五
        public int AskVolume5;  //申卖量五
        public double AveragePrice; //当日均价
        public char InstrumentTradeStatus;
        public char OpenRestriction;
        public string ProductID;
        public int MinMarketOrderVolume;
        public int MinLimitOrderVolume;
        public int VolumeMultiple;
        public double PriceTick;
        public CalcDepthMarketData()
        {
        }
    }

    /// <summary>
    /// Position input split into today and yesterday quantities, each with its own frozen count.
    /// </summary>
    public class CalcInvestorPosition
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo;    //营业部编号
        public string FundAccount;  //资金账号
        /// <summary>
        /// This class and CalcTradingAccount name the operator OperatorNo, while the other inputs
        /// use Operator; mapping code must use the name each class has.
        /// </summary>
        public string OperatorNo;   //操作员
        public string ExchangeID;   //市场ID
        public string InstrumentID; //合约ID
        public char Direction;  //买卖方向
        public char HedgeType;  //投机套保标志
        public int Position;    //今仓持仓
        public int PositionFrozen;  //今仓持仓冻结
        public int TodayPosition;   //当日开仓可平量
        public int TodayPositionFrozen; //当日开仓可平量冻结
        public int YdPosition;  //昨仓持仓
        public int YdPositionFrozen;    //昨持可平量冻结
        public double OpenCost; //开仓成本合计
        public double PositionCost; //持仓成本合计
        public CalcInvestorPosition()
        {
        }
    }

    /// <summary>
    /// Input for working out the margin an order freezes; OrderRef, SessionID and RequestID are the
    /// fields that carry the order's references.
    /// </summary>
    public class CalcOrderFrozen
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo;    //营业部编号
        public string FundAccount;  //资金账号
        public string Operator; //操作员
        public string ExchangeID;   //市场ID
        public string InstrumentID; //合约ID
        public char Direction;  //买卖方向
        public char OffsetFlag; //开平类型
        public char HedgeType; // 投保类型
        public int OrderVolume; //下单数量
        public string OrderRef; //报单引用
        public Int32 SessionID; //会话ID
        public Int32 RequestID; //请求ID
        public int OrderCommand;    //报单命令
        public int MinVolume;   //最小成交量
        public double SpringPrice;  //触发价格
        public char SwapOrderFlag;  //换仓指令标识
        public CalcOrderFrozen()
        {
        }
    }

    /// <summary>
    /// Carries a risk rule to set; ActionFlagType holds the action to take on the rule identified
    /// by TradingRiskID.
    /// </summary>
    public class CalcSetTradingAccountRisk
    {
        public string BrokerID; //经纪公司编号
        public Int32 BranchNo;  //营业部编号
        public string FundAccount;  //资金账号
        public string Operator; //操作员
        public string ExchangeID;   //交易所编号
        public string ProductID;    //品种编号
        public string InstrumentID; //合约编号
        public Char ActionFlagType; //操作类型
        public String TradingRiskID;    //监控规则编号
        public Char TradingRiskType;    //监控规则类型
        public double Threshold;    //阈值
        public CalcSetTradingAccountRisk()
        {
        }
    }

    /// <summary>
    /// Account funds used for the account and risk calculations; every amount is a double, so sums
    /// and comparisons are subject to floating-point rounding.
    /// </summary>
    public class CalcTradingAccount
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo; //营业部编号
        public string FundAccount; //资金账号
        public string OperatorNo; //操作员编号
        public double YdBalance; //上次结算金额
        public double YdPositionMargin; //上次占用的保证金
        public double YdFundEquity; //昨日权益
        public double YdWarrantMortgage; //昨日权证质押
        public double FundEquity; //当日权益
        public double OptionsMarketValue; //期权市值
        public double Equity; //交易账户权益
        public double AvailableBalance; //可用资金
        public double WithdrawBalance; //可取资金
        public double Margin; //保证金
        public double FrozenMargin; //冻结的保证金
        public double ExerciseFrozenMargin; //行权冻结的资金
        public double RiskDegree; //风险度
        public double Premium; //权利金
        public double FrozenPremium; //冻结权利金
        public double Commission; //手续费
        public double FrozenCommission; //冻结的手续费
        public double CloseProfit; //平仓盈亏
        public double PositionProfit; //持仓盈亏
        public double CloseProfitByDate; //平仓盈亏(按日期计算)
        public double PositionProfitByDate; //持仓盈亏(按日期计算)
        public double Deposit; //入金金额
        public double Withdraw; //出金金额
        public double FundMortgage; //资金质押
        public double WarrantMortgage; //权证质押
        public double FrozenBalance; //冻结的资金
        public double UnFrozenBalance; //解冻的资金
        public string CurrencyID; //币种
        public double HedgeRiskDegree; //套保风险度
        public CalcTradingAccount()
        {
        }
    }

    /// <summary>
    /// One risk monitoring rule with its status and threshold for an account, scoped by exchange,
    /// product and contract.
    /// </summary>
    public class CalcTradingAccountRisk
    {
        public string BrokerID; //经纪公司编号
        public int BranchNo; //营业部编号
        public string OperatorNo; //操作员编号
        public string FundAccount; //资金账户编号
        public string ExchangeID; //交易所编号
        public string ProductID; //品种编码
        public string InstrumentID; //具体合约编码
        public string TradingRiskID; //监控规则编号
        public char RiskFlag; //监控规则状态
        public char TradingRiskType; //监控规则类型
        public double Threshold;    //阈值
        public string RiskContent;//保留使用
        public CalcTradingAccountRisk()
        {
        }
    }
}
