namespace QUABERIX.Adapter.Quote
{
    using System.Collections.Generic;
    using QUABERIX.Common.Models;

    /// <summary>
    /// 异动监控接口
    /// </summary>
    public interface IMonitoringSignal
    {
        /// <summary>
        /// 异动推送事件
        /// </summary>
        event OnMonitoringSignalPublishedEventHandler OnMonitoringSignalPublished;

        /// <summary>
        /// 订阅字段和商品的组合
        /// </summary>
        /// <param name="MonitoringFields">组合字段</param>
        /// <param name="targetObj">id</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeSignalByCode(List<MonitoringSignal> MonitoringFields, object targetObj,
            SubscribeType subType = SubscribeType.Add);


        /// <summary>
        /// 取消订阅字段和商品的组合
        /// </summary>
        /// <param name="MonitoringFields">组合字段</param>
        /// <param name="targetObj">id</param>
        /// <param name="subType">订阅类型</param>
        void UnSubscribeSignalByCode(List<MonitoringSignal> MonitoringFields, object targetObj,
            SubscribeType subType = SubscribeType.Add);
    }
}
