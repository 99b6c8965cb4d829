/*
 * Contract of a market data adapter: register a CCLRMdAdapterSpi for callbacks, and subscribe or
 * unsubscribe trade and quote lists, each returning an int.
 */
using System.Collections.Generic;

namespace CMDBridge
{
  public interface CCLRMdAdapterApi
  {
    void RegisterSpi(CCLRMdAdapterSpi pSpi);

    int SubscribeTrade(List<TALBERIASubscribeTradeField> reqData);

    int UnSubscribeTrade(List<TALBERIASubscribeTradeField> reqData);

    int SubscribeQuote(List<TALBERIASubscribeMarketField> reqData);

    int UnSubscribeQuote(List<TALBERIASubscribeMarketField> reqData);
  }
}
