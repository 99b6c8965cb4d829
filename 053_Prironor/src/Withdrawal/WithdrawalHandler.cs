/*
 * Runs a background polling thread over PubData's running instruction dictionary. Each pass
 * corrects every instruction's order, failure and trade records against what ClientService holds,
 * removes finished instructions, and, when AutoWithdrawal is on, sends cancel requests for orders
 * whose wait time has elapsed. The single instance comes from GetInstance or Start; its
 * constructor wires up withdraw notices and the event aggregator, and StartThread hands the
 * running dictionary to QueryOrderThread once. Within a pass, AdjustSubInsRelationShip always runs
 * before the withdrawal step, so cancel decisions see corrected state. Manual withdraw messages
 * and CancelInstruction push cancellations from outside the thread.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Command;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Withdrawal
{
    /// <summary>
    /// 指令撤单线程
    /// </summary>
    class WithdrawalHandler : IHandle<RspBasketWithdraw>,IHandle<ReqManualWithdraw>
    {
        /// <summary>
        /// Shared instance set by GetInstance or Start. IsPollingActive reads it without a null
        /// check, so one of those must have run first.
        /// </summary>
        internal static WithdrawalHandler instance;

        /// <summary>
        /// 撤单线程
        /// </summary>
        Thread _DrawThread;
        /// <summary>
        /// 撤单线程运行标志位
        /// </summary>
        bool IsRunning = false;

        /// <summary>
        /// 期货未成交委托单撤单列表
        /// </summary>
        List<RspQryOrder> FutuWithDrawList;

        /// <summary>
        /// Private, so instances come only from GetInstance and Start. It registers
        /// OnWithdrawNotice with the client service and subscribes this object to the event
        /// aggregator, which is how the two MsgHandle overloads are reached.
        /// </summary>
        WithdrawalHandler()
        {
            FutuWithDrawList = new List<RspQryOrder>();
            ClientService.GetInstance().RspWithdrawNotice += OnWithdrawNotice;
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Unsubscribes and clears the running flag, which lets the polling loop end after its
        /// current sleep.
        /// </summary>
        ~WithdrawalHandler()
        {
            UcfContext.EventAggregator?.Unsubscribe(this);
            IsRunning = false;
        }

        /// <summary>
        /// 撤单线程运行状态
        /// </summary>
        /// <returns></returns>
        public static bool IsPollingActive()
        {
            return instance.IsRunning;
        }

        /// <summary>
        /// 撤单线程执行函数
        /// </summary>
        /// <param name="p"></param>
        void QueryOrderThread(object p)
        {
            // This is the dictionary passed by StartThread. If the argument is of another type,
            // dicIns is null and the loop only sleeps until IsRunning is cleared.
            ConcurrentDictionary<string, Instruction> dicIns = p as ConcurrentDictionary<string, Instruction>;
            while (IsRunning)
            {
                // The sleep comes first, so passes are SLEEPTIME seconds apart.
                // WithdrawOrderwithInscanc relies on this when it treats PollingNum * SLEEPTIME as
                // elapsed seconds.
                Thread.Sleep(Misc.SLEEPTIME * 1000);
                if (dicIns == null || dicIns.Count == 0) { continue; }

                //遍历运行指令字典
                List<Instruction> InsList = new List<Instruction>(dicIns.Values);
                // Works on a snapshot of the values, so other threads can add or remove
                // instructions during a pass without disturbing the loop.
                for (int k = 0; k < InsList.Count; k++)
                {
                    if (InsList[k] == null) { continue; }
                    // Correction runs for every instruction, including Variety ones, whatever
                    // AutoWithdrawal is set to. It may delete the instruction from the running
                    // dictionary, but the snapshot entry is still examined below.
                    AdjustSubInsRelationShip(InsList[k].SubInsDict,InsList[k]);
                    if (Misc.AutoWithdrawal && InsList[k].InstructionType != InsType.Variety)
                    {
                        // At exactly 100 percent nothing is withdrawn, and IsSubInsFinish is
                        // called only for its mismatch warnings. Any other percent goes to the
                        // timed withdrawal check.
                        if (InsList[k].Percent == 100.0)
                        {
                            foreach (SubInstruction SubIns in InsList[k].SubInsDict.Values)
                            {
                                IsSubInsFinish(SubIns);
                            }
                        }
                        else
                        {
                            //遍历自指令字典
                            WithdrawOrderwithInscanc(InsList[k].SubInsDict);
                        }

                    }
                }
            }
        }

        /// <summary>
        ///自动撤单逻辑-- 自指令触发
        /// </summary>
        /// <param name="p"></param>
        void WithdrawOrderwithInscanc(ConcurrentDictionary<string, SubInstruction> p)
        {
            // Called once per pass for each non-Variety instruction whose percent is not 100. It
            // works on a copy of the sub-instruction values.
            List<SubInstruction> SubList = p.Values.ToList();
            for (int j = 0; j < SubList.Count; j++)
            {
                //自指令撤单超时
                if (SubList[j].ParentIns.Percent != 100.0
                    && SubList[j].PollingNum < Misc.MaxPollingNum)
                {
                    // PollingNum counts passes for this sub-instruction. It stops growing at
                    // MaxPollingNum, and after that the sub-instruction is skipped.
                    SubList[j].PollingNum++;
                    // WEtime is compared with elapsed seconds. For example, with SLEEPTIME 2 and
                    // WEtime 10, the check first passes on the fifth pass, and every later pass
                    // below MaxPollingNum repeats the withdrawal check.
                    if ((SubList[j].WEtime <= SubList[j].PollingNum * Misc.SLEEPTIME))
                    {
                        List<RspQryOrder> QryOrderList = SubList[j].OrderDict.Values.ToList();
                        // The shared list is reused for each sub-instruction, so it is emptied
                        // before this batch is collected.
                        FutuWithDrawList.Clear();
                        for (int k = 0; k < QryOrderList.Count; k++)
                        {
                            RspQryOrder tmpQryOrder = QryOrderList[k];
                            //判断是否应该发送撤单请求
                            if (Comfunction.IsNeedDrawal(tmpQryOrder, SubList[j].ParentIns))
                            {
                                // The entrust number is registered with its sub-instruction in
                                // PubData's price-change set before any cancel is sent for it.
                                PubData.AddMulChangPriceEntrust(tmpQryOrder.EntrustNo, SubList[j]);
                                // Orders whose ExchangeType contains 'F' are cancelled one at a
                                // time through FutuOrderDrawal. All others are gathered and sent
                                // together in one FuncWithDraw call after the loop.
                                if (tmpQryOrder.ExchangeType.Contains('F'))
                                {
                                    //期货的委托单撤单分开，因为期货需要对应合约下的配对数据
                                    Comfunction.FutuOrderDrawal(tmpQryOrder);
                                }
                                else
                                {
                                    FutuWithDrawList.Add(tmpQryOrder);
                                }
                            }
                            else
                            {
                                //自指令数量不足降低撤单次数丢单问题
                                if (SubList[j].ParentIns.InstructionType == InsType.Variety)
                                {
                                    // For a Variety parent, this return ends the whole method.
                                    // Remaining orders and sub-instructions of this pass are left
                                    // untouched, including anything already gathered in
                                    // FutuWithDrawList.
                                    NLogger.LogBusiWarn($"品种套利{SubList[j].ParentIns.CombArbCmdId}中的自指令{SubList[j].ParentIns.CmdId}较小,本程序不作操作", "");
                                    return;
                                }
                            }
                        }
                        if (FutuWithDrawList.Count > 0)
                        {
                            Comfunction.FuncWithDraw(FutuWithDrawList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 校正指令状态
        /// </summary>
        /// <param name="InsDict">指令对应的自指令字典</param>
        /// <param name="CurIns">当前指令对象</param>
        void AdjustSubInsRelationShip(ConcurrentDictionary<string, SubInstruction> InsDict, Instruction CurIns)
        {

            // A completed instruction is deleted from the running set, and nothing else is checked
            // for it.
            if (CurIns.Status == InsStatus.完成)
            {
                PubData.DelIns(CurIns.CmdId, true);
                return;
            }
            // Stays true only if nothing in any sub-instruction needed work this pass. Once false,
            // it stays false for the rest of the pass, and it gates the removal countdown at the
            // end.
            bool AdjustSubIns = true;
            //遍历子指令字典
            foreach (SubInstruction curSub in InsDict.Values)
            {
                //遍历委托列表
                for (int j = 0; j < curSub.ReqList.Count; j++)
                {
                    ReqEntrustField tmpEntrust = curSub.ReqList[j];
                    // A request with no EntrustReference ends the whole method at once. Later
                    // sub-instructions, the status update and the removal countdown are all
                    // skipped for this pass.
                    if (string.IsNullOrWhiteSpace(tmpEntrust.EntrustReference))
                    {
                        return;
                    }

                    //检测到未成功委托单
                    if (!curSub.OrderDict.ContainsKey(tmpEntrust.EntrustReference) && curSub.FailDict.ContainsKey(tmpEntrust.EntrustReference))
                    {
                        // A request recorded as failed and with no order is looked up again, first
                        // by number and then by reference. A found order whose status is not '9'
                        // is moved from the fail dictionaries into the order dictionaries of both
                        // the sub-instruction and its parent, and its number is copied back onto
                        // the request.
                        RspQryOrder qryOrder = IsEntrust(tmpEntrust.EntrustNo, tmpEntrust.EntrustReference);
                        if (qryOrder != null && qryOrder.EntrustStatus != '9')
                        {
                            //添加状态到指令字典
                            curSub.OrderDict[qryOrder.EntrustReference] = qryOrder;
                            curSub.ParentIns.OrderDict[qryOrder.EntrustReference] = qryOrder;
                            if (curSub.FailDict.ContainsKey(qryOrder.EntrustReference))
                            {
                                RspEntrust temprsponseField;
                                curSub.FailDict.TryRemove(qryOrder.EntrustReference, out temprsponseField);
                                curSub.ParentIns.FailDict.TryRemove(qryOrder.EntrustReference, out temprsponseField);
                            }
                            tmpEntrust.EntrustNo = qryOrder.EntrustNo;
                        }
                        else
                        {
                            // Otherwise the request itself, converted to an order record, is
                            // pushed into the running data.
                            PubData.UpdateOrderToRunDic(Comfunction.ToQryOrder(tmpEntrust));
                        }
                        
                        // Any retry blocks removal of the instruction on this pass.
                        AdjustSubIns = false;
                    }

                    //检测有委托但已撤单的委托
                    if (curSub.OrderDict.ContainsKey(tmpEntrust.EntrustReference))
                    {
                        RspQryOrder qryOrder = curSub.OrderDict[tmpEntrust.EntrustReference];
                        // An order with status '0' and number 0 is moved back from the order
                        // dictionaries to the fail dictionaries. This happens only while the
                        // instruction status name contains the character 撤.
                        if (qryOrder.EntrustStatus == '0' && qryOrder.EntrustNo == 0)
                        {
                            if (CurIns.Status.ToString().Contains('撤'))
                            {
                                RspEntrust rspEntrustF = Comfunction.ToRspEntrust(tmpEntrust);
                                curSub.OrderDict.TryRemove(rspEntrustF.EntrustReference, out RspQryOrder temprsponseField);
                                curSub.ParentIns.OrderDict.TryRemove(rspEntrustF.EntrustReference, out temprsponseField);
                                curSub.FailDict[rspEntrustF.EntrustReference] = rspEntrustF;
                                curSub.ParentIns.FailDict[rspEntrustF.EntrustReference] = rspEntrustF;
                            }
                        }
                    }
                    else if (curSub.FailDict.ContainsKey(tmpEntrust.EntrustReference))
                    {
                        // Reached only when the reference is still missing from OrderDict but
                        // present in FailDict. Here a match also needs a nonzero entrust number,
                        // and it is passed to UpdateOrderToRunDic instead of being written
                        // directly.
                        RspQryOrder qryOrder = IsEntrust(tmpEntrust.EntrustNo, tmpEntrust.EntrustReference);
                        if (qryOrder != null && qryOrder.EntrustStatus != '9' && qryOrder.EntrustNo != 0)
                        {
                            curSub.FailDict.TryRemove(qryOrder.EntrustReference, out RspEntrust temprsponseField);
                            curSub.ParentIns.FailDict.TryRemove(qryOrder.EntrustReference, out temprsponseField);
                            //添加状态到指令字典

                            PubData.UpdateOrderToRunDic(qryOrder);
                        }
                    }

                    //检测成交单
                    if (!IsSubInsFinish(curSub))
                    {
                        // While any order's recorded trades fall short of its BusinessAmount,
                        // trades are fetched by reference and then by number, and each one is
                        // pushed to the running data. The flag is cleared even when no trades are
                        // found.
                        List<RspQryBusiness> colBusiness = IsConcluded(tmpEntrust.EntrustNo, tmpEntrust.EntrustReference);
                        if (colBusiness != null && colBusiness.Count > 0)
                        {
                            foreach (RspQryBusiness business in colBusiness)
                            {
                                PubData.UpdateTradeDetailToRunDic(business);
                            }
                        }
                        AdjustSubIns = false;
                    }
                }

                //撤单(期货合约过期的指令)
                if (curSub.ParentIns.Status == InsStatus.待撤)
                {
                    // A parent in status 待撤, as set by CancelInstruction, gets a fresh batch of
                    // this sub-instruction's reportable orders in status '2' or '7'. The batch is
                    // re-sent on every pass while such orders remain.
                    FutuWithDrawList.Clear();
                    List<RspQryOrder> QryOrderList = curSub.OrderDict.Values.ToList();
                    for (int k = 0; k < QryOrderList.Count; k++)
                    {
                        if (Comfunction.IsReportable(QryOrderList[k].EntrustCode, QryOrderList[k].ExchangeType))
                        {
                            if (QryOrderList[k].EntrustStatus == '2' || QryOrderList[k].EntrustStatus == '7')
                            {
                                FutuWithDrawList.Add(QryOrderList[k]);
                            }                            
                        }
                    }
                    if (FutuWithDrawList.Count > 0)
                    {
                        Comfunction.FuncWithDraw(FutuWithDrawList);
                        AdjustSubIns = false;
                    }
                }

                //单边单位委托取消指令逻辑
                if (AdjustSubIns && Comfunction.UnilateralCheck(curSub))
                {
                    // UnilateralCheck is consulted only while no earlier step in this pass needed
                    // work. A true result also blocks the removal countdown.
                    AdjustSubIns = false;
                }

                //检查指令状态
                Comfunction.UpdateInsStatus(curSub.ParentIns);
            }

            // When the instruction is at 100 percent or more and no step needed work, CheckNum
            // counts such quiet passes; it is not reset by busy passes. Starting from 0, passes
            // one to five raise it to 5, and the sixth quiet pass deletes the instruction.
            if (CurIns.Percent >= 100 && AdjustSubIns)
            {
                if (CurIns.CheckNum > 4)
                {
                    PubData.DelIns(CurIns.CmdId, true);
                    return;
                }
                else
                {
                    CurIns.CheckNum++;
                }
            }
        }

        /// <summary>
        /// 查询当前登录用户是否有委托编号为entrustNo或委托引用为entrustRef的委托
        /// </summary>
        /// <param name="entrustNo"></param>
        /// <param name="entrustRef"></param>
        /// <returns></returns>
        RspQryOrder IsEntrust(int entrustNo, string entrustRef)
        {
            // Looks up by number across all users first, and the first order with a nonzero number
            // wins. A zero entrustNo skips this loop entirely.
            foreach (UserBase userbase in ClientService.GetInstance().GetAllUsers())
            {
                if (entrustNo == 0) { break; }
                RspQryOrder rspField = ClientService.GetInstance().GetOrderByUserBaseAndNo(userbase, entrustNo.ToString());
                if (rspField != null && rspField.EntrustNo != 0)
                {
                    return rspField;
                }
            }

            // Fallback that scans each user's full order list for a matching reference. Returns
            // null if neither search finds one.
            foreach (UserBase userbase in ClientService.GetInstance().GetAllUsers())
            {
                List<RspQryOrder> QryOrderList = ClientService.GetInstance().GetOrderByUserBase(userbase, "");
                if (QryOrderList != null && QryOrderList.Count > 0)
                {
                    RspQryOrder rspField = QryOrderList.Find(o => o.EntrustReference == entrustRef);
                    if (rspField != null)
                    {
                        return rspField;
                    }
                }
            }
            return null;
        }

        //查询当前登录用户是否有委托编号为entrustNo或委托引用为entrustRef的成交
        List<RspQryBusiness> IsConcluded(int entrustNo, string entrustRef)
        {
            List<RspQryBusiness> colBusiness = null;
            // For each user, matches by reference take priority over matches by number. The first
            // user with any match decides the result, and null means no trades were found
            // anywhere.
            foreach (UserBase userbase in ClientService.GetInstance().GetAllUsers())
            {
                List<RspQryBusiness> tempcolBus = ClientService.GetInstance().GetBusByUserBase(userbase, "");
                if (tempcolBus != null)
                {
                    colBusiness = tempcolBus.FindAll(o => o.EntrustReference == entrustRef);
                    if (colBusiness != null && colBusiness.Count > 0)
                    {
                        return colBusiness;
                    }

                    //用委托单号再次查询
                    colBusiness = tempcolBus.FindAll(o => o.EntrustNo == entrustNo);
                    if (colBusiness != null && colBusiness.Count > 0)
                    {
                        return colBusiness;
                    }
                } 
            }
            return null;
        }

        /// <summary>
        /// Returns false if, for any order, the summed trade amounts in TradeDict fall below its
        /// reported BusinessAmount, and logs each such order. Orders with no TradeDict entry count
        /// as finished, so an empty sub-instruction returns true. For example, trades of 100 and
        /// 200 against a BusinessAmount of 500 give 300 &lt; 500, so the result is false.
        /// </summary>
        bool IsSubInsFinish(SubInstruction CurSub)
        {
            bool returnval = true;
            //查询自指令内所有委托
            List<RspQryOrder> QryOrderList = CurSub.OrderDict.Values.ToList();
            for (int k = 0; k < QryOrderList.Count; k++)
            {
                RspQryOrder OrderF = QryOrderList[k];
                double real_businessAmount = 0;
                if (CurSub.TradeDict.ContainsKey(OrderF.EntrustReference))
                {
                    List<RspQryBusiness> QryBusList = CurSub.TradeDict[OrderF.EntrustReference].Values.ToList();
                    for (int p = 0; p < QryBusList.Count; p++)
                    {
                        real_businessAmount += QryBusList[p].BusinessAmount;
                    }
                    if (real_businessAmount < OrderF.BusinessAmount)
                    {
                        returnval = false;
                        NLogger.LogBusiWarn($"自定义委托单：{OrderF.EntrustNo}成交数量与实际不符,OrderF.BusinessAmount：{OrderF.BusinessAmount},real_businessAmount：{real_businessAmount}", "");
                    }
                }
            }
            return returnval;
        }

        #region 操作方法
        /// <summary>
        /// 获取线程实例
        /// </summary>
        /// <returns></returns>
        public static WithdrawalHandler GetInstance()
        {
            // Creates the instance on first call, which also wires up the constructor's
            // subscriptions.
            if (instance == null)
            {
                instance = new WithdrawalHandler();
            }
            return instance;
        }

        /// <summary>
        /// 开启撤单线程
        /// </summary>
        void StartThread()
        {
            // The flag means repeated calls on the instance start only one thread.
            if (!IsRunning)
            {
                IsRunning = true;
                // The dictionary is fetched once, and the thread keeps reading this same object
                // for its whole life.
                ConcurrentDictionary<string, Instruction> dicIns = PubData.GetRunDic(this);

                _DrawThread = new Thread(new ParameterizedThreadStart(QueryOrderThread));
                // A background thread does not keep the process alive at exit.
                _DrawThread.IsBackground = true;
                _DrawThread.Start(dicIns);
            }
        }

        /// <summary>
        /// 初始化实例并开启撤单线程
        /// </summary>
        public static void Start()
        {
            if (instance == null)
            {
                instance = new WithdrawalHandler();
            }
            instance.StartThread();
        }
        #endregion

        #region 响应函数
        /// <summary>
        /// 中止指令定义时时跨期，后改为撤单，需要立刻撤单
        /// </summary>
        /// <param name="cmdid"></param>
        public void CancelInstruction(string cmdid)
        {
            Instruction instruction = PubData.GetInsByCmdId(cmdid);
            if (instruction == null)
            {
                NLogger.LogBusiError($"指令不存在：{cmdid}", "");
                return;
            }

            // Instructions that are fully done are left alone.
            if (instruction.Percent >= 100.0)
            {
                return;
            }

            //将指令状态置为撤销中
            instruction.Status = InsStatus.待撤;
            // The status is changed in memory and pushed to the command before the database
            // update. If the update fails, the in-memory status stays 待撤, but no combined
            // withdrawal is sent.
            ComMain.GetCommand()?.PushIns(instruction);
            if (Comfunction.UpdateInsOfDB(instruction, 1))
            {
                // Only after a successful database update is the combined withdrawal sent. From
                // then on, while the instruction is in the running dictionary, each poll pass
                // re-cancels its orders in status '2' or '7'.
                Comfunction.FuncCombinWithdraw(instruction);
                PubData.InsForeverToRun(instruction.CmdId);
            }
            else
            {
                NLogger.LogBusiError($"更新状态为撤销中失败", "");
            }
        }

        /// <summary>
        /// 发送撤单请求
        /// </summary>
        /// <param name="ColOrder"></param>
        public void WithdrawOrders(List<RspQryOrder> ColOrder)
        {
            Comfunction.FuncWithDraw(ColOrder);
        }

        /// <summary>
        /// 通知消息处理
        /// </summary>
        /// <param name="basketWithdraw">篮子单撤</param>
        /// <param name="issuccess"></param>
        public void MsgHandle(RspBasketWithdraw basketWithdraw, string issuccess = null)
        {
            if (basketWithdraw.ErrorNo != 0)
            {
                string errorInfo = basketWithdraw.ErrorInfo;
            }
        }
        
        /// <summary>
        /// 主动委托撤单指令
        /// </summary>
        /// <param name="req"></param>
        /// <param name="IsSuccess"></param>
        public void MsgHandle(ReqManualWithdraw req, string IsSuccess = null)
        {
            // An empty CmdID means a list of individual entrusts to cancel. Otherwise the whole
            // instruction is cancelled through CancelInstruction.
            if (req == null) { return; }
            if (string.IsNullOrWhiteSpace(req.CmdID))
            {
                for (int i = 0; i < req.EntrustNoList.Count; i++)
                {
                    if (req.isRepeatEntrust)
                    {
                        //重复委托指令，第一次撤单 判断是否更价且发送更改价格撤单，标识改价撤单
                        SubInstruction tempSub = PubData.GetSubInsByRef(req.EntrustNoList[i].EntrustReference);
                        if (tempSub == null)
                        {
                            // A missing sub-instruction stops the rest of the list, including
                            // entrusts not yet withdrawn.
                            NLogger.LogBusiError("执行改价操作找不到对应委托单自指令", "");
                            return;
                        }
                        // Registering the entrust before the withdraw request marks the cancel as
                        // a price-change one, linked to its sub-instruction.
                        PubData.AddMulChangPriceEntrust((int)(req.EntrustNoList[i].EntrustNo), tempSub);
                    }

                    Comfunction.FuncWithdraw(req.EntrustNoList[i], "");
                }

            }
            else
            {
                CancelInstruction(req.CmdID);
            }
        }

        /// <summary>
        /// 改价撤单返回单笔撤单
        /// </summary>
        /// <param name="field"></param>
        public void OnWithdrawNotice(RspWithdraw field)
        {
            // Only failed withdraw responses matter: success returns at once, and a failure is
            // logged only when its reference maps to a known sub-instruction.
            if (field == null) { return; }
            if (field.ErrorNo == 0)
            {
                return;
            }
            SubInstruction subIns = PubData.GetSubInsByRef(field.EntrustReference);
            if (subIns == null)
            {
                return;
            }
            else
            {
                //记录日志
                NLogger.LogBusiDebug($"原委托号：{field.OldEntrustNo} 撤单请求返回错误,请关注指令跟踪中该指令{subIns.ParentIns.CmdId}", "");
            }
        }
        #endregion

    }
}
