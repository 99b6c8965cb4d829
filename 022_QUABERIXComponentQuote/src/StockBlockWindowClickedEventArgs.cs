/*
 * Routed event arguments that carry the clicked block's BlockInfo along with the routed event
 * given to the constructor.
 */
using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote;

public class StockBlockWindowClickedEventArgs : RoutedEventArgs
{
    public BlockInfo BlockInfo { get; set; }

    public StockBlockWindowClickedEventArgs(BlockInfo blockInfo, RoutedEvent routedEvent)
    {
        BlockInfo = blockInfo;
        base.RoutedEvent = routedEvent;
    }
}
