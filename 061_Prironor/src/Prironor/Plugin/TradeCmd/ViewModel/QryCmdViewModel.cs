using Prironor.Business.Cmd.Services;
using Prironor.DataModel.TradeCmd;
using TradeCmdData = Prironor.DataModel.TradeCmd.TradeCmd;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// 策略指令查询：组合指令以外的指令
    /// </summary>
    public class QryCmdViewModel : CmdListViewModel<CmdInfo>
    {
        protected override bool Accepts(TradeCmdData cmd)
        {
            return cmd.StrategyKey != CmdBLL.StrategyKeyDefine.USER_COMBINATION_STRATEGY;
        }

        protected override CmdInfo Convert(TradeCmdData cmd)
        {
            CmdInfo info = new CmdInfo();
            info.CmdId = cmd.CmdId;
            info.IsServer = cmd.IsServer;
            info.StrategyKey = cmd.StrategyKey;
            info.StrategyInfo = cmd.StrategyInfo;
            info.TriggerID = cmd.TriggerID;
            info.TriggerParamLen = cmd.TriggerExtraParamLen;
            info.TriggerParam = cmd.TriggerExtraParam;
            info.ExtraParamLen = cmd.ExtraParamLen;
            info.ExtraParam = cmd.ExtraParam;
            info.ExchangeType = cmd.ExchangeType;
            info.Code = cmd.EntrustCode;
            info.EntrustBs = cmd.EntrustBs;
            info.EntrustKp = cmd.EntrustKp;
            info.HedgeType = cmd.HedgeType;
            info.Remark = cmd.Remark;
            info.EntrustDate = cmd.OrderDate;
            info.EntrustTime = cmd.OrderTime;
            this.Update(info, cmd);
            // 条件单的触发条件和委托价格说明
            CMDClientService.GetInstance().TradeCmdToCondition(info);
            return info;
        }

        protected override void Update(CmdInfo row, TradeCmdData cmd)
        {
            row.RunStatus = (CmdRunStatus)cmd.RunStatus;
            row.StrategyStatus = (StrategyStatus)cmd.StrategyStatus;
            row.EntrustPrice = cmd.EntrustPrice;
            row.EntrustAmount = cmd.EntrustAmount;
            row.TradeAmount = cmd.TradeAmount;
            row.TradePrice = cmd.TradePrice;
            row.CancelAmount = cmd.CancelAmount;
            row.UpdateTime = cmd.UpdateTime;
            row.ErrorMessage = cmd.Message;
        }

        protected override string GetCmdId(CmdInfo row)
        {
            return row.CmdId;
        }

        protected override bool GetIsServer(CmdInfo row)
        {
            return row.IsServer;
        }

        protected override CmdRunStatus GetRunStatus(CmdInfo row)
        {
            return row.RunStatus;
        }
    }
}
