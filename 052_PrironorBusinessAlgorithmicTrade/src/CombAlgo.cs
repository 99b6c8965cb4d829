/*
 * Prepares order requests for a trading command and tracks its fills across calls, using three
 * static dictionaries keyed by command id that live for the whole process. GetTradeCmdEnableReq
 * stores the sent requests in cmdReq and uses GetEnableReq to split each one into slices no larger
 * than the latest quote's MaxLimitedAmount, grouping the slices into batches. SetReqDic records
 * filled responses, marks the matching stored request finished, and reports when every
 * parameterised code is finished. Once SetReqDic has recorded a fill for a command, later
 * GetTradeCmdEnableReq calls for that command take the branch for commands already under way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using Prironor.Common.Extend;
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;
namespace Prironor.Business.AlgorithmicTrade.Algo
{
    public class CombAlgo
    {
        /// <summary>
        /// Per command id, one response per code, exchange, direction and EntrustKp, whose
        /// BusinessAmount holds the running filled total.
        /// </summary>
        private static Dictionary<string, List<RspQryBusiness>> cmdEntrustNo = new Dictionary<string, List<RspQryBusiness>>();
        /// <summary>
        /// Per command id, the requests handed out by GetTradeCmdEnableReq, which SetReqDic flags
        /// through IsFinshed.
        /// </summary>
        private static Dictionary<string, List<ReqEntrustField>> cmdReq = new Dictionary<string, List<ReqEntrustField>>();
        /// <summary>
        /// Per command id, every recorded response, one per EntrustNo; an entry here marks the
        /// command as already started.
        /// </summary>
        private static Dictionary<string, List<RspQryBusiness>> cmdBusiness = new Dictionary<string, List<RspQryBusiness>>();
        

        /// <summary>
        /// 获取执行指令委托对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<ReqEntrustField>> GetTradeCmdEnableReq(Dictionary<string, TradeParam> dic, string cmdid, List<ReqEntrustField> lst)
        {
            List<List<ReqEntrustField>> allocate = new List<List<ReqEntrustField>>();
            if (string.IsNullOrEmpty(cmdid))
            {
                return allocate;
            }

            //算法参数为空，不用分摊直接发送
            if (dic == null || dic.Count == 0)
            {
                // Replaces any earlier record for the command with the requests sent now.
                cmdReq[cmdid] = new List<ReqEntrustField>();
                int first = -1;
                foreach (ReqEntrustField one in lst)
                {
                    int m = 0;
                    // GetEnableReq lowers EntrustAmount on the object it receives, so it is given
                    // the AutoCopy result while the request itself goes into cmdReq.
                    List<ReqEntrustField> one_s = GetEnableReq(one.AutoCopy<ReqEntrustField>());
                    cmdReq[cmdid].Add(one);
                    foreach (ReqEntrustField item in one_s)
                    {
                        // first is -1 only for the first request, which opens one batch per slice;
                        // each later request adds its m-th slice to batch m, so batch m holds the
                        // m-th slice of every request.
                        if (first == -1)
                        {
                            List<ReqEntrustField> temp = new List<ReqEntrustField>();
                            temp.Add(item);
                            allocate.Add(temp);
                        }
                        else
                        {
                            // With a limit of 1000, amounts 1500 then 2500 split into 2 and 3
                            // slices, so one empty batch is appended and the result is
                            // [1000,1000], [500,1000], [500].
                            if (allocate.Count < one_s.Count)
                            {
                                int missing = one_s.Count - allocate.Count;
                                for (int i = 0; i < missing; i++)
                                {
                                    List<ReqEntrustField> temp = new List<ReqEntrustField>();
                                    allocate.Add(temp);
                                }
                            }
                            allocate[m].Add(item);
                        }
                        m++;
                    }
                    first++;
                }
                return allocate;
            }


            //有算法参数，需要分摊（交易指令未全部执行完）
            if (cmdBusiness.ContainsKey(cmdid))
            {
                foreach (ReqEntrustField one in lst)
                {
                    //除去其他算法中的参数
                    if (!dic.ContainsKey(one.EntrustCode))
                    {
                        // first is reset to -1 for every request here, so each slice lands in its
                        // own single-slice batch.
                        int first = -1;
                        int m = 0;
                        List<ReqEntrustField> one_s = GetEnableReq(one.AutoCopy<ReqEntrustField>());
                        // Appends to the list created when the command first ran, without
                        // resetting it.
                        cmdReq[cmdid].Add(one);
                        foreach (ReqEntrustField item in one_s)
                        {
                            if (first == -1)
                            {
                                List<ReqEntrustField> temp = new List<ReqEntrustField>();
                                temp.Add(item);
                                allocate.Add(temp);
                            }
                            else
                            {
                                if (allocate.Count < one_s.Count)
                                {
                                    for (int i = 0; i < (one_s.Count - allocate.Count); i++)
                                    {
                                        List<ReqEntrustField> temp = new List<ReqEntrustField>();
                                        allocate.Add(temp);
                                    }
                                }
                                allocate[m].Add(item);
                            }
                            m++;
                        }
                        first++;
                    }
                }
            }
            else
            {//交易指令首次执行
                // On the first run, only codes present in the parameter dictionary are sent, each
                // as one batch holding all of its slices.
                cmdReq[cmdid] = new List<ReqEntrustField>();
                foreach (ReqEntrustField one in lst)
                {
                    //只有交易指令中的股票才执行算法
                    if (dic.ContainsKey(one.EntrustCode))
                    {
                        ReqEntrustField clone = one.AutoCopy<ReqEntrustField>();
                        allocate.Add(GetEnableReq(clone));
                        cmdReq[cmdid].Add(one);
                    }
                }
            }


            return allocate;
        }

        /// <summary>
        /// 获取挂单委托
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ReqEntrustField> GetEnableReq(ReqEntrustField req)
        {
            List<ReqEntrustField> list = new List<ReqEntrustField>();
            if (req == null)
            {
                return list;
            }
            
            // The latest quote for the code and exchange supplies the per-order limit. With no
            // quote or a zero limit, the request is returned whole and keeps its own
            // EntrustReference.
            var model = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
            if (model != null && model.MaxLimitedAmount != 0 && req.EntrustAmount > model.MaxLimitedAmount)
            {
                // Full-limit slices are cut while the remainder exceeds the limit, and then the
                // remainder is added. For example, 2500 with a limit of 1000 gives 1000, 1000 and
                // 500, while 2000 gives 1000 and 1000, so no zero-amount slice is produced. Each
                // slice gets a fresh EntrustReference.
                while (req.EntrustAmount > model.MaxLimitedAmount)
                {
                    ReqEntrustField one = req.AutoCopy<ReqEntrustField>();
                    one.EntrustAmount = model.MaxLimitedAmount;
                    one.EntrustReference = Util.GenerateUniqueText();
                    req.EntrustAmount = req.EntrustAmount - model.MaxLimitedAmount;
                    list.Add(one);
                }

                ReqEntrustField one1 = req.AutoCopy<ReqEntrustField>();
                one1.EntrustAmount = req.EntrustAmount;
                one1.EntrustReference = Util.GenerateUniqueText();
                list.Add(one1);
                return list;

            }
            list.Add(req);
            return list;
        }

        /// <summary>
        /// 获取暂停交易的指令委托
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ReqEntrustField> StopOrders(SubInstruction subins, List<ReqEntrustField> reqs)
        {
            List<ReqEntrustField> list = new List<ReqEntrustField>();
            if (subins == null)
            {
                return list;
            }
            // A zero trade amount is logged against the parent command id and returns no requests,
            // without changing the status.
            if (subins.TradeAmount == 0)
            {
                NLogger.LogBusiError("指令id:" + subins.ParentIns.CmdId + ",交易股数为0", "");
                return list;
            }
            // Each parent order not in status '8' yields a request for its unfilled remainder
            // (EntrustAmount minus BusinessAmount), copying its code, direction, price and other
            // order fields.
            foreach (RspQryOrder order in subins.ParentIns.OrderDict.Values)
            {
                if (order.EntrustStatus != '8')
                {
                    ReqEntrustField req = new ReqEntrustField();
                    req.EntrustCode = order.EntrustCode;
                    req.EntrustAmount = order.EntrustAmount - order.BusinessAmount;
                    req.EntrustBs = order.EntrustBs;
                    req.EntrustKp = order.EntrustKp;
                    req.EntrustPrice = order.EntrustPrice;
                    req.EntrustProp = order.EntrustProp;
                    req.ExchangeType = order.ExchangeType;
                    req.CodeName = order.CodeName;
                    req.Hedge = order.Hedge;
                    list.Add(req);
                }
            }
            // The parent is marked stopped even when no open order remained.
            subins.ParentIns.Status = InsStatus.Stop;
            return list;
        }

        /// <summary>
        /// 记录委托成交流水和交易指令对应的的委托是否全部成交
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetReqDic(SubInstruction subins, RspQryBusiness model)
        {
            // Only responses in status '8', for a subinstruction that has a parent with a
            // non-empty parameter dictionary, are recorded. Anything else returns false and
            // changes no state.
            if (model == null || model.EntrustStatus != '8' || subins == null || subins.ParentIns == null)
            {
                return false;
            }
            if (subins.ParentIns.ParamDict == null || subins.ParentIns.ParamDict.Count == 0)
            {
                return false;
            }
            RspQryBusiness rsp = model.AutoCopy<RspQryBusiness>();
            if (rsp.EntrustNo == 0)
            {
                NLogger.LogBusiError("指令id:" + subins.ParentIns.CmdId + "，委托编号:" + rsp.EntrustNo, "");
                return false;
            }
            // Both per-command lists are created on the first recorded fill, and that fill also
            // switches GetTradeCmdEnableReq to its already-started branch.
            if (!cmdBusiness.ContainsKey(subins.ParentIns.CmdId))
            {
                cmdBusiness[subins.ParentIns.CmdId] = new List<RspQryBusiness>();
                cmdEntrustNo[subins.ParentIns.CmdId] = new List<RspQryBusiness>();
            }
            // A response whose EntrustNo is already recorded for this command is ignored, so a
            // repeated report is not counted twice.
            if (cmdBusiness[subins.ParentIns.CmdId].Where(o => o.EntrustNo == rsp.EntrustNo).ToList().Count() > 0)
            {
                return false;
            }
            cmdBusiness[subins.ParentIns.CmdId].Add(rsp);
            RspQryBusiness last = null;
            // Fills are totalled on the first response seen with the same code, exchange,
            // direction and EntrustKp. For example, fills of 300 and then 200 leave that record at
            // 500 and set rsp.BusinessAmount to 500. That record is the same object that was added
            // to cmdBusiness, so its entry there changes too.
            var lastOne = cmdEntrustNo[subins.ParentIns.CmdId].Where(o => o.EntrustCode == rsp.EntrustCode && o.ExchangeType == rsp.ExchangeType
            && o.EntrustBs == rsp.EntrustBs && o.EntrustKp == rsp.EntrustKp);
            if (lastOne.Count() == 0)
            {
                cmdEntrustNo[subins.ParentIns.CmdId].Add(rsp);
            }
            else
            {
                last = lastOne.ToList()[0];
                last.BusinessAmount = last.BusinessAmount + rsp.BusinessAmount;
                rsp.BusinessAmount = last.BusinessAmount;
            }
            if (!cmdReq.ContainsKey(subins.ParentIns.CmdId))
            {
                cmdReq[subins.ParentIns.CmdId] = new List<ReqEntrustField>();
            }
            var matchedOrders = cmdReq[subins.ParentIns.CmdId].Where(o => o.EntrustCode == rsp.EntrustCode
            && o.ExchangeType == rsp.ExchangeType && o.EntrustKp == rsp.EntrustKp && o.EntrustBs == rsp.EntrustBs && rsp.EntrustStatus == '8');
            // Also reached when no order was stored for this command, which returns false.
            if (matchedOrders.Count() == 0)
            {
                return false;
            }
            // Only the first matching stored request is flagged, on any single recorded fill.
            matchedOrders.ToList()[0].IsFinshed = true;

            // A fill for a code outside the parameter dictionary flags its request but cannot
            // complete the command.
            if (subins.ParentIns.ParamDict.Keys.Where(o => o == matchedOrders.ToList()[0].EntrustCode).Count() == 0)
            {
                return false;
            }

            // The method returns true only when the first stored request for every sent parameter
            // code is flagged; codes that were never sent are skipped.
            foreach (string code in subins.ParentIns.ParamDict.Keys)
            {
                var one = cmdReq[subins.ParentIns.CmdId].Where(o => o.EntrustCode == code);
                if (one.Count() == 0)
                {
                    continue;
                }
                if (!one.ToList()[0].IsFinshed)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
