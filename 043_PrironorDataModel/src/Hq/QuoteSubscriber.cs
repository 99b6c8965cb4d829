/*
 * Groups what a quote subscriber supplies: a priority, the identifier used to subscribe and
 * unsubscribe, and three public delegate fields for a snapshot reply, a pushed snapshot with a
 * flag, and depth market data. The delegates are plain fields, not events, so any holder can
 * replace or invoke them, and each one stays null until it is assigned.
 */
using System;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCalc;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 行情订阅者
    /// </summary>
    public class QuoteSubscriber
    {
        //订阅主题的优先级
        SubscribePriority priority;
        public SubscribePriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        //订阅标识
        private string subscriber;
        /// <summary>
        /// 订阅器订阅时使用的标识，在订阅和退订时会用到这个参数
        /// </summary>
        public string Subscriber
        {
            get { return subscriber; }
            set { subscriber = value; }
        }
        /// <summary>
        /// 请求行情数据成功的回调
        /// </summary>
        public Action<RspQryHQSnapshot> QuoteReceived;
        /// <summary>
        /// 收到行情推送的回调
        /// </summary>
        public Action<RspQryHQSnapshot, bool> QuotePushReceived;
        /// <summary>
        /// 用户端订阅的全局实时盘口数据
        /// </summary>
        public Action<CalcDepthMarketData> OnRtnCalcDepthMarketDataNotify;
    }
}
