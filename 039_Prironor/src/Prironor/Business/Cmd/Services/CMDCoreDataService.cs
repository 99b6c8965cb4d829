/*
 * Keeps an in-memory cache of trade commands and their entrusts, filled from CMDService callbacks,
 * and acts as an exit task that withdraws running local commands before shutdown. The constructor
 * attaches the response handlers; Init registers with ExitTaskManager, attaches the run-status
 * handler and requests local and server command lists and entrusts, up to 1000 each. Query and
 * create responses add commands keyed by CmdId, and run-status responses update the cached command
 * and then, on a separate task, record the withdrawal outcome. Work starts the withdrawals and
 * returns AGAIN, and _UpdateExitState reports SUCCESS to ExitTaskManager once no tracked command
 * is still pending.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 指令初始化数据服务
    /// </summary>
    public class CMDCoreDataService : ITask
    {
        public static CMDCoreDataService GetInstance()
        {
            // The instance comes from a static field initializer, so the constructor runs when the
            // type is first initialised.
            return instance;
        }

        protected CMDCoreDataService()
        {
            autoWithDrawList = new ConcurrentDictionary<string, int>();
            cmdEntrustList = new ConcurrentQueue<CmdEntrustInfo>();
            cmdList = new ConcurrentDictionary<string, TradeCmd>();
            // Removing each handler before adding it keeps a single subscription per CMDService
            // event.
            CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryCmd;
            CMDService.GetInstance().OnRspQryCmdNotify += OnRspQryCmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspQryCmdOrderNotify -= OnQryCmdOrderRsp;
            CMDService.GetInstance().RspQryCmdOrderNotify += OnQryCmdOrderRsp;
            CMDService.GetInstance().RspCmdLegEntrustNotify -= OnCmdLegEntrustRsp;
            CMDService.GetInstance().RspCmdLegEntrustNotify += OnCmdLegEntrustRsp;
        }

        public void Init()
        {
            ExitTaskManager.GetInstance().AddTask(this);
            // Run-status updates are handled only after Init has attached this handler.
            CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
            int nReqNum = 1000;
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Local, "", "", nReqNum);
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Server, "", "", nReqNum);

            ReqCmdEntrust(TradeCmdFrameType.Local, "");
            ReqCmdEntrust(TradeCmdFrameType.Server, "");
        }

        public TradeCmd GetTradeCmd(string cmdId)
        {
            TradeCmd value = null;
            // Returns null when the id is not cached.
            cmdList.TryGetValue(cmdId, out value);
            return value;
        }

        public void OnRspQryCmd(TradeCmd cmd)
        {
            // Only successful responses are cached, and TryAdd keeps the first copy for a CmdId,
            // ignoring later ones with the same id.
            if (cmd != null && cmd.ErrorNo == 0)
            {
                cmdList.TryAdd(cmd.CmdId, cmd);
            }
        }

        public void OnCreateTradeCmdRsp(TradeCmd rsp, int nRequestID, bool bIsLast)
        {
            // Same caching rule as OnRspQryCmd, but rsp is dereferenced without a null check.
            if (rsp.ErrorNo == 0)
            {
                cmdList.TryAdd(rsp.CmdId, rsp);
            }
        }

        public void OnCmdRunStatusRsp(TradeCmd tradecmd, int errorNo, string message)
        {
            TradeCmd localCmd;

            // The cached object is changed in place, so anything holding the result of GetTradeCmd
            // sees the new status; unknown ids are skipped, and an empty message leaves the old
            // one.
            if (cmdList.TryGetValue(tradecmd.CmdId, out localCmd))
            {
                if (localCmd != null)
                {
                    localCmd.RunStatus = tradecmd.RunStatus;
                    localCmd.StrategyStatus = tradecmd.StrategyStatus;
                    if (message != "")
                    {
                        localCmd.Message = message;
                    }
                    localCmd.TradeAmount = tradecmd.TradeAmount;
                    localCmd.TradePrice = tradecmd.TradePrice;
                    localCmd.CancelAmount = tradecmd.CancelAmount;
                    localCmd.UpdateTime = tradecmd.UpdateTime;
                }
            }

            // The exit-state check runs on its own task, even for commands that are not cached.
            Task runTask = new Task(() =>
            {
                _UpdateExitState(tradecmd.CmdId, (CmdRunStatus)tradecmd.RunStatus, (StrategyStatus)tradecmd.StrategyStatus);
            });
            runTask.Start();
        }

        public void OnQryCmdOrderRsp(CmdEntrustInfo cmdLegEntrust, int errorNo, string message, int nRequestID, bool bIsLast)
        {
            if (cmdLegEntrust != null)
            {
                cmdEntrustList.Enqueue(cmdLegEntrust);
                CmdTradeOrderData.GetInstance().AddCmdEntrustInfo(cmdLegEntrust);
            }
        }

        public void OnCmdLegEntrustRsp(CmdEntrustInfo cmdLegEntrust)
        {
            NLogger.LogSysInfo(string.Format("OnCmdLegEntrustRsp cmdId:{0} entrustNo:{1} fundAccount:{2} code:{3} bs:{4} price:{5} amount:{6}", cmdLegEntrust.CmdId, cmdLegEntrust.EntrustNo, cmdLegEntrust.FundAccount, cmdLegEntrust.Code, cmdLegEntrust.EntrustBs, cmdLegEntrust.EntrustPrice, cmdLegEntrust.EntrustAmount), "");
            cmdEntrustList.Enqueue(cmdLegEntrust);
            CmdTradeOrderData.GetInstance().AddCmdEntrustInfo(cmdLegEntrust);
        }

        public void ReqCmdEntrust(TradeCmdFrameType type, string positionStr = "")
        {
            int nReqNum = 1000;
            CMDService.GetInstance().QryEntrusts(type, "", "", positionStr, nReqNum);
        }
        public List<CmdEntrustInfo> GetCmdEntrusts(string cmdId)
        {
            // Scans the whole queue and returns a copy, so callers can't alter the queue through
            // it.
            return new List<CmdEntrustInfo>(cmdEntrustList.Where(x => x.CmdId == cmdId));
        }

        private void _UpdateExitState(string cmdId, CmdRunStatus runstatus, StrategyStatus strategyStatus)
        {
            // Values are -1 while a withdrawal is pending and 0 once the command has been
            // cancelled; only ids added by Work are tracked.
            int errcode = -1;
            if (autoWithDrawList.TryGetValue(cmdId, out errcode))
            {
                if (runstatus == CmdRunStatus.Stoped && (strategyStatus == StrategyStatus.CanceledWithPartsTraded || strategyStatus == StrategyStatus.Canceled))
                {
                    // TryUpdate changes the entry only if it still holds the value just read.
                    autoWithDrawList.TryUpdate(cmdId, 0, errcode);
                }

                // With A at -1 and B at 0 nothing is sent; once A reaches 0 the count of -1
                // entries is 0 and SUCCESS is reported.
                if (autoWithDrawList.Where(x => x.Value == -1).Count() == 0)
                {
                    ExitTaskManager.GetInstance().Notify(this, WorkResult.SUCCESS, "");
                }
            }
        }

        public string GetTaskName()
        {
            return ResourceUtility.LoadString("CMD_EXIT_AUTOCMD_TASKNAME");
        }

        public WorkResult Work(ref string msg)
        {
            // Picks cached commands that are not server commands and whose RunStatus is '0'.
            var nolocals = cmdList.Where(x => x.Value.RunStatus == '0' && !x.Value.IsServer).ToList();
            if (nolocals.Count == 0)
            {
                // With nothing to withdraw, the exit task completes at once.
                return WorkResult.SUCCESS;
            }
            foreach (var withdrawkey in nolocals)
            {
                // TryAdd leaves an existing entry, so a repeated Work call does not reset a 0 back
                // to -1.
                autoWithDrawList.TryAdd(withdrawkey.Key, -1);
                CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, "", withdrawkey.Value.CmdId, 0);
            }

            // AGAIN leaves completion to the Notify call in _UpdateExitState.
            return WorkResult.AGAIN;
        }
        #region 私有字段
        private static CMDCoreDataService instance = new CMDCoreDataService();
        private ConcurrentQueue<CmdEntrustInfo> cmdEntrustList;
        private ConcurrentDictionary<string, TradeCmd> cmdList;
        private ConcurrentDictionary<string, int> autoWithDrawList;
        #endregion
    }
}
