/*
 * Takes quote responses and live snapshots and pushes them into the per-instrument KLineBaseInfo
 * held by the KLineCacheManager singleton. UpdateKLineData and UpdateDateKLineData turn each
 * returned candle into a KLineInfo. They send it to the base info's current-day or history update
 * methods, depending on whether its date equals the cache's current trading date.
 * UpdateKLineData_Rtn works on a single snapshot: it opens a new bar in the current-day list or
 * updates the last one. It then overwrites the base info's whole-day record with the snapshot's
 * day values.
 */
using System;
using System.Collections.Generic;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.MDDataInfo.Service;
using KLineCache;

namespace Prironor.Business.Core.MDDataInfo.CalFunc
{
    /// <summary>
    /// K线数据更新类
    /// </summary>
    public class CUpdateKLineData
    {
        /// <summary>
        /// 更新历史数据，返回数据集是否是新数据集
        /// </summary>
        public static bool UpdateKLineData(RspKLines obj)
        {
            // A null response or a RequestID of 0 returns false before any cache entry is created.
            if (obj == null|| obj.RequestID == 0)
            {
                return false;
            }

            bool IsNewData = false;
            // CandlePeriod is cast straight to KLinesType, so its numbers must line up with the
            // enum values.
            KLinesType kType = (KLinesType)obj.CandlePeriod;
            string exchangeType = Util.H5TypeToSelf(obj.ExchangeType);
            // The cache key uses the converted exchange type, while each KLineInfo below keeps the
            // response's own ExchangeType.
            KLineBaseInfo baseinfo = KLineCacheManager.GetInstance().GetOrAddBaseInfo(exchangeType, obj.Code, kType, true);

            // RequestID serves as the key in HisData and as the trading date of every candle; the
            // method returns true only the first time a key is seen, and later responses with that
            // key reuse the existing list.
            if (!baseinfo.HisData.ContainsKey(obj.RequestID))
            {
                baseinfo.HisData[obj.RequestID] = new List<KLineInfo>();
                IsNewData = true;
            }

            foreach (CandleGrp candle in obj.Candle)
            {
                KLineInfo kInfo = new KLineInfo();
                kInfo.ExchangeType = obj.ExchangeType;
                kInfo.Code = obj.Code;
                kInfo.TradingDate = (uint)obj.RequestID;
                kInfo.Date = candle.Date;
                // MinTime is multiplied by 100 before conversion, so 931 is passed as 93100, and
                // the resulting date-time is moved back one minute before being turned back into
                // an int.
                kInfo.Time = (uint)Util.TimeToInt(Util.IntToDateTime((Int32)candle.Date, (Int32)candle.MinTime*100).AddMinutes(-1));
                kInfo.OpenPx = candle.OpenPx;
                kInfo.HighPx = candle.HighPx;
                kInfo.LowPx = candle.LowPx;
                kInfo.ClosePx = candle.ClosePx;
                kInfo.BusinessAmount = (double)candle.BusinessAmount;
                kInfo.BusinessBalance = (double)candle.BusinessBalance;
                // Routing compares the RequestID-based trading date, not the candle's own Date.
                if (kInfo.TradingDate == KLineCacheManager.GetInstance().GetCurrentTradeDate())             //当前交易日
                {
                    baseinfo.UpdateCurrKLine(kInfo);
                }
                else
                {
                    baseinfo.UpdateHisKLine(kInfo);
                }
            }
            return IsNewData;
        }


        /// <summary>
        /// 更新日线数据，只更新当前交易日的
        /// </summary>
        public static void UpdateDateKLineData(ReqKLinesField req, RspKLines obj)
        {
            string exchangeType = Util.H5TypeToSelf(obj.ExchangeType);
            // Unlike UpdateKLineData there is no null check here, and the period comes from the
            // request, not the response.
            KLineBaseInfo baseinfo = KLineCacheManager.GetInstance().GetOrAddBaseInfo(exchangeType, obj.Code, req.KLineType, true);

            // If the first returned candle is more than 20 days after the requested begin date,
            // IsEndQryDateData is set; a begin on day 1 and a first candle on day 25 of the same
            // month gives 24 days. An empty response leaves the flag alone.
            if (obj.Candle.Count > 0)
            {
                CandleGrp candlef = obj.Candle[0];
                DateTime fTime=Util.IntToDate((Int32)req.BeginDate);
                DateTime cTime=Util.IntToDate((Int32)candlef.Date);

                if ((cTime-fTime).TotalDays > 20)
                {
                    baseinfo.IsEndQryDateData = true;
                }
            }

            foreach (CandleGrp candle in obj.Candle)
            {
                KLineInfo kInfo = new KLineInfo();
                kInfo.ExchangeType = obj.ExchangeType;
                kInfo.Code = obj.Code;
                // Daily candles use their own Date as the trading date and a Time of 0.
                kInfo.TradingDate = candle.Date;
                kInfo.Date = candle.Date;
                kInfo.Time = 0;
                kInfo.OpenPx = candle.OpenPx;
                kInfo.HighPx = candle.HighPx;
                kInfo.LowPx = candle.LowPx;
                kInfo.ClosePx = candle.ClosePx;
                kInfo.BusinessAmount = (double)candle.BusinessAmount;
                kInfo.BusinessBalance = (double)candle.BusinessBalance;
                // Here the candle's own date, not a request value, is compared with the current
                // trading date.
                if (kInfo.Date == KLineCacheManager.GetInstance().GetCurrentTradeDate())             //当前交易日
                {
                    baseinfo.UpdateCurrDateKLine(kInfo);
                }
                else
                {
                    baseinfo.UpdateHisDateKLine(kInfo);
                }
            }
        }


        /// <summary>
        /// 实时更新及时数据
        /// </summary>
        public static int UpdateKLineData_Rtn(KLineBaseInfo baseinfo,RspQryHQSnapshot value)
        {
            // Returns 0 for a normal update, -1 when the snapshot is older than the last bar, and
            // 1 when a new bar starts two or more minutes after the previous one.
            int rtn = 0;
            if (baseinfo==null||value==null)
            {
                return rtn;
            }
            // kInfo is the last bar of the current-day list, or null when that list has no bar
            // yet.
            KLineInfo kInfo = baseinfo.GetLastCurrKLine();
            uint comValue = 0u;
            uint newTime=0u;
            if (baseinfo.kType == KLinesType.一分钟)
            {
                comValue = 60;
                // DataTimestamp divided by 1000 is handled as hhmmss digits; dropping the last two
                // digits gives the minute, so 93512000 gives 93512 and then 93500.
                newTime = (value.DataTimestamp / 1000) - (value.DataTimestamp / 1000) % 100;
            }
            else if (baseinfo.kType == KLinesType.五分钟)
            {
                // For 5, 15 and 30 minute and hourly bars newTime is set after this chain.
                comValue = 300;
            }
            else if (baseinfo.kType == KLinesType.十五分钟)
            {
                comValue = 60 * 15;
            }
            else if (baseinfo.kType == KLinesType.三十分钟)
            {
                comValue = 60 * 30;
            }
            else if (baseinfo.kType == KLinesType.六十分钟)
            {
                comValue = 60 * 60;
            }
            else if (baseinfo.kType == KLinesType.十秒)
            {
                comValue = 10;
                uint t = (value.DataTimestamp / 1000);
                // Keeps hhmm and floors the seconds to a multiple of ten: t of 93517 gives 93500 +
                // (17 / 10) * 10 = 93510.
                newTime = ((t / 100) * 100) + ((t - (t / 100) * 100) / comValue) * comValue;
            }
            if (comValue >= 300)
            {
                // Keeps hh and floors the minutes to a multiple of the period in minutes.
                uint t = (value.DataTimestamp / 1000);
                uint m = comValue / 60;
                // With t of 93512 and a fifteen-minute bar, m is 15, the minutes 35 floor to 30
                // and newTime is 93000; the seconds are dropped.
                newTime = ((t / 10000) * 10000) + ((((t / 100) % 100) / m) * m) * 100;
            }

            // Types not handled above leave comValue and newTime at 0, so their bars are stamped
            // with Time 0. The first snapshot opens the list with a bar whose four prices all
            // equal LastPx.
            if (kInfo == null)
            {
                KLineInfo curInfo = new KLineInfo();
                curInfo.ExchangeType = value.ExchangeType;
                curInfo.Code = value.Code;
                curInfo.TradingDate = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                curInfo.Date = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                curInfo.Time = newTime;
                curInfo.OpenPx = value.LastPx;
                curInfo.HighPx = value.LastPx;
                curInfo.LowPx = value.LastPx;
                curInfo.ClosePx = value.LastPx;
                curInfo.BusinessAmount = value.LastAmount;
                curInfo.DataTimestamp = value.DataTimestamp;
                baseinfo.GetCurrDataList().Add(curInfo);
            }
            else
            {
                // An equal timestamp still goes through; only a strictly older snapshot is
                // dropped, and it leaves the whole-day record untouched.
                if (kInfo.DataTimestamp > value.DataTimestamp)      //收到数据不会新
                {
                    return -1;
                }

                // A different period stamp opens a new bar and leaves the previous bar as it was.
                if (kInfo.Time != newTime)//新K线图
                {
                    KLineInfo curInfo = new KLineInfo();
                    curInfo.ExchangeType = value.ExchangeType;
                    curInfo.Code = value.Code;
                    curInfo.TradingDate = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                    curInfo.Date = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
                    curInfo.Time = newTime;
                    curInfo.OpenPx = value.LastPx;
                    curInfo.HighPx = value.LastPx;
                    curInfo.LowPx = value.LastPx;
                    curInfo.ClosePx = value.LastPx;
                    curInfo.BusinessAmount = value.LastAmount;
                    curInfo.DataTimestamp = value.DataTimestamp;
                    baseinfo.GetCurrDataList().Add(curInfo);
                    DateTime newTime1 = Util.IntToDateTime((Int32)curInfo.Date, (Int32)curInfo.Time);
                    DateTime oldTime1 = Util.IntToDateTime((Int32)curInfo.Date, (Int32)kInfo.Time);
                    // The gap is measured between the two period stamps on the same date: 93500 to
                    // 93700 is two minutes and returns 1, while a single ten-second or one-minute
                    // step never does.
                    if ((newTime1 - oldTime1).TotalMinutes >= 2)
                    {
                        rtn = 1;
                    }
                }
                else
                {
                    // Within a period the bar's amount is the sum of LastAmount over its
                    // snapshots; BusinessBalance is not touched on this path.
                    if (value.LastPx > kInfo.HighPx)
                    {
                        kInfo.HighPx = value.LastPx;
                    }
                    if (value.LastPx < kInfo.LowPx)
                    {
                        kInfo.LowPx = value.LastPx;
                    }
                    kInfo.ClosePx = value.LastPx;
                    kInfo.BusinessAmount += value.LastAmount;
                    kInfo.DataTimestamp = value.DataTimestamp;
                }
            }

            // The whole-day record is overwritten on every accepted snapshot, including one that
            // opens a bar, with Time reset to 0 and the close taken from LastPx.
            baseinfo.GetCurrData().TradingDate = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
            baseinfo.GetCurrData().Date = (uint)KLineCacheManager.GetInstance().GetCurrentTradeDate();
            baseinfo.GetCurrData().Time = 0u;
            baseinfo.GetCurrData().OpenPx = value.OpenPx;
            baseinfo.GetCurrData().HighPx = value.HighPx;
            baseinfo.GetCurrData().LowPx = value.LowPx;
            baseinfo.GetCurrData().ClosePx = value.LastPx;
            baseinfo.GetCurrData().BusinessAmount = value.BusinessAmount;

            return rtn;
        }
    }
}
