/*
 * Runs a loop order that alternates between an entrust in the order's own direction at
 * EntrustPrice and an opposite-direction entrust at ReversePrice, until TriggerTimes forward sends
 * are used up or a step fails. AddLoopOrder stamps the order and makes the first send.
 * CreateUserCombEntrustProcess maps each new request ID to the order, and OnCreateTradeCmdRsp then
 * maps the returned command ID to it. OnCmdRunStatusRsp finds the order by that command ID and
 * either sends the next leg through EntrustUserComb or stops the loop. Both response handlers run
 * their work on the WPF dispatcher thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.DataModel.UserComb;
using Prironor.Business.Cmd.Services;
using Prironor.Log;
using System.Windows;
using Prironor.Business.Core.Services;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Calc;

namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class LoopOrderModel
    {
        private static LoopOrderModel _instance = new LoopOrderModel();
        /// <summary>
        /// Counter that starts at 1 and goes into each EntrustHandle padded to four digits; PadLeft
        /// never truncates, so the 10000th order gets a five-digit suffix.
        /// </summary>
        private int _cmdIndex = 1;
        /// <summary>
        /// Incremented once per send, so each leg of a loop gets its own request ID while all of
        /// them still map to the same LoopOrder.
        /// </summary>
        private int _entrustRequestID = 1;
        private ConcurrentDictionary<string, LoopOrder> dictCmdHandle2Entrust = new ConcurrentDictionary<string, LoopOrder>();
        /// <summary>
        /// Request ID to order; entries are overwritten by key and never removed.
        /// </summary>
        private ConcurrentDictionary<int, LoopOrder> dictRequestId2Entrust = new ConcurrentDictionary<int, LoopOrder>();
        /// <summary>
        /// Only holds command IDs from successful create responses, and status pushes are routed
        /// through these.
        /// </summary>
        private ConcurrentDictionary<string, LoopOrder> dictCmdHandle2RspCmd = new ConcurrentDictionary<string, LoopOrder>();
        public static LoopOrderModel GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LoopOrderModel()
        {
            #region 绑定交易组合响应消息

            // Removing before adding keeps at most one subscription of this instance's handler.
            CMDService.GetInstance().RspCreateTradeCmdNotify -= new Action<TradeCmd, int, bool>(OnCreateTradeCmdRsp);
            CMDService.GetInstance().RspCreateTradeCmdNotify += new Action<TradeCmd, int, bool>(OnCreateTradeCmdRsp);

            CMDService.GetInstance().RspCmdRunStautsNotify -= new Action<TradeCmd, int, string>(OnCmdRunStatusRsp);
            CMDService.GetInstance().RspCmdRunStautsNotify += new Action<TradeCmd, int, string>(OnCmdRunStatusRsp);

            #endregion
        }

        /// <summary>
        /// 创建循环委托组合
        /// </summary>
        /// <param name="c">循环委托</param>
        internal void AddLoopOrder(LoopOrder c)
        {
            #region 创建交易委托
            // Orders lacking a code or exchange type are dropped without a handle, a send or a
            // notification.
            if (c == null || string.IsNullOrWhiteSpace(c.EntrustCode) || string.IsNullOrWhiteSpace(c.ExchangeType))
            {
                return;
            }

            // Handle is today's yyyyMMdd followed by the counter, so the seventh order ends in
            // 0007.
            c.EntrustHandle = DateTime.Now.ToString("yyyyMMdd") + _cmdIndex.ToString().PadLeft(4, '0');   //获得日期+4位编号
            c.RunStatus = CmdRunStatus.Running;
            c.EntrustDate = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
            // Stored as an integer, so a leading zero is lost; 09:30:05.123 becomes 93005123.
            c.EntrustTime = Convert.ToInt32(DateTime.Now.ToString("HHmmssfff"));
            this._cmdIndex++;//自增
            this.dictCmdHandle2Entrust[c.EntrustHandle] = c;
            NLogger.LogSysInfo("创建循环委托组合[" + c.EntrustHandle + "]标的:" + c.EntrustCode + "  委托方向:" + c.EntrustBs + "  委托价格:" + c.EntrustPrice + "  委托量:" + c.EntrustAmount + "  反转价格:" + c.ReversePrice + "  可触发次数:" + c.TriggerTimes);
            // Which leg goes first depends on RunDirection as the caller set it: if it differs
            // from EntrustBs, a forward send at EntrustPrice is made and RunTimes is incremented.
            EntrustUserComb(c);
            #endregion

            if (this.OnRspLoopOrdersNotify != null)
            {
                this.OnRspLoopOrdersNotify(c, null, false);
            }
        }

        /// <summary>
        /// 响应创建交易组合信息
        /// </summary>
        /// <param name="rsp"></param>
        public void OnCreateTradeCmdRsp(TradeCmd rsp, int nRequestID, bool bIsLast)
        {
            // Invoke blocks the pushing thread until the UI thread has run the update, so
            // LoopOrder fields change only on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                LoopOrder c = GetLoopOrder_Entrust(nRequestID);
                if (c == null)
                {
                    return;
                }

                #region 创建交易组合成功
                // Set even when the create failed, so the failed command ID stays visible on the
                // order.
                c.RunCmdID = rsp.CmdId;
                NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]RequestID[" + c.RequestID + "]交易组合执行ID[" + c.RunCmdID);
                if (rsp.ErrorNo == 0)
                {
                    // Failed creates are not registered, so any later status push for that command
                    // ID is ignored.
                    this.dictCmdHandle2RspCmd[rsp.CmdId] = c;
                }
                #endregion
                #region 创建交易组合失败
                else
                {
                    c.RunStatus = CmdRunStatus.Stoped;
                    c.ErrorMessage = "第" + c.RunTimes + "次运行创建交易组合失败，返回ErrorInfo:" + rsp.ErrorInfo;
                    NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                }
                #endregion
            }), null);
        }

        /// <summary>
        /// 响应交易组合运行状态
        /// </summary>
        /// <param name="rsp"></param>
        public void OnCmdRunStatusRsp(TradeCmd cmd, int errorNo, string message)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                LoopOrder c = GetLoopOrder_RspCmd(cmd.CmdId);
                if (c == null)
                {
                    return;
                }
                // Every known push is logged, but only run status '2' below changes the loop.
                NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]CmdId" + cmd.CmdId + "运行状态推送百分比[" + cmd.TradeAmount + "]RunStatus[" + cmd.RunStatus.ToString() + "]StragyStatus" + cmd.StrategyStatus.ToString() + "Message" + message);
                
                if ('2' == cmd.RunStatus)
                {
                    if ('8' == cmd.StrategyStatus)
                    {
                        // Strategy status '8' sends the next leg; the return keeps the stop
                        // branches from running.
                        EntrustUserComb(c);
                        return;
                    }
                   
                    // Codes '6' and '5' stop the loop with the not-traded-or-cancelled message;
                    // any other strategy status under run status '2' stops it as a failure
                    // carrying the pushed message.
                    if ('6' == cmd.StrategyStatus || '5' == cmd.StrategyStatus)
                    {
                        c.RunStatus = CmdRunStatus.Stoped;
                        c.ErrorMessage = "第" + c.RunTimes + "次运行委托未成交或被撤销，已停止循环委托。";
                        NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                      
                    }
                    else
                    {
                        c.RunStatus = CmdRunStatus.Stoped;
                        c.ErrorMessage = "第" + c.RunTimes + "次运行委托执行失败，ErrorInfo：" + message;
                        NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                      
                    }
                }
            }), null);
        }

        /// <summary>
        /// Raised only from AddLoopOrder here, with null as the second argument and false as the
        /// flag.
        /// </summary>
        public event Action<LoopOrder, LoopOrder, bool> OnRspLoopOrdersNotify;

        private LoopOrder GetLoopOrder_Entrust(int c)
        {
            LoopOrder cmd;
            this.dictRequestId2Entrust.TryGetValue(c, out cmd);
            if (cmd != null)
            {
                return cmd;
            }
            return null;
        }

        private LoopOrder GetLoopOrder_RspCmd(string c)
        {
            LoopOrder cmd;
            this.dictCmdHandle2RspCmd.TryGetValue(c, out cmd);
            if (cmd != null)
            {
                return cmd;
            }
            return null;
        }

        /// <summary>
        /// EntrustUserComb
        /// </summary>
        /// <param name="c">交易组合委托</param>
        private void EntrustUserComb(LoopOrder c)
        {
            // A stopped order never sends again, so late pushes after a stop have no effect.
            if (CmdRunStatus.Stoped == c.RunStatus)
            {
                return;
            }

            // Trace with EntrustBs '1' and TriggerTimes 2, starting with RunDirection '2': the
            // first send buys with RunTimes 1, the next push sells at ReversePrice, then a buy
            // with RunTimes 2 and another sell follow, and the fifth push stops because 2 >= 2.
            if (c.RunDirection != c.EntrustBs)//前次依旧为反向委托
            {
                if (c.RunTimes >= c.TriggerTimes)
                {
                    c.RunStatus = CmdRunStatus.Stoped;
                    c.ErrorMessage = "已反转委托" + c.RunTimes + "次，委托循环结束。";
                    NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                    return;
                }
                //1、修改循环次数
                //2、修改委托方向=原方向
                //3、进行下次委托
                c.RunDirection = c.EntrustBs;
                c.RunTimes += 1;
                // Direction and count are updated before the send, so the next fill push sees the
                // new state. A rejected send ends the loop as failed; otherwise the success
                // message is written.
                if (!CreateUserCombEntrustProcess(c, c.EntrustPrice))
                {
                    // RunTimes is already incremented here, so the message counts the attempt that
                    // failed.
                    c.RunStatus = CmdRunStatus.Stoped;
                    c.ErrorMessage = "第" + c.RunTimes + "次运行委托发送失败，已停止循环委托。";
                    NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                    return;
                }
                c.ErrorMessage = "第" + c.RunTimes + "次运行委托执行成功，等待反转。";
                NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
            }
            else
            {
                //1、修改运行委托BS方向
                //2、进行下次委托
                if ('1' == c.EntrustBs)
                {
                    c.RunDirection = '2';//运行反转委托BS=卖
                }
                else if ('2' == c.EntrustBs)
                {
                    c.RunDirection = '1';
                }
                else
                {
                    return;
                }
                // The reverse leg leaves RunTimes unchanged, so only forward sends count against
                // TriggerTimes.
                if (!CreateUserCombEntrustProcess(c, c.ReversePrice))
                {
                    c.RunStatus = CmdRunStatus.Stoped;
                    c.ErrorMessage = "第" + c.RunTimes + "次运行反转委托发送失败，已停止循环委托。";
                    NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
                    return;
                }
                c.ErrorMessage = "第" + c.RunTimes + "次运行委托反转执行成功，等待委托。";
                NLogger.LogSysInfo("委托编号[" + c.EntrustHandle + "]" + c.ErrorMessage);
            }
        }

        /// <summary>
        /// 创建交易委托
        /// </summary>
        /// <param name="c">交易组合委托</param>
        /// <returns></returns>
        private bool CreateUserCombEntrustProcess(LoopOrder c, double e)
        {
            // Direction comes from RunDirection rather than EntrustBs, and the price comes from
            // the argument, so this one builder serves both legs.
            UserCombEntrust comb = new UserCombEntrust();
            comb.IsCmdServer = false;
            comb.EntrustCode = c.EntrustCode;
            comb.ExchangeType = c.ExchangeType;
            comb.EntrustBs = c.RunDirection;
            comb.EntrustAmount = c.EntrustAmount;
            comb.EntrustPrice = e;
            comb.combContract = c.combContract;
            comb.StrategyNo = c.CombiNo;
            comb.ProductNo = c.ProdAccount;
            // TraderId is null when no trader info is loaded.
            comb.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            comb.entrustLegInfo = new List<CombEntrustLeg>();
            // Each leg passes through Clone before being added, rather than handing over the
            // LoopOrder's own list.
            foreach (var item in c.entrustLegInfo)
            {
                comb.entrustLegInfo.Add(item.Clone());
            }
            // The mapping is stored before the send, so a response to this request ID can always
            // find the order.
            c.RequestID = _entrustRequestID++;
            this.dictRequestId2Entrust[c.RequestID] = c;
            NLogger.LogSysInfo("创建委托[" + c.EntrustHandle + "]RequestID[" + c.RequestID + "]");
            // A false result makes EntrustUserComb stop the loop.
            var result = CMDClientService.GetInstance().EntrustUserComb(comb, c.RequestID,true, false);
            return result;
        }
    }
}
