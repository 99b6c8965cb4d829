/*
 * Keeps one server-side trade command per account and uses it to send position synchronisation
 * requests. Registering a tracer asks CMDService to create a placeholder command with an empty
 * instrument and zero positions. That command is stored only when CMDService reports it through
 * the create notification, which queues an update of the account-to-command map. Sync later looks
 * up the stored command and, if its run status is '0', modifies it with the real contract, net and
 * target volumes. UpdateTracers stops every stored command, empties the map and registers the new
 * tracer set, and all map access locks the map itself.
 */
using Prironor.Business.Cmd.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.Trade.Model
{
    public class SyncCmdManager
    {
        /// <summary>
        /// Lazily created single instance returned by GetInstance.
        /// </summary>
        private static SyncCmdManager instance;
        /// <summary>
        /// Latest command per account ID, filled only from OnCreateTradeCmdNotify; it is also the
        /// lock object for every read and write of itself.
        /// </summary>
        private Dictionary<string, TradeCmd> mapCommand;
        /// <summary>
        /// Runs the map update from the create notification through a queue rather than directly
        /// inside the event handler.
        /// </summary>
        private TaskQueue<TradeCmd> taskQueue;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SyncCmdManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SyncCmdManager();
            }
            return instance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SyncCmdManager()
        {
            this.taskQueue = new TaskQueue<TradeCmd>();
            this.mapCommand = new Dictionary<string, TradeCmd>();
            // Each event is unsubscribed before it is subscribed, so this instance's handler is
            // attached at most once per event.
            CMDService.GetInstance().RspCreateTradeCmdNotify -= new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdNotify);
            CMDService.GetInstance().RspCreateTradeCmdNotify += new Action<TradeCmd, int, bool>(this.OnCreateTradeCmdNotify);
            CMDService.GetInstance().RspActionTradeCmdNotify -= new Action<RspActionTradeCmdFeild>(this.OnRspActionTradeCmdNotify);
            CMDService.GetInstance().RspActionTradeCmdNotify += new Action<RspActionTradeCmdFeild>(this.OnRspActionTradeCmdNotify);
            CMDService.GetInstance().RspCmdRiskNotify -= new Action<TradeCmd, RiskType, string>(this.OnRspCmdRiskNotify);
            CMDService.GetInstance().RspCmdRiskNotify += new Action<TradeCmd, RiskType, string>(this.OnRspCmdRiskNotify);
            CMDService.GetInstance().RspCmdRunStautsNotify -= new Action<TradeCmd, int, string>(this.OnRspCmdRunStautsNotify);
            CMDService.GetInstance().RspCmdRunStautsNotify += new Action<TradeCmd, int, string>(this.OnRspCmdRunStautsNotify);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterTracer(Tracer tracer)
        {
            // An account that already has a stored command is skipped. Create does not add the map
            // entry; that happens later in OnCreateTradeCmdNotify, and Create runs outside this
            // lock.
            lock (this.mapCommand)
            {
                if (this.mapCommand.ContainsKey(tracer.User.AccountID))
                {
                    return;
                }
            }
            this.Create(tracer);
        }
        /// <summary>
        /// Returns true only when a stored command exists and has run status '0'; that command is
        /// then modified in place with fresh sync parameters. Status '2' removes the entry and
        /// returns false, so the account has no command until RegisterTracer runs again. Any other
        /// status only logs a warning, and an account with no entry also returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Sync(Tracer tracer, RspQryHQSnapshot contract, int netVol, int targetVol)
        {
            lock (this.mapCommand)
            {
                TradeCmd cmd = null;
                if (this.mapCommand.TryGetValue(tracer.User.AccountID, out cmd))
                {
                    if (cmd.RunStatus == '0')
                    {
                        NLogger.LogSysInfo("账号" + tracer.User.AccountID + "开始仓位同步", "");
                        TradeCmdParam param = this.GetSyncParam(tracer, contract, netVol, targetVol);
                        // The result of ModifyTradeCmd is not checked, so true means the request
                        // was sent.
                        CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Server, "", cmd.CmdId, param, 0);
                        return true;
                    }
                    if (cmd.RunStatus == '2')
                    {
                        NLogger.LogSysInfo("账号" + tracer.User.AccountID + "开始仓位同步，之前的命令已经正常结束", "");
                        this.mapCommand.Remove(tracer.User.AccountID);
                        return false;
                    }
                    NLogger.LogSysWarn("账号" + tracer.User.AccountID + "开始仓位同步", "");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a new command with the sync parameters instead of modifying a stored one; a
        /// non-zero code from CreateTradeCmd is logged and gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool QuickSync(Tracer tracer, RspQryHQSnapshot contract, int netVol, int targetVol)
        {
            TradeCmdParam param = this.GetSyncParam(tracer, contract, netVol, targetVol);
            int num = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, tracer.User.AccountID, param, true, 0);
            if (num != 0)
            {
                NLogger.LogBusiError("CreateTradeCmd" + num.ToString(), "");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the same parameter set as GetSyncParam, but with an empty code and exchange and
        /// zero net and target positions, so the command starts with nothing to synchronise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Create(Tracer tracer)
        {
            TradeCmdParam param = new TradeCmdParam();
            param.UserID = tracer.User.AccountID;
            param.MTSystemID = "";
            param.MTBrokerID = "";
            param.OperatorID = tracer.User.OperatorNo;
            param.Password = tracer.User.Password;
            param.AccountID = tracer.User.AccountID;
            param.Key = MtConstants.MT_TRADE_CMD_QUERY;
            param.StrategyKey = MtConstants.MT_TRADE_RESUME;
            param.EntrustCode = "";
            param.ExchangeType = "";
            param.HedgeType = '0';
            param.EntrustKp = 'A';
            param.TraderId = tracer.User.TraderID;
            param.TriggerID = MtConstants.MT_TRADE_TRIGGER_NAME;

            Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel tmpUserPositionModel = new Business.Cmd.Services.Proto.UserPositionSyncModel()
            {
                 InstrumentID = string.Empty,
                  ExchangeID = string.Empty,
                   HedgeFlag = '0'.ToString(),
                    NetPosition = 0,
                     TargetPosition = 0
            };

            // The trigger payload is a protobuf message serialized into a buffer sized exactly by
            // CalculateSize, and the length field must match that buffer.
            int triggerExtraParamLen = tmpUserPositionModel.CalculateSize();
            byte[] triggerExtraParam = new byte[triggerExtraParamLen];
            tmpUserPositionModel.WriteTo(new Google.Protobuf.CodedOutputStream(triggerExtraParam));
            param.TriggerExtraParamLen = triggerExtraParamLen;
            param.TriggerExtraParam = triggerExtraParam;


            // TWAP settings are read from the shared FileTraceVM settings at creation time.
            // StartTime is five minutes before now, so a call at 10:00 gives 09:55, and EndTime is
            // 0.
            Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto tmpTwapModel = new Business.Cmd.Services.Proto.TwapOrderModelProto()
            {
                 Mode = Prironor.Business.Cmd.Services.Proto.OrderMode.Percent,
                  OrderAmount = (long)FileTraceVM.GetInstance().Setting.OrderAmount,
                   OrderInterval = (long)FileTraceVM.GetInstance().Setting.OrderInterval,
                    OrderPercent = FileTraceVM.GetInstance().Setting.OrderPercent,
                     RetryInterval = (long)FileTraceVM.GetInstance().Setting.RetryInterval,
                      StartTime = Prironor.Common.Extend.Util.TimeToLong(DateTime.Now.AddMinutes(-5)),
                       EndTime = 0
            };
            
            int extraParamLen = tmpTwapModel.CalculateSize();
            byte[] extraParam = new byte[extraParamLen];
            tmpTwapModel.WriteTo(new Google.Protobuf.CodedOutputStream(extraParam));
            param.ExtraParamLen = extraParamLen;
            param.ExtraParam = extraParam;
            // A non-zero code is only logged; the map stays unchanged either way, since entries
            // come only from the create notification.
            int num = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server, tracer.User.AccountID, param, true, 0);
            if (num != 0)
            {
                NLogger.LogBusiError("CreateTradeCmd" + num.ToString(), "");
            }
        }
        /// <summary>
        /// Fills the identity fields from the tracer's user and the instrument from the contract,
        /// then packs the volumes into the trigger payload. For example, netVol 3 and targetVol 5
        /// give NetPosition 3 and TargetPosition 5 on the contract's code and exchange. Settings
        /// are read on each call, so changed FileTraceVM settings apply to the next sync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TradeCmdParam GetSyncParam(Tracer tracer, RspQryHQSnapshot contract, int netVol, int targetVol)
        {
            TradeCmdParam param = new TradeCmdParam();
            param.UserID = tracer.User.AccountID;
            param.MTSystemID = "";
            param.MTBrokerID = "";
            param.OperatorID = tracer.User.OperatorNo;
            param.Password = tracer.User.Password;
            param.AccountID = tracer.User.AccountID;
            param.Key = MtConstants.MT_TRADE_CMD_QUERY;
            param.StrategyKey = MtConstants.MT_TRADE_RESUME;
            param.EntrustCode = contract.Code;
            param.ExchangeType = contract.ExchangeType;
            param.HedgeType = '0';
            param.EntrustKp = 'A';
            param.TraderId = tracer.User.TraderID;
            param.TriggerID = MtConstants.MT_TRADE_TRIGGER_NAME;


            Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel tmpUserPositionModel = new Business.Cmd.Services.Proto.UserPositionSyncModel()
            {
                InstrumentID = contract.Code,
                ExchangeID = contract.ExchangeType,
                HedgeFlag = '0'.ToString(),
                NetPosition = netVol,
                TargetPosition = targetVol
            };

            int triggerExtraParamLen = tmpUserPositionModel.CalculateSize();
            byte[] triggerExtraParam = new byte[triggerExtraParamLen];
            tmpUserPositionModel.WriteTo(new Google.Protobuf.CodedOutputStream(triggerExtraParam));
            param.TriggerExtraParamLen = triggerExtraParamLen;
            param.TriggerExtraParam = triggerExtraParam;


            Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto tmpTwapModel = new Business.Cmd.Services.Proto.TwapOrderModelProto()
            {
                Mode = Prironor.Business.Cmd.Services.Proto.OrderMode.Percent,
                OrderAmount = (long)FileTraceVM.GetInstance().Setting.OrderAmount,
                OrderInterval = (long)FileTraceVM.GetInstance().Setting.OrderInterval,
                OrderPercent = FileTraceVM.GetInstance().Setting.OrderPercent,
                RetryInterval = (long)FileTraceVM.GetInstance().Setting.RetryInterval,
                StartTime = Prironor.Common.Extend.Util.TimeToLong(DateTime.Now.AddMinutes(-5)),
                EndTime = 0
            };

            int extraParamLen = tmpTwapModel.CalculateSize();
            byte[] extraParam = new byte[extraParamLen];
            tmpTwapModel.WriteTo(new Google.Protobuf.CodedOutputStream(extraParam));
            param.ExtraParamLen = extraParamLen;
            param.ExtraParam = extraParam;
            return param;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRspCmdRunStautsNotify(TradeCmd cmdItem, int FrontId, string SessionNo)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRspCmdRiskNotify(TradeCmd cmdItem, RiskType type, string RiskMsg)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRspActionTradeCmdNotify(RspActionTradeCmdFeild result)
        {
        }
        /// <summary>
        /// Stops every stored command, clears the map, then registers each tracer. RegisterTracer
        /// locks the map again while this lock is held; Monitor locks are reentrant on the same
        /// thread, so this does not block. The new commands reach the map only through later create
        /// notifications.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateTracers(ObservableCollection<Tracer> tracers)
        {
            lock (this.mapCommand)
            {
                foreach (TradeCmd cmd in this.mapCommand.Values)
                {
                    CMDService.GetInstance().Stop(TradeCmdFrameType.Server, "", cmd.CmdId, 0);
                }
                this.mapCommand.Clear();
                foreach (var item in tracers)
                {
                    this.RegisterTracer(item);
                }
            }
        }
        /// <summary>
        /// Stores only commands that carry a command ID, have ErrorNo 0 and use the
        /// MT_TRADE_CMD_QUERY key; all others are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCreateTradeCmdNotify(TradeCmd cmdItem, int errNum, bool IsLast)
        {
            if (cmdItem == null)
            {
                return;
            }
            if (((cmdItem.CmdId == null) || (cmdItem.CmdId == string.Empty)) || (cmdItem.ErrorNo != 0))
            {
                return;
            }
            if (cmdItem.Key != MtConstants.MT_TRADE_CMD_QUERY)
            {
                return;
            }
            // The lambda receives cmdItem as s, so the key is the command's UserID. Create and
            // GetSyncParam set that field to the account ID that RegisterTracer and Sync use for
            // lookups. An existing entry is replaced, so the newest created command is kept.
            this.taskQueue.Call(s =>
            {
                lock (this.mapCommand)
                {
                    if (!this.mapCommand.ContainsKey(s.UserID))
                    {
                        this.mapCommand.Add(s.UserID, cmdItem);
                    }
                    else
                    {
                        this.mapCommand[s.UserID] = cmdItem;
                    }
                }
            }, cmdItem);
        }
    }
}
