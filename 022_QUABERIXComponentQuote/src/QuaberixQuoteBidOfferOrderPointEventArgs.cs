using QUABERIX.Common.Models;
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价点击事件参数
    /// </summary>
    public class QuaberixQuoteBidOfferOrderPointEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 发起比价排数方向
        /// 上->下方向拖拽时Up,反之亦然
        /// </summary>
        public PricePostionMode PricePostionMode { get; set; }

        /// <summary>
        /// 交易方向
        /// 上->下方向拖拽时Buy,反之亦然
        /// </summary>
        public DealDirection DealMode { get; set; }

        /// <summary>
        /// 产品
        /// </summary>
        public QuoteCode Product { get; set; }

        /// <summary>
        /// 行情内容对象
        /// </summary>
        public QuoteSnapshot QuoteSnapshot { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 报价
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// 报价量
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// 报价量差额
        /// </summary>
        public Int64 AmountDiff { get; set; }

        /// <summary>
        /// 报价量和其以前一档量差 
        /// </summary>
        public string PriceAmountDiff { get; set; }

        /// <summary>
        /// 报价ID
        /// </summary>
        public string TradeId { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public object Param { get; set; }

        /// <summary>
        /// Without a routed event this instance cannot be raised until RoutedEvent is assigned.
        /// Price, Amount and Index stay null, and AmountDiff stays 0.
        /// </summary>
        public QuaberixQuoteBidOfferOrderPointEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Preferred when raising directly, since the routed event is fixed here and only the level
        /// details remain to fill in.
        /// </summary>
        public QuaberixQuoteBidOfferOrderPointEventArgs(QuoteCode key, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            // Product is taken as passed; a null key reaches handlers unchanged.
            Product = key;
        }
    }
}
