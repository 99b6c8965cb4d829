namespace OBVITIX
{
	public interface TALBERIAMdSpi
	{
        // 当客户端与行情前置建立连接时调用
        void OnFrontConnected();

        // 当客户端与行情前置断开连接时调用
        void OnFrontDisconnected(int nResult);

		// 订阅行情应答
		void OnRspDepthMarketDataSubscribe(TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 取消订阅行情应答
		void OnRspDepthMarketDataCancel(TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 行情推送
		void OnRtnDepthMarketData(TALBERIADepthMarketDataField mDepthMarketData);
	}
}
