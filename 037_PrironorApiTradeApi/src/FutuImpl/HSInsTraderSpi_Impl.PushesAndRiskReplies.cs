/*
 * Turns the broker API's callbacks, both replies to queries and unsolicited pushes, into the
 * program's own response and push models and hands them to whatever subscribers the class holds. A
 * query reply follows a fixed path: it looks up a handler in delegateContainer by the request ID
 * as a string and bIsLast, copies the error code and text, sets RequestID from the stored param,
 * copies payload fields only when the payload is non-null, and invokes the stored delegate after
 * casting it to the Action type that reply expects. A push builds its model straight from the
 * payload and invokes one callback field of this class, such as orderCallback or tradeCallback, if
 * that field is set. The instrument-status push also reads the shared productCodeMap. Several
 * callbacks have empty bodies and discard what they receive.
 */
using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.DataModel.Rsponse;
using System;
using System.Runtime.CompilerServices;
using Prironor.Common.Extend;

namespace Prironor.Api.TradeApi.FutuImpl
{
    #region 回调实现

    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        #region 请求响应回调

        /// <summary>
        /// Answers a historical delivery query. It runs once per result row, and bIsLast marks the
        /// final row. Each row is turned into one RspHisDeliver and passed to the
        /// Action&lt;RspHisDeliver, bool&gt; registered for nRequestID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryHisDeliver(TALBERIAInsRspQryHisDeliverField pRspQryHisDeliver, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The request ID is turned into a string because that is the lookup key. If the
            // container is null or nothing is registered under that key, callbackInfo is null and
            // the whole row is dropped with no other effect.
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                var data = new RspHisDeliver();
                // A missing pRspInfo counts as success: ErrorNo becomes 0 and ErrorInfo stays
                // null.
                data.ErrorNo = pRspInfo?.ErrorID ?? 0;
                data.ErrorInfo = pRspInfo?.ErrorMsg;
                // RequestID comes from the param stored at registration, not from nRequestID. That
                // param must be a boxed int, because unboxing any other type throws
                // InvalidCastException here.
                data.RequestID = (int)callbackInfo.param;

                // With a null payload, for example an error-only reply, the subscriber still gets
                // a record carrying only the error fields and RequestID.
                if (pRspQryHisDeliver != null)
                {
                    // InitDate and EntrustDate are both filled from the same TradingDay value.
                    data.InitDate = pRspQryHisDeliver.TradingDay;//系统初始日期
                    data.EntrustDate = pRspQryHisDeliver.TradingDay;//委托日期
                    data.ExchangeType = pRspQryHisDeliver.ExchangeID;//交易所类型
                    // The enum-like API codes become chars by a plain cast. The numeric code
                    // passes through unchanged, with no translation table.
                    data.PositionType = (char)pRspQryHisDeliver.PositionType;//持仓类型
                    data.StockCode = pRspQryHisDeliver.InstrumentID;//合约编码
                    data.StockName = pRspQryHisDeliver.InstrumentName;//证券名称
                    data.UnderlyingCode = pRspQryHisDeliver.UnderlyingInstrID;//标的合约编号
                    data.EntrustBs = (char)pRspQryHisDeliver.Direction;//买卖类型
                    data.OpenClose = (char)pRspQryHisDeliver.OffsetFlag;//开平类型
                    data.CoveredFlag = (char)pRspQryHisDeliver.HedgeType;//投保标识
                    data.BusinessPrice = pRspQryHisDeliver.TradePrice;//成交价格
                    data.BusinessAmount = (int)pRspQryHisDeliver.TradeVolume;//成交数量
                    data.BusinessBalance = pRspQryHisDeliver.TradeBalance;//成交金额
                    data.PostBalance = pRspQryHisDeliver.PostBalance;//交收金额
                    data.PostAmount = (int)pRspQryHisDeliver.PostVolume;//交收数量
                    // TryParse leaves EntrustNo at 0 when BrokerOrderID is null, empty,
                    // non-numeric or outside the int range. For example, "1024" gives 1024, while
                    // "A1024" or "99999999999" gives 0.
                    int EntrustNo = 0;
                    int.TryParse(pRspQryHisDeliver.BrokerOrderID, out EntrustNo);
                    data.EntrustNo = EntrustNo;
                    data.BusinessId = pRspQryHisDeliver.TradeID;//成交编号
                    data.ReportTime = pRspQryHisDeliver.ReportTime;//报单中心时间 
                    data.BusinessTime = pRspQryHisDeliver.TradeTime;//成交时间
                    data.BusinessName = pRspQryHisDeliver.BusinessName;//业务类型名称
                    data.Fare0 = pRspQryHisDeliver.Commission;//收费标准
                    data.Fare1 = pRspQryHisDeliver.StampDuty;//印花税
                    data.Fare2 = pRspQryHisDeliver.TransferFee;//过户费
                }

                // The cast uses `as`, so a delegate registered with any other signature becomes
                // null and the row is dropped without an error.
                var callback = callbackInfo.callback as Action<RspHisDeliver, bool>;
                callback?.Invoke(data, bIsLast);
            }
        }

        /// <summary>
        /// No handler lookup happens here, so a callback registered for this request ID is never
        /// found or invoked. The same holds for each empty reply handler below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryHisExercise(TALBERIAInsRspQryHisExerciseField pRspQryHisExercise, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryHisLock(TALBERIAInsRspQryHisLockField pRspQryHisLock, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryHisCombAction(TALBERIAInsRspQryHisCombActionField pRspQryHisCombAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspConditionAction(TALBERIAInsRspConditionActionField pRspConditionAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspConditionInsert(TALBERIAInsRspConditionInsertField pRspConditionInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspConditionStatusAction(TALBERIAInsRspConditionStatusActionField pRspConditionStatusAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryCondition(TALBERIAInsConditionField pRspQryCondition, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspStopLossAction(TALBERIAInsRspStopLossActionField pRspStopLossAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspStopLossInsert(TALBERIAInsRspStopLossInsertField pRspStopLossInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspStopLossStatusAction(TALBERIAInsRspStopLossStatusActionField pRspStopLossStatusAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryStopLoss(TALBERIAInsStopLossField pRspQryStopLoss, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        /// <summary>
        /// Answers a client-notice query using the same lookup, error and RequestID steps as the
        /// delivery reply. It fills the same RspClientNotice fields that the notice push further
        /// down fills.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryClientNotice(TALBERIAInsClientNoticeField pRspQryClientNotice, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // A null result from the lookup means no one is waiting, and the notice row is
            // discarded.
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                var data = new RspClientNotice();
                data.ErrorNo = pRspInfo?.ErrorID ?? 0;
                data.ErrorInfo = pRspInfo?.ErrorMsg;
                // As in the delivery reply, the stored param must be a boxed int.
                data.RequestID = (int)callbackInfo.param;

                if (pRspQryClientNotice != null)
                {
                    data.FundAccount = pRspQryClientNotice.AccountID;//交易账户
                    data.Type = (char)pRspQryClientNotice.MsgType;//类别
                    data.Title = pRspQryClientNotice.MsgTitle;//标题
                    data.Content = pRspQryClientNotice.MsgBody;//公告
                    data.Date = pRspQryClientNotice.MsgDate;//日期
                    data.Time = pRspQryClientNotice.MsgTime;//时间
                }

                // The handler must be registered as Action<RspClientNotice, bool>. Any other
                // delegate type makes callback null and nothing is sent.
                var callback = callbackInfo.callback as Action<RspClientNotice, bool>;
                callback?.Invoke(data, bIsLast);
            }
        }

        /// <summary>
        /// Answers a trading-account risk query. The same eight fields are copied here as in the
        /// risk push at the end, but into RspRiskWarnningInfo and with the error and RequestID
        /// fields added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryTradingAccountRisk(TALBERIAInsTradingAccountRiskField pRspQryTradingAccountRisk, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                var data = new RspRiskWarnningInfo();
                data.ErrorNo = pRspInfo?.ErrorID ?? 0;
                data.ErrorInfo = pRspInfo?.ErrorMsg;
                data.RequestID = (int)callbackInfo.param;

                if (pRspQryTradingAccountRisk != null)
                {
                    data.TraderAccount = pRspQryTradingAccountRisk.AccountID;
                    // ExchangeID is copied raw here, without the ExchangeIdToLocal translation the
                    // order and trade pushes apply.
                    data.ExchangeType = pRspQryTradingAccountRisk.ExchangeID;
                    data.FutuCode = pRspQryTradingAccountRisk.InstrumentID;
                    data.FutucodeType = pRspQryTradingAccountRisk.ProductID;
                    data.FutuRiskId = pRspQryTradingAccountRisk.TradingRiskID;
                    data.FutuRiskFlag = (char)pRspQryTradingAccountRisk.RiskFlag;
                    data.FutuRiskType = (char)pRspQryTradingAccountRisk.TradingRiskType;
                    data.FutuRiskContent = pRspQryTradingAccountRisk.RiskContent;
                }

                // The delegate must be Action<RspRiskWarnningInfo, bool> for the reply to reach
                // anyone.
                var callback = callbackInfo.callback as Action<RspRiskWarnningInfo, bool>;
                callback?.Invoke(data, bIsLast);
            }
        }
        #endregion

        #region 推送事件

        /// <summary>
        /// Order status push. Every state change of an order arrives here and becomes one
        /// PushOrderRtn for orderCallback. There is no request ID or error-info wrapper, and pOrder
        /// is read without a null check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnOrder(TALBERIAInsOrderField pOrder)
        {
            PushOrderRtn data = new PushOrderRtn();
            data.FundAccount = pOrder.AccountID;//!资金账户
            data.ConfirmId = pOrder.OrderSysID;//!合同编号

            int EntrustNo = 0;
            // Same rule as the delivery reply: a BrokerOrderID that is null, non-numeric or too
            // large gives EntrustNo 0.
            int.TryParse(pOrder.BrokerOrderID, out EntrustNo);
            data.EntrustNo = EntrustNo;

            // The API exchange ID is mapped to the local exchange code before it is published.
            // Subscribers therefore see local codes here and in the trade, exercise, lock and
            // combination pushes.
            data.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(pOrder.ExchangeID);
            data.Code = pOrder.InstrumentID;
            data.SessionNo = pOrder.SessionID;
            data.EntrustReference = pOrder.OrderRef;
            data.EntrustBs = (char)pOrder.Direction;
            data.FuturesDirection = (char)pOrder.OffsetFlag;
            data.HedgeType = (char)pOrder.HedgeType;
            data.EntrustPrice = pOrder.OrderPrice;
            // The volume fields are converted to int by explicit casts, so the API values must fit
            // in an int.
            data.EntrustAmount = (int)pOrder.OrderVolume;
            data.EntrustStatus = (char)pOrder.OrderStatus;
            data.BusinessAmount = (int)pOrder.TradeVolume;
            data.WithdrawAmount = (int)pOrder.CancelVolume;
            data.BusinessPrice = pOrder.TradePrice;
            data.InitDate = pOrder.TradingDay;
            // CurrDate takes the order's InsertDate, while InitDate takes the trading day, so the
            // two can differ.
            data.CurrDate = pOrder.InsertDate;
            data.EntrustTime = pOrder.InsertTime;
            data.ReportTime = pOrder.ReportTime;
            data.OrderCommand = pOrder.OrderCommand;//!委托指令类别
            data.FexMinVolume = (int)pOrder.MinVolume;//!最小入场数量
            data.SpringPrice = pOrder.SpringPrice;//!止损触发金额
            data.ForcedropReason = (char)pOrder.ForceCloseReason;//!强减原因
            data.ErrorMessage = pOrder.ErrorMsg;
            // A swap order flag of '1' gives WeaveType '6'. Every other flag value, including the
            // default, gives '0'.
            if (pOrder.SwapOrderFlag == '1')//组合转持仓
                data.WeaveType = '6';
            else
                data.WeaveType = '0';//!组合指令类别
            data.CombPositionID = pOrder.CombPositionID;//!组合持仓ID

            // When no order subscriber is set, the built record is simply discarded.
            orderCallback?.Invoke(data);
        }

        /// <summary>
        /// Trade (fill) push. Each fill becomes one PushTradeRtn for tradeCallback, carrying both
        /// the fill's own volume and price and the parent order's volume, price and status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnTrade(TALBERIAInsTradeField pTrade)
        {
            PushTradeRtn data = new PushTradeRtn();

            data.FundAccount = pTrade.AccountID;//资金账户
            data.ConfirmId = pTrade.OrderSysID;//合同编号
            data.BusinessId = pTrade.TradeID;//成交编号
            int EntrustNo = 0;
            // A BrokerOrderID that does not parse gives EntrustNo 0, as in the order push.
            int.TryParse(pTrade.BrokerOrderID, out EntrustNo);
            data.EntrustNo = EntrustNo;
            data.EntrustReference = pTrade.OrderRef;
            data.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(pTrade.ExchangeID);
            data.Code = pTrade.InstrumentID;
            data.EntrustBs = (char)pTrade.Direction;
            data.FuturesDirection = (char)pTrade.OffsetFlag;
            data.HedgeType = (char)pTrade.HedgeType;
            data.BusinessAmount = (int)pTrade.TradeVolume;
            data.BusinessPrice = pTrade.TradePrice;
            data.InitDate = pTrade.TradingDay;
            data.BusinessTime = pTrade.TradeTime;
            data.BusinessFare = pTrade.Commission;//!交易手续费
            data.SessionNo = pTrade.SessionID;//!会话编号
            data.EntrustAmount = (int)pTrade.OrderVolume; //下单量
            data.EntrustPrice = pTrade.OrderPrice; //下单价
            // BusinessAmountTot is copied without the int cast used for BusinessAmount. Comparing
            // it with EntrustAmount tells whether the order is fully filled: with an order of 10,
            // fills of 4 and 6 bring it to 10.
            data.BusinessAmountTot = pTrade.TotalTradeVolume;//最终成交数量，用于全成判定
            data.EntrustStatus = (char)pTrade.OrderStatus; //委托状态
            // CurrDate comes from TradeDate and InitDate from TradingDay, so the calendar date and
            // the trading day stay separate.
            data.CurrDate = pTrade.TradeDate;
            data.CombPositionID = pTrade.CombPositionID;//!组合持仓ID
            // DeltaDropIncomeFloat takes the API's CloseProfit and DeltaDropIncome takes
            // CloseProfitByDate.
            data.DeltaDropIncomeFloat = pTrade.CloseProfit;
            data.DeltaDropIncome = pTrade.CloseProfitByDate;

            tradeCallback?.Invoke(data);
        }

        /// <summary>
        /// Exercise order push. The payload becomes an RspExpireSerialQry with the exchange ID
        /// translated to the local code, then goes to exerciseRtnHandlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnExercise(TALBERIAInsExerciseField pExercise)
        {
            // The frozen margin and commission fields take the API's pre-frozen exercise amounts.
            RspExpireSerialQry obj = new RspExpireSerialQry
            {
                AccountID = pExercise.AccountID,
                ErrorMsg = pExercise.ErrorMsg,
                ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(pExercise.ExchangeID),
                BrokerOrderID = pExercise.BrokerOrderID,
                ExerciseOrderSysID = pExercise.ExerciseOrderSysID,
                ExerciseRef = pExercise.ExerciseRef,
                ExerciseType = (char)pExercise.ExerciseType,
                HedgeType = (char)pExercise.HedgeType,
                InsertDate = pExercise.InsertDate,
                InsertTime = pExercise.InsertTime,
                InstrumentID = pExercise.InstrumentID,
                OrderSource = (char)pExercise.OrderSource,
                OrderStatus = (char)pExercise.OrderStatus,
                OrderVolume = pExercise.OrderVolume,
                SessionID = pExercise.SessionID,
                UnderlyingInstrID = pExercise.UnderlyingInstrID,
                FrozenMargin = pExercise.ExercisePreFrozenMargin,
                FrozenCommission = pExercise.ExercisePreFrozenCommission,
            };
            this.exerciseRtnHandlers?.Invoke(obj);
        }

        /// <summary>
        /// Lock push. The time and volume come from the generic InsertTime and OrderVolume fields,
        /// and the exchange ID is translated to the local code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnLock(TALBERIAInsLockField pLock)
        {
            RspQryLockField data = new RspQryLockField() {
                AccountID = pLock.AccountID,//投资者账号
                ErrorMsg = pLock.ErrorMsg,//错误信息
                ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(pLock.ExchangeID),//交易所代码
                LockOrderSysID = pLock.LockOrderSysID,//锁定合同编号
                LockTime = pLock.InsertTime,//锁定时间
                LockType = (char)pLock.LockType,//锁定类型
                LockVolume = pLock.OrderVolume,//锁定数量
                OrderSource = (char)pLock.OrderSource,//委托来源
                OrderStatus = (char)pLock.OrderStatus,//委托状态
                TradingDay = pLock.TradingDay,//交易日
                UnderlyingInstrID = pLock.UnderlyingInstrID,//标的合约
            };
            // Nothing happens if lockCallback is unset.
            this.lockCallback?.Invoke(data);
        }

        /// <summary>
        /// Combination action push. Both hedge types and both directions are passed as chars, and
        /// the exchange ID is translated to the local code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnCombAction(TALBERIAInsCombActionField pCombAction)
        {
            RspCombActionField data = new RspCombActionField()
            {
                AccountID = pCombAction.AccountID,
                CombDirection = (char)pCombAction.CombDirection,
                CombOrderSysID = pCombAction.CombOrderSysID,
                CombPositionID = pCombAction.CombPositionID,
                Direction = (char)pCombAction.Direction,
                ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(pCombAction.ExchangeID),
                HedgeType = (char)pCombAction.HedgeType,
                InsertDate = pCombAction.InsertDate,
                InsertTime = pCombAction.InsertTime,
                InstrumentID = pCombAction.InstrumentID,
                OrderSource = (char)pCombAction.OrderSource,
                OrderStatus = (char)pCombAction.OrderStatus,
                OrderVolume = pCombAction.OrderVolume,
                TradingDay = pCombAction.TradingDay,
                SecondHedgeType = (char)pCombAction.SecondHedgeType,
            };
            this.combActionCallback?.Invoke(data);
        }

        /// <summary>
        /// Instrument trading-status push. It builds an RspExchangeStatus, swaps the product ID for
        /// its mapped code when a mapping exists, and publishes the result to
        /// exchStatusRtnHandlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnInstrumentStatus(TALBERIAInsInstrumentStatusField pInstrumentStatus)
        {
            RspExchangeStatus data = new RspExchangeStatus()
            {
                //标记预处理状态
                EnTradeFlag = (char)pInstrumentStatus.TradingFlag,

                //合约状态
                ExchStatus = (char)pInstrumentStatus.InstrumentTradeStatus,

                //合约代码
                Code = pInstrumentStatus.InstrumentID,

                //合约类型
                CodeType = pInstrumentStatus.ProductID
            };

            // The remap happens only for a non-blank ProductID that is a key in productCodeMap.
            // For example, if the map holds P→Q, CodeType "P" becomes "Q". Blank or unmapped IDs
            // pass through unchanged.
            if (!string.IsNullOrWhiteSpace(data.CodeType)
                && productCodeMap.ContainsKey(data.CodeType))
            {
                data.CodeType = productCodeMap[data.CodeType];
            }

            //交易所类型
            data.ExchangeType = pInstrumentStatus.ExchangeID;
            // This status push copies ExchangeID raw, unlike the order and trade pushes, which
            // translate it.
            exchStatusRtnHandlers?.Invoke(data);
        }

        /// <summary>
        /// Fund transfer push. It copies the account, serial number, amount, business name and
        /// occasion into PushFundTransfer for fundTransferRtnHandlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnTransfer(TALBERIAInsTransferField pTransfer)
        {
            PushFundTransfer data = new PushFundTransfer();

            data.FundAccount = pTransfer.AccountID;//!资金账户
            data.SerialNo = pTransfer.TransferSerialID;//!转账流水号
            // The currency code becomes a one-character string taken from the code's char value.
            data.MoneyType = ((char)pTransfer.CurrencyID).ToString();//币种
            data.OccurBalance = pTransfer.OccurBalance;//转账金额
            data.BusinessName = pTransfer.BusinessName;//业务类型 
            data.Occasion = pTransfer.TransferOccasion;//摘要

            fundTransferRtnHandlers?.Invoke(data);
        }

        /// <summary>
        /// Condition order pushes are received and discarded. So are the stop-loss pushes below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnCondition(TALBERIAInsConditionField pCondition)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnStopLoss(TALBERIAInsStopLossField pStopLoss)
        {
        }

        /// <summary>
        /// Option self-close setting push. The message content is carried in ErrorMessage, the
        /// exchange ID is copied raw, and the result goes to optOffsetRtnHandlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnOptOffsetSerial(TALBERIAInsOptOffsetSerialField pOptOffsetSerial)
        {
            RspOptOffsetSerialQry data = new RspOptOffsetSerialQry()
            {
                FundAccount = pOptOffsetSerial.AccountID,
                FutuExchType = pOptOffsetSerial.ExchangeID,
                FutuCode = pOptOffsetSerial.InstrumentID,
                ErrorMessage = pOptOffsetSerial.MsgContent,
                EntrustStatus = (char)pOptOffsetSerial.OrderStatus,
                EntrustAmount = (int)pOptOffsetSerial.OrderVolume,
                OffsetType = (char)pOptOffsetSerial.SelfCloseType,
                OffsetActionType = (char)pOptOffsetSerial.SetSelfCloseType,
            };
            this.optOffsetRtnHandlers?.Invoke(data);
        }

        /// <summary>
        /// Quote push. The ask and bid legs of a quote are copied side by side into one
        /// PushQuoteField, including their order references and system IDs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnQuote(TALBERIAInsQuoteField pQuote)
        {
            PushQuoteField data = new PushQuoteField()
            {
                AccountID = pQuote.AccountID,
                AskBrokerOrderID = pQuote.AskBrokerOrderID,
                AskHedgeType = Convert.ToChar(pQuote.AskHedgeType),
                AskOffsetFlag = Convert.ToChar(pQuote.AskOffsetFlag),
                AskOrderPrice = pQuote.AskOrderPrice,
                AskOrderRef = pQuote.AskOrderRef,
                AskOrderSysID = pQuote.AskOrderSysID,
                AskOrderVolume = pQuote.AskOrderVolume,
                BidBrokerOrderID = pQuote.BidBrokerOrderID,
                BidHedgeType = Convert.ToChar(pQuote.BidHedgeType),
                BidOffsetFlag = Convert.ToChar(pQuote.BidOffsetFlag),
                BidOrderPrice = pQuote.BidOrderPrice,
                BidOrderRef = pQuote.BidOrderRef,
                BidOrderSysID = pQuote.BidOrderSysID,
                BidOrderVolume = pQuote.BidOrderVolume,
                ErrorMsg = pQuote.ErrorMsg,
                ExchangeID = pQuote.ExchangeID,
                ForQuoteSysID = pQuote.ForQuoteSysID,
                InsertDate = pQuote.InsertDate,
                InsertTime = pQuote.InsertTime,
                InstrumentID = pQuote.InstrumentID,
                QuoteBrokerID = pQuote.QuoteBrokerID,
                QuoteRef = pQuote.QuoteRef,
                QuoteSysID = pQuote.QuoteSysID,
                ReportTime = pQuote.ReportTime,
                SessionID = pQuote.SessionID,
                TopOrderType = Convert.ToChar(pQuote.TopOrderType),
                TradingDay = pQuote.TradingDay,
            };
            // Both quote pushes feed the same handler. Subscribers get the same PushQuoteField
            // type from either source and cannot tell them apart by type.
            this.qryQuoteRtnHandlers?.Invoke(data);
        }

        /// <summary>
        /// Extended quote push. Unlike OnRtnQuote, it fills per-leg status, traded volume and
        /// price, cancelled volume and UnderlyingInstrID. It leaves hedge types, order references,
        /// system IDs and quote references unset, so which fields are filled depends on which push
        /// produced the record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnQuoteEx(TALBERIAInsQuoteExField pQuoteEx)
        {
            PushQuoteField data = new PushQuoteField()
            {
                AccountID = pQuoteEx.AccountID,
                AskOrderStatus = Convert.ToChar(pQuoteEx.AskOrderStatus),
                AskBrokerOrderID = pQuoteEx.AskBrokerOrderID,
                AskOffsetFlag = Convert.ToChar(pQuoteEx.AskOffsetFlag),
                AskOrderPrice = pQuoteEx.AskOrderPrice,
                AskOrderVolume = pQuoteEx.AskOrderVolume,
                AskTradePrice = pQuoteEx.AskTradePrice,
                AskTradeVolume = pQuoteEx.AskTradeVolume,
                AskCancelVolume = pQuoteEx.AskCancelVolume,
                BidOrderStatus = Convert.ToChar(pQuoteEx.BidOrderStatus),
                BidBrokerOrderID = pQuoteEx.BidBrokerOrderID,
                BidOffsetFlag = Convert.ToChar(pQuoteEx.BidOffsetFlag),
                BidOrderPrice = pQuoteEx.BidOrderPrice,
                BidOrderVolume = pQuoteEx.BidOrderVolume,
                BidTradePrice = pQuoteEx.BidTradePrice,
                BidTradeVolume = pQuoteEx.BidTradeVolume,
                BidCancelVolume = pQuoteEx.BidCancelVolume,
                ErrorMsg = pQuoteEx.ErrorMsg,
                ExchangeID = pQuoteEx.ExchangeID,
                InsertDate = pQuoteEx.InsertDate,
                InsertTime = pQuoteEx.InsertTime,
                InstrumentID = pQuoteEx.InstrumentID,
                QuoteBrokerID = pQuoteEx.QuoteBrokerID,
                ReportTime = pQuoteEx.ReportTime,
                SessionID = pQuoteEx.SessionID,
                TradingDay = pQuoteEx.TradingDay,
                UnderlyingInstrID = pQuoteEx.UnderlyingInstrID,
            };
            // The record goes to qryQuoteRtnHandlers, the same handler that OnRtnQuote uses.
            this.qryQuoteRtnHandlers?.Invoke(data);
        }

        /// <summary>
        /// Unsolicited client notice. It fills the same RspClientNotice fields as the query reply,
        /// but ErrorNo, ErrorInfo and RequestID stay at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnClientNotice(TALBERIAInsClientNoticeField pClientNotice)
        {
            RspClientNotice data = new RspClientNotice();
            data.FundAccount = pClientNotice.AccountID;//交易账户
            data.Type = (char)pClientNotice.MsgType;//类别
            data.Title = pClientNotice.MsgTitle;//标题
            data.Content = pClientNotice.MsgBody;//公告
            data.Date = pClientNotice.MsgDate;//日期
            data.Time = pClientNotice.MsgTime;//时间

            clientNoticeCallback?.Invoke(data);
        }

        /// <summary>
        /// Unsolicited risk alert. The same fields as the risk query reply are copied into
        /// PushRiskRtn for riskCallback, with ExchangeID left untranslated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnTradingAccountRisk(TALBERIAInsTradingAccountRiskField pTradingAccountRisk)
        {
            PushRiskRtn data = new PushRiskRtn();
            data.TraderAccount = pTradingAccountRisk.AccountID;
            data.ExchangeType = pTradingAccountRisk.ExchangeID;
            data.FutuCode = pTradingAccountRisk.InstrumentID;
            data.FutucodeType = pTradingAccountRisk.ProductID;
            data.FutuRiskId = pTradingAccountRisk.TradingRiskID;
            data.FutuRiskFlag = (char)pTradingAccountRisk.RiskFlag;
            data.FutuRiskType = (char)pTradingAccountRisk.TradingRiskType;
            data.FutuRiskContent = pTradingAccountRisk.RiskContent;
            this.riskCallback?.Invoke(data);
        }

        #endregion 推送事件
    }

    #endregion 回调实现
}
