namespace CLRHSInsMdApi
{
    /// <summary>
    /// Callbacks of the market data API. Replies that come in several parts end with bIsLast true.
    /// </summary>
    public interface CCLRHSInsMdSpi
    {
        void OnFrontConnected();

        void OnFrontDisconnected(int nReason);

        void OnRspOperLogin(TALBERIAInsRspOperLoginField pRspOperLogin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspOperLogout(TALBERIAInsRspOperLogoutField pRspOperLogout, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspQryAccount(TALBERIAInsRspQryAccountField pRspQryAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspQryInstrument(TALBERIAInsRspQryInstrumentField pRspQryInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspQryDepthMarketData(TALBERIAInsDepthMarketDataField pRspQryDepthMarketData, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspDepthMarketDataSubscribe(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRspDepthMarketDataCancel(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);

        void OnRtnDepthMarketData(TALBERIAInsDepthMarketDataField pDepthMarketData);
    }
}
