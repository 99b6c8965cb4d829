/*
 * One entry of the list given to CCLRMdAdapterApi.SubscribeQuote or UnSubscribeQuote, naming an
 * exchange and an instrument; values are stored unchecked.
 */
namespace CMDBridge
{
  public class TALBERIASubscribeMarketField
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
