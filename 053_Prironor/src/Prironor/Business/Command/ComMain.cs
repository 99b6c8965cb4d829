/*
 * Runs automated trading instructions. Incoming Instruction messages get a command ID and the
 * current operator, then go onto a queue, and one background thread drains that queue. For each
 * instruction the thread registers it, splits its not-yet-registered requests into batches through
 * CombAlgo and sends each batch as a sub-instruction. Entrust, order and trade notifications from
 * ClientService, and combo entrust responses from the event aggregator, are matched back to their
 * requests by entrust reference, recorded in PubData and republished as command-scoped events. A
 * trade that CombAlgo.SetReqDic accepts puts the parent instruction back on the queue. The shared
 * Misc.isRun flag keeps the worker running until Dispose clears it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using HSUCF.WPF.Core;
using Prironor.Business.AlgorithmicTrade.Algo;
using Prironor.Business.Core.Services;
using Withdrawal;
using Prironor.Common.Settings;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Command
{
    /// <summary>
    /// 自动交易指令执行引擎
    /// </summary>
    public class ComMain : IHandle<RspComboEntrust>, IHandle<DataInitFinish>, IHandle<Instruction>, IDisposable
    {
        /// <summary>
        /// Always returns SubscriberIdDef.Algo, so every instance reports the same subscriber ID.
        /// </summary>
        public string SubID { get { return SubscriberIdDef.Algo; } }

        /// <summary>
        /// 指令执行线程
        /// </summary>
        private Thread executeThread;

        /// <summary>
        /// 线程阻塞对象
        /// </summary>
        private AutoResetEvent waitEvent;

        /// <summary>
        /// 指令队列
        /// </summary>
        private ConcurrentQueue<Instruction> insQueue;

        /// <summary>
        /// 指令执行类单例
        /// </summary>
        internal static ComMain Instance;

        /// <summary>
        /// 数据初始化完成
        /// </summary>
        private DataInitFinish dataInitFinish;

        /// <summary>
        /// 添加指令
        /// </summary>
        /// <param name="o"></param>
        /// <param name="isdb"></param>
        internal void EnqueueInstruction(Instruction o, bool isdb = true)
        {
            // The duplicate check runs only for instructions that have an ID and arrive with isdb
            // true; re-enqueued parents pass false and skip it. A duplicate is only logged, and
            // the instruction is still queued below.
            if (!string.IsNullOrWhiteSpace(o.CmdId) && isdb)
            {
                if (PubData.GetInsByCmdId(o.CmdId) != null)
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("InstructionIdDuplicatedTips"), "");
                }
            }
            insQueue.Enqueue(o);
            // Signalled after the enqueue so a waiting worker wakes and finds the item. Several
            // Sets before it wakes collapse into one signal, which is enough because the worker
            // empties the whole queue on each wake.
            waitEvent.Set();
        }

        /// <summary>
        /// 获取指令处理句柄
        /// </summary>
        /// <returns></returns>
        public static ComMain GetCommand()
        {
            // The constructor assigns Instance itself, so the new object is not kept in the local
            // and is returned through Instance.
            if (Instance == null)
            {
                ComMain temp = new ComMain();
            }
            return Instance;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private ComMain()
        {
            // Subscribing here routes RspComboEntrust, DataInitFinish and Instruction messages to
            // the three MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this);

            new StrategyMgr();
            dataInitFinish = new DataInitFinish();

            insQueue = new ConcurrentQueue<Instruction>();

            // Instance is set before the worker starts and before the ClientService handlers are
            // attached, so a GetCommand call reached from them returns this object instead of
            // building another.
            Instance = this;
            // The event starts unsignalled, so the worker blocks until the first
            // EnqueueInstruction.
            waitEvent = new AutoResetEvent(false);
            executeThread = new Thread(ExecuteInstructions);
            // A background thread, so it does not keep the process alive on exit.
            executeThread.IsBackground = true;
            executeThread.Start();

            // 委托回报
            ClientService.GetInstance().TradeNotify += new Action<RspQryBusiness>(RspQryBusinessRecv);
            ClientService.GetInstance().OrderNotify += new Action<RspQryOrder>(RspQryOrderRecv);
            ClientService.GetInstance().RspEntrustNotice += new Action<RspEntrust>(RspEntrustRecv);
        }

        /// <summary>
        /// 添加指令
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Instruction value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            // Only instructions without an ID get a fresh one from Comfunction.GetCmdId; a
            // supplied ID is kept, and EnqueueInstruction logs it if already registered.
            if (string.IsNullOrEmpty(value.CmdId))
            {
                value.CmdId = Comfunction.GetCmdId(); // 指令生成ID
            }
            value.UserId = ClientService.GetInstance().CurOperatorNo; // 指令归属当前操作员，登录时按其读回
            // Uses the default isdb true, so every instruction arriving by message goes through
            // the duplicate-ID check.
            EnqueueInstruction(value);
        }

        /// <summary>
        /// 委托回报
        /// </summary>
        /// <param name="value"></param>
        public void RspEntrustRecv(RspEntrust value)
        {
            // A notice without a reference cannot be tied to a request, so it is dropped, with a
            // log entry only when it carries an error.
            if (value == null || string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                if (value != null && value.ErrorNo != 0)
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("EntrustFailedTips") + value.ErrorInfo, "");
                }
                return;
            }

            // The request is looked up by reference and entrust number, and a notice whose request
            // is not in PubData is ignored.
            ReqEntrustField req = PubData.GetReqByRef(value.EntrustReference, value.EntrustNo);
            if (req == null)
            {
                return;
            }
            // AddNoRef records this notice in PubData; later order and trade pushes that lack a
            // reference are filled in by PubData.RefMatch using the entrust number.
            PubData.AddNoRef(value);
            SubInstruction subins = PubData.GetSubInsByRef(value.EntrustReference);
            value.EntrustKp = req.EntrustKp;
            // Failed entrusts take the request's code and go to the failure list, and accepted
            // ones update the request list. This bookkeeping happens even when no sub-instruction
            // is found and the method returns below.
            if (value.ErrorNo != 0)
            {
                value.EntrustCode = req.EntrustCode;
                PubData.AddFailEntrustToRunDic(value);
            }
            else
            {
                PubData.UpdateReqListToRunDic(value);
            }
            CombOrderRsp orderrsp = new CombOrderRsp();
            if (subins == null)
            {
                return;
            }
            if (value.ErrorNo != 0) // 委托发送失败
            {
                NLogger.LogBusiError("(" + (string.IsNullOrWhiteSpace(value.ArbitCode) ? value.EntrustCode : value.ArbitCode) + ")" + ResourceUtility.LoadString("EntrustFailedTips") + value.ErrorInfo, "");
            }
            // The response is keyed by the parent instruction's command ID, not by the
            // sub-instruction.
            orderrsp.CmdId = subins.ParentIns.CmdId;
            orderrsp.Order = value;
            // The request's code, direction, price, amount and kp are copied onto the notice
            // before Publish, so CombOrderRsp subscribers see them even though Order was assigned
            // first.
            if (req != null)
            {
                value.EntrustCode = req.EntrustCode;
                value.EntrustKp = req.EntrustKp;
                value.EntrustPrice = (double)req.EntrustPrice; // 原始委托价格
                value.EntrustBs = req.EntrustBs;
                value.EntrustAmount = req.EntrustAmount;
            }

            UcfContext.EventAggregator.Publish(orderrsp);

            // 委托信息
            RspQryOrder order = Comfunction.GetOrderByEntrustNo(value.EntrustNo);
            // The order record Comfunction returns for this entrust number is stamped with the
            // reference and passed to OnOrderRtn, which stores it and publishes a CombOrderRtn.
            if (order != null)
            {
                order.EntrustReference = value.EntrustReference;
                OnOrderRtn(order);
            }
            // 成交信息
            List<RspQryBusiness> trades = Comfunction.GetBusByEntrustNo(value.EntrustNo);
            // Each trade for the entrust number is stamped and handled through OnTradeRtn. Unlike
            // RspQryBusinessRecv, this path neither calls CombAlgo.SetReqDic nor re-enqueues the
            // parent.
            if (trades != null)
            {
                foreach (RspQryBusiness t in trades)
                {
                    t.EntrustReference = value.EntrustReference;
                    OnTradeRtn(t);
                }
            }
        }

        /// <summary>
        /// 指令执行线程
        /// </summary>
        private void ExecuteInstructions()
        {
            // Misc.isRun is checked only between waits. Once Dispose clears it and closes the
            // event, WaitOne throws ObjectDisposedException, the catch logs it, and the loop then
            // exits.
            while (Misc.isRun)
            {
                try
                {
                    waitEvent.WaitOne();
                    // The queue is filled from callback threads and drained here.
                    while (insQueue.TryDequeue(out var instruction))
                    {
                        PubData.AddIns(instruction);
                        List<ReqEntrustField> reqs = new List<ReqEntrustField>();
                        // Only requests for which GetReqByRef with entrust number 0 finds nothing
                        // are passed on. When a parent is re-enqueued after a trade, requests
                        // already registered are skipped.
                        foreach (var req in instruction.ReqList)
                        {
                            if (PubData.GetReqByRef(req.EntrustReference, 0) == null)
                            {
                                reqs.Add(req);
                            }
                        }
                        // CombAlgo returns the eligible requests grouped into batches; a null or
                        // empty result means nothing is sent for this instruction on this pass.
                        List<List<ReqEntrustField>> allreqlist_1 = CombAlgo.GetTradeCmdEnableReq(instruction.ParamDict, instruction.CmdId, reqs);
                        if (allreqlist_1 != null && allreqlist_1.Count > 0)
                        {
                            NLogger.LogBusiDebug(ResourceUtility.LoadString("CreateOrderWithCmdID") + instruction.CmdId + ResourceUtility.LoadString("SplitToSub") + allreqlist_1.Count
                                + ", PT=" + instruction.PT + ", AdditionalPrice=" + instruction.AdditionalPrice, "");
                            foreach (var item in allreqlist_1)
                            {
                                // Each batch becomes a sub-instruction of the parent; a null
                                // result skips only that batch.
                                SubInstruction preins = Comfunction.ParentToSubIns(instruction, item);
                                if (preins != null)
                                {
                                    Comfunction.ListEntrust(preins.ReqList, preins, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Only the stack trace is logged. The instruction being handled has already
                    // been dequeued and is not retried, and items still queued wait for the next
                    // Set.
                    NLogger.LogBusiError(exc.StackTrace, "");
                }
            }
        }

        /// <summary>
        /// 委托信息回报
        /// </summary>
        /// <param name="o"></param>
        private void OnOrderRtn(RspQryOrder o)
        {
            if (o == null)
            {
                return;
            }
            // A missing display name is filled from code and exchange type before the record is
            // stored and published.
            if (string.IsNullOrWhiteSpace(o.CodeName))
            {
                o.CodeName = Comfunction.MatchEntrustName(o.EntrustCode, o.ExchangeType);
            }
            // UpdateOrderToRunDic returns the command ID the order belongs to, which becomes the
            // CmdId of the published event.
            string comcmd = PubData.UpdateOrderToRunDic(o);
            UpdateOrderToLocal(o, comcmd);
        }

        /// <summary>
        /// 成交信息回报
        /// </summary>
        /// <param name="o"></param>
        private void OnTradeRtn(RspQryBusiness o)
        {
            if (o == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(o.CodeName))
            {
                o.CodeName = Comfunction.MatchEntrustName(o.EntrustCode, o.ExchangeType);
            }
            // Same as for orders: the returned command ID keys the published trade event.
            string comcmd = PubData.UpdateTradeDetailToRunDic(o);
            UpdateTradeToLocal(o, comcmd);
        }

        /// <summary>
        /// 指令执行总控
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspComboEntrust value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            // The combo response is converted to a plain RspEntrust, with TradeUnit carried as
            // FundAccount, so both entrust paths share RspEntrustRecv.
            RspEntrust entrustrsp = new RspEntrust();
            entrustrsp.ErrorNo = value.ErrorNo;
            entrustrsp.ErrorInfo = value.ErrorInfo;
            entrustrsp.EntrustNo = value.EntrustNo;
            entrustrsp.RequestID = value.RequestID;
            entrustrsp.EntrustReference = value.EntrustReference;
            entrustrsp.FundAccount = value.TradeUnit;
            entrustrsp.BatchNo = value.BatchNo;
            entrustrsp.EntrustTime = value.EntrustTime;
            RspEntrustRecv(entrustrsp);
        }

        /// <summary>
        /// 推送指令原始状态和部分单状态
        /// </summary>
        /// <param name="ins">一次完整指令</param>
        public void PushIns(Instruction ins)
        {
            if (ins == null)
            {
                return;
            }
            CombInsRtn insRtn = new CombInsRtn();

            // The whole instruction is published keyed by its command ID, and its status is then
            // written to the debug log.
            insRtn.CmdId = ins.CmdId;
            insRtn.Ins = ins;
            UcfContext.EventAggregator.Publish(insRtn);

            NLogger.LogBusiDebug(ResourceUtility.LoadString("PushInsCallBack") + ins.CmdId + ResourceUtility.LoadString("PushInsCallBack1") + ins.Status, "");
        }

        /// <summary>
        /// 推送委托状态
        /// </summary>
        /// <param name="value">委托信息</param>
        /// <param name="comcmd">指令ID</param>
        private void UpdateOrderToLocal(RspQryOrder value, string comcmd)
        {
            CombOrderRtn orderRtn = new CombOrderRtn();
            // comcmd comes from PubData's run dictionary, not from the order record itself.
            orderRtn.CmdId = comcmd;
            orderRtn.OrderRtn = value;

            NLogger.LogBusiDebug(ResourceUtility.LoadString("PushOrderAround") + orderRtn.CmdId + ResourceUtility.LoadString("PushBusinessAround1") +
                      orderRtn.OrderRtn.EntrustNo + ResourceUtility.LoadString("PushInstructionAround'1'") +
                      orderRtn.OrderRtn.EntrustReference + ResourceUtility.LoadString("PushInstructionAround0JOM") + orderRtn.OrderRtn.EntrustStatus.ToString(), "");

            UcfContext.EventAggregator.Publish(orderRtn);
        }

        /// <summary>
        /// 推送成交状态
        /// </summary>
        /// <param name="value">成交信息</param>
        /// <param name="comcmd">指令ID</param>
        private void UpdateTradeToLocal(RspQryBusiness value, string comcmd)
        {
            CombTradeRtn tradeRtn = new CombTradeRtn();
            // comcmd comes from PubData's run dictionary, as for orders.
            tradeRtn.CmdId = comcmd;
            tradeRtn.TradeRtn = value;

            NLogger.LogBusiDebug(ResourceUtility.LoadString("PushSuccessAround") + tradeRtn.CmdId + ResourceUtility.LoadString("PushBusinessAround1") +
                      tradeRtn.TradeRtn.EntrustNo + ResourceUtility.LoadString("PushInstructionAround'1'") +
                      tradeRtn.TradeRtn.EntrustReference + ResourceUtility.LoadString("PushInstructionAround0JOM") + tradeRtn.TradeRtn.EntrustStatus.ToString(), "");

            UcfContext.EventAggregator.Publish(tradeRtn);
        }

        #region IDisposable接口实现

        public void Dispose()
        {
            // Unsubscribing stops new messages. Clearing Misc.isRun ends the worker loop and also
            // affects any other reader of that shared flag. Closing the event releases the wait
            // handle.
            UcfContext.EventAggregator?.Unsubscribe(this);
            Misc.isRun = false;
            if (waitEvent != null)
            {
                waitEvent.Close();
            }
        }

        /// <summary>
        /// 退出中保存指令组合的状态
        /// </summary>
        public void OnClosing()
        {
            // Each registered instruction is written back through Comfunction.UpdateInsOfDB;
            // nothing is written when none are registered.
            var temp = PubData.GetAllInstructions();
            if (temp.Count == 0)
            {
                return;
            }
            foreach (var dic in temp)
            {
                Comfunction.UpdateInsOfDB(dic.Value, 1);
            }
        }

        ~ComMain()
        {
            // The finalizer runs the same Dispose, so the flag is cleared and the event closed
            // even when Dispose was never called.
            this.Dispose();
        }

        #endregion

        #region 查询相关

        /// <summary>
        /// 成交推送
        /// </summary>
        /// <param name="value"></param>
        public void RspQryBusinessRecv(RspQryBusiness value)
        {
            // A trade push without a reference gets one from PubData.RefMatch by entrust number.
            // If no request can then be found, the push is ignored.
            if (value != null && string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                value.EntrustReference = PubData.RefMatch(value.EntrustNo);
            }
            if (value == null || PubData.GetReqByRef(value.EntrustReference, value.EntrustNo) == null)
            {
                return;
            }
            // The trade is recorded and published before the algorithm sees it.
            OnTradeRtn(value);
            SubInstruction subins = PubData.GetSubInsByRef(value.EntrustReference);
            if (subins != null && !string.IsNullOrEmpty(subins.ParentIns.CmdId))
            {
                // When SetReqDic returns true, the parent is queued again with isdb false,
                // skipping the duplicate-ID log. The worker then sends only requests that are not
                // yet registered.
                if (CombAlgo.SetReqDic(subins, value))
                {
                    EnqueueInstruction(subins.ParentIns, false);
                }
            }
            else
            {
                NLogger.LogBusiDebug(value.EntrustReference + ResourceUtility.LoadString("OrderMissing"), "");
            }
        }

        /// <summary>
        /// 委托推送
        /// </summary>
        /// <param name="value"></param>
        public void RspQryOrderRecv(RspQryOrder value)
        {
            // Reference recovery and filtering are the same as for trade pushes, but order pushes
            // never re-enqueue the parent.
            if (value != null && string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                value.EntrustReference = PubData.RefMatch(value.EntrustNo);
            }
            if (value == null || PubData.GetReqByRef(value.EntrustReference, value.EntrustNo) == null)
            {
                return;
            }
            OnOrderRtn(value);
        }

        /// <summary>
        /// 登录完成后初始化数据
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(DataInitFinish value, string srcHandleID = null)
        {
            // The DataInitFinish published at the end of InitTradeCmdData also arrives here, and
            // it starts loading again only if IsLoginFinsh is true on it.
            if (value.IsLoginFinsh)
            {
                InitTradeCmdData();
            }
        }

        /// <summary>
        /// 同步查询数据
        /// </summary>
        private void InitTradeCmdData()
        {
            NLogger.LogBusiInfo(ResourceUtility.LoadString("SyncConfigAroundJ"), "");
            // The withdrawal handler instance is created on the calling thread; Start runs on the
            // background thread only after PubData has loaded.
            WithdrawalHandler.GetInstance();

            Thread SyncQueryThread = new Thread(() =>
            {
                // Data is loaded for the same operator that MsgHandle stamps onto new instructions
                // as UserId.
                PubData.LoadData(ClientService.GetInstance().CurOperatorNo);

                WithdrawalHandler.Start();

                //数据初始化完成发布事件
                UcfContext.EventAggregator.Publish(new DataInitFinish { IsTradeCmdFinish = true }, false);
            });
            // Background, so loading does not hold the process open. Subscribers learn that
            // loading is done from the DataInitFinish with IsTradeCmdFinish set.
            SyncQueryThread.IsBackground = true;
            SyncQueryThread.Start();
        }

        #endregion
    }
}
