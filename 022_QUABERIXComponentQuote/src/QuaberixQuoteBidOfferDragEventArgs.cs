using QUABERIX.Common.Models;
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 拖拽事件参数
    /// </summary>
    public class QuaberixQuoteBidOfferDragEventArgs:RoutedEventArgs
    {
        /// <summary>
        /// 产品
        /// </summary>
        public QuoteCode Product { get; set; }

        /// <summary>
        /// 行情内容对象
        /// </summary>
        public QuoteSnapshot QuoteSnapshot { get; set; }

        /// <summary>
        /// 发起比价排数方向
        /// 上->下方向拖拽时Up,反之亦然
        /// </summary>
        public PricePostionMode SourcePricePostionMode { get; set; }

        /// <summary>
        /// 发起方交易方向
        /// 上->下方向拖拽时Buy,反之亦然
        /// </summary>
        public DealDirection SourceDealMode { get; set; }

        /// <summary>
        /// 发起方序号
        /// </summary>
        public string SourceIndex { get; set; }

        /// <summary>
        /// 发起方报价
        /// </summary>
        public string SourcePrice { get; set; }

        /// <summary>
        /// 发起方报价量
        /// </summary>
        public string SourceAmount { get; set; }

        /// <summary>
        /// 发起方报价量差额
        /// 在有选中以前报价量做参考时计算，否则为0
        /// </summary>
        public Int64 SourceAmountDiff { get; set; }

        /// <summary>
        /// 发起方报价量和其以前一档量差 
        /// 在显示涨跌时则为Amount -> Amount * (1 +/- AmountDiffRatio/100) 的值
        /// 如下面的行情，此值为33000
        /// 1)  3,630  3.111
        /// 2)  6,260  3.132 -50
        /// 3)  36,300  3.359
        /// </summary>
        public string SourcePriceAmountDiff { get; set; }

        /// <summary>
        /// 发起方交易ID
        /// </summary>
        public string SourceTradeId { get; set; }

        /// <summary>
        /// 发起方参数
        /// </summary>
        public object SourceParam { get; set; }

        /// <summary>
        /// 目标方比价方向
        /// 上->下方向拖拽时Up,反之亦然
        /// </summary>
        public PricePostionMode TargetPricePostionMode { get; set; }

        /// <summary>
        /// 目标方交易方向
        /// 上->下方向拖拽时Buy,反之亦然
        /// </summary>
        public DealDirection TargetDealMode { get; set; }

        /// <summary>
        /// 目标方序号
        /// </summary>
        public string TargetIndex { get; set; }

        /// <summary>
        /// 目标方报价
        /// </summary>
        public string TargetPrice { get; set; }

        /// <summary>
        /// 目标方报价量
        /// </summary>
        public string TargetAmount { get; set; }

        /// <summary>
        /// 目标方报价量差额
        /// </summary>
        public Int64 TargetAmountDiff { get; set; }

        /// <summary>
        /// 目标方报价量和其以前一档量差 
        /// 方式同 <see cref="QuaberixQuoteBidOfferDragEventArgs.SourcePriceAmountDiff"/>
        /// </summary>
        public string TargetPriceAmountDiff { get; set; }

        /// <summary>
        /// 目标方交易ID
        /// </summary>
        public string TargetTradeId { get; set; }

        /// <summary>
        /// 目标方参数
        /// </summary>
        public object TargetParam { get; set; }

        /// <summary>
        /// Leaves RoutedEvent unset, so the caller must assign it before raising, or WPF throws
        /// InvalidOperationException. Every other property keeps its default until set: null
        /// strings and objects, zero diffs, and the zero value of each enum.
        /// </summary>
        public QuaberixQuoteBidOfferDragEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Binds the args to a routed event and product. All Source* and Target* fields still start
        /// empty and must be filled by whoever raises the drag.
        /// </summary>
        public QuaberixQuoteBidOfferDragEventArgs(QuoteCode key, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            // Key is stored as given with no null check, so handlers must not assume Product is
            // set.
            Product = key;
        }
    }
}
