/*
 * Reply record that CSCMDSpi.OnRspCmdInsert delivers: the account, instrument, side codes, price
 * and volume of a command, together with its CmdID, run and strategy status, order date, time and
 * trading day. ExtraParam and TriggerExtraParam are raw pointers with lengths; unlike
 * CSSTCmdField, nothing here copies their bytes.
 */
namespace CMDBridge
{
  public class CSSTRspCmdInsertField
  {
    public string UserID;
    public string CmdID;
    public string StrategyID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string AccountID;
    public string ExchangeID;
    public string InstrumentID;
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double OrderPrice;
    public int OrderVolume;
    public int ExtraParamLen;
    public unsafe void* ExtraParam;
    public string TraderId;
    public string ProdAccount;
    public string CombiNo;
    public string Remarks;
    public sbyte CmdRunStatus;
    public sbyte StrategyStatus;
    public int OrderDate;
    public int OrderTime;
    public int TradingDay;
    public string StrategyKey;
    public string StrategyInfo;
    public string ProductID;
    public string TriggerID;
    public int TriggerExtraParamLen;
    public unsafe void* TriggerExtraParam;
  }
}
