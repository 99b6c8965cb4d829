
/*
 * Asks for a command's run status or strategy status to change, naming the command by user,
 * operator, broker, platform type, fund account and command ID.
 */
namespace Prironor.DataModel.TradeCmd
{
    public class ReqCmdStatusActionField
    {
        public string UserID;
        public string Operator;
        public string BrokerId;
        public char AccessPlatType;
        public string FundAccount;
        public string CmdID;
        public char CmdRunStatus;
        public char StrategyStatus;
        public int ErrorNo;
        public string ErrorInfo;
    }
}
