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

    public int ExtraParamLen
    {
      get
      {
        return this.bufferLength;
      }
      set
      {
        this.bufferLength = value;
      }
    }

    public unsafe byte* ExtraParam
    {
      get
      {
        return this.buffer;
      }
      set
      {
        this.buffer = value;
      }
    }

    /// <summary>
    /// Takes a copy of the len bytes at p, so p need only stay valid during the call; no bytes
    /// leave an empty parameter.
    /// </summary>
    public unsafe void SetExtraParam(int len, byte* p)
    {
      this.buffer = CCLRTools.CopyBuffer(len, p);
      this.bufferLength = this.buffer != null ? len : 0;
    }
  }
}
