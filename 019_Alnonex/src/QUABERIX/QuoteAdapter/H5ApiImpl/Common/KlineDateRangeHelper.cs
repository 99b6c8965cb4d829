/*
 * Turns a requested K-line time range into a bar count and a backward offset counted from the
 * current local time. Start and end values are parsed as yyyyMMddHHmm and checked, then one of two
 * paths is taken. For daily and longer periods it counts trading days with
 * WorkingDateHelper.GetDateSpan and scales them by fixed days per bar. For intraday periods it
 * measures session time with GetDateTimeSpan, using the given trade sections or a fixed
 * two-session day, and divides by the bar length. CaculateOffSet does only the offset half for a
 * start date, and both methods read DateTime.Now themselves.
 */
using Alnonex.Framework.Communication;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
	internal class KlineDateRangeHelper
	{
		/// <summary>
		/// Outputs go into ref offset and dataCount, and an unmatched period leaves both unchanged.
		/// startDt and endDt receive the parsed bounds, with endDt possibly clamped.
		/// </summary>
		public static void ValidateDateRange(KType period, long startDate, long endDate, string marketCode, List<int> nonTradingDays, IList<QUABERIX.Common.Models.TradeSection> tradeSections, ref int offset, ref int dataCount, out DateTime startDt, out DateTime endDt)
		{
			// Read once, so every comparison and span in this call uses the same instant.
			DateTime now = DateTime.Now;
			string[] formats = new string[]
			{
				"yyyyMMddHHmm"
			};
			// Padding lets a date-only value parse too: an eight-digit yyyyMMdd gets four zeros
			// appended and means midnight. Any value whose padded text is not a valid yyyyMMddHHmm
			// throws.
			if (!DateTime.TryParseExact(startDate.ToString().PadRight(12, '0'), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDt))
			{
				throw new Exception("startDate 参数格式不正确");
			}
			if (!DateTime.TryParseExact(endDate.ToString().PadRight(12, '0'), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDt))
			{
				throw new Exception("endDate 参数格式不正确");
			}
			// An equal start and end passes these checks.
			if (endDt < startDt)
			{
				throw new Exception("结束日期小于起始日期,参数格式不正确");
			}
			// An end later than the current time is rejected, not clamped.
			if (endDt > now)
			{
				throw new Exception("结束日期超过最新日期,参数格式不正确");
			}
			// This split relies on the enum order, where daily and longer kinds compare at or
			// above KTYPE_DAY and intraday kinds below it.
			if (period >= KType.KTYPE_DAY)
			{
				int tradingDaysToEnd = 0;
				int tradingDaysToNow = 0;
				// When the range ends today, no trading days follow it, so tradingDaysToNow is
				// zero.
				if (endDt.Date >= now.Date)
				{
					tradingDaysToNow = 0;
					if (endDt.Date > now.Date)
					{
						endDt = now.Date;
					}
					tradingDaysToEnd = WorkingDateHelper.GetDateSpan(startDt, endDt, nonTradingDays);
				}
				else if (endDt.Date < now.Date)
				{
					// tradingDaysToNow counts trading days from start to now and tradingDaysToEnd those from start to end,
					// so their difference is the number of bars after the range.
					tradingDaysToNow = WorkingDateHelper.GetDateSpan(startDt, now, nonTradingDays);
					tradingDaysToEnd = WorkingDateHelper.GetDateSpan(startDt, endDt, nonTradingDays);
				}
				switch (period)
				{
				case KType.KTYPE_DAY:
					// For daily bars, one trading day is one bar.
					dataCount = tradingDaysToEnd;
					offset = tradingDaysToNow - dataCount;
					return;
				case KType.KTYPE_WEEK:
					// Weeks and months are estimated as 5 and 20 trading days. For example, tradingDaysToEnd=12
					// and tradingDaysToNow=30 give dataCount 3 and offset floor(18/5)=3. Rounding the count up
					// and the offset down keeps the edge bars inside the request.
					dataCount = (int)Math.Ceiling((double)tradingDaysToEnd / 5.0);
					offset = (int)Math.Floor((double)(tradingDaysToNow - tradingDaysToEnd) / 5.0);
					return;
				case KType.KTYPE_MONTH:
					// This uses the same rounding as the week case, with 20 trading days per
					// month. For example, 45 days in range and 70 up to now give dataCount 3 and
					// offset floor(25/20)=1.
					dataCount = (int)Math.Ceiling((double)tradingDaysToEnd / 20.0);
					offset = (int)Math.Floor((double)(tradingDaysToNow - tradingDaysToEnd) / 20.0);
					return;
				// KTYPE_MAX is counted one bar per trading day, the same as daily.
				case KType.KTYPE_MAX:
					dataCount = tradingDaysToEnd;
					offset = tradingDaysToNow - dataCount;
					return;
				default:
					return;
				}
			}
			else
			{
				// These are the fallback sessions, used only when tradeSections is null:
				// 09:30–11:30 and 13:00–15:00, four hours a day.
				TimeSpan amStartTs = new TimeSpan(9, 30, 0);
				TimeSpan amEndTs = new TimeSpan(11, 30, 0);
				TimeSpan pmStartTs = new TimeSpan(13, 0, 0);
				TimeSpan pmEndTs = new TimeSpan(15, 0, 0);
				TimeSpan offsetSpan;
				TimeSpan countSpan;
				// The four branches choose where counting stops and whether any session time lies
				// after the range. A range that reaches today counts up to now and has zero
				// offset.
				if (startDt.Date == now.Date && endDt.Date == now.Date)
				{
					if (tradeSections != null)
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, now, tradeSections, nonTradingDays);
					}
					else
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, now, amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
					}
					offsetSpan = new TimeSpan(0L);
				}
				else if (startDt.Date == endDt.Date)
				{
					// For a single past day, counting runs to the following midnight, so the whole
					// last day is included no matter what time endDt carries.
					if (tradeSections != null)
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, endDt.Date.AddDays(1.0), tradeSections, nonTradingDays);
						// The offset is measured from the day after endDt, so a one-day range
						// skips only the sessions after that day. Bars inside it count toward
						// dataCount through the span to the start of the next day.
						offsetSpan = WorkingDateHelper.GetDateTimeSpan(endDt.Date.AddDays(1.0), now, tradeSections, nonTradingDays);
					}
					else
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, endDt.Date.AddDays(1.0), amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
						offsetSpan = WorkingDateHelper.GetDateTimeSpan(endDt.Date.AddDays(1.0), now, amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
					}
				}
				else if (startDt.Date < now.Date && endDt.Date == now.Date)
				{
					// A range that began earlier but ends today also counts up to now, with
					// nothing after it to skip.
					if (tradeSections != null)
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, now, tradeSections, nonTradingDays);
					}
					else
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, now, amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
					}
					offsetSpan = new TimeSpan(0L);
				}
				else
				{
					// A multi-day range ending before today counts through the end of endDt's day.
					// The offset covers everything from the next midnight up to now.
					if (tradeSections != null)
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, endDt.Date.AddDays(1.0), tradeSections, nonTradingDays);
						offsetSpan = WorkingDateHelper.GetDateTimeSpan(endDt.Date.AddDays(1.0), now, tradeSections, nonTradingDays);
					}
					else
					{
						countSpan = WorkingDateHelper.GetDateTimeSpan(startDt, endDt.Date.AddDays(1.0), amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
						offsetSpan = WorkingDateHelper.GetDateTimeSpan(endDt.Date.AddDays(1.0), now, amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
					}
				}
				// Counts round up and offsets round down. For example, a 62-minute countSpan on
				// MINUTE15 gives dataCount ceil(4.13)=5, and a 62-minute offsetSpan gives offset
				// 4.
				switch (period)
				{
				case KType.KTYPE_MINUTE1:
					dataCount = (int)Math.Ceiling(countSpan.TotalMinutes);
					offset = (int)Math.Floor(offsetSpan.TotalMinutes);
					return;
				case KType.KTYPE_MINUTE5:
					dataCount = (int)Math.Ceiling(countSpan.TotalMinutes / 5.0);
					offset = (int)Math.Floor(offsetSpan.TotalMinutes / 5.0);
					return;
				case KType.KTYPE_MINUTE15:
					dataCount = (int)Math.Ceiling(countSpan.TotalMinutes / 15.0);
					offset = (int)Math.Floor(offsetSpan.TotalMinutes / 15.0);
					return;
				case KType.KTYPE_MINUTE30:
					dataCount = (int)Math.Ceiling(countSpan.TotalMinutes / 30.0);
					offset = (int)Math.Floor(offsetSpan.TotalMinutes / 30.0);
					return;
				case KType.KTYPE_MINUTE60:
					// Hourly bars divide by whole hours. A full fallback day of four session hours
					// gives four MINUTE60 bars or two MINUTE120 bars.
					dataCount = (int)Math.Ceiling(countSpan.TotalHours);
					offset = (int)Math.Floor(offsetSpan.TotalHours);
					return;
				case KType.KTYPE_MINUTE120:
					dataCount = (int)Math.Ceiling(countSpan.TotalHours / 2.0);
					offset = (int)Math.Floor(offsetSpan.TotalHours / 2.0);
					return;
				// Daily and longer kinds cannot reach this switch, so they never arrive here.
				default:
					return;
				}
			}
		}
		/// <summary>
		/// Computes only the offset from stateDate to now. dataCount comes in as a plain value and
		/// is not written back.
		/// </summary>
		public static void CaculateOffSet(KType period, long stateDate, int dataCount, List<int> nonTradingDays, ref int offset, out DateTime startDt)
		{
			DateTime now = DateTime.Now;
			string[] formats = new string[]
			{
				"yyyyMMddHHmm"
			};
			// Parsing follows the same padded yyyyMMddHHmm rule as ValidateDateRange, but there is
			// no range check against the current time.
			if (!DateTime.TryParseExact(stateDate.ToString().PadRight(12, '0'), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDt))
			{
				throw new Exception("startDate 参数格式不正确");
			}
			if (period >= KType.KTYPE_DAY)
			{
				int dateSpan = WorkingDateHelper.GetDateSpan(startDt, now, nonTradingDays);
				switch (period)
				{
				case KType.KTYPE_DAY:
					offset = dateSpan;
					return;
				case KType.KTYPE_WEEK:
					// This uses floor with the same 5 and 20 days per bar as ValidateDateRange.
					// For example, 23 trading days give a week offset of 4.
					offset = (int)Math.Floor((double)dateSpan / 5.0);
					return;
				case KType.KTYPE_MONTH:
					offset = (int)Math.Floor((double)dateSpan / 20.0);
					return;
				case KType.KTYPE_MAX:
					offset = dateSpan;
					return;
				default:
					return;
				}
			}
			else
			{
				TimeSpan amStartTs = new TimeSpan(9, 30, 0);
				TimeSpan amEndTs = new TimeSpan(11, 30, 0);
				TimeSpan pmStartTs = new TimeSpan(13, 0, 0);
				TimeSpan pmEndTs = new TimeSpan(15, 0, 0);
				// This always uses the fixed two-session day, because no trade sections are taken
				// here.
				TimeSpan dateTimeSpan = WorkingDateHelper.GetDateTimeSpan(startDt, now, amStartTs, amEndTs, pmStartTs, pmEndTs, nonTradingDays);
				switch (period)
				{
				case KType.KTYPE_MINUTE1:
					offset = (int)Math.Floor(dateTimeSpan.TotalMinutes);
					return;
				case KType.KTYPE_MINUTE5:
					offset = (int)Math.Floor(dateTimeSpan.TotalMinutes / 5.0);
					return;
				case KType.KTYPE_MINUTE15:
					offset = (int)Math.Floor(dateTimeSpan.TotalMinutes / 15.0);
					return;
				case KType.KTYPE_MINUTE30:
					offset = (int)Math.Floor(dateTimeSpan.TotalMinutes / 30.0);
					return;
				case KType.KTYPE_MINUTE60:
					offset = (int)Math.Floor(dateTimeSpan.TotalHours);
					return;
				case KType.KTYPE_MINUTE120:
					offset = (int)Math.Floor(dateTimeSpan.TotalHours / 2.0);
					return;
				// An unmatched period returns without assigning offset, so the caller's value
				// stays as it was.
				default:
					return;
				}
			}
		}
	}
}
