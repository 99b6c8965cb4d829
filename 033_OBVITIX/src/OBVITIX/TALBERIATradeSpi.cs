/*
 * Declares the callback contract through which an implementing class receives the trading
 * session's events, grouped by signature. Two methods carry connection state: one takes no
 * arguments, the other takes an int result. The methods prefixed OnRsp each take a record, a
 * TALBERIARspInfoField, an int request number and a bool named bIsLast, so an implementer can tie
 * each reply to the request number it sent and see whether more rows follow. The methods prefixed
 * OnRtn, and OnErrRtnOrderAction, take a single record and carry no request number.
 */
namespace OBVITIX
{
	/// <summary>
	/// An implementer must provide every listed method, even those it ignores, since C# interface
	/// members here have no default bodies. Several record types are shared across groups.
	/// TALBERIAOrderField arrives through the order query, the history order query and the order
	/// notification. TALBERIATradeField is shared the same way for trades. TALBERIAExerciseField,
	/// TALBERIALockField, TALBERIACombActionField and TALBERIAClientNoticeField each serve both a
	/// query reply and a notification. This lets one handler per record type process both queried
	/// and pushed records.
	/// </summary>
	public interface TALBERIATradeSpi
	{
        // 当客户端与客户柜台建立连接时调用
        void OnFrontConnected();

        // 当客户端与客户柜台断开连接时调用
        void OnFrontDisconnected(int nResult);
		
		// 客户端认证响应
		void OnRspAuthenticate(TALBERIARspAuthenticateField mRspAuthenticate,
                        TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 登陆请求响应
		void OnRspUserLogin(TALBERIARspUserLoginField mRspUserLogin,
                        TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 用户口令更新请求响应
		void OnRspUserPasswordUpdate(TALBERIARspUserPasswordUpdateField mRspUserPasswordUpdate,
                        TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 报单录入错误回报
		void OnRspErrorOrderInsert(TALBERIARspOrderInsertField mRspOrderInsert,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 报单操作错误回报
		void OnRspOrderAction(TALBERIARspOrderActionField mRspOrderAction,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 行权录入错误回应
		void OnRspErrorExerciseOrderInsert(TALBERIARspExerciseOrderInsertField mRspExerciseOrderInsert,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 行权操作错误回应
		void OnRspExerciseOrderAction(TALBERIARspExerciseOrderActionField mRspExerciseOrderAction,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 锁定请求错误应答
		void OnRspErrorLockInsert(TALBERIARspLockInsertField mRspExerciseOrderAction,
                        		TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 询价录入错误回报
		void OnRspForQuoteInsert(TALBERIARspForQuoteInsertField mRspForQuoteInsert,
                        		TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 组合录入错误回报
		void OnRspErrorCombActionInsert(TALBERIARspCombActionInsertField mRspCombActionInsert,
                       			TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 查询当前交易日最大报单数量响应
		void OnRspQueryMaxOrderVolume(TALBERIARspQueryMaxOrderVolumeField mRspQueryMaxOrderVolume,
                        		TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询锁定数量响应
		void OnRspQryLockVolume(TALBERIARspQryLockVolumeField mRspQryLockVolume,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 查询当前交易日最大行权数量响应
		void OnRspQueryExerciseVolume(TALBERIARspQueryExerciseVolumeField mRspQueryExerciseVolume,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询投资者持仓响应
        void OnRspQryPosition(TALBERIARspQryPositionField mRspQryPosition, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询资金账户响应
        void OnRspQryTradingAccount(TALBERIARspQryTradingAccountField mRspQryTradingAccount, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询报单响应
        void OnRspQryOrder(TALBERIAOrderField mRspQryOrder, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询成交响应
        void OnRspQryTrade(TALBERIATradeField mRspQryTrade, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询行权响应
		void OnRspQryExercise(TALBERIAExerciseField mRspQryExercise, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询锁定请求响应
		void OnRspQryLock(TALBERIALockField mRspQryLock, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询组合响应
		void OnRspQryCombAction(TALBERIACombActionField mRspQryCombAction, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询组合可交易数量响应
		void OnRspQryCombVolume(TALBERIARspQryCombVolumeField mRspQryCombVolume, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 查询持仓明细
		void OnRspQryPositionCombineDetail(TALBERIARspQryPositionCombineDetailField mRspQryPositionCombineDetail,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询产品种类响应
		void OnRspQryInstrument(TALBERIARspQryInstrumentField mRspQryInstrument, 
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询备兑开仓
		void OnRspQryCoveredShort(TALBERIARspQryCoveredShortField mRspQryCoveredShort,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询行权指派响应
		void OnRspQryExerciseAssign(TALBERIARspQryExerciseAssignField mRspQryExerciseAssign,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 转账请求响应
		void OnRspTransfer(TALBERIARspTransferField mRspTransfer, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 转账请求流水查询响应
		void OnRspQryTransfer(TALBERIARspQryTransferField mRspQryTransfer, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询银行余额响应
		void OnRspQueryBankBalance(TALBERIARspQueryBankBalanceField mRspQueryBankBalance,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询银行账户响应
		void OnRspQueryBankAccount(TALBERIARspQueryBankAccountField mRspQueryBankAccount, 
			                    TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求多期货中心资金互转响应
		void OnRspMultiCentreFundTrans(TALBERIARspMultiCentreFundTransField pRspFundTransfer, 
                        TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询账单详情响应
		void OnRspQueryBillContent(TALBERIARspQueryBillContentField mRspQueryBillContent,
                        				TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 账单确认响应
		void OnRspBillConfirm(TALBERIARspBillConfirmField mRspBillConfirm, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询保证金率响应
		void OnRspQryMargin(TALBERIARspQryMarginField mRspQryMargin, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询手续费率响应
		void OnRspQryCommission(TALBERIARspQryCommissionField mRspQryCommission, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询投资者持仓明细响应
		void OnRspQryPositionDetail(TALBERIARspQryPositionDetailField mRspQryPositionDetail, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);
		
		// 请求查询汇率响应
		void OnRspQryExchangeRate(TALBERIARspQryExchangeRateField mRspQryExchangeRate, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询系统配置响应
		void OnRspQrySysConfig(TALBERIARspQrySysConfigField mRspQrySysConfig, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求查询合约现价响应
		void OnRspQryDepthMarketData(TALBERIADepthMarketDataField mRspQryDepthMarketData, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast);

		// 请求银期转账响应
		void OnRspFundTrans(TALBERIARspFundTransField pRspFundTransfer, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 银期转账请求流水查询响应
		void OnRspQryFundTrans(TALBERIARspQryFundTransField pRspQryFundTrans, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询客户公告响应
		void OnRspQryClientNotice(TALBERIAClientNoticeField pRspQryClientNotice, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询品种标的关系响应
		void OnRspQryOptUnderly(TALBERIARspQryOptUnderlyField pRspQryOptUnderly, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询证券合约现价响应
		void OnRspQrySecuDepthMarket(TALBERIARspQrySecuDepthMarketField pRspQrySecuDepthMarket, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询历史报单响应
		void OnRspQryHistOrder(TALBERIAOrderField pRspQryHistOrder, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

		// 请求查询历史成交响应
		void OnRspQryHistTrade(TALBERIATradeField pRspQryHistTrade, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast);

        // 成交通知
        void OnRtnTrade(TALBERIATradeField mRtnTrade);

		// 报单通知
        void OnRtnOrder(TALBERIAOrderField mRtnOrder);

		// 行权通知
		void OnRtnExercise(TALBERIAExerciseField mRtnExercise);

		// 组合通知
		void OnRtnCombAction(TALBERIACombActionField mRtnCombAction);

		// 锁定通知
		void OnRtnLock(TALBERIALockField mRtnLock);

		// 交易所撤单操作通知
        void OnErrRtnOrderAction(TALBERIAOrderActionField mErrRtnOrderAction);

		// 客户公告通知
		void OnRtnClientNotice(TALBERIAClientNoticeField pRtnClientNotice);
	}
}
