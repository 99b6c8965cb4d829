namespace CMDBridge
{
  /// <summary>
  /// Full command state with trade and cancel amounts; PositionStr serves as the query paging
  /// cursor.
  /// </summary>
  public class CSSTCmdField
  {
    public string UserID;
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorID;
    public string AccountID;
    public string StrategyID;
    public string CmdID;
    public string ExchangeID;
    public string InstrumentID;
    public string ProductID;
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double OrderPrice;
    public int OrderVolume;
    public string TraderId;
    public string ProdAccount;
    public string CombiNo;
    public string Remarks;
    public string PositionStr;
    public sbyte CmdRunStatus;
    public sbyte StrategyStatus;
    public string CmdMessage;
    public int OrderDate;
    public int OrderTime;
    public int TradingDay;
    public int TradeAmount;
    public int CancelAmount;
    public double TradePrice;
    public int UpdateTime;
    public int ExtraParamLen;
    public unsafe void* ExtraParam;
    public string StrategyKey;
    public string StrategyInfo;
  }
}
