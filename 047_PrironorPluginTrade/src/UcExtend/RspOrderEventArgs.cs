/*
 * Routed event arguments whose OrderInfo holds the RspQryOrder for handlers; it starts null until
 * the raiser sets it.
 */
using Prironor.Plugin.Trade.Model;

using System.Windows;

namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// 这是一个拓展类控制请求“撤单”事件和请求“改单”的类
    /// 属性OrderInfo 表示查询订单需要用到的结构体
    /// </summary>
    public class RspOrderEventArgs : RoutedEventArgs
    {
        public RspOrderEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DataModel.Rsponse.RspQryOrder OrderInfo { get; set; }
    }
}
