/*
 * Plain request fields naming a command by CmdID with a price, volume and extra parameter.
 * ExtraParam is a raw pointer this class neither copies nor frees.
 */
namespace CMDBridge
{
  public class CSSTReqCmdActionField
  {
    public string UserID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string Password;
    public string AccountID;
    public string CmdID;
    public string StrategyID;
    public double OrderPrice;
    public int OrderVolume;
    public int ExtraParamLen;
    public unsafe void* ExtraParam;
    public string Remarks;
    public string StrategyKey;
    public string StrategyInfo;
  }
}
