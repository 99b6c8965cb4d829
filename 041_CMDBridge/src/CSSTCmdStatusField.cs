/*
 * Plain fields naming a command with its run and strategy status; CSCMDSpi.OnRspCmdStatusAction
 * delivers it.
 */
namespace CMDBridge
{
  public class CSSTCmdStatusField
  {
    public string UserID;
    public string TradeAddress;
    public string OperatorID;
    public string AccountID;
    public string CmdID;
    public string StrategyID;
    public sbyte CmdRunStatus;
    public sbyte StrategyStatus;
  }
}
