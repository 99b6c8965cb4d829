/*
 * Wraps one h5apiCharp CAS breaker-info object behind IHKCASStockQuote and turns its readings into
 * .NET types. Nothing is copied or cached. Every property calls the matching getter on the wrapped
 * object each time it is read, so a value reflects what that object holds at the moment of the
 * read. Prices and the IEP and IEV figures go through Convert.ToDecimal. The quantity and
 * timestamp go through explicit casts, and the direction code goes through a char cast.
 */
using System;

namespace Alnonex.Framework.Communication
{
    /// <summary>
    /// 港股通CAS项信息
    /// </summary>
    public class HKCASStockQuote : IHKCASStockQuote
    {
        private h5apiCharp.CH5ICASStockBreakerInfo CASBreakInfo;
        public HKCASStockQuote(h5apiCharp.CH5ICASStockBreakerInfo casStockBreakInfo)
        {
            // The reference is stored without a null check, so a null argument only shows up when
            // a property is first read.
            this.CASBreakInfo = casStockBreakInfo;
        }

        /// <summary>
        /// 静态价格
        /// </summary>
        public decimal RefPrice
        {
            get
            {
                return Convert.ToDecimal(CASBreakInfo.GetRefPrice());
            }
        }

        /// <summary>
        /// 上极端价
        /// </summary>
        public decimal UpperPrice
        {
            get
            {
                return Convert.ToDecimal(CASBreakInfo.GetUpperPrice());
            }
        }

        /// <summary>
        /// 下极端价格
        /// </summary>
        public decimal LowerPrice
        {
            get
            {
                return Convert.ToDecimal(CASBreakInfo.GetLowerPrice());
            }
        }

        /// <summary>
        /// 买卖盘方向
        /// </summary>
        public string OrderyDirection
        {
            get
            {
                // The raw code is read as a character. A zero character means there is no
                // direction and becomes "", so callers never get a one-character string holding
                // '\0'. A code of 66, for example, yields "B".
                char orderDir = (char)CASBreakInfo.GetOrderyDirection();
                if (orderDir != '\0')
                    return orderDir.ToString();
                else
                    return "";                
            }
        }

        /// <summary>
        /// 买卖盘数量
        /// </summary>
        public long OrderQuantity
        {
            get
            {
                return (long)CASBreakInfo.GetOrderQuantity();
            }
        }

        /// <summary>
        /// 数据时间点
        /// </summary>
        public int DataTime
        {
            get
            {
                return (int)CASBreakInfo.GetTimestamp();
            }
        }

        /// <summary>
        /// 成交价(集合时段)
        /// </summary>
        public decimal IEP
        {
            get
            {
                return Convert.ToDecimal(CASBreakInfo.GetIEP());
            }
        }

        /// <summary>
        /// 成交量(集合时段)
        /// </summary>
        public decimal IEV
        {
            get
            {
                return Convert.ToDecimal(CASBreakInfo.GetIEV());
            }
        }
    }
}
