/*
 * Holds pending opponent-price orders per symbol and, when a quote snapshot for that symbol
 * arrives, offers to re-price each one at the current opposite-side price. AddOpponentPriceOrder
 * files an order under "code.exchangeType", subscribes to the snapshot event on first use and
 * requests a quote. The snapshot handler takes that symbol's whole bucket out, skips entries more
 * than six seconds old in exchange time, and queues a confirm and price-change view on the UI
 * thread for the rest. Stale entries in other buckets are then purged, and once nothing is pending
 * the handler is unsubscribed and the flag cleared, so the next add subscribes again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.View;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 对手价委托队列
    /// </summary>
    public class OpponentPriceOrderQueue
    {
        /// <summary>
        /// Static lock object, taken around the whole add, subscribe and request sequence in
        /// AddOpponentPriceOrder.
        /// </summary>
        private static object sync = new object();
        /// <summary>
        /// Outer key is "code.exchangeType"; the inner map is keyed by the order key, so a
        /// duplicate key within one symbol is rejected rather than overwritten.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>> queue;

        public static OpponentPriceOrderQueue Instance = new OpponentPriceOrderQueue();

        public OpponentPriceOrderQueue()
        {
            queue = new ConcurrentDictionary<string, ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>>();
        }

        /// <summary>
        /// True while the snapshot handler is subscribed; it keeps the handler from being attached
        /// twice, which would run it twice for every snapshot.
        /// </summary>
        bool first = false;

        /// <summary>
        /// 添加对手价委托
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangType"></param>
        /// <param name="opponentPriceOrderParam"></param>
        public void AddOpponentPriceOrder(string code, string exchangType, OpponentPriceOrderParam opponentPriceOrderParam)
        {
            // Null or empty input is ignored silently, so no order is stored and no quote is
            // requested.
            if (null == opponentPriceOrderParam || string.IsNullOrEmpty(code) || string.IsNullOrEmpty(exchangType))
            {
                return;
            }
            try
            {
                lock (sync)
                {
                    string key = code + "." + exchangType;// 1个symbol有唯一的一笔对手价委托
                    ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> orderQueue;
                    // Buckets are only added here, under the lock, so a failing TryAdd is just
                    // logged.
                    if (!queue.TryGetValue(key, out orderQueue))
                    {
                        orderQueue = new ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam>();
                        if (!queue.TryAdd(key, orderQueue))
                        {
                            NLogger.LogSysWarn("OpponentPriceOrderQueue:AddOpponentPriceOrder,queue err:" + key, "");
                        }
                    }
                    // On a duplicate key the first stored param is kept and this one is dropped
                    // with a warning, but a quote is still requested below.
                    if (!orderQueue.TryAdd(opponentPriceOrderParam.BusinessOrderKey, opponentPriceOrderParam))
                    {
                        NLogger.LogSysWarn("OpponentPriceOrderQueue:AddOpponentPriceOrder,err:" + opponentPriceOrderParam.BusinessOrderKey, "");
                    }
                    if (!first)
                    {
                        first = true;
                        ClientService.GetInstance().RspQryHQSnapshotNotify += _QryWorkingNanny_RspQryHQSnapshotNotify;//这里不需要在切换账户合 退订
                    }
                    // The reply comes back through the snapshot event, which is why the
                    // subscription above is made before this request.
                    ClientService.GetInstance().ReqQuoteQry(code, exchangType);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("OpponentPriceOrderQueue:AddOpponentPriceOrder,ex:" + ex.Message, "");
            }
        }

        /// <summary>
        /// 行情快照查询返回时触发对手价委托
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void _QryWorkingNanny_RspQryHQSnapshotNotify(RspQryHQSnapshot c, bool e)
        {
            // A snapshot without code or exchange type cannot form a key and is ignored.
            if (null == c || string.IsNullOrEmpty(c.Code) || string.IsNullOrEmpty(c.ExchangeType))
            {
                return;
            }
            try
            {
                string key = c.Code + "." + c.ExchangeType;
                ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> orderQueue;
                // Removing the whole bucket means each queued order is acted on at most once;
                // snapshots for symbols with no pending orders stop here.
                if (!queue.TryRemove(key, out orderQueue))
                {
                    return;
                }
                if (!orderQueue.IsEmpty)
                {
                    // Example: exchange time 10:00:10 gives a cutoff of 10:00:04, so an order
                    // inserted at 10:00:04 or earlier is logged and skipped, while one inserted at
                    // 10:00:05 is shown.
                    DateTime checktime = PublicDataService.GetInstance().GetCurrentExchangeTime("").AddSeconds(-6);//检测插入时间，单位秒
                    foreach (var item in orderQueue)
                    {
                        if (item.Value.InsertTime <= checktime)
                        {
                            NLogger.LogBusiError("execution err,EntrustKey:" + item.Key.EntrustNo + ",FundAccount:" + item.Key.FundAccount, "");
                            continue;
                        }

                        ShowOpponentOrderConfirm(checktime,c,item.Value.RspQryOrder);
                    }
                    // Purges stale orders from the other buckets using the same cutoff; the bucket
                    // handled above is already out of the map.
                    RemovePullOutTime(checktime);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("OpponentPriceOrderQueue:_QryWorkingNanny_RspQryHQSnapshotNotify,ex:" + ex.Message, "");
            }
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="checktime"></param>
        /// <param name="c"></param>
        /// <param name="item"></param>
        private void ShowOpponentOrderConfirm(DateTime checktime,RspQryHQSnapshot c,RspQryOrder item)
        {
            // The prompt is built only when the snapshot symbol matches the order's own code and
            // exchange type.
            if (c.Code.Equals(item.EntrustCode) && c.ExchangeType.Equals(item.ExchangeType))
            {
                // When EntrustBs is '1' the sale price is used, otherwise the buy price, rounded
                // to the snapshot's Digits; for example SalePx 3521.456 with Digits 2 gives
                // 3521.46.
                double opponentPrice = (item.EntrustBs == '1' ? Math.Round(c.SalePx, c.Digits) : Math.Round(c.BuyPx, c.Digits));
                string bs = EntrustConverter.GetBs(item.EntrustBs);
                string hedge = EntrustConverter.GetHedge(item.Hedge);
                string kp = EntrustConverter.GetKp(item.EntrustKp);
                StringBuilder sb = new StringBuilder();
                // The message text is built here and captured by the dispatched closure below.
                sb.AppendLine(Prironor.Common.Utilities.ResourceUtility.LoadString("UI_NAME_ORDER_NUMBER_300") + "：" + item.EntrustNo);
                sb.AppendLine(Prironor.Common.Utilities.ResourceUtility.LoadString("UI_NAME_INCOME_PRICESCALES") + "：" + item.EntrustPrice);
                sb.AppendLine(Prironor.Common.Utilities.ResourceUtility.LoadString("UI_NAME_OPTION_FIELD497") + "：" + opponentPrice);
                string titleStr = Prironor.Common.Utilities.ResourceUtility.LoadString("UI_NAME_OPTION_FIELD498");
                // If the rounded opponent price equals the order price, nothing is dispatched and
                // no dialog appears.
                if (item.EntrustPrice == opponentPrice)
                {
                    NLogger.LogBusiWarn("OpponentPriceOrderQueue. batchkey:" + item.Key.EntrustNo + "." + item.Key.FundAccount + " curr price equals before price." + opponentPrice, "");
                    return;
                }
                // UI work is queued to the WPF dispatcher asynchronously, so this method returns
                // before the dialog is shown.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // With prompting on, cancelling the dialog ends here; clearing "prompt again"
                    // turns prompting off in the config for later orders. With prompting off, the
                    // flow goes straight to the price-change view.
                    if (ConfigManager.GetInstance().BizConfig.OpponentPriceOrderPrompt)
                    {
                        MTOrderConfirmDialog msgBox = new MTOrderConfirmDialog(titleStr, sb.ToString(), "");
                        if (!msgBox.ShowModal())
                        {
                            return;
                        }

                        if (!msgBox.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.OpponentPriceOrderPrompt = false;
                        }
                    }
                   // Without an existing model instance the view is built with the order and
                   // price; otherwise it is built empty and filled by setInfo. OtherVmAction runs
                   // in both cases.
                   var model= PriceChangeModel.GetInstance();
                    PriceChangeView price = null;
                    if (model == null)
                    {
                        price = new PriceChangeView(item, opponentPrice);
                    }
                    else
                    {
                        price = new PriceChangeView();
                        price.setInfo(item, opponentPrice);
                    }
                    price.OtherVmAction();
                }));
            }
        }

        /// <summary>
        /// 移除插入时间不晚于pullout时间的委托
        /// </summary>
        /// <param name="pullouttime"></param>
        private void RemovePullOutTime(DateTime pullouttime)
        {
            // Matching keys are collected first and removed after each inner scan; buckets left
            // empty are removed from the outer map after the outer loop.
            if (queue.Count > 0)
            {
                List<string> delkeys = new List<string>();
                foreach (var item in queue)
                {
                    List<BusinessOrderKey> keys = new List<BusinessOrderKey>();
                    foreach (var it in item.Value)
                    {
                        if (it.Value.InsertTime <= pullouttime)
                        {
                            keys.Add(it.Key);
                        }
                    }
                    foreach (var m in keys)
                    {
                        OpponentPriceOrderParam pu = null;
                        if (!item.Value.TryRemove(m, out pu))
                        {
                            NLogger.LogSysError("OpponentPriceOrderQueue:_QryWorkingNanny_RspQryHQSnapshotNotify,TryRemove err" + m.EntrustNo + "," + m.FundAccount, "");
                        }
                    }
                    if (item.Value.IsEmpty)
                    {
                        delkeys.Add(item.Key);
                    }
                }
                ConcurrentDictionary<BusinessOrderKey, OpponentPriceOrderParam> dict;
                foreach (var item in delkeys)
                {
                    if (!queue.TryRemove(item, out dict))
                    {
                        NLogger.LogSysError("OpponentPriceOrderQueue:_QryWorkingNanny_RspQryHQSnapshotNotify,TryRemove err" + item, "");
                    }
                }
            }
            // With nothing pending, the handler is detached and the flag cleared, so the next add
            // subscribes again.
            if (queue.IsEmpty)
            {
                first = false;
                ClientService.GetInstance().RspQryHQSnapshotNotify -= _QryWorkingNanny_RspQryHQSnapshotNotify;
            }
        }
    }
}
