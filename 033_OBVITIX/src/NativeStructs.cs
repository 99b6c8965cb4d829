using System.Runtime.InteropServices;

// Native records of the vendor trade API as the callback forwarders read them by field name, in
// the 32-bit layout of the vendor headers: character fields are fixed-width zero-terminated ANSI
// buffers, one-byte codes are single chars, and numbers are aligned to at most 4 bytes (the
// offsets the forwarders of Module1.cs, Module1.3 and Module1.5 read show this packing). The
// fields follow the order of the managed records. Widths come from those offsets: AccountID 19,
// ExchangeID 5, InstrumentID 32, OrderSysID 32, OrderRef 33, CombStrategyID 9, messages 256.

namespace c
{
    /// <summary>Error code (offset 0) and message (offset 4) of a reply.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct Z7
    {
        public int ErrorID;
        public fixed sbyte ErrorMsg[256];
    }

    /// <summary>The order request echoed by an order insert error reply.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sw
    {
        public fixed sbyte OrderRef[33];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public sbyte Direction;
        public sbyte OffsetFlag;
        public sbyte HedgeType;
        public double OrderPrice;
        public double OrderVolume;
        public int OrderCommand;
        public double MinVolume;
        public double SpringPrice;
        public sbyte SwapOrderFlag;
        public fixed sbyte CombPositionID[32];
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sb
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte OrderSysID[32];
        public fixed sbyte ExchangeID[5];
        public int SessionID;
        public fixed sbyte OrderRef[33];
        public sbyte OrderStatus;
        public int InsertTime;
        public fixed sbyte OrderActionRef[33];
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sK
    {
        public fixed sbyte AccountID[19];
        public int SessionID;
        public fixed sbyte ExerciseOrderSysID[33];
        public fixed sbyte ExerciseRef[33];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public double OrderVolume;
        public sbyte ExerciseType;
        public sbyte HedgeType;
        public sbyte OrderStatus;
        public int InsertTime;
        public sbyte OffsetFlag;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sq
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte ExerciseOrderSysID[33];
        public fixed sbyte ExerciseRef[33];
        public int SessionID;
        public sbyte OrderStatus;
        public fixed sbyte ExecOrderActionRef[33];
    }

    /// <summary>Lock insert reply.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct s9
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte LockOrderSysID[32];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte UnderlyingInstrID[32];
        public sbyte LockType;
        public double OrderVolume;
        public fixed sbyte UnderlyingAccountID[19];
        public sbyte OrderStatus;
        public int InsertTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sP
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public sbyte OrderStatus;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sg
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte CombOrderSysID[32];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public fixed sbyte CombStrategyID[9];
        public fixed sbyte CombPositionID[32];
        public sbyte CombDirection;
        public double OrderVolume;
        public sbyte HedgeType;
        public sbyte OrderStatus;
        public int InsertTime;
        public sbyte Direction;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sf
    {
        public fixed sbyte AccountID[19];
        public double MaxOrderVolume;
        public double MaxOrderVolumeUnit;
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public int OrderCommand;
        public sbyte Direction;
        public sbyte OffsetFlag;
        public sbyte HedgeType;
        public double OrderPrice;
        public fixed sbyte CombPositionID[32];
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sJ
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte UnderlyingInstrID[32];
        public sbyte LockType;
        public double AvailablePositionVolume;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sI
    {
        public fixed sbyte AccountID[19];
        public double MaxOrderVolumeUnit;
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
    }

    /// <summary>Position reply.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct sa
    {
        public fixed sbyte AccountID[19];
        public fixed sbyte ExchangeID[5];
        public fixed sbyte InstrumentID[32];
        public sbyte Direction;
        public sbyte HedgeType;
        public double YdPositionVolume;
        public double PositionVolume;
        public double TodayPositionVolume;
        public double AvailablePositionVolume;
        public double TodayAvailablePositionVolume;
        public double PositionMargin;
        public double Premium;
        public double Commission;
        public double OpenFrozenVolume;
        public double CloseFrozenVolume;
        public double CombVolume;
        public double FrozenMargin;
        public double ExerciseFrozenMargin;
        public double FrozenPremium;
        public double FrozenCommission;
        public double OpenVolume;
        public double CloseVolume;
        public double OpenBalance;
        public double CloseBalance;
        public double OpenCost;
        public double PositionCost;
        public double PositionProfit;
        public double CloseProfit;
        public double OptionsMarketValue;
        public fixed sbyte UnderlyingInstrID[32];
    }

    /// <summary>Trading account reply.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct st
    {
        public fixed sbyte AccountID[19];
        public double YdBalance;
        public double YdPositionMargin;
        public double YdFundEquity;
        public double FundEquity;
        public double OptionsMarketValue;
        public double Equity;
        public double AvailableBalance;
        public double WithdrawBalance;
        public double Margin;
        public double FrozenMargin;
        public double ExerciseFrozenMargin;
        public double RiskDegree;
        public double Premium;
        public double FrozenPremium;
        public double Commission;
        public double FrozenCommission;
        public double CloseProfit;
        public double PositionProfit;
        public double CloseProfitByDate;
        public double PositionProfitByDate;
        public double Deposit;
        public double Withdraw;
        public double FundMortgage;
        public double WarrantMortgage;
        public double FrozenBalance;
        public double UnFrozenBalance;
        public double HedgeRiskDegree;
        public sbyte CurrencyID;
    }
}

namespace CLR_Inter
{
    /// <summary>
    /// The native records Module1.FundAndMarginReplies.cs reads by field name. Each character field is given by its first
    /// char at the field's offset (the forwarders read it from that address up to the terminator);
    /// fields whose width no forwarder pins take the vendor's 33 bytes (256 for free text).
    /// </summary>
    internal static class TALBERIAStruct
    {
        [StructLayout(LayoutKind.Explicit, Size = 260)]
        internal struct TALBERIARspInfoField
        {
            [FieldOffset(0)] public int ErrorID;
            [FieldOffset(4)] public sbyte ErrorMsg;
        }

        [StructLayout(LayoutKind.Explicit, Size = 404)]
        internal struct TALBERIARspQryTransferField
        {
            [FieldOffset(0)] public int TransferSerialID;
            [FieldOffset(4)] public sbyte BankID;
            [FieldOffset(12)] public sbyte BankName;
            [FieldOffset(45)] public sbyte BusinessName;
            [FieldOffset(80)] public double OccurBalance;
            [FieldOffset(88)] public double PostBalance;
            [FieldOffset(96)] public int TransferTime;
            [FieldOffset(100)] public sbyte TransferStatus;
            [FieldOffset(101)] public sbyte TransferSource;
            [FieldOffset(102)] public sbyte Remarks;
            [FieldOffset(358)] public sbyte CurrencyID;
            [FieldOffset(360)] public int OrderSourceDate;
            [FieldOffset(364)] public int TradingDay;
            [FieldOffset(368)] public sbyte TransferOccasion;
        }

        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct TALBERIARspQueryBankBalanceField
        {
            [FieldOffset(0)] public int TransferSerialID;
            [FieldOffset(4)] public sbyte CurrencyID;
        }

        [StructLayout(LayoutKind.Explicit, Size = 76)]
        internal struct TALBERIARspQueryBankAccountField
        {
            [FieldOffset(0)] public sbyte BankID;
            [FieldOffset(8)] public sbyte BankName;
            [FieldOffset(41)] public sbyte BankAccountID;
            [FieldOffset(74)] public sbyte CurrencyID;
        }

        [StructLayout(LayoutKind.Explicit, Size = 40)]
        internal struct TALBERIARspMultiCentreFundTransField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(19)] public sbyte CurrencyID;
            [FieldOffset(20)] public double OccurBalance;
            [FieldOffset(28)] public sbyte TransDirection;
            [FieldOffset(32)] public int LocalTransferSerialID;
            [FieldOffset(36)] public int OppositeTransferSerialID;
        }

        /// <summary>One part of the bill text, as long as a client notice's content.</summary>
        [StructLayout(LayoutKind.Explicit, Size = 4000)]
        internal struct TALBERIARspQueryBillContentField
        {
            [FieldOffset(0)] public sbyte BillContent;
        }

        [StructLayout(LayoutKind.Explicit, Size = 28)]
        internal struct TALBERIARspBillConfirmField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(19)] public sbyte BillConfirmStatus;
            [FieldOffset(20)] public int ConfirmDate;
            [FieldOffset(24)] public int ConfirmTime;
        }

        [StructLayout(LayoutKind.Explicit, Size = 124)]
        internal struct TALBERIARspQryMarginField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(19)] public sbyte ExchangeID;
            [FieldOffset(24)] public sbyte InstrumentID;
            [FieldOffset(56)] public sbyte UnderlyingInstrID;
            [FieldOffset(88)] public sbyte HedgeType;
            [FieldOffset(92)] public double LongMarginRatio;
            [FieldOffset(100)] public double LongMargin;
            [FieldOffset(108)] public double ShortMarginRatio;
            [FieldOffset(116)] public double ShortMargin;
        }

        [StructLayout(LayoutKind.Explicit, Size = 220)]
        internal struct TALBERIARspQryCommissionField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(19)] public sbyte ExchangeID;
            [FieldOffset(24)] public sbyte ProductType;
            [FieldOffset(25)] public sbyte InstrumentID;
            [FieldOffset(57)] public sbyte UnderlyingInstrID;
            [FieldOffset(92)] public double LongOpenCommissionRatio;
            [FieldOffset(100)] public double LongOpenCommission;
            [FieldOffset(108)] public double LongCloseCommissionRatio;
            [FieldOffset(116)] public double LongCloseCommission;
            [FieldOffset(124)] public double LongCloseTodayCommissionRatio;
            [FieldOffset(132)] public double LongCloseTodayCommission;
            [FieldOffset(140)] public double ShortOpenCommissionRatio;
            [FieldOffset(148)] public double ShortOpenCommission;
            [FieldOffset(156)] public double ShortCloseCommissionRatio;
            [FieldOffset(164)] public double ShortCloseCommission;
            [FieldOffset(172)] public double ShortCloseTodayCommissionRatio;
            [FieldOffset(180)] public double ShortCloseTodayCommission;
            [FieldOffset(188)] public double ExerciseCommissionRatio;
            [FieldOffset(196)] public double ExerciseCommission;
            [FieldOffset(204)] public double TradeValueRatio;
            [FieldOffset(212)] public double StockValue;
        }

        [StructLayout(LayoutKind.Explicit, Size = 204)]
        internal struct TALBERIARspQryPositionDetailField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(19)] public sbyte TradeID;
            [FieldOffset(52)] public int OpenDate;
            [FieldOffset(56)] public sbyte ExchangeID;
            [FieldOffset(61)] public sbyte InstrumentID;
            [FieldOffset(93)] public sbyte Direction;
            [FieldOffset(94)] public sbyte HedgeType;
            [FieldOffset(96)] public double TradeVolume;
            [FieldOffset(104)] public double PositionPrice;
            [FieldOffset(112)] public double TodayCloseVolume;
            [FieldOffset(120)] public sbyte ArbitragePositionID;
            [FieldOffset(152)] public double LegID;
            [FieldOffset(160)] public sbyte TradeType;
            [FieldOffset(164)] public double PositionMargin;
            [FieldOffset(172)] public sbyte CombInstrumentID;
        }

        [StructLayout(LayoutKind.Explicit, Size = 20)]
        internal struct TALBERIARspQryExchangeRateField
        {
            [FieldOffset(0)] public sbyte FromCurrencyID;
            [FieldOffset(1)] public sbyte ToCurrencyID;
            [FieldOffset(4)] public double ExchangeRate;
            [FieldOffset(12)] public double FromCurrencyUnit;
        }

        [StructLayout(LayoutKind.Explicit, Size = 264)]
        internal struct TALBERIARspQrySysConfigField
        {
            [FieldOffset(0)] public double ConfigNo;
            [FieldOffset(8)] public sbyte ConfigValue;
        }

        /// <summary>Depth market data at the offsets Module1.OnMdRtnDepthMarketData reads.</summary>
        [StructLayout(LayoutKind.Explicit, Size = 380)]
        internal struct TALBERIADepthMarketDataField
        {
            [FieldOffset(0)] public int TradingDay;
            [FieldOffset(4)] public sbyte InstrumentID;
            [FieldOffset(36)] public sbyte ExchangeID;
            [FieldOffset(44)] public double LastPrice;
            [FieldOffset(52)] public double PreSettlementPrice;
            [FieldOffset(60)] public double PreClosePrice;
            [FieldOffset(68)] public double OpenPrice;
            [FieldOffset(76)] public double HighestPrice;
            [FieldOffset(84)] public double LowestPrice;
            [FieldOffset(92)] public double TradeVolume;
            [FieldOffset(100)] public double TradeBalance;
            [FieldOffset(108)] public double OpenInterest;
            [FieldOffset(116)] public double ClosePrice;
            [FieldOffset(124)] public double SettlementPrice;
            [FieldOffset(132)] public double UpperLimitPrice;
            [FieldOffset(140)] public double LowerLimitPrice;
            [FieldOffset(148)] public double PreDelta;
            [FieldOffset(156)] public double CurrDelta;
            [FieldOffset(164)] public int UpdateTime;
            [FieldOffset(168)] public double BidPrice1;
            [FieldOffset(176)] public double BidVolume1;
            [FieldOffset(184)] public double AskPrice1;
            [FieldOffset(192)] public double AskVolume1;
            [FieldOffset(200)] public double BidPrice2;
            [FieldOffset(208)] public double BidVolume2;
            [FieldOffset(216)] public double AskPrice2;
            [FieldOffset(224)] public double AskVolume2;
            [FieldOffset(232)] public double BidPrice3;
            [FieldOffset(240)] public double BidVolume3;
            [FieldOffset(248)] public double AskPrice3;
            [FieldOffset(256)] public double AskVolume3;
            [FieldOffset(264)] public double BidPrice4;
            [FieldOffset(272)] public double BidVolume4;
            [FieldOffset(280)] public double AskPrice4;
            [FieldOffset(288)] public double AskVolume4;
            [FieldOffset(296)] public double BidPrice5;
            [FieldOffset(304)] public double BidVolume5;
            [FieldOffset(312)] public double AskPrice5;
            [FieldOffset(320)] public double AskVolume5;
            [FieldOffset(328)] public double AveragePrice;
            [FieldOffset(336)] public double PreOpenInterest;
            [FieldOffset(344)] public sbyte InstrumentTradeStatus;
            [FieldOffset(345)] public sbyte OpenRestriction;
        }

        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct TALBERIARspFundTransField
        {
            [FieldOffset(0)] public int FundTransSerialID;
        }

        [StructLayout(LayoutKind.Explicit, Size = 56)]
        internal struct TALBERIARspQryFundTransField
        {
            [FieldOffset(0)] public sbyte AccountID;
            [FieldOffset(20)] public int TradingDay;
            [FieldOffset(24)] public int OccurDate;
            [FieldOffset(28)] public int OccurTime;
            [FieldOffset(32)] public int TransferSerialID;
            [FieldOffset(36)] public sbyte CurrencyID;
            [FieldOffset(40)] public double OccurBalance;
            [FieldOffset(48)] public double PostBalance;
        }

        /// <summary>Client notice, read at the offsets of Module1.vr (the same record as c.sF).</summary>
        [StructLayout(LayoutKind.Sequential, Size = 4284)]
        internal struct TALBERIARspQryClientNoticeField
        {
        }
    }
}
