namespace CMDBridge
{
  /// <summary>
  /// Trade adapter; the nRequestID passed in comes back in TALBERIAAnsInfoField.RequestID on the reply.
  /// </summary>
  public interface CCLRTradeAdapterApi
  {
    int UserConnection(TALBERIAUserInfoField pUser);

    int GetUserConnectionSessionID(TALBERIAUserInfoField pUser);

    void RegisterSpi(CCLRTradeAdapterSpi pSpi);

    int ReqQryMarketData(TALBERIAReqMarketSnapshotField pReqMarket);

    int ReqOrderInsert(TALBERIAReqEntrustField pReqEntrust, int nRequestID);

    int ReqOrderAction(TALBERIAReqWithdrawField pReqWithdraw, int nRequestID);
  }
}
