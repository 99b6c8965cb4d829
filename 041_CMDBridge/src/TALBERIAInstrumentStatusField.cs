/*
 * Instrument status pushed through CCLRMdAdapterSpi.OnRtnInstrumentStatus, held as plain fields.
 */
namespace CMDBridge
{
  public class TALBERIAInstrumentStatusField
  {
    public string ExchangeID;
    public string ProductID;
    public string InstrumentID;
    public sbyte TradingFlag;
    public sbyte InstrumentTradeStatus;
  }
}
