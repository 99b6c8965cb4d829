/*
 * Builds an AnomalySignal model from one H5 SDK record. It reads each scalar field by its numeric
 * item id, joins the trade date and time into a DateTime, and converts the three raw integer
 * prices with the scale and precision of the quote snapshot cached for the same market and
 * product. Two repeating groups in the record become the factor list and the result list. Each
 * result takes a display prefix from a shared static dictionary keyed by result key, and
 * UpdateResultFormatCache replaces that dictionary, so results parsed before it is first set get
 * empty prefixes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.AnomalySignalCommon
{
    public static class AnomalySignalRecordHelper
    {
        /// <summary>
        /// Starts empty and is replaced as a whole by UpdateResultFormatCache; parsing only reads
        /// it.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<int, QUABERIX.Common.Models.AnomalySignalFormat> resultFormatCache = new System.Collections.Concurrent.ConcurrentDictionary<int, QUABERIX.Common.Models.AnomalySignalFormat>();
        /// <summary>
        /// Extension method on IRecord that returns a new AnomalySignal on each call; the factor
        /// and result groups it opens are disposed before it returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static QUABERIX.Common.Models.AnomalySignal ParseAnomalySignal(this Alnonex.H5.SDK.IRecord record)
        {
            // 异动信号对象
            QUABERIX.Common.Models.AnomalySignal anomalySignal = new QUABERIX.Common.Models.AnomalySignal();
            // 异动类型
            anomalySignal.Type = (int)record.GetItem(55086).GetInt32(0);
            // 异动名称
            anomalySignal.Name = record.GetItem(55087).GetString(0);
            // KLine级別
            anomalySignal.KLinePeriod = ((KLinePeriod)(record.GetItem(20044).GetInt32(0)));
            // 日期;日线K线、周线及月线的交易日
            anomalySignal.Date = (int)record.GetItem(20041).GetInt32(0);
            // 发生时间;
            anomalySignal.Time = (int)record.GetItem(20146).GetInt32(0);
            // 事件时间=业务日期+发生时间
            string[] formats = { "yyyyMMddHHmmss" };
            
            // Time is left-padded to six digits so an hour below ten still fits the pattern: a
            // Time of 93000 becomes 093000, and the eight-digit Date followed by that string
            // parses as 09:30:00 on that day.
            System.DateTime dateTime;
            // TryParseExact does not throw on bad input; when the joined text does not match
            // yyyyMMddHHmmss, for instance with a zero Date giving only seven characters, DateTime
            // is simply not assigned.
            if (System.DateTime.TryParseExact(anomalySignal.Date.ToString() + anomalySignal.Time.ToString().PadLeft(6, '0'), formats, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                anomalySignal.DateTime = dateTime;
            }

            // 异动方向
            anomalySignal.Direction = ((QUABERIX.Common.Models.AnomalySignalDirection)(record.GetItem(55094).GetInt8(0)));
            // 异动行情代码
            anomalySignal.ProdCode = record.GetItem(48).GetString(0);
            // 异动市场代码
            anomalySignal.MarketCode = record.GetItem(167).GetString(0);
            // 标的的2.0市场类别
            anomalySignal.Hq50MarketType = (int)record.GetItem(55096).GetInt32(0);
            // 标的的1.0行情市场类别;1.0的行情市场定义。
            anomalySignal.Hq40MarketType = (int)record.GetItem(55105).GetInt32(0);
            //  取消异动标志
            anomalySignal.CancelFlag = ((QUABERIX.Common.Models.AnomalyCancelFlag)(record.GetItem(55108).GetInt8(0)));
            
            //Crc;0 不校验,可能是流程对象还没有收到对象快照;-1异动信号参数不正确
            anomalySignal.Crc = (long)record.GetItem(55109).GetInt64(0);

            #region 填充格式化显示Value所需的scale, precision, unitname，解决"32500"没小数点问题，增加scale与precision

            // 行情快照
            QUABERIX.Common.Models.QuoteSnapshot quote = QUABERIX.QuoteAdapter.H5SdkImpl.Common.IRecordParseHelper.QuoteDataStore.GetQuoteSnapshot(anomalySignal.MarketCode, anomalySignal.ProdCode);
            // 小数点的位数转倍数
            int scale = 1000;
            // 小数的保留位数
            int precision = 2;

            // Without a cached snapshot or market info, the defaults of scale 1000 and precision 2
            // are used.
            if (quote != null && quote.MarketInfo != null) {
                // Raw prices are divided by PriceScale and rounded to PricePrecision decimals;
                // with the defaults a raw 12345 gives 12.345, which decimal.Round, using banker's
                // rounding, turns into 12.34.
                scale = quote.MarketInfo.PriceScale;
                precision = quote.MarketInfo.PricePrecision;
            }

            // 最新价
            anomalySignal.LastPrice = decimal
                .Round(Convert.ToDecimal(record.GetItem(31).GetInt64(0)) / scale, precision);
            // 买一价
            anomalySignal.BuyPrice = decimal
               .Round(Convert.ToDecimal(record.GetItem(20140).GetInt64(0)) / scale, precision);
            // 卖一价
            anomalySignal.SellPrice = decimal
               .Round(Convert.ToDecimal(record.GetItem(20141).GetInt64(0))/ scale, precision);
            #endregion

            // 异动影响因子
            anomalySignal.AnomalyFactors = new List<AnomalyFactor>();
            // When the record has no factor group, AnomalyFactors stays an empty list rather than
            // null.
            IGroup groupAnomalyFactor = record.GetGroup(55106);

            if (groupAnomalyFactor != null) { 
                AnomalyFactor anomalyFactor = null;
                IRecord rAnomalyFactor = null;

                // Each factor sub-record gives a name and its own KLine period, added in group
                // order.
                for (int j = 0; j < groupAnomalyFactor.RecordCount; j++)
                {
                    anomalyFactor = new AnomalyFactor();
                    rAnomalyFactor = groupAnomalyFactor.GetRecord(j);
                    // 因子名称
                    anomalyFactor.Name = rAnomalyFactor.GetItem(55107).GetString(0);
                    // KLine周期
                    anomalyFactor.KLinePeriod = ((KLinePeriod)(rAnomalyFactor.GetItem(20044).GetInt32(0)));
                    anomalySignal.AnomalyFactors.Add(anomalyFactor);
                }

                // The group is disposed only after all its records have been read, and nothing
                // from it is used after this point.
                groupAnomalyFactor.Dispose();
                groupAnomalyFactor = null;
            }

            // 异动信号结果
            anomalySignal.AnomalySignalResults = new List<AnomalySignalResult>();
            // Same pattern as the factor group: a missing group leaves an empty result list.
            IGroup groupAnomalySignalResult = record.GetGroup(55091);
            
            if (groupAnomalySignalResult != null) {
                AnomalySignalResult anomalySignalResult = null;
                IRecord rAnomalySignalResult = null;

                // Value is stored as the raw integer next to its Scale; no division happens here,
                // unlike the prices above.
                for (int j = 0; j < groupAnomalySignalResult.RecordCount; j++)
                {
                    anomalySignalResult = new AnomalySignalResult();
                    rAnomalySignalResult = groupAnomalySignalResult.GetRecord(j);
                    // 记录项键
                    anomalySignalResult.Key = (int)rAnomalySignalResult.GetItem(55092).GetInt32(0);
                    // 记录项值
                    anomalySignalResult.Value = (long)rAnomalySignalResult.GetItem(55093).GetInt64(0);
                    // scale值
                    anomalySignalResult.Scale = (int)rAnomalySignalResult.GetItem(55095).GetInt32(0);
                    // Result的Key对应sigSetup请求返回数据中的Result数据中Key对应的FormatPrefix
                    anomalySignalResult.FormatValue = GetResultFormatPrefix(anomalySignalResult.Key);
                    anomalySignal.AnomalySignalResults.Add(anomalySignalResult);
                }

                groupAnomalySignalResult.Dispose();
                groupAnomalySignalResult = null;
            }

            return anomalySignal;
        }
        
        /// <summary>
        /// Swaps in the caller's dictionary by reference, so later changes the caller makes to it
        /// are seen by GetResultFormatPrefix; passing null would make the next lookup throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateResultFormatCache(ConcurrentDictionary<int, AnomalySignalFormat> signalFormatDic)
        {
            resultFormatCache = signalFormatDic;
        }
        
        /// <summary>
        /// Returns the Prefix of the format registered for the key, or an empty string when the key
        /// is absent, so an unknown key never stops parsing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetResultFormatPrefix(int key)
        {
            if (resultFormatCache.ContainsKey((key)))
            {
                return resultFormatCache[(key)].Prefix;
            }
            return string.Empty;
        }
    }
}
