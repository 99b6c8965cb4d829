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
    public string TriggerID;
    public int TriggerExtraParamLen;
    public unsafe void* TriggerExtraParam;
    public int MessageExtraParamLen;
    public unsafe void* MessageExtraParam;

    /// <summary>
    /// Takes a copy of the len bytes at p as the extra parameter, so p need only stay valid during
    /// the call; no bytes leave an empty parameter.
    /// </summary>
    public unsafe void SetExtraParamByCopy(int len, byte* p)
    {
      this.ExtraParam = CCLRTools.CopyBuffer(len, p);
      this.ExtraParamLen = this.ExtraParam != null ? len : 0;
    }

    /// <summary>
    /// Takes a copy of the len bytes at p as the trigger's extra parameter, like
    /// SetExtraParamByCopy.
    /// </summary>
    public unsafe void SetTriggerExtraParamByCopy(int len, byte* p)
    {
      this.TriggerExtraParam = CCLRTools.CopyBuffer(len, p);
      this.TriggerExtraParamLen = this.TriggerExtraParam != null ? len : 0;
    }
  }
}
