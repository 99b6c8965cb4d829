/*
 * Delivers quote snapshots to QuoteSnapshotEvent, either immediately on the caller's thread or, in
 * filter mode, through a queue drained by one background thread. When the backlog exceeds the
 * tolerance, an incoming overseas snapshot marks the newest still-queued entry with the same Code
 * as not live. The consumer then skips that stale quote and raises only the fresher one.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Common.Extend;
using Filtering;

namespace Prironor.Api.HQAPI.Services
{
    /// <summary>
    /// 整秒行情处理类
    /// </summary>
    public class FilterQuoteWork
    {
        /// <summary>
        /// 接受行情
        /// </summary>
        /// <param name="snapshot"></param>
        public delegate void QuoteSnapshot(RspQryHQSnapshot snapshot);
        public event QuoteSnapshot QuoteSnapshotEvent;

        private BlockingCollection<QueuedSnapshot> roundingFilter;
        private bool isfilter;
        /// <summary>
        /// Backlog size above which overseas snapshots supersede queued ones; the constructor
        /// always overwrites this default.
        /// </summary>
        private int tolerance = 10;
        private Thread thread;

        #region 构造函数
        public FilterQuoteWork(bool _filter,int _tolerance) {
            tolerance = _tolerance;
            roundingFilter = new BlockingCollection<QueuedSnapshot>();
            if (_filter)
            {
                // A background thread does not keep the process alive.
                thread = new Thread(FilterWork);
                thread.IsBackground = true;
                thread.Start();
            }
            isfilter = _filter;
        }
        #endregion

        /// <summary>
        /// 添加数据(泄秒器)
        /// </summary>
        /// <param name="snapshot"></param>
        public void AddQuoteSnapshot(RspQryHQSnapshot snapshot) {
            if (isfilter == false)
            {
                QuoteSnapshotEvent?.Invoke(snapshot);
                return;
            }
            // With tolerance 10, the search starts once 11 or more entries are queued.
            if (roundingFilter.Count > tolerance && snapshot.ExchangeType.IsOverseasExchange())
            {
                var oldModel = roundingFilter.LastOrDefault(x => x.GetSnapshot().Code == snapshot.Code);
                if (oldModel != null)
                {
                    oldModel.SetLive(false);
                }
            }
            roundingFilter.Add(new QueuedSnapshot(snapshot));
            return;
        }
        #region 私有方法
        //取消息的任务线程
        void FilterWork()
        {
            // Blocks while the queue is empty and ends only if adding is marked complete.
            foreach (var item in roundingFilter.GetConsumingEnumerable())
            {
                if (item.IsLive())
                {
                    QuoteSnapshotEvent?.Invoke(item.GetSnapshot());
                }
            }
        }
        #endregion
    }
}
