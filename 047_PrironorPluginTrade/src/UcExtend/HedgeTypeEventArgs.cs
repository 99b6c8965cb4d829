/*
 * Routed event arguments that carry one hedge type character to handlers. Callers set HedgeType
 * after construction; until then it holds '\0'.
 */
using System.Windows;

namespace Prironor.Plugin.Trade.UcExtend
{
  public class HedgeTypeEventArgs : RoutedEventArgs
  {
    public HedgeTypeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
    { }
    private char _hedgeType;
    public char HedgeType
    {
      get
      {
        return this._hedgeType;
      }
      set
      {
        this._hedgeType = value;
      }
    }
  }
}
