/*
 * Routed-event arguments for an F5 key action on the quote board, carrying the product and a
 * public Handle flag; the constructor copies the key's codes and name into a new QuoteCode.
 */
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Common.Keys;
using QUABERIX.Component.Quote.Common.Model;
using System.Windows.Controls.Primitives;



namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情表格F5事件参数
    /// </summary>
    public class QuoteBoradF5EventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 产品
        /// </summary>
        public QuoteCode Product { get; set; }
        /// <summary>
        /// 控制事件是否不再向上传递
        /// </summary>
        public bool Handle;


        public QuoteBoradF5EventArgs(QuoteCode key, RoutedEvent routedEvent)
        {
            // A null key throws NullReferenceException here.
            this.Product = new QuoteCode(key.ProdCode, key.MarketCode, key.Name);
            this.RoutedEvent = routedEvent;
        }
    }
}
