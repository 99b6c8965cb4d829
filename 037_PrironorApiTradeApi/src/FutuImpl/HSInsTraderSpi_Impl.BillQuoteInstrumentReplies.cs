using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        /// <summary>
        ///  查询银行账户的回调
        /// </summary>
        /// <param name="pRspQueryBankAccount"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQueryBankAccount(TALBERIAInsRspQueryBankAccountField pRspQueryBankAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The lookup key is the request ID turned into a string, and bIsLast is passed along
            // with it. A null container or a missing handler ends the method, so a row for an
            // unregistered request is discarded without building anything.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                // A new response object is built for each row, so a multi-row reply reaches the
                // caller as a sequence of separate objects, with the final one flagged by bIsLast.
                var rsp = new RspClientBankacctQry();
                if (pRspQueryBankAccount != null)
                {
                    rsp.BankNo = pRspQueryBankAccount.BankID;
                    rsp.BankName = pRspQueryBankAccount.BankName;
                    rsp.BankAccount = pRspQueryBankAccount.BankAccountID;
                }
                // pRspInfo may be null, and then the error fields keep their defaults; the data
                // record itself may be null and then only the error and request ID are filled.
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                // RequestID is taken from the param stored with the handler, not from nRequestID.
                // The unboxing cast throws InvalidCastException unless param holds a boxed int.
                rsp.RequestID = (int)ctl.param;
                (ctl.callback as Action<RspClientBankacctQry, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 资金流水返回回调
        /// </summary>
        /// <param name="pRspQryFundFlow"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryFundFlow(TALBERIAInsRspQryFundFlowField pRspQryFundFlow, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // Uses the same handler lookup as the bank account callback, so a fund flow row for an
            // unregistered request ID is discarded.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                var rsp = new Prironor.DataModel.Rsponse.RspjourQry();
                // Error fields are filled before the data record, and a null pRspInfo leaves
                // ErrorNo at 0 and ErrorInfo null. The order does not matter, because the data
                // copy below sets none of these fields.
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                if (pRspQryFundFlow != null)
                {
                    rsp.StockAccount = pRspQryFundFlow.AccountID;
                    rsp.BusinessDate = pRspQryFundFlow.CurrDate;
                    rsp.BusinessTime = pRspQryFundFlow.CurrTime;
                    rsp.SerialNo = pRspQryFundFlow.FundSerialID;
                    rsp.BusinessName = pRspQryFundFlow.BusinessName;
                    rsp.OccurBalance = pRspQryFundFlow.OccurBalance;
                    rsp.PostBalance = pRspQryFundFlow.PostBalance;
                    // CurrencyID is cast to a char, and that one character becomes the whole
                    // MoneyType string.
                    rsp.MoneyType = ((char)pRspQryFundFlow.CurrencyID).ToString();
                    rsp.Remark = pRspQryFundFlow.Remarks;
                }

                (ctl.callback as Action<RspjourQry, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 查询账单内容回调
        /// </summary>
        /// <param name="pRspQueryBillContent">账单响应数据结构</param>
        /// <param name="pRspInfo">响应信息，如果响应正常 [ErrorID == 0]. 某些消息响应可能没有响应信息: 如果 pRspInfo == null, 则说明没有响应信息</param>
        /// <param name="nRequestID">客户提交的询价录入请求的用户自定义ID , 该ID是客户在调用该 Request API时的输入</param>
        /// <param name="bIsLast">是否为该次请求响应结果的最后一条(一对多)，如果是, bIsLast = true; 否则, bIsLast = false</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryBillContent(TALBERIAInsRspQryBillContentField pRspQueryBillContent, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // Bill content uses the same request-ID lookup and error filling as the other
            // handlers. Only the content field is copied from the record.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                var rsp = new Prironor.DataModel.Rsponse.RspBillInfoQry();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;

                if (pRspQueryBillContent != null)
                {
                    // The bill text is copied as a single field into CheckTabData. When the record
                    // is null, CheckTabData keeps its default and the caller still gets the error
                    // and request ID.
                    rsp.CheckTabData = pRspQueryBillContent.BillContent;
                }
                (ctl.callback as Action<RspBillInfoQry, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 确认账单
        /// </summary>
        /// <param name="pRspBillConfirm">查账单请求数据结构</param>
        /// <param name="pRspInfo">响应信息，如果响应正常 [ErrorID == 0]. 某些消息响应可能没有响应信息: 如果 pRspInfo == null, 则说明没有响应信息</param>
        /// <param name="nRequestID">客户提交的询价录入请求的用户自定义ID , 该ID是客户在调用该 Request API时的输入</param>
        /// <param name="bIsLast">是否为该次请求响应结果的最后一条(一对多)，如果是, bIsLast = true; 否则, bIsLast = false</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspBillConfirm(TALBERIAInsRspBillConfirmField pRspBillConfirm, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // Bill confirmation has the same shape as bill content. The delegate must have been
            // registered as Action<RspBillInfoConfirm, bool>; any other delegate type makes the
            // as-cast yield null, and nothing is invoked.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                RspBillInfoConfirm rsp = new RspBillInfoConfirm();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                if (pRspBillConfirm != null)
                {
                    rsp.FundAccount = pRspBillConfirm.AccountID;
                    // The confirmation status is cast directly to a char flag, so whatever code
                    // value the native field holds passes through unchanged.
                    rsp.BillFlag = (char)pRspBillConfirm.BillConfirmStatus;
                }

                (ctl.callback as Action<RspBillInfoConfirm, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 查询汇率响应
        /// </summary>
        /// <param name="pRspQryExchangeRate"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryExchangeRate(TALBERIAInsRspQryExchangeRateField pRspQryExchangeRate, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        /// <summary>
        /// 查询可以组合的合约保证金应用顺序响应
        /// </summary>
        /// <param name="pRspQryCombVolume"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryCombVolume(TALBERIAInsRspQryCombVolumeField pRspQryCombVolume, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // This handler uses the same lookup as the rest. Here the data record is copied before
            // the error fields are set, and nothing depends on that order.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                RspQryCombVolumeField rsp = new RspQryCombVolumeField();
                if (pRspQryCombVolume != null)
                {
                    rsp.AccountID = pRspQryCombVolume.AccountID;
                    // The exchange ID goes through Util.ExchangeIdToLocal, so the caller sees the
                    // local exchange code. The quote handlers below copy ExchangeID raw.
                    rsp.ExchangeID = Util.ExchangeIdToLocal(pRspQryCombVolume.ExchangeID);
                    rsp.InstrumentID = pRspQryCombVolume.InstrumentID;
                    rsp.CombStrategyID = pRspQryCombVolume.CombStrategyID;
                    rsp.CombPositionID = pRspQryCombVolume.CombPositionID;
                    rsp.CombDirection = (char)pRspQryCombVolume.CombDirection;
                    rsp.MaxOrderVolumeUnit = pRspQryCombVolume.MaxOrderVolumeUnit;
                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;

                (ctl.callback as Action<RspQryCombVolumeField, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 港股通期权合约报价基本信息响应
        /// </summary>
        /// <param name="pRspQryQuote"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryQuote(TALBERIAInsQuoteField pRspQryQuote, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                // The quote reply is mapped field by field. Single-character codes such as hedge
                // type, offset flag and top order type go through Convert.ToChar, and ExchangeID
                // is kept in its native form.
                RspQryQuoteField rsp = new RspQryQuoteField();
                if (pRspQryQuote != null)
                {
                    rsp.AccountID = pRspQryQuote.AccountID;
                    rsp.AskBrokerOrderID = pRspQryQuote.AskBrokerOrderID;
                    // Convert.ToChar turns the numeric code value into the matching character. For
                    // example, a value of 49 gives '1'.
                    rsp.AskHedgeType = Convert.ToChar(pRspQryQuote.AskHedgeType);
                    rsp.AskOffsetFlag = Convert.ToChar(pRspQryQuote.AskOffsetFlag);
                    rsp.AskOrderPrice = pRspQryQuote.AskOrderPrice;
                    rsp.AskOrderRef = pRspQryQuote.AskOrderRef;
                    rsp.AskOrderSysID = pRspQryQuote.AskOrderSysID;
                    rsp.AskOrderVolume = pRspQryQuote.AskOrderVolume;
                    rsp.AskOrderPrice = pRspQryQuote.AskOrderPrice;
                    rsp.BidBrokerOrderID = pRspQryQuote.BidBrokerOrderID;
                    rsp.BidHedgeType = Convert.ToChar(pRspQryQuote.BidHedgeType);
                    rsp.BidOffsetFlag = Convert.ToChar(pRspQryQuote.BidOffsetFlag);
                    rsp.BidOrderPrice = pRspQryQuote.BidOrderPrice;
                    rsp.BidOrderRef = pRspQryQuote.BidOrderRef;
                    rsp.BidOrderSysID = pRspQryQuote.BidOrderSysID;
                    rsp.BidOrderVolume = pRspQryQuote.BidOrderVolume;
                    rsp.ErrorMsg = pRspQryQuote.ErrorMsg;
                    rsp.ExchangeID = pRspQryQuote.ExchangeID;
                    rsp.ForQuoteSysID = pRspQryQuote.ForQuoteSysID;
                    rsp.InsertDate = pRspQryQuote.InsertDate;
                    rsp.InsertTime = pRspQryQuote.InsertTime;
                    rsp.InstrumentID = pRspQryQuote.InstrumentID;
                    rsp.QuoteBrokerID = pRspQryQuote.QuoteBrokerID;
                    rsp.QuoteRef = pRspQryQuote.QuoteRef;
                    rsp.QuoteSysID = pRspQryQuote.QuoteSysID;
                    rsp.ReportTime = pRspQryQuote.ReportTime;
                    rsp.SessionID = pRspQryQuote.SessionID;
                    rsp.TopOrderType = Convert.ToChar(pRspQryQuote.TopOrderType);
                    rsp.TradingDay = pRspQryQuote.TradingDay;
                }
                // Error fields are set after the record copy. They come from pRspInfo and not from
                // the record's own ErrorMsg, which goes into the separate ErrorMsg property above.
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                (ctl.callback as Action<RspQryQuoteField, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 查询港股通期权扩展合约报价查询响应
        /// </summary>
        /// <param name="pRspQryQuoteEx"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryQuoteEx(TALBERIAInsQuoteExField pRspQryQuoteEx, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                // The extended quote reply fills the same RspQryQuoteField type as OnRspQryQuote,
                // so one Action<RspQryQuoteField, bool> can serve both requests. Fields that only
                // the basic reply carries, such as QuoteRef and hedge types, keep their defaults
                // here.
                RspQryQuoteField rsp = new RspQryQuoteField();
                if (pRspQryQuoteEx != null)
                {
                    rsp.AccountID = pRspQryQuoteEx.AccountID;
                    // The extended reply adds per-side order status along with trade and cancel
                    // volumes. These are copied for the ask side first and then the bid side.
                    rsp.AskOrderStatus = Convert.ToChar(pRspQryQuoteEx.AskOrderStatus);
                    rsp.AskBrokerOrderID = pRspQryQuoteEx.AskBrokerOrderID;
                    rsp.AskOffsetFlag = Convert.ToChar(pRspQryQuoteEx.AskOffsetFlag);
                    rsp.AskOrderPrice = pRspQryQuoteEx.AskOrderPrice;
                    rsp.AskOrderVolume = pRspQryQuoteEx.AskOrderVolume;
                    rsp.AskTradePrice = pRspQryQuoteEx.AskTradePrice;
                    rsp.AskTradeVolume = pRspQryQuoteEx.AskTradeVolume;
                    rsp.AskCancelVolume = pRspQryQuoteEx.AskCancelVolume;
                    rsp.BidOrderStatus = Convert.ToChar(pRspQryQuoteEx.BidOrderStatus);
                    rsp.BidBrokerOrderID = pRspQryQuoteEx.BidBrokerOrderID;
                    rsp.BidOffsetFlag = Convert.ToChar(pRspQryQuoteEx.BidOffsetFlag);
                    rsp.BidOrderPrice = pRspQryQuoteEx.BidOrderPrice;
                    rsp.BidOrderVolume = pRspQryQuoteEx.BidOrderVolume;
                    rsp.BidTradePrice = pRspQryQuoteEx.BidTradePrice;
                    rsp.BidTradeVolume = pRspQryQuoteEx.BidTradeVolume;
                    rsp.BidCancelVolume = pRspQryQuoteEx.BidCancelVolume;
                    rsp.ErrorMsg = pRspQryQuoteEx.ErrorMsg;
                    rsp.ExchangeID = pRspQryQuoteEx.ExchangeID;
                    rsp.InsertDate = pRspQryQuoteEx.InsertDate;
                    rsp.InsertTime = pRspQryQuoteEx.InsertTime;
                    rsp.InstrumentID = pRspQryQuoteEx.InstrumentID;
                    rsp.QuoteBrokerID = pRspQryQuoteEx.QuoteBrokerID;
                    rsp.ReportTime = pRspQryQuoteEx.ReportTime;
                    rsp.SessionID = pRspQryQuoteEx.SessionID;
                    rsp.TradingDay = pRspQryQuoteEx.TradingDay;
                    rsp.UnderlyingInstrID = pRspQryQuoteEx.UnderlyingInstrID;
                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                (ctl.callback as Action<RspQryQuoteField, bool>)?.Invoke(rsp, bIsLast);
            }
        }
        /// <summary>
        /// 报价录入响应：（报价是期权提供双向买卖价格的行为，当投资着确认申报做市，行情会针对投资者实时下发买卖价格）
        /// </summary>
        /// <param name="pRspQuoteInsert"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQuoteInsert(TALBERIAInsRspQuoteInsertField pRspQuoteInsert, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The quote insert reply maps the bid and ask legs, the quote identifiers and the
            // status into RspQuoteInsert. Character codes are converted with Convert.ToChar, as in
            // the quote query.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                RspQuoteInsert rsp = new RspQuoteInsert();
                if (pRspQuoteInsert != null)
                {
                    rsp.BidOrderSysID = pRspQuoteInsert.BidOrderSysID;
                    rsp.BidOrderRef = pRspQuoteInsert.BidOrderRef;
                    rsp.BidHedgeType = Convert.ToChar(pRspQuoteInsert.BidHedgeType);
                    rsp.BidOffsetFlag = Convert.ToChar(pRspQuoteInsert.BidOffsetFlag);
                    rsp.BidOrderPrice = pRspQuoteInsert.BidOrderPrice;
                    rsp.BidOrderVolume = pRspQuoteInsert.BidOrderVolume;
                    rsp.AskOrderSysID = pRspQuoteInsert.AskOrderSysID;
                    rsp.AskOrderRef = pRspQuoteInsert.AskOrderRef;
                    rsp.AskHedgeType = Convert.ToChar(pRspQuoteInsert.AskHedgeType);
                    rsp.AskOffsetFlag = Convert.ToChar(pRspQuoteInsert.AskOffsetFlag);
                    rsp.AskOrderPrice = pRspQuoteInsert.AskOrderPrice;
                    rsp.AskOrderVolume = pRspQuoteInsert.AskOrderVolume;
                    rsp.QuoteSysID = pRspQuoteInsert.QuoteSysID;
                    rsp.ForQuoteSysID = pRspQuoteInsert.ForQuoteSysID;
                    rsp.QuoteBrokerID = pRspQuoteInsert.QuoteBrokerID;
                    rsp.QuoteRef = pRspQuoteInsert.QuoteRef;
                    rsp.SessionID = pRspQuoteInsert.SessionID;
                    rsp.InstrumentID = pRspQuoteInsert.InstrumentID;
                    rsp.InsertTime = pRspQuoteInsert.InsertTime;
                    rsp.TopOrderType = Convert.ToChar(pRspQuoteInsert.TopOrderType);
                    // OrderStatus is the last field copied, and the error fields are filled next.
                    // A rejected insert can therefore arrive with both a status and a nonzero
                    // ErrorNo.
                    rsp.OrderStatus = Convert.ToChar(pRspQuoteInsert.OrderStatus);

                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                (ctl.callback as Action<RspQuoteInsert, bool>)?.Invoke(rsp, bIsLast);

            }
        }

        /// <summary>
        /// 报价有关撤单、删除查询响应：提交报价申报的撤单、删除时，返回对应的申报的编号
        /// </summary>
        /// <param name="pRspQuoteAction"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQuoteAction(TALBERIAInsRspQuoteActionField pRspQuoteAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The quote action reply carries only the identifiers needed to match a cancel or
            // delete request to its quote: the action reference, quote reference, system ID and
            // session.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                RspQuoteAction rsp = new RspQuoteAction();
                if (pRspQuoteAction != null)
                {
                    // Only these eight fields are mapped. Any other field on the native record
                    // does not reach the caller.
                    rsp.InsertTime = pRspQuoteAction.InsertTime;
                    rsp.ExchangeID = pRspQuoteAction.ExchangeID;
                    rsp.AccountID = pRspQuoteAction.AccountID;
                    rsp.OrderStatus = Convert.ToChar(pRspQuoteAction.OrderStatus);
                    rsp.QuoteActionRef = pRspQuoteAction.QuoteActionRef;
                    rsp.QuoteRef = pRspQuoteAction.QuoteRef;
                    rsp.QuoteSysID = pRspQuoteAction.QuoteSysID;

                    rsp.SessionID = pRspQuoteAction.SessionID;


                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;
                (ctl.callback as Action<RspQuoteAction, bool>)?.Invoke(rsp, bIsLast);

            }
        }

        /// <summary>
        /// 查询期权行权/放弃行权/对冲的变化流水
        /// </summary>
        /// <param name="pRspOptOffsetSerialQry"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryOptOffsetSerial(TALBERIAInsOptOffsetSerialField pRspOptOffsetSerialQry, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The offset serial reply is renamed into the fund, exchange and entrust vocabulary of
            // RspOptOffsetSerialQry, and status and type codes are cast to char.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                var rsp = new Prironor.DataModel.Rsponse.RspOptOffsetSerialQry();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;

                if (pRspOptOffsetSerialQry != null)
                {
                    rsp.FundAccount = pRspOptOffsetSerialQry.AccountID;
                    rsp.FutuExchType = pRspOptOffsetSerialQry.ExchangeID;
                    rsp.FutuCode = pRspOptOffsetSerialQry.InstrumentID;
                    rsp.ErrorMessage = pRspOptOffsetSerialQry.MsgContent;
                    // The status, close type and set-close type codes are cast straight to char
                    // without any translation table.
                    rsp.EntrustStatus = (char)pRspOptOffsetSerialQry.OrderStatus;
                    // OrderVolume is narrowed to int with an explicit cast.
                    rsp.EntrustAmount = (int)pRspOptOffsetSerialQry.OrderVolume;
                    rsp.OffsetType = (char)pRspOptOffsetSerialQry.SelfCloseType;
                    rsp.OffsetActionType = (char)pRspOptOffsetSerialQry.SetSelfCloseType;

                    // The system order ID is a string in the native record, while EntrustNo is an
                    // int. If the ID is empty or not a number, TryParse leaves entrustNo at 0. For
                    // example, "12345" gives 12345 and "A12" gives 0.
                    int.TryParse(pRspOptOffsetSerialQry.OrderSysID, out int entrustNo);
                    rsp.EntrustNo = entrustNo;
                }

                (ctl.callback as Action<RspOptOffsetSerialQry, bool>)?.Invoke(rsp, bIsLast);

            }
        }

        /// <summary>
        /// 查询期权行权/对冲的结果
        /// </summary>
        /// <param name="pRspOptOffsetResultQry"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryOptOffsetResult(TALBERIAInsRspQryOptOffsetResultField pRspOptOffsetResultQry, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The offset result reply maps a subset of the serial reply: account, exchange,
            // instrument, volume and close type. It sets no status or entrust number.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                var rsp = new Prironor.DataModel.Rsponse.RspOptOffsetResultQry();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)ctl.param;

                if (pRspOptOffsetResultQry != null)
                {
                    rsp.FundAccount = pRspOptOffsetResultQry.AccountID;
                    rsp.FutuExchType = pRspOptOffsetResultQry.ExchangeID;
                    rsp.FutuCode = pRspOptOffsetResultQry.InstrumentID;
                    // The volume is narrowed to int with an explicit cast, as in the serial
                    // handler.
                    rsp.EntrustAmount = (int)pRspOptOffsetResultQry.OrderVolume;
                    rsp.OffsetType = (char)pRspOptOffsetResultQry.SelfCloseType;
                }

                (ctl.callback as Action<RspOptOffsetResultQry, bool>)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// 查询合约响应
        /// </summary>
        /// <param name="pRspQryInstrument"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryInstrument(TALBERIAInsRspQryInstrumentField pRspQryInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // Instrument rows are mapped into the quote snapshot model RspQryHQSnapshot, which
            // also carries the derived option labels and quote-type code.
            var ctl = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (ctl != null)
            {
                // When the record is null or is filtered out by product type, this empty snapshot
                // is still passed to the callback. That keeps the bIsLast row reaching the caller.
                var rsp = new RspQryHQSnapshot();
                // Rows whose product type is '4' or '5' get none of their fields copied.
                if (pRspQryInstrument != null
                    && pRspQryInstrument.ProductType != '4'
                    && pRspQryInstrument.ProductType != '5')
                {
                    // Both the exchange type and the original exchange type take the same
                    // localized exchange code.
                    rsp.ExchangeType = pRspQryInstrument.ExchangeID.ExchangeIdToLocal();
                    rsp.OriginalExchangeType = pRspQryInstrument.ExchangeID.ExchangeIdToLocal();
                    rsp.Code = pRspQryInstrument.InstrumentID;
                    rsp.CodeName = pRspQryInstrument.InstrumentName;
                    rsp.CodeEngName = pRspQryInstrument.InstrumentEngName;
                    rsp.ExePrice = pRspQryInstrument.ExercisePrice;
                    rsp.ExeDate = pRspQryInstrument.ExpireDate;
                    rsp.ExeBeginDate = pRspQryInstrument.BeginExerciseDate;
                    rsp.ExeEndDate = pRspQryInstrument.EndExerciseDate;
                    rsp.StartDeliverDate = pRspQryInstrument.BeginDeliveryDate;
                    rsp.EndDeliverDate = pRspQryInstrument.EndDeliveryDate;
                    rsp.ContractUnit = pRspQryInstrument.VolumeMultiple;
                    rsp.TickSize = pRspQryInstrument.PriceTick;
                    rsp.OptionsType = (char)pRspQryInstrument.OptionsType;
                    rsp.UnderlyingCode = pRspQryInstrument.UnderlyingInstrID;
                    // A '&' anywhere after the first character of the instrument ID picks the
                    // default product type used when the native ProductType is 0. For example,
                    // "X&Y" with ProductType 0 gets '3', "XY" with ProductType 0 gets '7', and any
                    // nonzero ProductType is kept.
                    if (pRspQryInstrument.InstrumentID.IndexOf('&') > 0)
                    {
                        // The native value is converted through ushort to char, so a nonzero code
                        // keeps its character value.
                        rsp.ProductType = (char)(ushort)(pRspQryInstrument.ProductType != 0 ? pRspQryInstrument.ProductType : (sbyte)'3');
                    }
                    else
                    {
                        rsp.ProductType = (char)(ushort)(pRspQryInstrument.ProductType != 0 ? pRspQryInstrument.ProductType : (sbyte)'7');
                    }
                    rsp.ReportFlag = (char)pRspQryInstrument.TradingFlag;
                    rsp.MaxMarketAmount = (int)pRspQryInstrument.MaxMarketOrderVolume;
                    rsp.MaxLimitedAmount = (int)pRspQryInstrument.MaxLimitOrderVolume;
                    // A minimum order volume of 0 is turned into 1, so the caller never sees a
                    // zero minimum. For example, 0 becomes 1 and 10 stays 10.
                    rsp.MinMarketAmount = (pRspQryInstrument.MinMarketOrderVolume == 0 ? 1 : (int)pRspQryInstrument.MinMarketOrderVolume);
                    rsp.MinLimitedAmount = (pRspQryInstrument.MinLimitOrderVolume == 0 ? 1 : (int)pRspQryInstrument.MinLimitOrderVolume);
                    rsp.TickSize = pRspQryInstrument.PriceTick;
                    //减低增强产品系列买卖单位价不足申报数量bug
                    rsp.PriceStep = pRspQryInstrument.PriceTick;

                    #region ETF期权上市当月月份更新状态，M表示正常，A表示增加新月份
                    //OP0000000400SSE ETF期权50ETF购12月2017A     PO0000000400SSE ETF期权50ETF沽12月2017A
                    if (rsp.ProductType == '7' && !string.IsNullOrEmpty(pRspQryInstrument.InstrumentEngName) && pRspQryInstrument.InstrumentEngName.Length > 12)
                    {
                        // For type '7' with an English name longer than 12 characters, the
                        // upper-cased character at index 11 (the twelfth) is taken as the listing
                        // update flag.
                        var updateFlag = pRspQryInstrument.InstrumentEngName.ToUpper()[11];
                        rsp.OptionUpdatedStatus = updateFlag;
                        // Any flag other than 'M', such as 'A', logs a business warning with the
                        // instrument ID, name and flag, and the row is still delivered.
                        if (updateFlag != 'M')
                        {
                            NLogger.LogBusiWarn(
                                string.Format(ResourceUtility.LoadString(StringId.c_glang_stock_instrument_updated_status_warn),
                                pRspQryInstrument.InstrumentID, pRspQryInstrument.InstrumentName, updateFlag), "");
                        }
                    }
                    #endregion

                    #region ETF期权BuyOrSale
                    // Month and underlying-name parsing runs for product types '7' and '2'. Its
                    // result can be overridden by the exercise end date just below.
                    if (rsp.ProductType == '7' || rsp.ProductType == '2')
                    {
                        // The check for the call marker comes first, so a name that contains both
                        // the call and the put markers is parsed as a call.
                        if (rsp.CodeName.IndexOf(StringId.c_glang_stock_call_op) != -1)
                        {
                            // The name is split on '购'. The text before the character becomes the
                            // underlying name, and the text after it becomes the start of the
                            // month label. This branch sets no BuyOrSale value; for type '7', that
                            // is done later from OptionsType.
                            var s2 = rsp.CodeName.Split('购');
                            var ss = s2[1];
                            // Only the text before '月' is kept, followed by the month suffix. For
                            // example, the tail "12月2017A" becomes "12" plus that suffix. The
                            // A-series suffix is added when the name contains that marker.
                            ss = ss.Split('月')[0] + StringId.c_glang_stock_month;
                            if (rsp.CodeName.IndexOf(StringId.c_glang_stock_a_op) != -1)
                            {
                                ss += StringId.c_glang_stock_postfix_a;
                            }
                            rsp.CurrMonth = ss;
                            rsp.UnderlyingCodeName = s2[0];
                        }
                        else if (rsp.CodeName.IndexOf(StringId.c_glang_stock_put_op) != -1)
                        {
                            // The put branch splits on '沽' and otherwise mirrors the call branch,
                            // but it also sets BuyOrSale to the sale label.
                            var s2 = rsp.CodeName.Split('沽');
                            var ss = s2[1];
                            ss = ss.Split('月')[0] + StringId.c_glang_stock_month;
                            if (rsp.CodeName.IndexOf(StringId.c_glang_stock_a_op) != -1)
                            {
                                ss += StringId.c_glang_stock_postfix_a;
                            }
                            rsp.CurrMonth = ss;
                            // For type '7', this put label is set again later from OptionsType
                            // 'P'. For type '2', this is the only place BuyOrSale is set.
                            rsp.BuyOrSale = StringId.c_glang_stock_sale;
                            rsp.UnderlyingCodeName = s2[0];
                        }

                        // ExeEndDate is read as a yyyymmdd integer. Any date after 19700101
                        // replaces the month parsed from the name.
                        if (rsp.ExeEndDate > 19700101)
                        {
                            var ss2 = rsp.ExeEndDate.ToString();
                            // Characters 4 and 5 of the date string are the month digits. For
                            // example, 20171227 gives "12", which is passed to
                            // MonthConverter.GetByNumMonth.
                            rsp.CurrMonth = MonthConverter.GetByNumMonth(ss2.Substring(4, 2));
                        }

                    }
                    #endregion

                    //特定连接下需要转换品种代码
                    if (!string.IsNullOrWhiteSpace(pRspQryInstrument.ProductID))
                    {
                        // The quote-type code prefers ProductID and falls back to the underlying
                        // instrument ID when ProductID is blank.
                        rsp.HqTypeCode = pRspQryInstrument.ProductID;
                    }
                    else
                    {
                        rsp.HqTypeCode = pRspQryInstrument.UnderlyingInstrID;
                    }

                    // The remap applies only when connectionParams equals string table entry 1260.
                    // For any other connection, the code chosen above is kept.
                    if (connectionParams == Resources.StringTable.GetString(1260))
                    {
                        if (!string.IsNullOrWhiteSpace(rsp.HqTypeCode) && productCodeMap.ContainsKey(rsp.HqTypeCode))
                        {
                            // A code is replaced only when productCodeMap has it as a key, so
                            // codes not in the map pass through unchanged.
                            rsp.HqTypeCode = productCodeMap[rsp.HqTypeCode];
                        }
                    }


                    // For type '8' with no underlying ID, the underlying code is the instrument ID
                    // up to the "9999+" marker. For example, "AB9999+C" gives "AB". The ID must
                    // then contain the marker, because an index of -1 makes Substring throw.
                    if (rsp.ProductType == '8')
                    {
                        rsp.UnderlyingCode = string.IsNullOrWhiteSpace(pRspQryInstrument.UnderlyingInstrID) ?
                            pRspQryInstrument.InstrumentID.Substring(0, pRspQryInstrument.InstrumentID.IndexOf("9999+")) : pRspQryInstrument.UnderlyingInstrID;
                    }
                    else
                    {
                        rsp.UnderlyingCode = pRspQryInstrument.UnderlyingInstrID;
                    }

                    // For type '7', the call/put label comes from OptionsType: 'C' gives the buy
                    // label and 'P' the sale label. Any other value leaves what the name parsing
                    // set.
                    if (rsp.ProductType == '7')
                    {
                        if (rsp.OptionsType == 'C')
                        {
                            rsp.BuyOrSale = StringId.c_glang_stock_buy;
                        }
                        else if (rsp.OptionsType == 'P')
                        {
                            rsp.BuyOrSale = StringId.c_glang_stock_sale;
                        }

                    }
                }
                (ctl.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(rsp, bIsLast);
            }
        }

    }
}
