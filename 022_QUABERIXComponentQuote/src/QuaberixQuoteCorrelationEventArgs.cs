/*
 * Carries the data for a routed event: a quote code for the row and one for the column of a
 * correlation view, each with its own list of K-line records.
 */
using QUABERIX.Common.Models;
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 关联界面事件参数
    /// </summary>
    public class QuaberixQuoteCorrelationEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 行类型
        /// </summary>
        public QuoteCode RowProduct { get; set; }

        /// <summary>
        /// 列类型
        /// </summary>
        public QuoteCode ColumnProduct { get; set; }

        /// <summary>
        /// 行K线信息
        /// </summary>
        public IList<KLineInfo> RowKLineInfos { get; set; }

        /// <summary>
        /// 列K线信息
        /// </summary>
        public IList<KLineInfo> ColumnKLineInfos { get; set; }

        /// <summary>
        /// Leaves all four properties null so callers can fill them in afterwards.
        /// </summary>
        public QuaberixQuoteCorrelationEventArgs() : base() { }

        public QuaberixQuoteCorrelationEventArgs(QuoteCode rowKey, IList<KLineInfo> rowInfos, QuoteCode columnKey, IList<KLineInfo> columnInfos)
            : base()
        {
            this.RowProduct = rowKey;
            this.RowKLineInfos = rowInfos;
            this.ColumnProduct = columnKey;
            this.ColumnKLineInfos = columnInfos;
        }

        /// <summary>
        /// Chains to the four-argument constructor, then sets RoutedEvent so the instance can be
        /// passed straight to RaiseEvent, which requires it.
        /// </summary>
        public QuaberixQuoteCorrelationEventArgs(QuoteCode rowKey, IList<KLineInfo> rowInfos, QuoteCode columnKey, IList<KLineInfo> columnInfos, RoutedEvent routedEvent)
            : this(rowKey, rowInfos, columnKey, columnInfos)
        {
            this.RoutedEvent = routedEvent;
        }
    }
}
