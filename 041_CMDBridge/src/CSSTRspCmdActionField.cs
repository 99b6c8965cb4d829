/*
 * Reply record that CSCMDSpi.OnRspCmdAction delivers, giving the command's IDs, price and volume
 * with its run and strategy status. Its two pointer and length pairs are raw pointers this class
 * neither copies nor frees.
 */
namespace CMDBridge
{
  public class CSSTRspCmdActionField
  {
    public string UserID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string AccountID;
    public string CmdID;
    public string StrategyID;
    public double OrderPrice;
    public int OrderVolume;
    public int ExtraParamLen;
    public unsafe void* ExtraParam;
    public sbyte CmdRunStatus;
    public sbyte StrategyStatus;
    public string StrategyKey;
    public string StrategyInfo;
    public string ExchangeID;
    public string InstrumentID;
    public string TriggerID;
    public int TriggerExtraParamLen;
    public unsafe void* TriggerExtraParam;
  }
}
