/*
 * Routed event arguments carrying a RspQryBusiness in BusinessInfo, which the raiser sets after
 * construction.
 */
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;


using System.Windows;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// 这是一个拓展类用于传递新建并撤消单
    /// </summary>
    public class RspBusinessEventArgs: RoutedEventArgs
    {
        public RspBusinessEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public RspQryBusiness BusinessInfo { get; set; }
    }
}
