/*
 * Plain query filter of user, command, strategy and account IDs, plus a count and a position
 * string.
 */
namespace CMDBridge
{
  public class CSSTReqQryCmdField
  {
    public string UserID;
    public string CmdID;
    public string StrategyID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string Password;
    public string AccountID;
    public int ReqNum;
    public string PositionStr;
  }
}
