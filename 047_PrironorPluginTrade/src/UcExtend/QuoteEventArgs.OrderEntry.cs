using System.Windows;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// Routed event arguments of a clicked five-level quote price.
    /// </summary>
    public class QuotePriceEventArgs : RoutedEventArgs
    {
        public QuotePriceEventArgs(RoutedEvent routedEvent, BSPrice bsPrice) : base(routedEvent)
        {
            BSPrice = bsPrice;
        }

        public BSPrice BSPrice { get; set; }
    }

    /// <summary>
    /// Routed event arguments of the contract an order pad switched to.
    /// </summary>
    public class QuoteCodeEventArgs : RoutedEventArgs
    {
        public QuoteCodeEventArgs(RoutedEvent routedEvent, RspQryHQSnapshot code) : base(routedEvent)
        {
            Code = code;
        }

        public RspQryHQSnapshot Code { get; set; }
    }
}
