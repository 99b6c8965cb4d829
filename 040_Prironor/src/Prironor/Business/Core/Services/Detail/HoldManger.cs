/*
 * Two hold-tracking helpers keyed by GetHoldKey. HoldZeroDeal takes a private copy of the
 * previously known holds and crosses each one off as SetHold reports it. On the final call it
 * passes a cleared copy of every hold that was never reported to the delete callback. HoldTracker
 * merges incoming holds into one stored object per key and remembers the order in which keys first
 * arrived.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Rsponse;
using Prironor.Persistence.Database.SqlLite;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 对比重新查询的持仓，查询结束时仍未出现的原持仓将被清零后通知删除。
    /// </summary>
    public class HoldZeroDeal
    {
        /// <summary>
        /// 源持仓ID与持仓数据
        /// </summary>
        private ConcurrentDictionary<string, RspQryHold> _orgHolds = null;

        /// <summary>
        /// 被清除的持仓。
        /// </summary>
        private Action<RspQryHold> _deleteHold;

        public HoldZeroDeal(ConcurrentDictionary<string, RspQryHold> orgHolds, Action<RspQryHold> delHold)
        {
            // Copying the map lets SetHold remove entries without touching the caller's
            // dictionary; the hold objects inside are still shared.
            _orgHolds = new ConcurrentDictionary<string, RspQryHold>(orgHolds);
            _deleteHold = delHold;
        }

        public void SetHold(RspQryHold hold, bool bEnd)
        {
            RspQryHold oldhold;
            var holdkey = hold.GetHoldKey();
            // The hold is removed before the end check, so the final hold counts as present.
            // Example: with originals A, B and C, SetHold(A, false) then SetHold(C, true) leaves
            // only B, and only B is reported.
            _orgHolds.TryRemove(holdkey, out oldhold);
            if (bEnd)
            {
                foreach (var kv in _orgHolds)
                {
                    // The copy is cleared and sent, so the shared original object keeps its
                    // amounts.
                    var lostHold = kv.Value.Copy();
                    lostHold.ClearHoldData();
                    _deleteHold?.Invoke(lostHold);
                }
            }
        }
    }
}

namespace HoldTracking
{
    internal class HoldTracker
    {
        private ConcurrentDictionary<string, RspQryHold> _holds = new ConcurrentDictionary<string, RspQryHold>();

        /// <summary>
        /// 有序的持仓，按照添加的顺序
        /// </summary>
        private ConcurrentQueue<RspQryHold> _orderHolds = new ConcurrentQueue<RspQryHold>();

        public void UpsertHold(RspQryHold a)
        {
            RspQryHold curHold = null;
            var key = a.GetHoldKey();
            // An existing key is updated field by field on the stored object, so the instance
            // already in the queue shows the new values and no second queue entry is made.
            if (_holds.TryGetValue(key, out curHold))
            {
                //直接修改
                curHold.HoldAmount = a.HoldAmount;
                curHold.EnableAmount = a.EnableAmount;
                curHold.RealEnableAmount = a.RealEnableAmount;
                curHold.CurrentAmount = a.CurrentAmount;
                curHold.AveragePrice = a.AveragePrice;
                curHold.CostPrice = a.CostPrice;
                curHold.HoldIncome = a.HoldIncome;
                curHold.HoldIncomeFloat = a.HoldIncomeFloat;
                curHold.HoldMargin = a.HoldMargin;
                curHold.TASPositionPrice = a.TASPositionPrice;
                curHold.TASPositionVolumn = a.TASPositionVolumn;
                curHold.CanCombAmount = a.CanCombAmount;
                return;
            }
            _holds.TryAdd(key, a);
            _orderHolds.Enqueue(a);
        }

        public List<RspQryHold> GetNewHolds()
        {
            // Returns a snapshot list in first-insertion order.
            return _orderHolds.ToList();
        }
    }
}
