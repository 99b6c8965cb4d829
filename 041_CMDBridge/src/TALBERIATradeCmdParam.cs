namespace CMDBridge
{
  /// <summary>
  /// Trade command parameters; the private buffer and its length are not reachable from managed
  /// callers.
  /// </summary>
  public class TALBERIATradeCmdParam
  {
    public string StrategyKey;
    public string ExchangeType;
    public string EntrustCode;
    public sbyte EntrustBs;
    public double EntrustAmount;
    public double EntrustPrice;
    public string TraderId;
    public string ProdAccount;
    public string CombiNo;
    private int bufferLength;
    private unsafe byte* buffer;
  }
}
