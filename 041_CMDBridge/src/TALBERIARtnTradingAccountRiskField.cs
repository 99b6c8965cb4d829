namespace CMDBridge
{
  /// <summary>
  /// Risk warning for a trading account, pushed through OnRtnTradingAccountRisk; the flag and type
  /// are single character codes.
  /// </summary>
  public class TALBERIARtnTradingAccountRiskField
  {
    public string AccountID;
    public string ExchangeID;
    public string ProductID;
    public string InstrumentID;
    public string TradingRiskID;
    public sbyte RiskFlag;
    public sbyte TradingRiskType;
    public string RiskContent;
  }
}
