/*
 * Exchange and instrument pair given to CCLRTradeAdapterApi.ReqQryMarketData; the properties store
 * values unchecked, so null IDs reach the call as they are.
 */
namespace CMDBridge
{
  public class TALBERIAReqMarketSnapshotField
  {
    private string exchangeId;
    private string instrumentId;

    public string ExchangeID
    {
      get
      {
        return this.exchangeId;
      }
      set
      {
        this.exchangeId = value;
      }
    }

    public string InstrumentID
    {
      get
      {
        return this.instrumentId;
      }
      set
      {
        this.instrumentId = value;
      }
    }
  }
}
