/*
 * Carries one bid/offer level's details inside a WPF routed event, along with the bid and offer
 * BidOfferInfo lists. Both constructors create empty lists, so handlers can add to or enumerate
 * them without a null check.
 */
using QUABERIX.Common.Models;
using System.Windows;

namespace QUABERIX.Component.Quote
{

    public class QuaberixQuoteBidOfferEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 价格定位方式
        /// </summary>
        public PricePostionMode PricePostionMode { get; set; }
        /// <summary>
        /// 产品
        /// </summary>
        public QuoteCode Product { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public long Amount { get; set; }
        /// <summary>
        /// 盘口差
        /// </summary>
        public long AmountDiff { get; set; }
        /// <summary>
        /// 价位差
        /// </summary>
        public string PriceAmountDiff { get; set; }

        /// <summary>
        /// 买盘下标
        /// </summary>
        public System.Collections.Generic.List<BidOfferInfo> BidInfos { get; set; }
        /// <summary>
        /// 卖盘下标
        /// </summary>
        public System.Collections.Generic.List<BidOfferInfo> OfferInfos { get; set; }


        public QuaberixQuoteBidOfferEventArgs()
        {
            BidInfos = new System.Collections.Generic.List<BidOfferInfo>();
            OfferInfos = new System.Collections.Generic.List<BidOfferInfo>();
        }
        /// <summary>
        /// Sets the product and the routed event in one step. With the parameterless constructor,
        /// the raiser must set RoutedEvent before raising, and Product stays null until assigned.
        /// </summary>
        public QuaberixQuoteBidOfferEventArgs(QuoteCode key, RoutedEvent routedEvent)
        {
            BidInfos = new System.Collections.Generic.List<BidOfferInfo>();
            OfferInfos = new System.Collections.Generic.List<BidOfferInfo>();
            Product = key;
            base.RoutedEvent = routedEvent;
        }
    }
}
