/*
 * Turns a requested time range into a bar offset and a bar count for K-line requests.
 * CalculateSpanBetweenDates parses and checks both ends of the range. For day, week, month and max
 * types it counts trading days through WorkingDateHelper.GetDateSpan. For minute types it measures
 * trading time through WorkingDateHelper.GetDateTimeSpan, using either the given trade sections or
 * fixed 9:30–11:30 and 13:00–15:00 sessions. In both paths, count covers the requested range and
 * start covers the trading time between the range's end and now. GetKlineCount counts bars from a
 * start time up to now and returns no offset.
 */
using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using System;
using System.Collections.Generic;
using System.Globalization;


namespace KLineTiming
{
    /// <summary>
    /// K线位置帮助类
    /// </summary>
    internal class KLineSpanCalculator
    {
        /// <summary>
        /// start and count are passed by ref, so a kType that no switch case handles leaves the
        /// caller's values as they were; begDate and endDate hand back the parsed times.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CalculateSpanBetweenDates(KType kType, long begTime, long endTime, string code, List<int> workingdate, IList<TradeSection> tradeSections, ref int start, ref int count, out DateTime begDate, out DateTime endDate)
        {
            // now is read once, so every comparison and span below uses the same instant.
            DateTime now = DateTime.Now;

            string[] format = { "yyyyMMddHHmm" };

            // Shorter inputs are padded on the right with zeros, so an 8-digit day value parses as
            // midnight of that day; a value longer than 12 digits is not cut and fails to parse,
            // which throws.
            if (!DateTime.TryParseExact(begTime.ToString().PadRight(12, '0'), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out begDate))
            {
                throw new Exception("不合法的开始时间");
            }

            if (!DateTime.TryParseExact(endTime.ToString().PadRight(12, '0'), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate))
            {
                throw new Exception("不合法的结束时间");
            }

            // A begin equal to the end passes this check.
            if (endDate < begDate)
            {
                throw new Exception("结束时间不可小于起始时间");
            }

            // Rejecting any end later than the clock lets the code below assume endDate <= now.
            if (endDate > now)
            {
                throw new Exception("结束时间不可大于当前时间");
            }



            // Relies on enum order: every KType at or after KTYPE_DAY is counted in trading days,
            // and the rest go on to the minute-bar branch.
            if (kType >= KType.KTYPE_DAY)
            {
                int n1 = 0;
                int n2 = 0;

                //结束时间大于等于今天的时候
                if (endDate.Date >= now.Date)
                {
                    // When the range ends today there are no trading days between the end and now,
                    // so the base for the offset stays zero.
                    n2 = 0;

                    if (endDate.Date > now.Date)
                    {
                        endDate = now.Date;
                    }

                    // n1 is the number of trading days from begin to end, as GetDateSpan counts
                    // them against the workingdate list.
                    n1 = WorkingDateHelper.GetDateSpan(begDate, endDate, workingdate);
                }
                else if (endDate.Date < now.Date)//结束时间小于今天
                {
                    // n2 counts trading days from begin to now, so n2 - n1 is the number of
                    // trading days after the range.
                    n2 = WorkingDateHelper.GetDateSpan(begDate, now, workingdate);
                    n1 = WorkingDateHelper.GetDateSpan(begDate, endDate, workingdate);
                }

                switch (kType)
                {
                    case KType.KTYPE_DAY:
                        // One bar per trading day: count is the number of days in the range and
                        // start the number of days after it.
                        count = n1;
                        start = n2 - count;
                        break;
                    case KType.KTYPE_WEEK:
                        // A week is taken as 5 trading days; count rounds up so a partial week
                        // still gets a bar, e.g. n1 = 12 gives ceil(2.4) = 3.
                        count = (int)Math.Ceiling(n1 / 5.0);
                        // The subtraction happens before dividing, so n2=30 and n1=12 give
                        // floor(18/5)=3.
                        start = (int)Math.Floor((n2 - n1) / 5.0);
                        break;
                    case KType.KTYPE_MONTH:
                        // A month is taken as 20 trading days, e.g. n1 = 21 gives count ceil(1.05)
                        // = 2, and n2 - n1 = 45 gives start floor(2.25) = 2.
                        count = (int)Math.Ceiling(n1 / 20.0);
                        start = (int)Math.Floor((n2 - n1) / 20.0);
                        break;
                    case KType.KTYPE_MAX:
                        count = n1;
                        start = n2 - count;
                        break;
                }

                // Day-level types return here and never reach the session logic below.
                return;
            }

            // These default sessions are used whenever tradeSections is null.
            var amStart = new TimeSpan(9, 30, 0);
            var amEnd = new TimeSpan(11, 30, 0);
            var pmStart = new TimeSpan(13, 0, 0);
            var pmEnd = new TimeSpan(15, 0, 0);


            TimeSpan ts1;
            TimeSpan ts2;

            // Four cases set ts1, the trading time covered by the request, and ts2, the trading
            // time after it up to now; when the range ends today, ts1 runs to now and ts2 is zero.
            if (begDate.Date == now.Date && endDate.Date == now.Date)
            {
                if (tradeSections != null)
                {
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, now, tradeSections, workingdate);
                }
                else
                {
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, now, amStart, amEnd, pmStart, pmEnd, workingdate);
                }
                ts2 = new TimeSpan();
            }
            else if (begDate.Date == endDate.Date)
            {
                if (tradeSections != null)
                {
                    // endDate.AddDays(1) is exactly 24 hours later and keeps endDate's time of
                    // day, so ts1 stops and ts2 starts at that same point.
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, endDate.AddDays(1), tradeSections, workingdate);
                    ts2 = WorkingDateHelper.GetDateTimeSpan(endDate.AddDays(1), now, tradeSections, workingdate);
                }
                else
                {
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, endDate.AddDays(1), amStart, amEnd, pmStart, pmEnd, workingdate);
                    ts2 = WorkingDateHelper.GetDateTimeSpan(endDate.AddDays(1), now, amStart, amEnd, pmStart, pmEnd, workingdate);
                }
            }
            else if (begDate.Date < now.Date && endDate.Date == now.Date)
            {
                if (tradeSections != null)
                {
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, now, tradeSections, workingdate);
                }
                else
                {
                    ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, now, amStart, amEnd, pmStart, pmEnd, workingdate);
                }
                ts2 = new TimeSpan();
            }
            else if (tradeSections != null)
            {
                // A range of several days that ended before today is split at endDate plus one
                // day, the same way as the single-day case.
                ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, endDate.AddDays(1), tradeSections, workingdate); ;
                ts2 = WorkingDateHelper.GetDateTimeSpan(endDate.AddDays(1), now, tradeSections, workingdate); ;
            }
            else
            {
                ts1 = WorkingDateHelper.GetDateTimeSpan(begDate, endDate.AddDays(1), amStart, amEnd, pmStart, pmEnd, workingdate);
                ts2 = WorkingDateHelper.GetDateTimeSpan(endDate.AddDays(1), now, amStart, amEnd, pmStart, pmEnd, workingdate);
            }


            // count rounds up so partial bars inside the range are included, while start rounds
            // down; e.g. for 5-minute bars, ts1 = 47 minutes gives ceil(9.4) = 10 and ts2 = 62
            // minutes gives floor(12.4) = 12.
            switch (kType)
            {
                case KType.KTYPE_MINUTE1:
                    count = (int)Math.Ceiling(ts1.TotalMinutes);
                    start = (int)Math.Floor(ts2.TotalMinutes);
                    break;
                case KType.KTYPE_MINUTE5:
                    count = (int)Math.Ceiling(ts1.TotalMinutes / 5);
                    start = (int)Math.Floor(ts2.TotalMinutes / 5);
                    break;
                case KType.KTYPE_MINUTE15:
                    count = (int)Math.Ceiling(ts1.TotalMinutes / 15);
                    start = (int)Math.Floor(ts2.TotalMinutes / 15);
                    break;
                case KType.KTYPE_MINUTE30:
                    count = (int)Math.Ceiling(ts1.TotalMinutes / 30);
                    start = (int)Math.Floor(ts2.TotalMinutes / 30);
                    break;
                case KType.KTYPE_MINUTE60:
                    // Hour-based types divide TotalHours instead of minutes; 90 trading minutes
                    // give count ceil(1.5) = 2 for 60-minute bars.
                    count = (int)Math.Ceiling(ts1.TotalHours);
                    start = (int)Math.Floor(ts2.TotalHours);
                    break;
                case KType.KTYPE_MINUTE120:
                    count = (int)Math.Ceiling(ts1.TotalHours / 2);
                    start = (int)Math.Floor(ts2.TotalHours / 2);
                    break;
            }
        }


        /// <summary>
        /// Counts bars from begTime up to now and returns the parsed start in finalBegDate; there
        /// is no end time and no check against now, and week, month and minute results round down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void GetKlineCount(KType kType, long begTime, int code, List<int> workingdate, ref int count, out DateTime finalBegDate)
        {
            DateTime now = DateTime.Now;

            string[] format = { "yyyyMMddHHmm" };

            // Pads with zeros the same way as CalculateSpanBetweenDates, so an 8-digit value means
            // midnight and a value over 12 digits throws.
            if (!DateTime.TryParseExact(begTime.ToString().PadRight(12, '0'), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out finalBegDate))
            {
                throw new Exception("不合法的开始时间");
            }

            // Day-level types count trading days from the start to now with the same GetDateSpan
            // used above.
            if (kType >= KType.KTYPE_DAY)
            {
                //计划开始时间和结束时间之间有多少个交易日，不包括周末和节假日
                int n1 = WorkingDateHelper.GetDateSpan(finalBegDate, now, workingdate);

                switch (kType)
                {
                    case KType.KTYPE_DAY:
                        count = n1;
                        break;
                    case KType.KTYPE_WEEK:
                        // Here weeks and months round down instead of up, e.g. n1 = 12 gives
                        // floor(2.4) = 2 weeks.
                        count = (int)Math.Floor(n1 / 5.0);
                        break;
                    case KType.KTYPE_MONTH:
                        count = (int)Math.Floor(n1 / 20.0);
                        break;
                    case KType.KTYPE_MAX:
                        count = n1;
                        break;
                }

                return;
            }

            // Only the fixed default sessions are used here; this method takes no trade section
            // list.
            var amStart = new TimeSpan(9, 30, 0);
            var amEnd = new TimeSpan(11, 30, 0);
            var pmStart = new TimeSpan(13, 0, 0);
            var pmEnd = new TimeSpan(15, 0, 0);


            // tSpan is the trading time from the start to now within those sessions.
            TimeSpan tSpan = WorkingDateHelper.GetDateTimeSpan(finalBegDate, now, amStart, amEnd, pmStart, pmEnd, workingdate); ;

            switch (kType)
            {
                case KType.KTYPE_MINUTE1:
                    count = (int)Math.Floor(tSpan.TotalMinutes);
                    break;
                case KType.KTYPE_MINUTE5:
                    count = (int)Math.Floor(tSpan.TotalMinutes / 5);
                    break;
                case KType.KTYPE_MINUTE15:
                    count = (int)Math.Floor(tSpan.TotalMinutes / 15);
                    break;
                case KType.KTYPE_MINUTE30:
                    count = (int)Math.Floor(tSpan.TotalMinutes / 30);
                    break;
                case KType.KTYPE_MINUTE60:
                    // Every case floors, so 119 trading minutes give 1 bar for 60-minute bars and
                    // floor(0.99) = 0 for 120-minute bars.
                    count = (int)Math.Floor(tSpan.TotalHours);
                    break;
                case KType.KTYPE_MINUTE120:
                    count = (int)Math.Floor(tSpan.TotalHours / 2);
                    break;
            }
        }
    }
}
