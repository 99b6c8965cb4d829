/*
 * Wraps one h5apiCharp VCM breaker-info object behind IHKVCMStockQuote. Each property reads
 * straight from the wrapped object when accessed. Prices become decimals via Convert.ToDecimal,
 * and the start, end and data times are cast to int. No value is stored apart from the wrapped
 * reference.
 */
using System;

namespace Alnonex.Framework.Communication
{
    /// <summary>
    ///  港股通VCM信息
    /// </summary>
    public class HKVCMStockQuote : IHKVCMStockQuote
    {
        private h5apiCharp.CH5IVCMStockBreakerInfo VCMStockBreakInfo;
        public HKVCMStockQuote(h5apiCharp.CH5IVCMStockBreakerInfo vcmStockBreakerInfo)
        {
            this.VCMStockBreakInfo = vcmStockBreakerInfo;
        }

        /// <summary>
        /// 静态价格
        /// </summary>
        public decimal RefPrice
        {
            get
            {
                return Convert.ToDecimal(VCMStockBreakInfo.GetRefPrice());
            }
        }

        /// <summary>
        /// 上盘价
        /// </summary>
        public decimal UpperPrice
        {
            get
            {
                return Convert.ToDecimal(VCMStockBreakInfo.GetUpperPrice());
            }
        }

        /// <summary>
        /// 下极端价格
        /// </summary>
        public decimal LowerPrice
        {
            get
            {
                return Convert.ToDecimal(VCMStockBreakInfo.GetLowerPrice());
            }
        }

        /// <summary>
        /// 状态开始时间
        /// </summary>
        public int StartTime
        {
            get
            {
                // StartTime and EndTime mark the period of the state. Both come back as raw
                // integer time values in the same form as DataTime, with no conversion to
                // DateTime.
                return (int)VCMStockBreakInfo.GetStartTime();
            }
        }

        /// <summary>
        /// 状态结束时间
        /// </summary>
        public int EndTime
        {
            get
            {
                return (int)VCMStockBreakInfo.GetEndTime();
            }
        }

        /// <summary>
        /// 数据时间点
        /// </summary>
        public int DataTime
        {
            get
            {
                return (int)VCMStockBreakInfo.GetTimestamp();
            }
        }
    }
}
