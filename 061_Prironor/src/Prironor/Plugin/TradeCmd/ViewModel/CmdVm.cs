using Prironor.Business.Cmd.Services;
using Prironor.DataModel.TradeCmd;
using TradeCmdData = Prironor.DataModel.TradeCmd.TradeCmd;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// 全部指令
    /// </summary>
    public class CmdVm : CombCmdListViewModel
    {
        private static CmdVm instance;

        public static CmdVm GetInstance()
        {
            if (instance == null)
            {
                instance = new CmdVm();
            }
            return instance;
        }

        private CmdVm()
        {
        }

        protected override bool Accepts(TradeCmdData cmd)
        {
            return true;
        }
    }

    /// <summary>
    /// 以组合指令格式显示的指令列表
    /// </summary>
    public abstract class CombCmdListViewModel : CmdListViewModel<CombCmd>
    {
        protected override CombCmd Convert(TradeCmdData cmd)
        {
            return CMDClientService.GetInstance().TradeCmdToCombCmd(cmd);
        }

        protected override void Update(CombCmd row, TradeCmdData cmd)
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

        protected override string GetCmdId(CombCmd row)
        {
            return row.EntrustHandle;
        }

        protected override bool GetIsServer(CombCmd row)
        {
            return row.IsServer;
        }

        protected override CmdRunStatus GetRunStatus(CombCmd row)
        {
            return row.RunStatus;
        }
    }
}
