/*
 * Routed event arguments carrying one OptionPositionInfo in HoldInfo, which the raiser sets after
 * construction.
 */
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;

using System.Windows;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class RspHoldEventArgs : RoutedEventArgs
    {
        public RspHoldEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public OptionPositionInfo HoldInfo { get; set; } 
    }
}
