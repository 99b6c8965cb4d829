using System;

namespace CLRHSInsMdApi
{
    /// <summary>
    /// Depth snapshot with five bid and ask levels held as separate numbered properties, not an
    /// array. Every field starts at zero or null, so an empty level reads as price 0 and volume 0,
    /// the same as a level never filled in.
    /// </summary>
    public class TALBERIAInsDepthMarketDataField
    {
        /// <summary>
        /// 交易日
        /// </summary>
        private Int32 _TradingDay;
        public Int32 TradingDay
        {
            set { this._TradingDay = value; }
            get { return this._TradingDay; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private Double _LastPrice;
        public Double LastPrice
        {
            set { this._LastPrice = value; }
            get { return this._LastPrice; }
        }

        /// <summary>
        /// 上次结算价
        /// </summary>
        private Double _PreSettlementPrice;
        public Double PreSettlementPrice
        {
            set { this._PreSettlementPrice = value; }
            get { return this._PreSettlementPrice; }
        }

        /// <summary>
        /// 昨收盘
        /// </summary>
        private Double _PreClosePrice;
        public Double PreClosePrice
        {
            set { this._PreClosePrice = value; }
            get { return this._PreClosePrice; }
        }

        /// <summary>
        /// 今开盘
        /// </summary>
        private Double _OpenPrice;
        public Double OpenPrice
        {
            set { this._OpenPrice = value; }
            get { return this._OpenPrice; }
        }

        /// <summary>
        /// 最高价
        /// </summary>
        private Double _HighestPrice;
        public Double HighestPrice
        {
            set { this._HighestPrice = value; }
            get { return this._HighestPrice; }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        private Double _LowestPrice;
        public Double LowestPrice
        {
            set { this._LowestPrice = value; }
            get { return this._LowestPrice; }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        private Double _TradeVolume;
        public Double TradeVolume
        {
            set { this._TradeVolume = value; }
            get { return this._TradeVolume; }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        private Double _TradeBalance;
        public Double TradeBalance
        {
            set { this._TradeBalance = value; }
            get { return this._TradeBalance; }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        private Double _OpenInterest;
        public Double OpenInterest
        {
            set { this._OpenInterest = value; }
            get { return this._OpenInterest; }
        }

        /// <summary>
        /// 今收盘
        /// </summary>
        private Double _ClosePrice;
        public Double ClosePrice
        {
            set { this._ClosePrice = value; }
            get { return this._ClosePrice; }
        }

        /// <summary>
        /// 本次结算价
        /// </summary>
        private Double _SettlementPrice;
        public Double SettlementPrice
        {
            set { this._SettlementPrice = value; }
            get { return this._SettlementPrice; }
        }

        /// <summary>
        /// 涨停板价
        /// </summary>
        private Double _UpperLimitPrice;
        public Double UpperLimitPrice
        {
            set { this._UpperLimitPrice = value; }
            get { return this._UpperLimitPrice; }
        }

        /// <summary>
        /// 跌停板价
        /// </summary>
        private Double _LowerLimitPrice;
        public Double LowerLimitPrice
        {
            set { this._LowerLimitPrice = value; }
            get { return this._LowerLimitPrice; }
        }

        /// <summary>
        /// 昨虚实度
        /// </summary>
        private Double _PreDelta;
        public Double PreDelta
        {
            set { this._PreDelta = value; }
            get { return this._PreDelta; }
        }

        /// <summary>
        /// 今虚实度
        /// </summary>
        private Double _CurrDelta;
        public Double CurrDelta
        {
            set { this._CurrDelta = value; }
            get { return this._CurrDelta; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private Int32 _UpdateTime;
        public Int32 UpdateTime
        {
            set { this._UpdateTime = value; }
            get { return this._UpdateTime; }
        }

        /// <summary>
        /// 申买价价一
        /// </summary>
        private Double _BidPrice1;
        public Double BidPrice1
        {
            set { this._BidPrice1 = value; }
            get { return this._BidPrice1; }
        }

        /// <summary>
        /// 申买量一
        /// </summary>
        private Double _BidVolume1;
        public Double BidVolume1
        {
            set { this._BidVolume1 = value; }
            get { return this._BidVolume1; }
        }

        /// <summary>
        /// 申卖价一
        /// </summary>
        private Double _AskPrice1;
        public Double AskPrice1
        {
            set { this._AskPrice1 = value; }
            get { return this._AskPrice1; }
        }

        /// <summary>
        /// 申卖量一
        /// </summary>
        private Double _AskVolume1;
        public Double AskVolume1
        {
            set { this._AskVolume1 = value; }
            get { return this._AskVolume1; }
        }

        /// <summary>
        /// 申买价二
        /// </summary>
        private Double _BidPrice2;
        public Double BidPrice2
        {
            set { this._BidPrice2 = value; }
            get { return this._BidPrice2; }
        }

        /// <summary>
        /// 申买量二
        /// </summary>
        private Double _BidVolume2;
        public Double BidVolume2
        {
            set { this._BidVolume2 = value; }
            get { return this._BidVolume2; }
        }

        /// <summary>
        /// 申卖价二
        /// </summary>
        private Double _AskPrice2;
        public Double AskPrice2
        {
            set { this._AskPrice2 = value; }
            get { return this._AskPrice2; }
        }

        /// <summary>
        /// 申卖量二
        /// </summary>
        private Double _AskVolume2;
        public Double AskVolume2
        {
            set { this._AskVolume2 = value; }
            get { return this._AskVolume2; }
        }

        /// <summary>
        /// 申买价三
        /// </summary>
        private Double _BidPrice3;
        public Double BidPrice3
        {
            set { this._BidPrice3 = value; }
            get { return this._BidPrice3; }
        }

        /// <summary>
        /// 申买量三
        /// </summary>
        private Double _BidVolume3;
        public Double BidVolume3
        {
            set { this._BidVolume3 = value; }
            get { return this._BidVolume3; }
        }

        /// <summary>
        /// 申卖价三
        /// </summary>
        private Double _AskPrice3;
        public Double AskPrice3
        {
            set { this._AskPrice3 = value; }
            get { return this._AskPrice3; }
        }

        /// <summary>
        /// 申卖量三
        /// </summary>
        private Double _AskVolume3;
        public Double AskVolume3
        {
            set { this._AskVolume3 = value; }
            get { return this._AskVolume3; }
        }

        /// <summary>
        /// 申买价四
        /// </summary>
        private Double _BidPrice4;
        public Double BidPrice4
        {
            set { this._BidPrice4 = value; }
            get { return this._BidPrice4; }
        }

        /// <summary>
        /// 申买量四
        /// </summary>
        private Double _BidVolume4;
        public Double BidVolume4
        {
            set { this._BidVolume4 = value; }
            get { return this._BidVolume4; }
        }

        /// <summary>
        /// 申卖价四
        /// </summary>
        private Double _AskPrice4;
        public Double AskPrice4
        {
            set { this._AskPrice4 = value; }
            get { return this._AskPrice4; }
        }

        /// <summary>
        /// 申卖量四
        /// </summary>
        private Double _AskVolume4;
        public Double AskVolume4
        {
            set { this._AskVolume4 = value; }
            get { return this._AskVolume4; }
        }

        /// <summary>
        /// 申买价五
        /// </summary>
        private Double _BidPrice5;
        public Double BidPrice5
        {
            set { this._BidPrice5 = value; }
            get { return this._BidPrice5; }
        }

        /// <summary>
        /// 申买量五
        /// </summary>
        private Double _BidVolume5;
        public Double BidVolume5
        {
            set { this._BidVolume5 = value; }
            get { return this._BidVolume5; }
        }

        /// <summary>
        /// 申卖价五
        /// </summary>
        private Double _AskPrice5;
        public Double AskPrice5
        {
            set { this._AskPrice5 = value; }
            get { return this._AskPrice5; }
        }

        /// <summary>
        /// 申卖量五
        /// </summary>
        private Double _AskVolume5;
        public Double AskVolume5
        {
            set { this._AskVolume5 = value; }
            get { return this._AskVolume5; }
        }

        /// <summary>
        /// 当日均价
        /// </summary>
        private Double _AveragePrice;
        public Double AveragePrice
        {
            set { this._AveragePrice = value; }
            get { return this._AveragePrice; }
        }

        /// <summary>
        /// 昨持仓
        /// </summary>
        private Double _PreOpenInterest;
        public Double PreOpenInterest
        {
            set { this._PreOpenInterest = value; }
            get { return this._PreOpenInterest; }
        }

        /// <summary>
        /// 合约交易状态 3
        /// </summary>
        private SByte _InstrumentTradeStatus;
        /// <summary>
        /// Holds a one-byte status code that is passed through without any mapping here.
        /// </summary>
        public SByte InstrumentTradeStatus
        {
            set { this._InstrumentTradeStatus = value; }
            get { return this._InstrumentTradeStatus; }
        }

        /// <summary>
        /// 限仓限购标记 
        /// </summary>
        private string _OpenRestriction;
        /// <summary>
        /// A string, unlike the other status fields in this class, which are single SByte codes.
        /// </summary>
        public string OpenRestriction
        {
            set { this._OpenRestriction = value; }
            get { return this._OpenRestriction; }
        }

    }

    /// <summary>
    /// Instrument description. Every date property is a raw Int32 and every code property a raw
    /// SByte.
    /// </summary>
    public class TALBERIAInsRspQryInstrumentField
    {
        /// <summary>
        /// Exchange ID
        /// </summary>
        private string _ExchangeID;
        public string ExchangeID
        {
            set { this._ExchangeID = value; }
            get { return this._ExchangeID; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        public string InstrumentID
        {
            set { this._InstrumentID = value; }
            get { return this._InstrumentID; }
        }

        /// <summary>
        /// 合约名称
        /// </summary>
        private string _InstrumentName;
        public string InstrumentName
        {
            set { this._InstrumentName = value; }
            get { return this._InstrumentName; }
        }

        /// <summary>
        /// 合约英文名称
        /// </summary>
        private string _InstrumentEngName;
        public string InstrumentEngName
        {
            set { this._InstrumentEngName = value; }
            get { return this._InstrumentEngName; }
        }

        /// <summary>
        /// 品种代码
        /// </summary>
        private string _ProductID;
        public string ProductID
        {
            set { this._ProductID = value; }
            get { return this._ProductID; }
        }

        /// <summary>
        /// 品种类型 
        /// </summary>
        private SByte _ProductType;
        public SByte ProductType
        {
            set { this._ProductType = value; }
            get { return this._ProductType; }
        }

        /// <summary>
        /// 市价委托数量上限
        /// </summary>
        private Double _MaxMarketOrderVolume;
        /// <summary>
        /// The market-order and limit-order bounds are independent fields, and nothing here ensures
        /// that the minimum is at most the maximum.
        /// </summary>
        public Double MaxMarketOrderVolume
        {
            set { this._MaxMarketOrderVolume = value; }
            get { return this._MaxMarketOrderVolume; }
        }

        /// <summary>
        /// 市价委托数量下限
        /// </summary>
        private Double _MinMarketOrderVolume;
        public Double MinMarketOrderVolume
        {
            set { this._MinMarketOrderVolume = value; }
            get { return this._MinMarketOrderVolume; }
        }

        /// <summary>
        /// 限价委托数量上限
        /// </summary>
        private Double _MaxLimitOrderVolume;
        public Double MaxLimitOrderVolume
        {
            set { this._MaxLimitOrderVolume = value; }
            get { return this._MaxLimitOrderVolume; }
        }

        /// <summary>
        /// 限价委托数量下限
        /// </summary>
        private Double _MinLimitOrderVolume;
        public Double MinLimitOrderVolume
        {
            set { this._MinLimitOrderVolume = value; }
            get { return this._MinLimitOrderVolume; }
        }

        /// <summary>
        /// 合约数量乘数
        /// </summary>
        private Double _VolumeMultiple;
        /// <summary>
        /// Stored as Double. A default of 0 makes any value derived by multiplying with it zero, so
        /// check for 0 before using it.
        /// </summary>
        public Double VolumeMultiple
        {
            set { this._VolumeMultiple = value; }
            get { return this._VolumeMultiple; }
        }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        private Double _PriceTick;
        /// <summary>
        /// Zero is the default, so guard against it before dividing a price by the tick.
        /// </summary>
        public Double PriceTick
        {
            set { this._PriceTick = value; }
            get { return this._PriceTick; }
        }

        /// <summary>
        /// 标的
        /// </summary>
        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            set { this._UnderlyingInstrID = value; }
            get { return this._UnderlyingInstrID; }
        }

        /// <summary>
        /// 执行价格
        /// </summary>
        private Double _ExercisePrice;
        public Double ExercisePrice
        {
            set { this._ExercisePrice = value; }
            get { return this._ExercisePrice; }
        }

        /// <summary>
        /// 期权类型
        /// </summary>
        private SByte _OptionsType;
        public SByte OptionsType
        {
            set { this._OptionsType = value; }
            get { return this._OptionsType; }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        private SByte _TradingFlag;
        public SByte TradingFlag
        {
            set { this._TradingFlag = value; }
            get { return this._TradingFlag; }
        }

        /// <summary>
        /// 上市日期
        /// </summary>
        private Int32 _MarketDate;
        public Int32 MarketDate
        {
            set { this._MarketDate = value; }
            get { return this._MarketDate; }
        }

        /// <summary>
        /// 到期日
        /// </summary>
        private Int32 _ExpireDate;
        public Int32 ExpireDate
        {
            set { this._ExpireDate = value; }
            get { return this._ExpireDate; }
        }

        /// <summary>
        /// 行权起始日
        /// </summary>
        private Int32 _BeginExerciseDate;
        public Int32 BeginExerciseDate
        {
            set { this._BeginExerciseDate = value; }
            get { return this._BeginExerciseDate; }
        }

        /// <summary>
        /// 行权截止日
        /// </summary>
        private Int32 _EndExerciseDate;
        public Int32 EndExerciseDate
        {
            set { this._EndExerciseDate = value; }
            get { return this._EndExerciseDate; }
        }

        /// <summary>
        /// 交收起始日
        /// </summary>
        private Int32 _BeginDeliveryDate;
        public Int32 BeginDeliveryDate
        {
            set { this._BeginDeliveryDate = value; }
            get { return this._BeginDeliveryDate; }
        }

        /// <summary>
        /// 交收截止日
        /// </summary>
        private Int32 _EndDeliveryDate;
        public Int32 EndDeliveryDate
        {
            set { this._EndDeliveryDate = value; }
            get { return this._EndDeliveryDate; }
        }

        /// <summary>
        /// 币种代码
        /// </summary>
        private SByte _CurrencyID;
        /// <summary>
        /// Currency is a single signed byte here, while instrument and exchange IDs are strings.
        /// Any code must fit -128 to 127.
        /// </summary>
        public SByte CurrencyID
        {
            set { this._CurrencyID = value; }
            get { return this._CurrencyID; }
        }

        /// <summary>
        /// 组合类型 
        /// </summary>
        private SByte _CombType;
        public SByte CombType
        {
            set { this._CombType = value; }
            get { return this._CombType; }
        }

    }
}
