/*
 * Request data objects for market-data queries, each holding the parameters of one request. The
 * plain classes keep values in private backing fields with pass-through accessors, or in public
 * fields, and do no validation. The classes derived from ViewModelBase have no fields of their own
 * and store every property through the base class's GetValue/SetValue calls. KLineExtention
 * converts this module's KLinesType and KlinesMode enums into the QUABERIX.Common.Models period
 * and rights-recovery enums.
 */
using System;




using HSUCF.WPF.Core;

using Prironor.DataModel.BusinessFrame;



namespace Prironor.DataModel.Hq.Request

{
    /// <summary>

    /// 请求K线结构

    /// </summary>

    public class ReqKLinesStruct : IRequest

    {

        /// <summary>
        /// Every property of ReqKLinesStruct reads and writes one of these private fields directly.
        /// There is no range check, and setting a value has no side effect.
        /// </summary>
        int requestID;

        /// <summary>

        /// 行情请求ID

        /// </summary>

        public int RequestID
        {

            get { return requestID; }

            set { requestID = value; }

        }

        string code;

        /// <summary>

        /// 证券代码

        /// </summary>

        public string Code
        {

            get { return code; }

            set { code = value; }

        }

        string hqTypeCode;

        /// <summary>

        /// 行情类型

        /// </summary>

        public string HqTypeCode
        {

            get { return hqTypeCode; }

            set { hqTypeCode = value; }

        }

        string marketCode;

        /// <summary>

        /// 市场代码

        /// </summary>

        public string MarketCode
        {

            get { return marketCode; }

            set { marketCode = value; }

        }

        /// <summary>
        /// The period and mode are kept as this module's enums. KLineExtention turns them into the
        /// QUABERIX.Common.Models equivalents.
        /// </summary>
        KLinesType candlePeriod;

        /// <summary>

        /// K线周期 

        /// </summary>

        public KLinesType CandlePeriod
        {

            get { return candlePeriod; }

            set { candlePeriod = value; }

        }

        KlinesMode candleMode;

        /// <summary>

        /// K线复权模式

        /// </summary>

        public KlinesMode CandleMode
        {

            get { return candleMode; }

            set { candleMode = value; }

        }

        /// <summary>
        /// StartData and EndData are unsigned, so they cannot be negative. Nothing here requires
        /// StartData to be less than or equal to EndData.
        /// </summary>
        uint startData;

        /// <summary>

        /// 数据起始

        /// </summary>

        public uint StartData
        {

            get { return startData; }

            set { startData = value; }

        }

        uint endData;

        /// <summary>

        /// 数据结束

        /// </summary>

        public uint EndData
        {

            get { return endData; }

            set { endData = value; }

        }
    }



    public static class KLineExtention
    {
        /// <summary>
        /// Translates each listed KLinesType case one-to-one, for example 一分钟 to Minute1 and 十秒 to
        /// Second10. A value matching no case, such as an integer cast to KLinesType outside its
        /// members, returns Day.
        /// </summary>
        public static QUABERIX.Common.Models.KLinePeriod ConverToKLinePeriod(KLinesType type)
        {
            // The switch has no default branch, so this initial Day is the result for any value
            // that matches no case.
            QUABERIX.Common.Models.KLinePeriod temp = QUABERIX.Common.Models.KLinePeriod.Day;
            switch (type)
            {
                case KLinesType.一分钟: temp = QUABERIX.Common.Models.KLinePeriod.Minute1; break;
                case KLinesType.五分钟: temp = QUABERIX.Common.Models.KLinePeriod.Minute5; break;
                case KLinesType.十五分钟: temp = QUABERIX.Common.Models.KLinePeriod.Minute15; break;
                case KLinesType.三十分钟: temp = QUABERIX.Common.Models.KLinePeriod.Minute30; break;
                case KLinesType.六十分钟: temp = QUABERIX.Common.Models.KLinePeriod.Minute60; break;
                // This case yields the same Day as the fallback. A caller therefore cannot tell a
                // real 日线 from an unmapped input by the result.
                case KLinesType.日线: temp = QUABERIX.Common.Models.KLinePeriod.Day; break;
                case KLinesType.周线: temp = QUABERIX.Common.Models.KLinePeriod.Week; break;
                case KLinesType.月线: temp = QUABERIX.Common.Models.KLinePeriod.Month; break;
                case KLinesType.年线: temp = QUABERIX.Common.Models.KLinePeriod.Year; break;
                case KLinesType.十秒: temp = QUABERIX.Common.Models.KLinePeriod.Second10; break;
            }

            return temp;
        }


        /// <summary>
        /// Works the same way as ConverToKLinePeriod. 前复权K线 becomes Forward and 后复权K线 becomes
        /// Backward. 原始K线, and any value not listed, becomes Original because temp starts there.
        /// </summary>
        public static QUABERIX.Common.Models.RightRecoveryMode ConverToRightRecoveryMode(KlinesMode candleMode)
        {
            QUABERIX.Common.Models.RightRecoveryMode temp = QUABERIX.Common.Models.RightRecoveryMode.Original;
            switch (candleMode)
            {
                case KlinesMode.原始K线: temp = QUABERIX.Common.Models.RightRecoveryMode.Original; break;
                case KlinesMode.前复权K线: temp = QUABERIX.Common.Models.RightRecoveryMode.Forward; break;
                case KlinesMode.后复权K线: temp = QUABERIX.Common.Models.RightRecoveryMode.Backward; break;
            }

            return temp;
        }
    }

    /// <summary>

    /// 查询历史成交时间区间记录

    /// </summary>

    public class ReqQryHistickSearchDatetime : ViewModelBase

    {

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code
        {
            // The value is read through ViewModelBase.GetValue and written through SetValue, each
            // given a lambda naming this property, instead of a backing field. The same pattern
            // repeats for every property of this class and of the other ViewModelBase-derived
            // requests.
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }



        /// <summary>
        /// 行情类型
        /// </summary>
        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }



        /// <summary>
        /// 起始时间
        /// </summary>
        public ulong StartDateTime
        {
            get
            {
                // StartDateTime and EndDateTime are ulong, unlike the uint date fields of the
                // plain request classes. A date-time value built for one cannot simply be assigned
                // to the other without a narrowing cast.
                return GetValue(() => StartDateTime);
            }
            set
            {
                SetValue(() => StartDateTime, value);
            }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public ulong EndDateTime
        {
            get
            {
                return GetValue(() => EndDateTime);
            }
            set
            {
                SetValue(() => EndDateTime, value);
            }
        }




        /// <summary>
        /// 查询位置 默认0
        /// </summary>
        public uint StartPos
        {
            get
            {
                // StartPos and DateCount are unsigned, so a negative position or count cannot be
                // stored. The setters pass any value through unchecked.
                return GetValue(() => StartPos);
            }
            set
            {
                SetValue(() => StartPos, value);
            }
        }
        /// <summary>
        /// 查询个数 默认0
        /// </summary>
        public uint DateCount
        {
            get
            {
                return GetValue(() => DateCount);
            }
            set
            {
                SetValue(() => DateCount, value);
            }
        }
    }



    public class SelectMasg

    {

        /// <summary>
        /// The only member is a public flag, and it starts as false on construction.
        /// </summary>
        public bool IsSelect = false;
    }

    /// <summary>

    /// 查询报价快照

    /// </summary>

    public class ReqQryHQSnapShot : ViewModelBase

    {

        /// <summary>
        /// 行情级别
        /// </summary>
        public Byte HqLevel
        {
            get
            {
                // HqLevel is a Byte, so it holds 0 to 255. Out-of-range integers must be cast
                // explicitly by the caller before assignment.
                return GetValue(() => HqLevel);
            }
            set
            {
                SetValue(() => HqLevel, value);
            }
        }



        /// <summary>
        /// 行情类型
        /// </summary>
        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }



        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

    }



    /// <summary>

    /// 查询所有行情类型 

    /// </summary>

    public class ReqQryHQMarketReference : ViewModelBase

    {
        /// <summary>
        /// 行情类型
        /// </summary>
        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }
    }



    /// <summary>

    /// 查询股票属性

    /// </summary>

    public class ReqCodeProperty

    {

        /// <summary>
        /// Both members are public fields, not properties, with no accessor logic. The exchange
        /// member is named ExchangType here, while ReqQryHQSubScribe uses ExchangeType. Code
        /// copying between the two must map the names by hand.
        /// </summary>
        public String Code;

        public String ExchangType;

    }



    /// <summary>

    /// 请求订阅

    /// </summary>

    public class ReqQryHQSubScribe

    {

        string code;
        /// <summary>

        /// 证券代码

        /// </summary>

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        string exchangeType;
        /// <summary>

        /// 交易所类型

        /// </summary>

        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; }
        }

        /// <summary>
        /// SubType is a raw uint, not an enum. Any number is accepted, and nothing here checks it
        /// against the subscribe types named in the comment.
        /// </summary>
        uint subType;
        /// <summary>
        /// 订阅类型  HqSubscribeType
        /// </summary>
        public uint SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        Byte hqLevel;
        /// <summary>

        /// 行情级别 HqSubscribeLevel

        /// </summary>

        public byte HqLevel
        {
            // HqLevel is held as a raw byte with no check against any level enum.
            get { return hqLevel; }
            set { hqLevel = value; }
        }

        int requestID;
        /// <summary>

        /// 请求ID号 HqRequestId

        /// </summary>

        public int RequestID
        {
            // RequestID is a signed int, so negative values are storable. No uniqueness is
            // enforced here.
            get { return requestID; }
            set { requestID = value; }
        }

    }



    /// <summary>

    /// tick 快照 

    /// </summary>

    public class ReqTickSnapshot

    {

        /// <summary>

        /// 证券代码

        /// </summary>

        string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        string hqTypeCode;
        /// <summary>

        /// 行情类型 HqEngineType

        /// </summary>

        public string HqTypeCode
        {
            get { return hqTypeCode; }
            set { hqTypeCode = value; }
        }

        uint data;
        /// <summary>
        /// 日期
        /// </summary>
        public uint Data
        {
            // Data, StartMin and EndMin are plain unsigned numbers stored as given. No format
            // check, and no StartMin-before-EndMin rule, is applied in this class.
            get { return data; }
            set { data = value; }
        }

        uint startMin;
        /// <summary>
        /// 开始时间
        /// </summary>
        public uint StartMin
        {
            get { return startMin; }
            set { startMin = value; }
        }

        uint endMin;
        /// <summary>
        /// 结束时间
        /// </summary>
        public uint EndMin
        {
            get { return endMin; }
            set { endMin = value; }
        }
    }



    /// <summary>

    /// 请求历史K线区间

    /// </summary>

    public class ReqCandleByRange

    {

        /// <summary>

        /// 证券代码

        /// </summary>

        string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        string hqTypeCode;
        /// <summary>

        /// 行情类型 HqEngineType 大行情类型（上海L2，上海L1，上海...）

        /// </summary>

        public string HqTypeCode
        {
            get { return hqTypeCode; }
            set { hqTypeCode = value; }
        }

        uint candlePeriod;
        /// <summary>
        /// K线类型 KLinePeriod K线类型（分钟1，5，15，30，60，日线，周线，月线）
        /// </summary>
        public uint CandlePeriod
        {
            // CandlePeriod and CandleMode are raw uint and byte here. ReqKLinesStruct uses the
            // KLinesType and KlinesMode enums instead, so this class does no enum checking. The
            // numeric value must already follow the period and rights-recovery codes the receiver
            // expects.
            get { return candlePeriod; }
            set { candlePeriod = value; }
        }

        byte candleMode;
        /// <summary>
        /// 复权模式 RightRecoveryMode
        /// </summary>
        public byte CandleMode
        {
            get { return candleMode; }
            set { candleMode = value; }
        }

        uint startData;
        /// <summary>
        /// 开始时间 如果为分K线，就是YYYYMMDD如 20140801，如果大于日线，就是YYMMDD如140801
        /// </summary>
        public uint StartData
        {
            // Both date formats fit a uint, which holds up to 4294967295. For example, 20140801 is
            // in YYYYMMDD form and 140801 is in YYMMDD form, and the field stores either one
            // unchanged.
            get { return startData; }
            set { startData = value; }
        }

        uint endData;
        /// <summary>
        /// 结束时间 如果为分K线，就是YYYYMMDD如 20140801，如果大于日线，就是YYMMDD如140801
        /// </summary>
        public uint EndData
        {
            get { return endData; }
            set { endData = value; }
        }
    }



    /// <summary>

    /// 查询领航员折线图

    /// </summary>

    public class ReqTDLineStruct

    {

        string code;

        /// <summary>

        /// 证券代码

        /// </summary>

        public string Code
        {
            get { return code; }
            set { code = value; }
        }



        string hqTypeCode;

        // 行情类型

        public string HqTypeCode
        {
            get { return hqTypeCode; }
            set { hqTypeCode = value; }
        }



        uint date;

        /// <summary>

        /// 起始时间

        /// </summary>

        public uint Date
        {
            get { return date; }
            set { date = value; }
        }



        /// <summary>
        /// DateOffset is a signed int, unlike the unsigned Date, Crc and MinTime fields. Negative
        /// values can be stored and pass through unchanged.
        /// </summary>
        int dateOffset;

        /// <summary>

        /// 查询个数

        /// </summary>

        public int DateOffset
        {
            get { return dateOffset; }
            set { dateOffset = value; }
        }



        uint crc;

        /// <summary>

        /// 校验代码

        /// </summary>

        public uint Crc
        {
            // Crc is stored exactly as assigned. This class computes and verifies nothing.
            get { return crc; }
            set { crc = value; }
        }



        uint minTime;

        /// <summary>

        /// 领航员位置 

        /// </summary>

        public uint MinTime
        {
            // MinTime is an unsigned value, stored and returned without conversion or range
            // checking.
            get { return minTime; }
            set { minTime = value; }
        }

    }

}
