
/*
 * Reply to a status-change request; its fields match ReqCmdStatusActionField one for one, so it
 * can be filled by copying each request field.
 */
namespace Prironor.DataModel.TradeCmd
{
    public class RspCmdStatusActionField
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
