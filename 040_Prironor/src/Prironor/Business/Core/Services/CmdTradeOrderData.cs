/*
 * Maps each single-leg order created by splitting a command to that leg's entrust info, so order
 * and trade query results can be tagged with their command ids. AddCmdEntrustInfo only queues a
 * leg. A background thread, started by the one shared instance, takes each queued leg, stores it
 * under a key built from entrust number, session number and order reference, and notifies
 * TradeOrderMgr. The MatchCmdId overloads build the same key from a query record and, on a hit,
 * copy CmdId and ChildCmdId onto it. Storing is asynchronous, so a leg that is queued but not yet
 * handled is not found.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 目前commandtrade委托查询模块只支持指令拆单的单腿委托查询接口
    /// 会返回cmdid的委托信息,所以这里会拉取所有的单腿委托信息作为映射
    /// </summary>
    public class CmdTradeOrderData
    {
        /// <summary>
        /// Key layout shared by Add and both MatchCmdId overloads; for example entrust number 1001,
        /// session 5 and reference 7 give "1001-5-7", so all three must pass the fields in this
        /// order.
        /// </summary>
        public const string CmdOrderFormat = "{0}-{1}-{2}";

        /// <summary>
        /// 单委托匹配器(委托成功后会返回该委托信息，拿到委托编号和委托会话)
        /// 通过此值，查询委托时，才能找到Cmdid
        /// 单腿委托id表(Key:委托编号-委托会话-订单引用;Value:指令委托成功返回的单腿委托信息),存储所有的CmdId相关的单腿委托
        /// </summary>
        private ConcurrentDictionary<string, CmdEntrustInfo> Map = new ConcurrentDictionary<string, CmdEntrustInfo>();

        /// <summary>
        /// 单例
        /// </summary>
        private static CmdTradeOrderData _ins = new CmdTradeOrderData();
        /// <summary>
        /// 阻塞队列
        /// </summary>
        private BlockingCollection<CmdEntrustInfo> _blockingCollection = new BlockingCollection<CmdEntrustInfo>();
        /// <summary>
        /// 缓存处理线程
        /// </summary>
        private Thread _bufferHandler;

        protected CmdTradeOrderData()
        {
            // The consumer thread never ends here, since CompleteAdding is never called on the
            // queue; as a background thread it does not keep the process alive.
            _bufferHandler = new Thread(new ThreadStart(BufferHander));
            _bufferHandler.IsBackground = true;
            _bufferHandler.Start();
        }

        public static CmdTradeOrderData GetInstance()
        {
            return _ins;
        }

        /// <summary>
        /// 添加子腿订单
        /// </summary>
        /// <param name="value"></param>
        public void AddCmdEntrustInfo(CmdEntrustInfo value)
        {
            // Returns at once; the map is updated later on the consumer thread.
            _blockingCollection.Add(value);
        }

        /// <summary>
        /// 缓存处理
        /// </summary>
        private void BufferHander()
        {
            // Blocks while the queue is empty; a single consumer stores legs one at a time in
            // queue order.
            foreach (CmdEntrustInfo ee in _blockingCollection.GetConsumingEnumerable())
            {
                Add(ee);
            }
        }

        /// <summary>
        /// 从单委托中匹配CmdId
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public bool MatchCmdId(RspQryOrder order)
        {
            CmdEntrustInfo entrust;
            // On a miss the record is left unchanged and false is returned.
            bool isFind = Map.TryGetValue(String.Format(CmdOrderFormat, order.EntrustNo, order.SessionNo, order.EntrustReference), out entrust);
            if (isFind)
            {
                order.CmdId = entrust.CmdId;
                order.ChildCmdId = entrust.ChildCmdId;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 从单委托中匹配CmdId
        /// </summary>
        /// <param name="business"></param>
        /// <returns></returns>
        public bool MatchCmdId(RspQryBusiness business)
        {
            CmdEntrustInfo entrust;
            bool isFind = Map.TryGetValue(String.Format(CmdOrderFormat, business.EntrustNo, business.SessionNo, business.EntrustReference), out entrust);
            if (isFind)
            {
                business.CmdId = entrust.CmdId;
                business.ChildCmdId = entrust.ChildCmdId;
                return true;
            }
            else
            {
                return false;
            }
        }

        #region ==========相关方法==========

        /// <summary>
        /// 添加到缓存
        /// </summary>
        /// <param name="a"></param>
        private void Add(CmdEntrustInfo a)
        {
            string cmdOrderId = String.Format(CmdOrderFormat, a.EntrustNo, a.SessionNo, a.EntrustReference);
            // For a duplicate key TryAdd keeps the first entry and drops the new one, but the
            // notification below still fires for it.
            Map.TryAdd(cmdOrderId, a);

            // Runs after the map insert, so a MatchCmdId call made from this notification already
            // finds the leg.
            TradeOrderMgr.GetInstance().NotifyCmdLegEntrustAdd(a);
        }

        #endregion
    }
}
