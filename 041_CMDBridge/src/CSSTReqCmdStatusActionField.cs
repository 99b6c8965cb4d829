/*
 * Plain request fields naming one command by CmdID along with a CmdRunStatus code.
 */
namespace CMDBridge
{
  public class CSSTReqCmdStatusActionField
  {
    public string UserID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string Password;
    public string AccountID;
    public string CmdID;
    public sbyte CmdRunStatus;
  }
}
