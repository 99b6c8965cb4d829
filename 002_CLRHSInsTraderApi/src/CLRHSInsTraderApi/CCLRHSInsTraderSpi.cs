/*
 * Declares the callback contract that a consumer of the trader API implements to receive events,
 * and it holds no state or logic of its own. It has three kinds of members. Two connection
 * callbacks report when the link to the trading back end comes up and goes down. The OnRsp methods
 * each take one payload object plus a TALBERIAInsRspInfoField, an int nRequestID and a bool
 * bIsLast. The OnRtn methods each take a single payload object with none of those extra arguments.
 * Every member returns void, so an implementation has no way to send a result back to the caller
 * through these methods.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Every member here is abstract with no default body, so any class that implements the
    /// interface must define all of them, even as empty methods. Adding, removing or changing a
    /// signature therefore breaks every implementing class until it is updated to match. The
    /// Chinese region names only group the callbacks for reading and have no effect on the compiled
    /// contract. The OnRsp callbacks all share the same trailing parameters (the response info, the
    /// request number and the last flag). Keep that shape when adding a reply callback so that code
    /// handling these three arguments in one place keeps working unchanged. The OnRtn callbacks
    /// carry only their payload, so an implementation has nothing in their arguments that ties them
    /// to an earlier request.
    /// </summary>
    public interface CCLRHSInsTraderSpi
    {
        #region 连接与断开
        /// <summary>
        ///当客户端与交易后台建立起通信连接时（还未登录前），该方法被调用。
        /// </summary>
        void OnFrontConnected();
        /// <summary>
        ///当客户端与交易后台通信连接断开时，该方法被调用。
        /// </summary>
        /// <param name="nReason">掉线原因码</param>
        void OnFrontDisconnected(int nReason);
        #endregion

        #region 登录和验证
        /// <summary>
        /// 用户验证应答
        /// </summary>
        void OnRspAuthenticate(TALBERIAInsRspAuthenticateField pRspAuthenticate, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 提交用户系统信息应答
        /// </summary>
        void OnRspSubmitUserSystemInfo(TALBERIAInsRspSubmitUserSystemInfoField pRspSubmitUserSystemInfo, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 用户登录应答
        /// </summary>
        void OnRspOperLogin(TALBERIAInsRspOperLoginField pRspOperLogin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 用户登出应答
        /// </summary>
        void OnRspOperLogout(TALBERIAInsRspOperLogoutField pRspOperLogout, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 修改交易员密码应答
        /// </summary>
        void OnRspOperPasswordUpdate(TALBERIAInsRspOperPasswordUpdateField pRspOperPasswordUpdate, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion
        #region 账户信息
        /// <summary>
        /// 查询账户应答
        /// </summary>
        void OnRspQryAccount(TALBERIAInsRspQryAccountField pRspQryAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 查询账单应答
        /// </summary>
        void OnRspQryBillContent(TALBERIAInsRspQryBillContentField pRspQryBillContent, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 账单确认应答
        /// </summary>
        void OnRspBillConfirm(TALBERIAInsRspBillConfirmField pRspBillConfirm, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// Unlike its neighbours, this reply callback has no summary, and it sits in the account
        /// region. It follows the same signature pattern as the other OnRsp members: a
        /// TALBERIAInsRspQueryMaxOrderVolumeField payload followed by the shared response info,
        /// request number and last flag. Any implementation must supply it like every other member
        /// of the interface.
        /// </summary>
        void OnRspQueryMaxOrderVolume(TALBERIAInsRspQueryMaxOrderVolumeField pRspQueryMaxOrderVolume, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 委托
        /// <summary>
        /// 委托下单应答
        /// </summary>
        void OnRspOrderInsert(TALBERIAInsRspOrderInsertField pRspOrderInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 委托单操作应答
        /// </summary>
        void OnRspOrderAction(TALBERIAInsRspOrderActionField pRspOrderAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 期权行权
        /// <summary>
        /// 查询行权的最大可行权量响应
        /// </summary>
        void OnRspQueryExerciseVolume(TALBERIAInsRspQueryExerciseVolumeField pRspQueryExerciseVolume, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 期权行权下单应答
        /// </summary>
        void OnRspExerciseOrderInsert(TALBERIAInsRspExerciseOrderInsertField pRspExerciseOrderInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 期权行权指令操作应答
        /// </summary>
        void OnRspExerciseOrderAction(TALBERIAInsRspExerciseOrderActionField pRspExerciseOrderAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 锁仓解仓
        /// <summary>
        /// 查询锁仓的最大可锁仓量/ 证券备兑开仓的最大可操作量/ 履约持仓解锁最大可行权量响应
        /// </summary>
        void OnRspQueryLockVolume(TALBERIAInsRspQueryLockVolumeField pRspQueryLockVolume, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 锁定指令操作应答
        /// </summary>
        void OnRspLockInsert(TALBERIAInsRspLockInsertField pRspLockInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 组合策略
        /// <summary>
        /// 查询组合持仓最大可操作量响应
        /// </summary>
        void OnRspQryCombVolume(TALBERIAInsRspQryCombVolumeField pRspQryCombVolume, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 组合策略操作应答
        /// </summary>
        void OnRspCombActionInsert(TALBERIAInsRspCombActionInsertField pRspCombActionInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 做市报价
        /// <summary>
        /// 做市询价提交响应
        /// </summary>
        void OnRspForQuoteInsert(TALBERIAInsRspForQuoteInsertField pRspForQuoteInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 做市商报价录入响应
        /// </summary>
        void OnRspQuoteInsert(TALBERIAInsRspQuoteInsertField pRspQuoteInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 做市商报价报单操作（撤单或改单）
        /// </summary>
        void OnRspQuoteAction(TALBERIAInsRspQuoteActionField pRspQuoteAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 期权平仓换仓
        /// <summary>
        /// 期权平仓换仓设置习惯操作响应
        /// </summary>
        void OnRspOptOffsetSet(TALBERIAInsRspOptOffsetSetField pRspOptOffsetSet, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 期权平仓换仓操作响应
        /// </summary>
        void OnRspOptOffsetAction(TALBERIAInsRspOptOffsetActionField pRspOptOffsetAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 查询
        /// <summary>
        /// 持仓查询应答
        /// </summary>
        void OnRspQryPosition(TALBERIAInsRspQryPositionField pRspQryPosition, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 资金账号查询应答
        /// </summary>
        void OnRspQryTradingAccount(TALBERIAInsRspQryTradingAccountField pRspQryTradingAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 委托查询应答
        /// </summary>
        void OnRspQryOrder(TALBERIAInsOrderField pRspQryOrder, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 成交查询应答
        /// </summary>
        void OnRspQryTrade(TALBERIAInsTradeField pRspQryTrade, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 持仓明细查询应答
        /// </summary>
        void OnRspQryPositionDetail(TALBERIAInsRspQryPositionDetailField pRspQryPositionDetail, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 行权查询应答
        /// </summary>
        void OnRspQryExercise(TALBERIAInsExerciseField pRspQryExercise, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 锁仓查询应答
        /// </summary>
        void OnRspQryLock(TALBERIAInsLockField pRspQryLock, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 组合策略查询应答
        /// </summary>
        void OnRspQryCombAction(TALBERIAInsCombActionField pRspQryCombAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 组合策略持仓查询
        /// </summary>
        void OnRspQryCombActionPosition(TALBERIAInsRspQryCombActionPositionField pRspQryCombActionPosition, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 报价查询应答
        /// </summary>
        void OnRspQryQuote(TALBERIAInsQuoteField pRspQryQuote, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 做市要查询应答（新）
        /// </summary>
        void OnRspQryQuoteEx(TALBERIAInsQuoteExField pRspQryQuoteEx, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 备兑持仓查询应答（深期权）
        /// </summary>
        void OnRspQryCoveredShort(TALBERIAInsRspQryCoveredShortField pRspQryCoveredShort, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 行权指派明细查询应答
        /// </summary>
        void OnRspQryExerciseAssign(TALBERIAInsRspQryExerciseAssignField pRspQryExerciseAssign, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 平仓换仓查询应答
        /// </summary>
        void OnRspQryOptOffsetSerial(TALBERIAInsOptOffsetSerialField pRspQryOptOffsetSerial, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 平仓换仓明细查询应答
        /// </summary>
        void OnRspQryOptOffsetResult(TALBERIAInsRspQryOptOffsetResultField pRspQryOptOffsetResult, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 合约信息
        /// <summary>
        /// 合约定义文件查询应答
        /// </summary>
        void OnRspQryInstrument(TALBERIAInsRspQryInstrumentField pRspQryInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 保证金参数取值表查询应答
        /// </summary>
        void OnRspQryMargin(TALBERIAInsRspQryMarginField pRspQryMargin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 交易费取值表查询应答
        /// </summary>
        void OnRspQryCommission(TALBERIAInsRspQryCommissionField pRspQryCommission, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 币种汇率参数查询应答
        /// </summary>
        void OnRspQryExchangeRate(TALBERIAInsRspQryExchangeRateField pRspQryExchangeRate, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 市场信息也
        /// <summary>
        /// 行情数据查询应答（新）
        /// </summary>
        void OnRspQryDepthMarketData(TALBERIAInsDepthMarketDataField pRspQryDepthMarketData, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 交易市场查询应答
        /// </summary>
        void OnRspQryExchange(TALBERIAInsRspQryExchangeField pRspQryExchange, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion
        #region 通知查询
        /// <summary>
        /// 交易阶段查询响应
        /// </summary>
        void OnRspQryInstrumentStatus(TALBERIAInsInstrumentStatusField pRspQryInstrumentStatus, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 交易市场日历查询响应 
        /// </summary>
        void OnRspQryExchangeTime(TALBERIAInsRspQryExchangeTimeField pRspQryExchangeTime, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 期权标的查询响应
        /// </summary>
        void OnRspQryOptUnderly(TALBERIAInsRspQryOptUnderlyField pRspQryOptUnderly, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 证券买卖最优信息查询响应
        /// </summary>
        void OnRspQrySecuDepthMarket(TALBERIAInsRspQrySecuDepthMarketField pRspQrySecuDepthMarket, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 组合策略可组合合约查询
        /// </summary>
        void OnRspQryCombActionInstrument(TALBERIAInsRspQryCombActionInstrumentField pRspQryCombActionInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 银期转账
        /// <summary>
        /// 银期转账响应
        /// </summary>
        void OnRspTransfer(TALBERIAInsRspTransferField pRspTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 银期转账查询响应
        /// </summary>
        void OnRspQryTransfer(TALBERIAInsTransferField pRspQryTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 查询银行账户余额响应
        /// </summary>
        void OnRspQueryBankBalance(TALBERIAInsRspQueryBankBalanceField pRspQueryBankBalance, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 查询可转账银行响应
        /// </summary>
        void OnRspQueryBankAccount(TALBERIAInsRspQueryBankAccountField pRspQueryBankAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 银期资金划转应答
        /// </summary>
        void OnRspFundTrans(TALBERIAInsRspFundTransField pRspFundTrans, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 查询资金流水应答
        /// </summary>
        void OnRspQryFundFlow(TALBERIAInsRspQryFundFlowField pRspQryFundFlow, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 历史查询
        /// <summary>
        /// 系统通知查询应答
        /// </summary>
        void OnRspQryClientNotice(TALBERIAInsClientNoticeField pRspQryClientNotice, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 风险度查询应答
        /// </summary>
        void OnRspQryTradingAccountRisk(TALBERIAInsTradingAccountRiskField pRspQryTradingAccountRisk, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史委托查询应答
        /// </summary>
        void OnRspQryHisOrder(TALBERIAInsRspQryHisOrderField pRspQryHisOrder, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史成交查询应答
        /// </summary>
        void OnRspQryHisTrade(TALBERIAInsRspQryHisTradeField pRspQryHisTrade, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史银期转账查询应请
        /// </summary>
        void OnRspQryHisTransfer(TALBERIAInsRspQryHisTransferField pRspQryHisTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史交割明细查询应答
        /// </summary>
        void OnRspQryHisDeliver(TALBERIAInsRspQryHisDeliverField pRspQryHisDeliver, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史行权查询应答
        /// </summary>
        void OnRspQryHisExercise(TALBERIAInsRspQryHisExerciseField pRspQryHisExercise, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 锁仓查询应答
        /// </summary>
        void OnRspQryHisLock(TALBERIAInsRspQryHisLockField pRspQryHisLock, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 历史组合操作查询应答
        /// </summary>
        void OnRspQryHisCombAction(TALBERIAInsRspQryHisCombActionField pRspQryHisCombAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 条件单
        /// <summary>
        /// 条件单下单应答
        /// </summary>
        void OnRspConditionInsert(TALBERIAInsRspConditionInsertField pRspConditionInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// (暂停/ 激活)条件单操作应答
        /// </summary>
        void OnRspConditionStatusAction(TALBERIAInsRspConditionStatusActionField pRspConditionStatusAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// (撤单）条件单操作应答
        /// </summary>
        void OnRspConditionAction(TALBERIAInsRspConditionActionField pRspConditionAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 条件单查询应答
        /// </summary>
        void OnRspQryCondition(TALBERIAInsConditionField pRspQryCondition, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 条件市价止损单下单应答
        /// </summary>
        void OnRspStopLossInsert(TALBERIAInsRspStopLossInsertField pRspStopLossInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 条件市价止损单（暂停/ 激活）操作应答
        /// </summary>
        void OnRspStopLossStatusAction(TALBERIAInsRspStopLossStatusActionField pRspStopLossStatusAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 条件市价止损单（撤单）操作应答
        /// </summary>
        void OnRspStopLossAction(TALBERIAInsRspStopLossActionField pRspStopLossAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        /// <summary>
        /// 条件市价止损单查询应答
        /// </summary>
        void OnRspQryStopLoss(TALBERIAInsStopLossField pRspQryStopLoss, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
        #endregion

        #region 实时推送的消息
        #region 通知
        /// <summary>
        /// 委托推送（新）
        /// </summary>
        void OnRtnOrder(TALBERIAInsOrderField pOrder);
        /// <summary>
        /// 成交推送（新）
        /// </summary>
        void OnRtnTrade(TALBERIAInsTradeField pTrade);
        /// <summary>
        /// 行权推送
        /// </summary>
        void OnRtnExercise(TALBERIAInsExerciseField pExercise);
        /// <summary>
        /// 组合推送
        /// </summary>
        void OnRtnCombAction(TALBERIAInsCombActionField pCombAction);
        /// <summary>
        /// 锁仓推送
        /// </summary>
        void OnRtnLock(TALBERIAInsLockField pLock);
        /// <summary>
        /// 交易阶段推送（新）
        /// </summary>
        void OnRtnInstrumentStatus(TALBERIAInsInstrumentStatusField pInstrumentStatus);
        /// <summary>
        /// 转账推送
        /// </summary>
        void OnRtnTransfer(TALBERIAInsTransferField pTransfer);
        /// <summary>
        /// 系统通知推送
        /// </summary>
        void OnRtnClientNotice(TALBERIAInsClientNoticeField pClientNotice);
        /// <summary>
        /// 平仓换仓推送
        /// </summary>
        void OnRtnOptOffsetSerial(TALBERIAInsOptOffsetSerialField pOptOffsetSerial);
        /// <summary>
        /// 报价推送
        /// </summary>
        void OnRtnQuote(TALBERIAInsQuoteField pQuote);
        /// <summary>
        /// 风险度推送
        /// </summary>
        void OnRtnTradingAccountRisk(TALBERIAInsTradingAccountRiskField pTradingAccountRisk);
        /// <summary>
        /// 做市商要约推送（新）
        /// </summary>
        void OnRtnQuoteEx(TALBERIAInsQuoteExField pQuoteEx);
        /// <summary>
        /// 条件单推送
        /// </summary>
        void OnRtnCondition(TALBERIAInsConditionField pCondition);
        /// <summary>
        /// 条件市价止盈止损推送
        /// </summary>
        void OnRtnStopLoss(TALBERIAInsStopLossField pStopLoss);
        #endregion
        #endregion
    }
}
