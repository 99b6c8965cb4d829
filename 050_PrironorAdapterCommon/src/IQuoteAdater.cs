/*
 * Defines a market-quote source: list snapshots for an exchange, fetch one code's latest snapshot,
 * and subscribe a callback that receives pushed snapshots.
 */
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Collections.Generic;

namespace Prironor.Adapter.Common
{
    /// <summary>
    /// Subscribe and UnSubscribe take the same source, code and exchange keys, but only Subscribe
    /// takes the callback.
    /// </summary>
    public interface IQuoteAdater
    {
        /// <summary>
        /// 所有代码
        /// </summary>
        List<RspQryHQSnapshot> GetCodes(string exchange);
        /// <summary>
        /// 订阅
        /// </summary>
        int Subscribe(string source, string code, string exchange, Action<RspQryHQSnapshot> QuotePush);
        /// <summary>
        /// 退订
        /// </summary>
        int UnSubscribe(string source, string code, string exchange);
        /// <summary>
        /// 获取单个快照
        /// </summary>
        RspQryHQSnapshot GetLatestQuote(string code, string exchange = "");
    }
}
