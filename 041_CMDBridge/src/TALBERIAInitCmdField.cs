/*
 * Setup values for a command frame: a frame type code, a trading day and an exchange time. Each
 * property only reads or writes its private field, so nothing checks the int formats.
 */
namespace CMDBridge
{
  public class TALBERIAInitCmdField
  {
    private sbyte cmdFrameType;
    private int tradingDay;
    private int exchangeTime;

    public sbyte CmdFrameType
    {
      get
      {
        return this.cmdFrameType;
      }
      set
      {
        this.cmdFrameType = value;
      }
    }

    public int TradingDay
    {
      get
      {
        return this.tradingDay;
      }
      set
      {
        this.tradingDay = value;
      }
    }

    public int ExchangeTime
    {
      get
      {
        return this.exchangeTime;
      }
      set
      {
        this.exchangeTime = value;
      }
    }
  }
}
