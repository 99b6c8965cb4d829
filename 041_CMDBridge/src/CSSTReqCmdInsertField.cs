/*
 * Plain request fields for a new command: login IDs and password, account, instrument, side codes,
 * price, volume and routing IDs. ExtraParam with ExtraParamLen is a raw pointer and length that
 * this class neither copies nor frees.
 */
namespace CMDBridge
{
  public class CSSTReqCmdInsertField
  {
    public string UserID;
    public string StrategyID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string Password;
    public string AccountID;
    public string ExchangeID;
    public string InstrumentID;
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double OrderPrice;
    public int OrderVolume;
    public string Remarks;
    public int ExtraParamLen;
    public unsafe void* ExtraParam;
    public string TraderId;
    public string ProdAccount;
    public string CombiNo;
    public string StrategyKey;
    public string StrategyInfo;
  }
}
