/*
 * Stands in for a trading back end by answering order requests with made-up responses. Its worker
 * thread, every 3 seconds, walks a dictionary of Instructions passed as the thread argument and
 * publishes events through UcfContext.EventAggregator. A request with no entrust number gets an
 * RspEntrust with a new number and then an RspQryOrder with status '2'; a numbered request whose
 * instruction has FAILED status gets an RspQryOrder with status '6'. The constructor only creates
 * the thread; the dictionary reaches Emit through the argument given to Thread.Start.
 */
using System.Collections.Generic;
using System.Threading;
using Prironor.Business.Command;
using HSUCF.WPF.Core;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Request;
using System.Runtime.CompilerServices;


namespace Simulation
{
    class EntrustSimulator
    {
        private Thread T1;
        /// <summary>
        /// Loop flag for Emit; clearing it ends the loop at the next check, after the current sleep
        /// and pass finish.
        /// </summary>
        private bool isRun = true;
        /// <summary>
        /// Per-instance counter, so two simulators would each hand out 1, 2, 3.
        /// </summary>
        private int pubId = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EntrustSimulator()
        {
            isRun = true;
            PubData.GetRunDic(null);
            // Emit takes an object, so this uses the parameterized thread start; starting without
            // an argument passes null and the loop then only sleeps.
            T1 = new Thread(Emit);
        }
        /// <summary>
        /// 假发送，返回成交回报
        /// </summary>
        /// <param name="o"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Emit(object o)
        {
            // Any argument that is not this dictionary type becomes null here, and the loop keeps
            // running without publishing anything.
            Dictionary<string, Instruction> cmds = o as Dictionary<string, Instruction>;

            while (isRun)
            {
                // Sleeps before each pass, so the first responses appear about 3 seconds after the
                // thread starts.
                Thread.Sleep(3000);
                if (cmds != null && cmds.Count != 0)
                {
                    // Iterates over a copy of the values, so changes to cmds made while responses
                    // are being published do not break this loop's enumeration.
                    foreach (Instruction cmd in new List<Instruction>(cmds.Values))
                    {
                        foreach (ReqEntrustField req in cmd.ReqList)
                        {
                            // The new number is published but not written back to req here, so the
                            // same request gets another RspEntrust with a fresh number on every
                            // pass until something else sets its EntrustNo.
                            if (req.EntrustNo == 0)// 第一层返回
                            {
                                RspEntrust res = new RspEntrust()
                                {
                                    EntrustNo = GetPubId(),
                                    EntrustCode = req.EntrustCode,
                                    EntrustBs = req.EntrustBs,
                                    EntrustKp = req.EntrustKp,
                                    EntrustReference = req.EntrustReference
                                };
                                UcfContext.EventAggregator.Publish<RspEntrust>(res);
                                // The RspEntrust goes out first and the short pause gives
                                // subscribers time to handle it before the order status for the
                                // same number arrives.
                                Thread.Sleep(10);
                                // Copies the number and reference from the response just
                                // published, so subscribers can match the order to it; EntrustTime
                                // is a fixed value, the same as in the failure branch.
                                RspQryOrder rspOrder2 = new RspQryOrder()
                                {
                                    EntrustNo = res.EntrustNo,
                                    EntrustReference = res.EntrustReference,
                                    EntrustCode = req.EntrustCode,
                                    EntrustBs = req.EntrustBs,
                                    EntrustKp = req.EntrustKp,
                                    EntrustAmount = req.EntrustAmount,
                                    EntrustStatus = '2',
                                    Hedge = req.Hedge,
                                    EntrustTime = 10131406,
                                    ExchangeType = req.ExchangeType
                                };
                                UcfContext.EventAggregator.Publish<RspQryOrder>(rspOrder2);
                            }
                            else if (cmd.Status == InsStatus.FAILED)// 模拟错误返回
                            {
                                // Reached only for requests that already have a number; it is
                                // published again on every pass for as long as the instruction
                                // stays FAILED.
                                RspQryOrder rspOrder2 = new RspQryOrder()
                                {
                                    EntrustNo = req.EntrustNo,
                                    EntrustReference = req.EntrustReference,
                                    EntrustCode = req.EntrustCode,
                                    EntrustBs = req.EntrustBs,
                                    EntrustKp = req.EntrustKp,
                                    EntrustAmount = req.EntrustAmount,
                                    EntrustStatus = '6',
                                    ExchangeType = req.ExchangeType,
                                    Hedge = req.Hedge,
                                    EntrustTime = 10131406
                                };
                                UcfContext.EventAggregator.Publish<RspQryOrder>(rspOrder2);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 获得递增ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetPubId()
        {
            // Pre-increment, so the first simulated entrust number is 1, never the 0 that
            // means "not yet answered".
            return ++pubId;
        }
    }
}
