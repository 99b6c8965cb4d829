/*
 * Holds one candle's date, minute time, prices, settlement and volume figures, and defines +, -
 * and / operators that merge a second candle into the first. Each operator changes the left
 * operand in place and returns that same object, so a + b alters a and every other reference to
 * it. The operators treat dates, prices and totals by different rules, and none of them touches
 * TurnoverRatio.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class CandleGrp
    {
        public uint Date ;
        public uint MinTime ;//分钟线时值
        public double OpenPx;
        public double HighPx;
        public double LowPx;
        public double ClosePx;
        public double Settlement;
        public Int64 Amount;//当前价格委托数量
        public UInt64 BusinessAmount ;//持仓总量
        public ulong BusinessBalance ;//业务总额
        public Int32 TurnoverRatio ;//换手率：（个股的流通股数量/成交量）*100%，期权是最后交易日
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CandleGrp operator +(CandleGrp first, CandleGrp second)
        {
            // When either operand is null nothing is changed, and first is returned as given,
            // which may itself be null.
            if (first != null && second != null)
            {
                first.OpenPx += second.OpenPx;
                first.HighPx += second.HighPx;
                first.LowPx += second.LowPx;
                first.ClosePx += second.ClosePx;
                // Addition always takes the right-hand candle's Date and MinTime, so the result
                // carries the second operand's timestamp.
                first.Date = second.Date;
                first.MinTime = second.MinTime;
                first.Settlement += second.Settlement;
                first.BusinessBalance += second.BusinessBalance;
                // Amount and BusinessAmount keep the smaller of the two values instead of a sum:
                // with 300 and 200 the result is 200.
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CandleGrp operator -(CandleGrp first, CandleGrp second)
        {
            if (first != null && second != null)
            {
                first.OpenPx -= second.OpenPx;
                first.HighPx -= second.LowPx;
                first.LowPx -= second.HighPx;
                first.ClosePx -= second.ClosePx;
                // Subtraction keeps first's Date and MinTime and falls back to second's only when
                // first's is zero.
                first.Date = first.Date == 0 ? second.Date : first.Date;
                first.MinTime = first.MinTime == 0 ? second.MinTime : first.MinTime;
                first.Settlement -= second.Settlement;
                first.BusinessBalance -= second.BusinessBalance;
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CandleGrp operator /(CandleGrp first, CandleGrp second)
        {
            if (first != null && second != null)
            {
                // Each price becomes a ratio rounded to five decimals, and a zero divisor yields 0
                // instead of infinity or NaN: 10.5 / 3 gives 3.5.
                first.OpenPx = Math.Round(second.OpenPx == 0 ? 0 : first.OpenPx / second.OpenPx, 5);
                first.HighPx = Math.Round(second.LowPx == 0 ? 0 : first.HighPx / second.LowPx, 5);
                first.LowPx = Math.Round(second.HighPx == 0 ? 0 : first.LowPx / second.HighPx, 5);
                first.ClosePx = Math.Round(second.ClosePx == 0 ? 0 : first.ClosePx / second.ClosePx, 5);
                // Date and MinTime use the same keep-unless-zero rule as subtraction.
                first.Date = first.Date == 0 ? second.Date : first.Date;
                first.MinTime = first.MinTime == 0 ? second.MinTime : first.MinTime;
                first.Settlement -= second.Settlement;
                first.BusinessBalance -= second.BusinessBalance;
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }

    }

}
