/*
 * Wraps one h5apiCharp POS breaker-info object behind IHKPOSStockQuote. It turns the reference
 * price, the buy and sell price bands, the imbalance direction, the timestamp and the amount into
 * .NET types. Every property calls through to the wrapped object on each read. The class keeps no
 * state beyond the reference given to the constructor and needs no call order.
 */
using System;

namespace Alnonex.Framework.Communication
{
    /// <summary>
    ///  港股通停牌竞价信息
    /// </summary>
    public class HKPOSStockQuote : IHKPOSStockQuote
    {
        private h5apiCharp.CH5IPOSStockBreakerInfo POSBreakInfo;
        public HKPOSStockQuote(h5apiCharp.CH5IPOSStockBreakerInfo posStockBreakerInfo)
        {
            this.POSBreakInfo = posStockBreakerInfo;
        }

        /// <summary>
        /// 基准价格
        /// </summary>
        public decimal RefPrice
        {
            get
            {
                // The wrapped getter is GetReferencePrice, but the value is exposed as RefPrice,
                // the same name the CAS and VCM wrappers use.
                return Convert.ToDecimal(POSBreakInfo.GetReferencePrice());
            }
        }

        /// <summary>
        /// 买方价格区间下限
        /// </summary>
        public decimal BuyDownPrice
        {
            get
            {
                return Convert.ToDecimal(POSBreakInfo.GetBuyDownPrice());
            }
        }

        /// <summary>
        /// 买方价格区间上限
        /// </summary>
        public decimal BuyUpPrice
        {
            get
            {
                return Convert.ToDecimal(POSBreakInfo.GetBuyUpPrice());
            }
        }

        /// <summary>
        /// 卖方价格区间下限
        /// </summary>
        public decimal SaleDownPrice
        {
            get
            {
                return Convert.ToDecimal(POSBreakInfo.GetSaleDownPrice());
            }
        }

        /// <summary>
        /// 卖方价格区间上限
        /// </summary>
        public decimal SaleUpPrice
        {
            get
            {
                return Convert.ToDecimal(POSBreakInfo.GetSaleUpPrice());
            }
        }

        /// <summary>
        /// 买卖盘方向
        /// </summary>
        public string OrdImbDirection
        {
            get
            {
                // The code is cast to char and turned into a one-character string with no check
                // for zero. A zero code therefore gives a string of length 1 holding '\0', not the
                // empty string the CAS wrapper returns in that case.
                return ((char)POSBreakInfo.GetOrdImbDirection()).ToString();
            }
        }

        /// <summary>
        /// 数据时间点
        /// </summary>
        public int DataTime
        {
            get
            {
                return (int)POSBreakInfo.GetTimeStamp();
            }
        }

        /// <summary>
        /// 成交量
        /// </summary>
        public decimal Amount
        {
            get
            {
                return Convert.ToDecimal(POSBreakInfo.GetAmount());
            }
        }
    }
}
