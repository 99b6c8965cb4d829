namespace QUABERIX.Adapter.Quote
{
    using System;
    using System.Collections.Generic;
    using QUABERIX.Common.Models;

    /// <summary>
    /// 商品异动接口
    /// </summary>
    public interface IAnomalySignal
    {
        /// <summary>
        /// 异动推送事件
        /// </summary>
        event OnAnomalySignalPublishedEventHandler OnAnomalySignalPublished;

        /// <summary>
        /// 获取支持的商品异动字段
        /// </summary>
        /// <returns></returns>
        List<AnomalySignalKey> GetSignalList();

        /// <summary>
        /// 获取异动字段格式
        /// </summary>
        /// <returns></returns>
        List<AnomalySignalFormat> GetAnomalySignalFormat();

        /// <summary>
        /// 通过代码订阅异动消息
        /// </summary>
        /// <param name="productKeys">订阅的商品集合</param>
        /// <param name="AnomalySignals">订阅的字段集合</param>
        /// <param name="targetObj">id</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeSignalByCode(List<QuoteCode> productKeys, List<AnomalySignalKey> AnomalySignals,
            object targetObj, SubscribeType subType = SubscribeType.Add);
        
        /// <summary>
        /// 以板块品种的方式订阅，此类方式相对于通过Code订阅，少内存消耗
        /// </summary>
        /// <param name="marketCodes">订阅的板块集合</param>
        /// <param name="AnomalySignals">订阅的字段集合</param>
        /// <param name="targetObj">id</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeSignalByMarket(List<string> marketCodes, List<AnomalySignalKey> AnomalySignals,
            object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 通过板块订阅异动消息
        /// </summary>
        /// <param name="blockProductKeys">订阅的商品集合</param>
        /// <param name="AnomalySignals">订阅的字段集合</param>
        /// <param name="targetObj">id</param>
        /// <param name="subType">订阅类型</param>
        void SubscribeSignalByBlock(List<QuoteCode> blockProductKeys, List<AnomalySignalKey> AnomalySignals,
            object targetObj, SubscribeType subType = SubscribeType.Add);

        /// <summary>
        /// 通过时间获取历史异动数据
        /// </summary>
        /// <param name="startDateTime">开始时间</param>
        /// <param name="endDateTime">结束时间</param>
        /// <param name="AnomalySignals">字段集合</param>
        /// <param name="productKeys">商品集合</param>
        /// <param name="blockProductKeys">板块集合</param>
        /// <param name="marketCodes">市场集合</param>
        /// <param name="callback">回调</param>
        /// <returns></returns>
        List<AnomalySignal> GetSignalByTime(long startDateTime, long endDateTime,
            List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null,
            List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null,
            Action<List<AnomalySignal>> callback = null);

        /// <summary>
        /// 通过偏移量获取历史异动数据
        /// </summary>
        /// <param name="dataCount">获取条数</param>
        /// <param name="AnomalySignals">字段集合</param>
        /// <param name="productKeys">商品集合</param>
        /// <param name="blockProductKeys">版块集合</param>
        /// <param name="marketCodes">市场集合</param>
        /// <param name="callback">回调</param>
        /// <returns></returns>
        List<AnomalySignal> GetSignalByOffset(int dataCount,
            List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null,
            List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null,
            Action<List<AnomalySignal>> callback = null);
    }
}
