using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 本地指令框架：没有指令服务器时在本机管理交易指令的创建、修改、运行、暂停和停止，
    /// 保存到本地库并通过CMDService通知结果。
    /// 请求有误（指令不存在、状态不允许、参数无效）时返回负数且不通知；受理的请求返回0。
    /// </summary>
    internal class LocalTradeCmdFrame : ITradeGateway
    {
        public const int ErrorInvalid = -1;
        public const int ErrorStatus = -2;
        public const int ErrorNoLegOrder = -3;

        private readonly List<TradeCmd> cmds = new List<TradeCmd>();

        private List<CSSTSetTradingTime> tradingTimes = new List<CSSTSetTradingTime>();

        private int tradingDay;

        private int sequence;

        /// <summary>
        /// 初始化交易日：建当日表，重启前未完成的指令置为停止，取当日最后的指令序号
        /// </summary>
        public int QueryStatus(int initDate)
        {
            LocalOverAdptDBImpl.GetInstance().InitDate(initDate);
            LocalOverAdptDBImpl.GetInstance().RestartDataReset();
            int lastSequence = LocalOverAdptDBImpl.GetInstance().GetLastCmdSequence(initDate);
            lock (cmds)
            {
                tradingDay = initDate;
                sequence = Math.Max(sequence, lastSequence);
            }
            return 0;
        }

        /// <summary>
        /// 创建指令，bRun为true时立即运行，否则暂停
        /// </summary>
        public int PlaceOrder(string account, TradeCmdParam param, bool bRun, int requestId)
        {
            if (param == null || string.IsNullOrEmpty(param.EntrustCode) || param.EntrustAmount <= 0)
            {
                return ErrorInvalid;
            }
            TradeCmd cmd = new TradeCmd();
            cmd.UserID = param.UserID;
            cmd.MTSystemID = param.MTSystemID;
            cmd.MTBrokerID = param.MTBrokerID;
            cmd.OperatorID = param.OperatorID;
            cmd.AccountID = param.AccountID;
            cmd.ProdAccount = param.ProdAccount;
            cmd.CombiNo = param.CombiNo;
            cmd.TraderId = param.TraderId;
            cmd.ExchangeType = param.ExchangeType;
            cmd.EntrustCode = param.EntrustCode;
            cmd.ProductID = param.ProductID;
            cmd.EntrustBs = param.EntrustBs;
            cmd.EntrustKp = param.EntrustKp;
            cmd.HedgeType = param.HedgeType;
            cmd.EntrustAmount = param.EntrustAmount;
            cmd.EntrustPrice = param.EntrustPrice;
            cmd.Remark = param.Remark;
            cmd.StrategyKey = param.StrategyKey;
            cmd.ExtraParamLen = param.ExtraParamLen;
            cmd.ExtraParam = param.ExtraParam;
            cmd.TriggerID = param.TriggerID;
            cmd.TriggerExtraParamLen = param.TriggerExtraParamLen;
            cmd.TriggerExtraParam = param.TriggerExtraParam;
            cmd.Key = param.Key;
            cmd.StrategyInfo = param.StrategyInfo;

            cmd.RequestID = requestId;
            cmd.IsServer = false;
            cmd.RunStatus = (char)(bRun ? CmdRunStatus.Running : CmdRunStatus.Pause);
            // 带触发条件的指令在条件满足前为未触发
            bool triggered = string.IsNullOrEmpty(param.TriggerID) || param.TriggerID == CmdBLL.TriggerIDDefine.TRIGGER_ENTRUST;
            cmd.StrategyStatus = (char)(triggered ? StrategyStatus.Reported : StrategyStatus.ST_SS_UnTrigger);
            cmd.Message = "";
            DateTime now = DateTime.Now;
            cmd.OrderDate = now.Year * 10000 + now.Month * 100 + now.Day;
            cmd.OrderTime = now.Hour * 10000 + now.Minute * 100 + now.Second;
            cmd.UpdateTime = cmd.OrderTime;
            lock (cmds)
            {
                cmd.InitDate = tradingDay;
                cmd.Sequence = ++sequence;
                cmd.CmdId = "L" + tradingDay + cmd.Sequence.ToString("D6");
                cmd.PositionStr = cmd.CmdId;
                cmds.Add(cmd);
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdInsert(cmd);
            CMDService.GetInstance().NtfCreateTradeCmdRsp(cmd, requestId, true);
            return 0;
        }

        /// <summary>
        /// 修改指令的委托数量、价格及其策略参数；停止的指令不能修改
        /// </summary>
        public int SendTradeCommand(string account, string cmdId, TradeCmdParam param, int requestId)
        {
            TradeCmd cmd = Find(cmdId);
            if (cmd == null || param == null || param.EntrustAmount <= 0)
            {
                return ErrorInvalid;
            }
            RspActionTradeCmdFeild rsp = new RspActionTradeCmdFeild();
            lock (cmds)
            {
                if (cmd.RunStatus == (char)CmdRunStatus.Stoped)
                {
                    return ErrorStatus;
                }
                cmd.EntrustAmount = param.EntrustAmount;
                cmd.EntrustPrice = param.EntrustPrice;
                if (param.ExtraParamLen > 0)
                {
                    cmd.ExtraParamLen = param.ExtraParamLen;
                    cmd.ExtraParam = param.ExtraParam;
                }
                if (param.TriggerExtraParamLen > 0)
                {
                    cmd.TriggerExtraParamLen = param.TriggerExtraParamLen;
                    cmd.TriggerExtraParam = param.TriggerExtraParam;
                }
                if (param.Remark != null)
                {
                    cmd.Remark = param.Remark;
                }
                cmd.UpdateTime = DateTime.Now.Hour * 10000 + DateTime.Now.Minute * 100 + DateTime.Now.Second;

                rsp.RequestID = requestId;
                rsp.UserID = account;
                rsp.AccountID = cmd.AccountID;
                rsp.CmdID = cmd.CmdId;
                rsp.OrderVolume = cmd.EntrustAmount;
                rsp.OrderPrice = cmd.EntrustPrice;
                rsp.StrategyID = cmd.StrategyKey;
                rsp.ExtraParamLen = cmd.ExtraParamLen;
                rsp.ExtraParam = cmd.ExtraParam;
                rsp.TriggerID = cmd.TriggerID;
                rsp.TriggerExtraParamLen = cmd.TriggerExtraParamLen;
                rsp.TriggerExtraParam = cmd.TriggerExtraParam;
                rsp.CmdRunStatus = cmd.RunStatus;
                rsp.StrategyStatus = cmd.StrategyStatus;
                rsp.Remark = cmd.Remark;
                rsp.Key = cmd.Key;
                rsp.StrategyInfo = cmd.StrategyInfo;
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmd, cmd);
            CMDService.GetInstance().NtfActionTradeCmdRsp(rsp);
            return 0;
        }

        /// <summary>
        /// 本地指令不拆分腿委托，没有可修改的腿委托
        /// </summary>
        public int ModifyLegOrder(string account, ModifyCmdLegOrder legOrder, int requestId)
        {
            return legOrder == null || Find(legOrder.CmdId) == null ? ErrorInvalid : ErrorNoLegOrder;
        }

        /// <summary>
        /// 查询指令：按定位串之后的顺序返回至多reqNum条
        /// </summary>
        public int CancelOrder(string account, string positionStr, int reqNum)
        {
            List<TradeCmd> page;
            lock (cmds)
            {
                page = cmds.Where(c => string.IsNullOrEmpty(positionStr) || string.CompareOrdinal(c.PositionStr, positionStr) > 0)
                    .Take(reqNum > 0 ? reqNum : int.MaxValue).ToList();
            }
            foreach (TradeCmd cmd in page)
            {
                CMDService.GetInstance().SetOnRspQryCmdNotify(cmd);
            }
            return 0;
        }

        /// <summary>
        /// 运行
        /// </summary>
        public int QueryOrders(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Running);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public int QueryPositions(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Pause);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public int QueryAccount(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Stoped);
        }

        /// <summary>
        /// 撤销（强撤）：与停止相同，未成交部分撤销
        /// </summary>
        public int QueryHistory(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Stoped);
        }

        /// <summary>
        /// 查询指令的腿委托（本地库中保存的委托）
        /// </summary>
        public int UpdateOrder(string account, string cmdId, string positionStr, int reqNum)
        {
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmdOrder(cmdId, positionStr, reqNum);
        }

        public int SetTradingTimes(List<CSSTSetTradingTime> times)
        {
            if (times == null)
            {
                return ErrorInvalid;
            }
            lock (cmds)
            {
                tradingTimes = new List<CSSTSetTradingTime>(times);
            }
            return 0;
        }

        /// <summary>
        /// 改变运行状态；停止的指令不能再改变。停止时未成交部分记为撤销，
        /// 策略状态按成交情况为全部成交、部成已撤或已撤
        /// </summary>
        private int ChangeRunStatus(string cmdId, CmdRunStatus status)
        {
            TradeCmd cmd = Find(cmdId);
            if (cmd == null)
            {
                return ErrorInvalid;
            }
            lock (cmds)
            {
                if (cmd.RunStatus == (char)CmdRunStatus.Stoped)
                {
                    return ErrorStatus;
                }
                cmd.RunStatus = (char)status;
                if (status == CmdRunStatus.Stoped)
                {
                    cmd.CancelAmount = (int)Math.Max(0, cmd.EntrustAmount - cmd.TradeAmount);
                    if (cmd.CancelAmount == 0)
                    {
                        cmd.StrategyStatus = (char)StrategyStatus.Traded;
                    }
                    else
                    {
                        cmd.StrategyStatus = (char)(cmd.TradeAmount > 0 ? StrategyStatus.CanceledWithPartsTraded : StrategyStatus.Canceled);
                    }
                }
                cmd.UpdateTime = DateTime.Now.Hour * 10000 + DateTime.Now.Minute * 100 + DateTime.Now.Second;
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmdRunStatus, cmd);
            CMDService.GetInstance().NtfCmdRunStatusRsp(cmd, 0, "");
            return 0;
        }

        private TradeCmd Find(string cmdId)
        {
            lock (cmds)
            {
                return cmds.FirstOrDefault(c => c.CmdId == cmdId);
            }
        }
    }
}
