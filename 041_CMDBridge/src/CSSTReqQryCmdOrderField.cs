/*
 * Holds the same fields as CSSTReqQryCmdField except Password, all as plain public fields.
 */
namespace CMDBridge
{
  public class CSSTReqQryCmdOrderField
  {
    public string UserID;
    public string CmdID;
    public string StrategyID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string AccountID;
    public int ReqNum;
    public string PositionStr;
  }
}
