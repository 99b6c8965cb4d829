/*
 * Folds incoming bars into a caller-owned list of larger K-line bars: periods of 60 to 3600
 * seconds through CalculateKLineData, and day, week, month and year periods through
 * CalculateDateKLineData. Each call either appends a new bar copied from the input or merges the
 * input into the list's last bar. A merge raises the high, lowers the low, overwrites the close
 * and adds volume and turnover. The kFrontInfo argument is state shared between successive calls:
 * it holds the amounts last added for the still-running source bar, so a repeated update of that
 * bar replaces its earlier contribution instead of counting it twice. Both methods return the bar
 * that was created or changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using KLineCache;

namespace Prironor.Business.Core.MDDataInfo.CalFunc
{
    public class CCalKLineData
    {
        /// <summary>
        /// 分时K线计算
        /// </summary>
        public static KLineInfo CalculateKLineData(List<KLineInfo> baseList, KLinesType kType, KLineInfo obj, KLineInfo kFrontInfo, bool IsCurrent = false)
        {
            //分时计算
            int comValue = 0;
            // Maps the bar type to its length in seconds: 60, 300, 900, 1800 or 3600; any other
            // type, day-based ones included, falls back to 60.
            if (kType == KLinesType.一分钟)
            {
                comValue = 60;
            }
            else if (kType == KLinesType.五分钟)
            {
                comValue = 300;
            }
            else if (kType == KLinesType.十五分钟)
            {
                comValue = 60 * 15;
            }
            else if (kType == KLinesType.三十分钟)
            {
                comValue = 60 * 30;
            }
            else if (kType == KLinesType.六十分钟)
            {
                comValue = 60 * 60;
            }
            else
            {
                comValue = 60;
            }

            KLineInfo modInfo = null;

            // The tick time is moved forward by comValue minus the value Util.GetModTime returns,
            // and the result becomes the bar's Time, so ticks in one period share one stamp; for a
            // five-minute bar, if GetModTime returns 120, the time moves on by 180 seconds.
            int modTime = Util.GetModTime((Int32)obj.Time, comValue);
            DateTime oldTime = Util.IntToDateTime((Int32)obj.Date, (Int32)obj.Time);
            oldTime = oldTime.AddSeconds(comValue - modTime);
            uint newTime = (uint)Util.TimeToInt(oldTime);

            // An empty list opens the first bar. Otherwise a bar belongs to the same period only
            // when its end stamp matches exactly; an out-of-order tick with an older stamp still
            // opens a new bar.
            if (baseList.Count == 0 || baseList.Last().Time != newTime)//新K线图
            {
                modInfo = new KLineInfo();
                modInfo.KLineType = kType;
                modInfo.ExchangeType = obj.ExchangeType;
                modInfo.Code = obj.Code;
                modInfo.TradingDate = obj.TradingDate;
                modInfo.Date = obj.Date;
                // The new bar takes the computed period stamp rather than the tick's own time, and
                // that stamp is what the match test above compares against on later calls.
                modInfo.Time = newTime;
                modInfo.OpenPx = obj.OpenPx;
                modInfo.HighPx = obj.HighPx;
                modInfo.LowPx = obj.LowPx;
                modInfo.ClosePx = obj.ClosePx;
                modInfo.BusinessAmount = obj.BusinessAmount;
                modInfo.BusinessBalance = obj.BusinessBalance;
                baseList.Add(modInfo);
                // Records what this source bar contributed, so a later update of the same source
                // bar can be netted out in the merge branch.
                if (IsCurrent)
                {
                    kFrontInfo.BusinessAmount = obj.BusinessAmount;
                    kFrontInfo.BusinessBalance = obj.BusinessBalance;
                    kFrontInfo.Time = obj.Time;
                }
            }
            else
            {
                // Merging keeps the bar's open, dates and time; it only widens high and low and
                // moves the close.
                modInfo = baseList.Last();
                if (obj.HighPx > modInfo.HighPx)
                {
                    modInfo.HighPx = obj.HighPx;
                }
                if (obj.LowPx < modInfo.LowPx)
                {
                    modInfo.LowPx = obj.LowPx;
                }
                modInfo.ClosePx = obj.ClosePx;
                if (IsCurrent)
                {
                    // A repeat of the same source time replaces its earlier amounts: with 500 in
                    // the bar, 100 of it from this source bar, and a new value of 150, the bar
                    // becomes 500 + 150 - 100 = 550. A different time is a new source bar, so its
                    // amounts are simply added.
                    if (kFrontInfo.Time == obj.Time)
                    {
                        modInfo.BusinessAmount = modInfo.BusinessAmount + obj.BusinessAmount - kFrontInfo.BusinessAmount;
                        modInfo.BusinessBalance = modInfo.BusinessBalance + obj.BusinessBalance - kFrontInfo.BusinessBalance;
                    }
                    else
                    {
                        modInfo.BusinessAmount = modInfo.BusinessAmount + obj.BusinessAmount;
                        modInfo.BusinessBalance = modInfo.BusinessBalance + obj.BusinessBalance;
                    }
                    // kFrontInfo must follow the latest source bar after every current-data merge,
                    // or the next repeat would subtract stale amounts.
                    kFrontInfo.BusinessAmount = obj.BusinessAmount;
                    kFrontInfo.BusinessBalance = obj.BusinessBalance;
                    kFrontInfo.Time = obj.Time;
                }
                else
                {
                    // Without IsCurrent there is no netting, so feeding the same source bar twice
                    // counts its amounts twice.
                    modInfo.BusinessAmount = modInfo.BusinessAmount + obj.BusinessAmount;
                    modInfo.BusinessBalance = modInfo.BusinessBalance + obj.BusinessBalance;
                }
            }
            return modInfo;
        }


        /// <summary>
        /// 日K线计算（日线，周线，月线，年线）
        /// </summary>
        public static KLineInfo CalculateDateKLineData(List<KLineInfo> baseList, KLinesType KLineType, KLineInfo kInfo, KLineInfo kFrontInfo)
        {
            KLineInfo modInfo = null;

            // An empty list counts as a new period, so the first bar takes the new-bar path.
            Boolean NewFlag = baseList.Count == 0;
            if (!NewFlag)
            {
                // The last bar's trading date and the incoming one are turned into dates to decide
                // whether the input starts a new period.
                modInfo = baseList[baseList.Count - 1];

                DateTime sTime = Util.IntToDate((Int32)modInfo.TradingDate);
                DateTime eTime = Util.IntToDate((Int32)kInfo.TradingDate);
                // Only week, day, month and year are checked; for any other type the list never
                // gains a second bar, and every input merges into the last one.
                if (KLineType == KLinesType.周线)
                {
                    // Starts a new week when the weekday goes backwards, for example from
                    // Friday to Monday, or when the two dates are seven or more days apart.
                    if ((int)(sTime.DayOfWeek) > (int)(eTime.DayOfWeek) || (eTime - sTime).TotalDays >= 7)
                    {
                        NewFlag = true;
                    }
                }
                else if (KLineType == KLinesType.日线)
                {
                    // Daily bars compare the raw Date values; an input with an equal or smaller
                    // Date merges into the last bar.
                    if (kInfo.Date > modInfo.Date)
                    {
                        NewFlag = true;
                    }
                }
                else if (KLineType == KLinesType.月线)
                {
                    // The year test catches the turn of the year, where the month goes from 12 to
                    // 1 and the month test alone would merge.
                    if (eTime.Month > sTime.Month || eTime.Year > sTime.Year)
                    {
                        NewFlag = true;
                    }
                }
                else if (KLineType == KLinesType.年线)
                {
                    if (eTime.Year > sTime.Year)
                    {
                        NewFlag = true;
                    }
                }
            }
            if (NewFlag)
            {
                modInfo = new KLineInfo();
                modInfo.KLineType = KLineType;
                modInfo.ExchangeType = kInfo.ExchangeType;
                modInfo.Code = kInfo.Code;
                modInfo.TradingDate = kInfo.TradingDate;
                modInfo.Date = kInfo.Date;
                modInfo.Time = kInfo.Time;
                modInfo.OpenPx = kInfo.OpenPx;
                modInfo.HighPx = kInfo.HighPx;
                modInfo.LowPx = kInfo.LowPx;
                modInfo.ClosePx = kInfo.ClosePx;
                modInfo.BusinessAmount = kInfo.BusinessAmount;
                modInfo.BusinessBalance = kInfo.BusinessBalance;
                baseList.Add(modInfo);
                // Only inputs on the current trading day seed kFrontInfo, matching the netting
                // done in the merge branch below.
                if (kInfo.TradingDate == KLineCacheManager.GetInstance().GetCurrentTradeDate())             //当前交易日
                {
                    kFrontInfo.BusinessAmount = kInfo.BusinessAmount;
                    kFrontInfo.BusinessBalance = kInfo.BusinessBalance;
                }
            }
            else
            {
                // Unlike the intraday path, merging moves the bar's dates and time forward to the
                // latest input, so the next call's period test compares against it.
                modInfo.TradingDate = kInfo.TradingDate;
                modInfo.Date = kInfo.Date;
                modInfo.Time = kInfo.Time;
                if (kInfo.HighPx > modInfo.HighPx)
                {
                    modInfo.HighPx = kInfo.HighPx;
                }
                if (kInfo.LowPx < modInfo.LowPx)
                {
                    modInfo.LowPx = kInfo.LowPx;
                }
                modInfo.ClosePx = kInfo.ClosePx;
                if (kInfo.TradingDate == KLineCacheManager.GetInstance().GetCurrentTradeDate())             //当前交易日
                {
                    // The day's earlier contribution in kFrontInfo is subtracted before the new
                    // one is added: a week at 3000 that holds today's earlier 200 becomes 3060
                    // when today's value is 260.
                    modInfo.BusinessAmount = modInfo.BusinessAmount + kInfo.BusinessAmount - kFrontInfo.BusinessAmount;
                    modInfo.BusinessBalance = modInfo.BusinessBalance + kInfo.BusinessBalance - kFrontInfo.BusinessBalance;

                    kFrontInfo.BusinessAmount = kInfo.BusinessAmount;
                    kFrontInfo.BusinessBalance = kInfo.BusinessBalance;
                }
                else
                {
                    // Past days are added with no netting, so each must be passed only once.
                    modInfo.BusinessAmount = modInfo.BusinessAmount + kInfo.BusinessAmount;
                    modInfo.BusinessBalance = modInfo.BusinessBalance + kInfo.BusinessBalance;
                }
            }
            return modInfo;
        }

    }
}
