using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    public class WorkingDateHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetTimeSpan(TimeSpan tsStart, TimeSpan tsEnd, IList<TradeSection> tradeSections)
        {
            // A reversed window yields zero rather than a negative span.
            if (tsStart > tsEnd)
            {
                return new TimeSpan(0);
            }

            List<TimeSpan> lStarts = new List<TimeSpan>();
            List<TimeSpan> lEnds = new List<TimeSpan>();

            foreach (var ts in tradeSections)
            {                
                //设置起始和结束时间
                string strOpenTime = ts.OpenTime.ToString().PadLeft(4, '0');
                string strCloseTime = ts.CloseTime.ToString().PadLeft(4, '0');

                TimeSpan ts1 = new TimeSpan(int.Parse(strOpenTime.Substring(0, 2)), int.Parse(strOpenTime.Substring(2)), 0);
                TimeSpan ts2 = new TimeSpan(int.Parse(strCloseTime.Substring(0, 2)), int.Parse(strCloseTime.Substring(2)), 0);

                // A section that lies entirely before the start or after the end adds nothing to
                // the total.
                if (tsStart > ts2 || tsEnd < ts1)
                {
                    continue;
                }
                
                // Clip the section to the requested window. A section that lies fully inside the
                // window is kept whole.
                if (tsStart >= ts1 && tsStart <= ts2)
                {
                    ts1 = tsStart;
                }

                if (tsEnd <= ts2 && tsEnd >= ts1)
                {
                    ts2 = tsEnd;
                }

                lStarts.Add(ts1);
                lEnds.Add(ts2);
            }

            TimeSpan result = new TimeSpan(0);
            // The starts and ends lists are filled in pairs, so index i always refers to the same
            // section.
            for(int i = 0; i < lStarts.Count; i++)
            {
                result = result + (lEnds[i] - lStarts[i]);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetTimeSpan(TimeSpan tsStart, TimeSpan tsEnd, TimeSpan time_start, TimeSpan time_end)
        {
            if (tsStart > tsEnd)
            {
                return new TimeSpan(0);
            }

            if (tsEnd < time_start)
            {
                return new TimeSpan(0);
            }

            if (tsStart > time_end)
            {
                return new TimeSpan(0);
            }

            // The window is clipped to the single session, so time outside it is not counted. For
            // example, 09:00–10:00 against a 09:30–15:00 session gives 30 minutes.
            if (tsStart >= time_start && tsStart <= time_end)
            {
                time_start = tsStart;
            }

            if (tsEnd <= time_end && tsEnd >= time_start)
            {
                time_end = tsEnd;
            }

            return time_end - time_start;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetTimeSpan(TimeSpan tsStart, TimeSpan tsEnd, TimeSpan time_start, TimeSpan time_end, TimeSpan time_start2, TimeSpan time_end2)
        {
            // Each branch moves the start of one or both sessions so the time before tsStart drops
            // out of the sum. A session that has already passed collapses to zero length, because
            // its start is set equal to its end. A tsStart before the first session leaves both
            // sessions whole.
            if (tsStart >= time_start)
            {
                if (tsStart >= time_start && tsStart <= time_end)
                {
                    time_start = tsStart;
                }
                else if(tsStart > time_end && tsStart < time_start2)
                {
                    time_start = time_end;
                }
                else if(tsStart >= time_start2 && tsStart <= time_end2)
                {
                    time_start = time_end;
                    time_start2 = tsStart;
                }
                else if(tsStart > time_end2)
                {
                    time_start = time_end;
                    time_start2 = time_end2;
                }
            }
            
            // Ending before the first session opens collapses both sessions to zero length. Ending
            // inside the first session drops the second session.
            if(tsEnd < time_start)
            {
                time_end = time_start;
                time_end2 = time_start2;
            }
            else if(tsEnd >= time_start && tsEnd <= time_end)
            {
                time_end = tsEnd;
                time_end2 = time_start2;
            }
            else if(tsEnd > time_end && tsEnd < time_start2)
            {
                time_end2 = time_start2;
            }
            else if (tsEnd >= time_start2 && tsEnd <= time_end2)
            {
                time_end2 = tsEnd;
            }

            // Two sessions give two clipped lengths; the gap between them is never counted.
            return (time_end - time_start) + (time_end2 - time_start2);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetDateTimeSpan(DateTime dtStart, DateTime dtEnd, TimeSpan time_start, TimeSpan time_end, List<int> nonTradingDays)
        {
            //如果只是一天之内
            if (dtStart.Date == dtEnd.Date)
            {
                if (IsWorkDay(dtStart, nonTradingDays))
                {
                    return GetTimeSpan(dtStart.TimeOfDay, dtEnd.TimeOfDay, time_start, time_end);
                }
                else
                {
                    return new TimeSpan(0);
                }
            }

            //获取天数
            double span = dtEnd.Date.Subtract(dtStart.Date).TotalDays - 1;

            //获得起始日时间段
            TimeSpan ts1;

            if (IsWorkDay(dtStart, nonTradingDays))
            {
                // A TimeSpan of 23:59:60 normalises to exactly 24:00:00, so this counts from the
                // start time to the end of the day without losing the last second.
                ts1 = GetTimeSpan(dtStart.TimeOfDay, new TimeSpan(23, 59, 60), time_start, time_end);
            }
            else
            {
                ts1 = new TimeSpan(0);
            }

            //获取结束日时间段
            TimeSpan ts2;
            if (IsWorkDay(dtEnd, nonTradingDays))
            {
                ts2 = GetTimeSpan(new TimeSpan(0, 0, 0), dtEnd.TimeOfDay, time_start, time_end);
            }
            else
            {
                ts2 = new TimeSpan(0);
            }

            //求起始日时间段与结束日时间段之和
            TimeSpan result = ts1 + ts2;

            //求每天时间段
            TimeSpan day_Span = time_end - time_start;

            //计算过程中结束天段
            for (int i = 1; i <= span; i++)
            {
                // Each middle day adds a full session only if it is a trading day.
                if (!IsWorkDay(dtStart.AddDays(i), nonTradingDays))
                {
                    continue;
                }

                result = result + day_Span;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetDateTimeSpan(DateTime dtStart, DateTime dtEnd, TimeSpan time_start, TimeSpan time_end, TimeSpan time_start2, TimeSpan time_end2, List<int> nonTradingDays)
        {
            //如果只是一天之内
            if (dtStart.Date == dtEnd.Date)
            {
                if (IsWorkDay(dtStart, nonTradingDays))
                {
                    return GetTimeSpan(dtStart.TimeOfDay, dtEnd.TimeOfDay, time_start, time_end, time_start2, time_end2);
                }
                else
                {
                    return new TimeSpan(0);
                }        
            }

            //获取天数
            double span = dtEnd.Date.Subtract(dtStart.Date).TotalDays - 1;

            //获得起始日时间段
            TimeSpan ts1;

            if (IsWorkDay(dtStart, nonTradingDays))
            {
                ts1 = GetTimeSpan(dtStart.TimeOfDay, new TimeSpan(23, 59, 60), time_start, time_end, time_start2, time_end2);
            }
            else
            {
                ts1 = new TimeSpan(0);
            }

            //获取结束日时间段
            TimeSpan ts2;
            if (IsWorkDay(dtEnd, nonTradingDays))
            {
                ts2 = GetTimeSpan(new TimeSpan(0, 0, 0), dtEnd.TimeOfDay, time_start, time_end, time_start2, time_end2);
            }
            else
            {
                ts2 = new TimeSpan(0);
            }

            //求起始日时间段与结束日时间段之和
            TimeSpan result = ts1 + ts2;
            
            //求每天时间段
            TimeSpan day_Span = GetTimeSpan(new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 60), time_start, time_end, time_start2, time_end2);

            //计算过程中结束天段
            for (int i = 1; i <= span; i++)
            {
                //过滤非工作日
                if(!IsWorkDay(dtStart.AddDays(i), nonTradingDays))
                {
                    continue;
                }
                
                result = result + day_Span;
            }

            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetDateTimeSpan(DateTime dtStart, DateTime dtEnd, IList<TradeSection> tradeSections, List<int> nonTradingDays)
        {
            //如果只是一天之内
            if (dtStart.Date == dtEnd.Date)
            {
                if (IsWorkDay(dtStart, nonTradingDays))
                {
                    return GetTimeSpan(dtStart.TimeOfDay, dtEnd.TimeOfDay, tradeSections);
                }
                else
                {
                    return new TimeSpan(0);
                }
            }

            //获取天数
            double span = dtEnd.Date.Subtract(dtStart.Date).TotalDays - 1;

            //获得起始日时间段
            TimeSpan ts1;

            if (IsWorkDay(dtStart, nonTradingDays))
            {
                ts1 = GetTimeSpan(dtStart.TimeOfDay, new TimeSpan(23, 59, 60), tradeSections);
            }
            else
            {
                ts1 = new TimeSpan(0);
            }

            //获取结束日时间段
            TimeSpan ts2;
            if (IsWorkDay(dtEnd, nonTradingDays))
            {
                ts2 = GetTimeSpan(new TimeSpan(0, 0, 0), dtEnd.TimeOfDay, tradeSections);
            }
            else
            {
                ts2 = new TimeSpan(0);
            }

            //求起始日时间段与结束日时间段之和
            TimeSpan result = ts1 + ts2;

            //求每天时间段
            TimeSpan day_Span = GetTimeSpan(new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 60), tradeSections);

            //计算过程中结束天段
            for (int i = 1; i <= span; i++)
            {
                if (!IsWorkDay(dtStart.AddDays(i), nonTradingDays))
                {
                    continue;
                }

                result = result + day_Span;
            }

            return result;
        }

        /// <summary>
        /// 判断日期是否为工作日
        /// </summary>
        /// <param name="nonTradingDays">非交易日</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWorkDay(DateTime dt, List<int> nonTradingDays)
        {
            //如果没有非交易日数据则判断是否为周末，周末为非工作日
            if (nonTradingDays.Count() == 0)
            {
                // With no holiday list, only Saturday and Sunday are non-trading.
                if (dt.DayOfWeek == DayOfWeek.Sunday || dt.DayOfWeek == DayOfWeek.Saturday)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // When a list is given, weekends are not checked. Only dates in the list, compared
                // as yyyyMMdd integers, are non-trading.
                return !nonTradingDays.Exists(c => c == int.Parse(dt.Date.ToString("yyyyMMdd")));
            }
        }

        /// <summary>
        /// 根据时间跨度计算时间
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="exTimeSpan">交易时间跨度</param>
        /// <param name="time_start">上午交易开始时间</param>
        /// <param name="time_end">下午交易结束时间</param>
        /// <param name="nonTradingDays">非交易日</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetDateTime(DateTime startDate, TimeSpan exTimeSpan, TimeSpan time_start, TimeSpan time_end, List<int> nonTradingDays)
        {   
            // The original duration is kept for the case where it ends on the first trading day.
            TimeSpan temp = exTimeSpan;

            //获取起行起始日
            while(!IsWorkDay(startDate, nonTradingDays))
            {
                startDate = startDate.AddDays(1).Date + time_start;
            }

            //当起始日时间小于上午交易开始时间
            if(startDate.TimeOfDay < time_start)
            {
                //设置为上午开盘时间
                startDate = startDate - startDate.TimeOfDay + time_start;
            }
            
            //当起始日时间大于下午交易结束时间
            if(startDate.TimeOfDay > time_end)
            {
                //日期推迟一天，直到获取为工作日
                startDate = startDate.AddDays(1);                
                // After moving to the next day, the time is reset to the open. The date is then
                // rolled past any non-trading days.
                startDate = startDate - startDate.TimeOfDay + time_start;

                while (!IsWorkDay(startDate, nonTradingDays))
                {
                    startDate = startDate.AddDays(1);
                }
            }

            //计算起始日实际交易时间
            TimeSpan ts = GetTimeSpan(startDate.TimeOfDay, time_end, time_start, time_end);

            //设置时间跨度为剩余时间跨度
            exTimeSpan = exTimeSpan - ts;

            //如果跨度小于0
            if (exTimeSpan < new TimeSpan(0))
            {
                return startDate + temp;
            }

            //计算交易时间段长度
            TimeSpan ts2 = time_end - time_start;

            //跳过非工作日
            while (true)
            {
                startDate = startDate.AddDays(1);
                if (IsWorkDay(startDate, nonTradingDays))
                {
                    // Whole sessions are consumed one trading day at a time. The loop stops on the
                    // day where the remaining duration fits within one session.
                    if (exTimeSpan > ts2)
                    {
                        exTimeSpan = exTimeSpan - ts2;
                        
                        if (exTimeSpan <= new TimeSpan(0))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                
            }

            //将时间设置为开盘时间
            startDate = startDate - startDate.TimeOfDay + time_start;

            //设置时间
            return startDate + exTimeSpan;
        }

        /// <summary>
        /// 获取日期差
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDateSpan(DateTime start, DateTime end, List<int> nonTradingDays)
        {
            //计算天数跨度
            TimeSpan ts = end - start;
            // This is an inclusive day count. For example, Monday 00:00 to Sunday 00:00 is
            // floor(6) + 1 = 7.
            int result_span = (int)Math.Floor(ts.TotalDays) + 1;
            int intExtra = 0;

            //如果非交易日不为空，则按照每日分析，休市日与非交易日相同
            if (nonTradingDays.Count > 0)
            {
                //在非交易日存在的情况下，统计出过滤的天数，最后减去过滤掉的天数
                int non = nonTradingDays.Count(d => d >= int.Parse(start.Date.ToString("yyyyMMdd")) && d <= int.Parse(end.Date.ToString("yyyyMMdd")));

                intExtra = result_span - non;   
            }
            else
            {
                //按照一周7天分析，周六日和节假日视为休市
                int week = result_span / 7;
                int left = result_span % 7;

                if (left == 0)
                {
                    intExtra = result_span - week * 2;
                }
                else
                {
                    int dayOfWeek = 0; //起始日
                    int extra = 0; //额外减的天数

                    // Maps the start weekday to 1 (Monday) through 7 (Sunday) so it can be tested
                    // together with the leftover day count.
                    switch (start.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            dayOfWeek = 1; break;
                        case DayOfWeek.Tuesday:
                            dayOfWeek = 2; break;
                        case DayOfWeek.Wednesday:
                            dayOfWeek = 3; break;
                        case DayOfWeek.Thursday:
                            dayOfWeek = 4; break;
                        case DayOfWeek.Friday:
                            dayOfWeek = 5; break;
                        case DayOfWeek.Saturday:
                            dayOfWeek = 6; break;
                        case DayOfWeek.Sunday:
                            dayOfWeek = 7; break;
                        default: break;
                    }

                    // These conditions decide how many weekend days fall among the leftover days.
                    // The second test runs after the first, so when both match, it overrides the
                    // first.
                    if (dayOfWeek == 6 && left >= 2 || dayOfWeek == 7 && left >= 1 || dayOfWeek == 5 && left >= 3 || dayOfWeek == 4 && left >= 4 || dayOfWeek == 3 && left >= 5 || dayOfWeek == 2 && left >= 6 || dayOfWeek == 1 && left >= 7)
                    {
                        extra = 2;
                    }

                    if (dayOfWeek == 6 && left == 1 || dayOfWeek == 7 && left >= 1 || dayOfWeek == 5 && left == 2 || dayOfWeek == 4 && left == 3 || dayOfWeek == 3 && left == 4 || dayOfWeek == 2 && left == 5 || dayOfWeek == 1 && left == 6)
                    {
                        extra = 1;
                    }

                    intExtra = result_span - (week * 2) - extra;
                }
            }

            return intExtra;
        }
    }
}
