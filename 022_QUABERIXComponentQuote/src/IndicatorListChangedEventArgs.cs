/*
 * Carries a new list of indicator models through a WPF routed event, with a handler delegate whose
 * signature matches these arguments.
 */
using QUABERIX.Component.Quote.Common.Model;
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 技术指标变更事件所携带参数类型
    /// </summary>
    public class IndicatorListChangedEventArgs : RoutedEventArgs
    {
        public List<IndicatorModel> NewList { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="newList">技术指标列表</param>
        /// <param name="routedEvent">路由事件</param>
        public IndicatorListChangedEventArgs(List<IndicatorModel> newList, RoutedEvent routedEvent)
        {
            // The caller's list reference is kept as is, so later edits to that list show through
            // NewList.
            this.NewList = newList;
            // RaiseEvent needs RoutedEvent set, so these args can be raised directly.
            this.RoutedEvent = routedEvent;
        }
    }

    public delegate void IndicatorListChangedEventHandler(object sender, IndicatorListChangedEventArgs e);
}
