/*
 * Turns incoming trading signals into order instructions grouped by strategy, then keeps
 * per-strategy position records current from order returns. Both message types arrive through the
 * event aggregator that the constructor subscribes to. A Signal is filed under its strategy by
 * gameName, resolved to an open or a close, and becomes one or more Instructions. Each Instruction
 * is mapped by CmdId to its owning StrategyCmd, and the last one built is sent as a request. A
 * CombOrderRtn is routed back through that CmdId map to adjust the child's hold and the parent
 * strategy's hold, both keyed by code + bs char + hedge char.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prironor.Log;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.BusinessException;

using HSUCF.WPF.Core;

namespace Prironor.Business.Command
{
    public class StrategyMgr : IHandle<Signal>, IHandle<CombOrderRtn>
    {
        #region 属性
        /// <summary>
        /// Strategies keyed by the signal's gameName, created on the first signal that names them.
        /// </summary>
        Dictionary<string, Strategy> m_StrategyGroup;
        /// <summary>
        /// Maps each instruction CmdId to the StrategyCmd that issued it, so order returns can find
        /// their owner; an entry is removed once that instruction reaches 100 percent.
        /// </summary>
        Dictionary<string, StrategyCmd> m_StrategyCmd;
        #endregion

        public StrategyMgr()
        {
            m_StrategyGroup = new Dictionary<string, Strategy>();
            m_StrategyCmd = new Dictionary<string, StrategyCmd>();

            // Subscribing last ensures both dictionaries exist before any message can be delivered
            // to the handlers.
            UcfContext.EventAggregator.Subscribe(this);
        }
        #region 消息处理
        public void MsgHandle(Signal value, string srcHandleID = null)
        {
            // Signals without a strategy name, a code or a bs char are dropped silently.
            if (value == null || string.IsNullOrWhiteSpace(value.gameName) ||
               string.IsNullOrWhiteSpace(value.code) || char.IsWhiteSpace(value.entrustBs))
            {
                return;
            }
            Strategy strategy;
            Instruction instru = null;
            if (m_StrategyGroup.ContainsKey(value.gameName))
            {
                strategy = m_StrategyGroup[value.gameName];
            }
            else
            {
                strategy = new Strategy();
                strategy.StrategyName = value.gameName;
                m_StrategyGroup[strategy.StrategyName] = strategy;
            }
            // A signalNo already seen for this strategy is logged and ignored, so a resent signal
            // cannot place a second order.
            if (strategy.SignalDict.ContainsKey(value.signalNo))
            {
                NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Sys_DupSignal) + value.signalNo, "");
                return;
            }
            strategy.SignalDict.Add(value.signalNo, value);
            var newkp = value.entrustKp;
            var newBs = value.entrustBs;

            // For codes whose exchange type has no 'F', the kp char is taken from the bs char, so
            // a bs of '1' or '2' directly selects open or close below.
            if(!Comfunction.GetExchangeTypeByCode(value.code).Contains('F'))
            {
                newkp = newBs;
            }
            // Any kp other than '1' or '2' is decided here: if a hold on the opposite side covers
            // the full amount, the order becomes a close on the reversed side; otherwise it opens
            // on the original side. Example: with amount 5 and a matching hold of 3, it falls back
            // to an open.
            if (newkp != '2' && newkp != '1')
            {
                newBs = Comfunction.BsReversal(value.entrustBs);
                var code = value.code + newBs.ToString() + Hedge(value);
                if (strategy.HoldDict.ContainsKey(code) && strategy.HoldDict[code].HoldAmount >= value.entrustAmount)
                {
                    newkp = '2';
                }
                else
                {
                    newBs = value.entrustBs;
                    newkp = '1';
                }
            }
            if (newkp == '2')
            {
                // For a close, the hold is looked up under the reverse of the order's side.
                var code = value.code + (Comfunction.BsReversal(newBs).ToString()) + Hedge(value);
                if (!strategy.HoldDict.ContainsKey(code))
                {
                    NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseNoExistHold)
                        + value.code + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseHoldBs) + value.entrustBs.ToString()
                        + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseHoldhedge) + value.hedgeType.ToString(), "");
                    return;
                }
                else
                {
                    // This is the parent strategy's aggregate hold; its EnableAmount must cover
                    // the whole signal before anything is split.
                    var strategyHold = strategy.HoldDict[code];
                    if (strategyHold.EnableAmount < value.entrustAmount)
                    {
                        NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseHold)
                           + strategyHold.EnableAmount + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseSingal) + value.entrustAmount, "");
                        return;
                    }
                    else if (value.strategyNo == 0)
                    {
                        // With strategyNo 0, the close is spread over the child commands in
                        // dictionary order. The cap is the parent's EnableAmount, which is not
                        // reduced inside the loop. Example: amount 5 and parent enable 3 give 3 to
                        // the first child and 2 to the second, then the loop stops. instru ends as
                        // the last instruction built, and that one is sent below.
                        var toalAmount = value.entrustAmount;
                        foreach (var cmd in strategy.StrategyDict.Values)
                        {
                            if (strategyHold.EnableAmount > 0)
                            {
                                var cmdAmount = strategyHold.EnableAmount < toalAmount ? strategyHold.EnableAmount : toalAmount;
                                instru = CreateInstruction(value, newBs, newkp, cmd, cmdAmount);
                                m_StrategyCmd[instru.CmdId] = cmd;
                                toalAmount = toalAmount - cmdAmount;
                                cmd.InsList.Add(instru);
                            }
                            if (toalAmount == 0)
                            {
                                break;
                            }
                        }
                    }
                    else if (strategy.StrategyDict.ContainsKey(value.strategyNo))
                    {
                        // With a specific strategyNo, only that child's own hold is checked and
                        // closed for the full amount; an unknown strategyNo leaves instru null, so
                        // nothing is sent.
                        var strategyCmd = strategy.StrategyDict[value.strategyNo];
                        if (strategyCmd.HoldDict.ContainsKey(code))
                        {
                            strategyHold = strategyCmd.HoldDict[code];
                        }
                        else
                        {
                            NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_StrategyNoNoHold)
                                + strategyCmd.StrategyNo + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_CodeNoHold)
                                + value.code + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseHoldBs) + value.entrustBs.ToString()
                                + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseHoldhedge) + value.hedgeType.ToString(), "");
                            return;
                        }
                        if (strategyHold.EnableAmount < value.entrustAmount)
                        {
                            NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_StrategyEnableAmount)
                               + strategyHold.EnableAmount + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReverseSingal) + value.entrustAmount, "");
                            return;
                        }
                        else
                        {
                            instru = CreateInstruction(value, newBs, newkp, strategyCmd,value.entrustAmount);
                            strategyCmd.InsList.Add(instru);
                            m_StrategyCmd[instru.CmdId] = strategyCmd;
                        }
                    }
                }
            }
            else
            {
                // An open creates a new child command under the strategy, remembering the opening
                // signal.
                StrategyCmd strategyChild = new StrategyCmd(strategy);
                strategyChild.OpenSignal = value;

                strategyChild.StrategyType = value.gameType;

                // The hold record carries only identity fields here; its amounts are filled in
                // later by the open-side order return.
                var newHold = new RspQryHold();
                newHold.EntrustBs = value.entrustBs;
                newHold.Hedge = Hedge(value);
                newHold.EntrustKp = '1';
                newHold.EntrustCode = value.code;

                var newCode = newHold.EntrustCode + newHold.EntrustBs.ToString() + newHold.Hedge.ToString();
                strategyChild.HoldDict[newCode] = newHold;
                // The parent gets its own copy through AddHold, so parent and child amounts are
                // tracked in separate objects.
                if (!strategyChild.StrategyParent.HoldDict.ContainsKey(newCode))
                {
                    AddHold(strategyChild.StrategyParent, newHold);
                }
                instru = CreateInstruction(value, newBs, newkp, strategyChild);
                strategyChild.InsList.Add(instru);
                m_StrategyCmd[instru.CmdId] = strategyChild;
            }
            // Only a built instruction is submitted; every early return above skips the request.
            if (instru != null)
            {
                BusinessFrameImpl.GetInstance().StartNewMsgRequest<Instruction>(instru, FuncCode.BusinessCodeType_InstructionQry);
            }
        }


        /// <summary>
        /// Builds a one-request Instruction with a fresh CmdId. amoutn of -1 means the signal's own
        /// entrustAmount is used, while the split-close path passes its share explicitly.
        /// </summary>
        Instruction CreateInstruction(Signal o, char NewBs, char NewKp, StrategyCmd cmd, int amoutn = -1)
        {
            Instruction instru = new Instruction();

            ReferenceBuider reference = new ReferenceBuider();

            instru.CmdId = Comfunction.GetCmdId();
            instru.Count = 1; // 一份：请求数量即一份的数量

            ReqEntrustField field = new ReqEntrustField();
            field.EntrustCode = o.code;

            if (amoutn != -1)
            {
                field.EntrustAmount = amoutn;
            }
            else
            {
                field.EntrustAmount = o.entrustAmount;
            }
            field.Hedge = Hedge(o);
            field.ExchangeType = Comfunction.GetExchangeTypeByCode(o.code);
            field.EntrustPrice = o.entrustPrice;

            // A zero signal price is replaced by the last quoted price for the code.
            if (o.entrustPrice == 0)
            {
                field.EntrustPrice = Comfunction.GetQuotePrice(field.EntrustCode, field.ExchangeType, field.EntrustBs, PriceType.LastPx);
            }
            field.EntrustReference = reference.GetReference();


            field.EntrustBs = NewBs;
            field.EntrustKp = NewKp;
            // Close orders register an enable flag under their entrust reference. The return
            // handler rejects close returns whose reference has no flag, and uses the flag to
            // apply frozen amounts and traded deltas only once.
            if (NewKp == '2')
            {
                cmd.GetEnableFlags()[field.EntrustReference] = new EnbleBusFlag();
            }
            instru.ReqList.Add(field);
            return instru;
        }

        /// <summary>
        /// Returns the hedge char used in hold keys and requests. Codes whose exchange type
        /// contains 'F' keep a hedgeType of '0' to '3' and map any other value to '0'. Every other
        /// code gets '9'. Example: hedgeType '5' on an 'F' code yields '0'.
        /// </summary>
        char Hedge(Signal o)
        {
            if (Comfunction.GetExchangeTypeByCode(o.code).Contains('F'))
            {
                if (!(o.hedgeType != '0' && o.hedgeType != '1' && o.hedgeType != '2' && o.hedgeType != '3'))
                {
                    return o.hedgeType;
                }
                return '0';
            }
            return '9';
        }

        /// <summary>
        /// Copies only code, bs, kp and hedge (not amounts) into a new record, stored under the
        /// same code + bs + hedge key used everywhere else.
        /// </summary>
        RspQryHold AddHold(Strategy strategy, RspQryHold o)
        {
            RspQryHold newHold = new RspQryHold();
            newHold.EntrustCode = o.EntrustCode;
            newHold.EntrustBs = o.EntrustBs;
            newHold.EntrustKp = o.EntrustKp;
            newHold.Hedge = o.Hedge;
            var newCode = o.EntrustCode + o.EntrustBs.ToString() + o.Hedge.ToString();
            strategy.HoldDict[newCode] = newHold;
            return newHold;
        }

        #endregion
        #region 回调

        /// <summary>
        /// Order returns are ignored unless their CmdId was issued by this manager and is still
        /// mapped.
        /// </summary>
        public void MsgHandle(CombOrderRtn value, string srcHandleID = null)
        {
            if (value == null || value.OrderRtn == null)
            {
                return;
            }

            if (!m_StrategyCmd.ContainsKey(value.CmdId))
            {
                return;
            }
            var rsp = value.OrderRtn;
            var strategy = m_StrategyCmd[value.CmdId];
            // Open-side returns are processed only with status '8' or '7'. They then return early,
            // so the removal at the end is reached only by close-side returns.
            if (rsp.EntrustKp == '1')
            {
                var code = rsp.EntrustCode + rsp.EntrustBs.ToString() + value.OrderRtn.Hedge.ToString();
                if (value.OrderRtn.EntrustStatus != '8' && value.OrderRtn.EntrustStatus != '7')
                {
                    return;
                }
                var hold = new RspQryHold();
                if (strategy.HoldDict.TryGetValue(code, out hold))
                {
                    hold = strategy.HoldDict[code];
                    // A stored HoldAmount at or above the reported BusinessAmount is treated as an
                    // already applied return, and is logged and skipped.
                    if (hold.HoldAmount >= value.OrderRtn.BusinessAmount)
                    {
                        NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Businesss_PeiEntrustNoHoldCountErr)
                            + rsp.EntrustNo + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ErrHoldInStrategy) + strategy.StrategyParent.StrategyName, "");
                        return;
                    }
                    // BusinessAmount is taken as the cumulative traded amount, replacing the
                    // child's hold and enable amounts rather than adding to them.
                    hold.HoldAmount = value.OrderRtn.BusinessAmount;
                    hold.EnableAmount = hold.HoldAmount;
                    hold.AveragePrice = (rsp.EntrustPrice * rsp.BusinessAmount + hold.AveragePrice * hold.HoldAmount) / (hold.HoldAmount + rsp.BusinessAmount);
                }
                else
                {
                    NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Sys__OpenPosition) + code, "");
                }
                if (strategy.StrategyParent.HoldDict.ContainsKey(code))
                {
                    var Holdparent = strategy.StrategyParent.HoldDict[code];
                    // The parent is increased by the child's full current HoldAmount and
                    // EnableAmount.
                    Holdparent.HoldAmount = Holdparent.HoldAmount + hold.HoldAmount;
                    Holdparent.EnableAmount = Holdparent.EnableAmount + hold.EnableAmount;
                }
                else
                {
                    NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Sys__OpenPosition) + code, "");
                }
                return;
            }
            else
            {
                // A close return is matched to the held side, which is the reverse of the order's
                // bs.
                var code = rsp.EntrustCode + Comfunction.BsReversal(rsp.EntrustBs).ToString() + rsp.Hedge.ToString();
                if (!strategy.HoldDict.ContainsKey(code))
                {
                    NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_StrategyNoNoHold) +
                        strategy.StrategyNo + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_NoHold) +
                        code, "");
                    return;
                }
                else
                {
                    // A missing parent hold is only logged, and processing continues.
                    if (!strategy.StrategyParent.HoldDict.ContainsKey(code))
                    {
                        NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ErrPararmHold) +
                          strategy.StrategyParent.StrategyName +
                          LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_NoHold) +
                          code, "");
                    }
                }

                var hold = strategy.HoldDict[code];
                // Status '0' changes nothing.
                if (rsp.EntrustStatus == '0')
                {
                    return;
                }
                if (!strategy.GetEnableFlags().ContainsKey(rsp.EntrustReference))
                {
                    NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ReturnIsNoSendEntrust) + rsp.EntrustNo + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ErrHoldInStrategy)
                        + strategy.StrategyParent.StrategyName, "");
                    return;
                }
                else
                {
                    // The flag stores the last BusinessAmount seen for this reference; a return
                    // reporting no increase is logged and dropped, so each traded delta is applied
                    // once.
                    if (strategy.GetEnableFlags()[rsp.EntrustReference].BussAmount != 0 && strategy.GetEnableFlags()[rsp.EntrustReference].BussAmount >= rsp.BusinessAmount)
                    {
                        NLogger.LogBusiError(LoginInfoMgr.GetLanguageInfo(BusinessCode.Businesss_PeiEntrustNoHoldCountErr)
                            + rsp.EntrustNo + LoginInfoMgr.GetLanguageInfo(BusinessCode.Business_ErrHoldInStrategy) + strategy.StrategyParent.StrategyName, "");
                        return;
                    }
                    strategy.GetEnableFlags()[rsp.EntrustReference].OldBussAmount = strategy.GetEnableFlags()[rsp.EntrustReference].BussAmount;
                    strategy.GetEnableFlags()[rsp.EntrustReference].BussAmount = rsp.BusinessAmount;
                }
                // Status '2' freezes the full EntrustAmount from the enable amounts of both child
                // and parent, with isDealEnble making sure this happens at most once per
                // reference.
                if (rsp.EntrustStatus == '2' && strategy.GetEnableFlags()[rsp.EntrustReference].isDealEnble == false)
                {
                    hold.EnableAmount = hold.EnableAmount - rsp.EntrustAmount;
                    strategy.GetEnableFlags()[rsp.EntrustReference].isDealEnble = true;
                    strategy.StrategyParent.HoldDict[code].EnableAmount = strategy.StrategyParent.HoldDict[code].EnableAmount - rsp.EntrustAmount;
                }
                else if (rsp.EntrustStatus == '8' || rsp.EntrustStatus == '7')
                {
                    // Statuses '8' and '7' freeze the amount first if status '2' was never seen,
                    // then reduce both holds by the newly traded delta. Example: returns of 3 and
                    // then 10 reduce by 3 and then by 7.
                    var holdParent = strategy.StrategyParent.HoldDict[code];
                    if (strategy.GetEnableFlags()[rsp.EntrustReference].isDealEnble == false)
                    {
                        hold.EnableAmount = hold.EnableAmount - rsp.EntrustAmount;
                        strategy.GetEnableFlags()[rsp.EntrustReference].isDealEnble = true;
                        holdParent.EnableAmount = holdParent.EnableAmount - rsp.EntrustAmount;
                    }
                    hold.HoldAmount = hold.HoldAmount - (rsp.BusinessAmount - strategy.GetEnableFlags()[rsp.EntrustReference].OldBussAmount);
                    holdParent.HoldAmount = holdParent.HoldAmount - (rsp.BusinessAmount - strategy.GetEnableFlags()[rsp.EntrustReference].OldBussAmount);
                }
                else if (rsp.EntrustStatus == '5' || rsp.EntrustStatus == '6')
                {
                    // Statuses '5' and '6' release the untraded remainder back to the child's
                    // EnableAmount only. Example: 10 entrusted with 4 traded adds 6.
                    hold.EnableAmount = hold.EnableAmount + (rsp.EntrustAmount - rsp.BusinessAmount);
                }
            }
            // Once the instruction reports 100 percent or more, its CmdId mapping is dropped and
            // later returns for it are ignored.
            var instru = strategy.InsList.Find(o => o.CmdId == value.CmdId);
            if (instru != null && instru.Percent >= 100)
            {
                m_StrategyCmd.Remove(value.CmdId);
            }
        }
        #endregion

    }
}
