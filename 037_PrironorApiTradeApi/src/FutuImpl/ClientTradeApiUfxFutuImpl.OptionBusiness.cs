/*
 * Answers the option, swap, quote, exercise and account calls of the trading API by sending each
 * request through RequestNew and, in the reply handler, casting the raw reply object to one
 * numbered Ufx.Response type and copying its fields into the platform's response model. The
 * caller's callback gets one converted object per reply call, along with the end flag that tells
 * it when the reply stream is finished. ReqCombineCodeQry and ReqFutuQryHoldDetail also page on
 * their own: when the last reply still carries a PositionStr cursor, they write it into the same
 * request object, queue this method again through PagingData, and hold back the end flag. A few
 * fields are normalised on the way, such as a zero minimum amount, zero exercise numbers and the
 * exchange code.
 */
using System;
using System.Reflection;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Req;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Ext.Req;
using Prironor.Log;
 

namespace Prironor.Api.TradeApi.FutuImpl {
  /// <summary>
  /// 期权业务实现（期权需要连接行情服务器）
  /// </summary>
  public partial class ClientTradeApiUfxFutuImpl:TradeApi.Api.ClientTradeApi {

    #region 期权
    #region 现货交易业务
    /// <summary>
    /// 现货期权标的券换入换出
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqSwapAction(ReqSwapAction req, Action<RspSwapAction, bool> callback) {
      // The handler runs once for each reply object. The cast relies on the object being a
      // Rsp338423; any other type leaves res null, and the first field read in the initializer
      // then fails.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338423;
        RspSwapAction rsp = new RspSwapAction {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          FundAccount = res.FundAccount,
          FuswapFlag = res.FuswapFlag,
          FuswapType = res.FuswapType,
          AskBalance = res.AskBalance
        };
        // isEnd is passed on unchanged, so the caller learns from this flag alone when the swap
        // reply is complete; there is no paging here.
        callback(rsp, isEnd);
      });
     }

    /// <summary>
    /// 现货期权标的券换入换出查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqSwapQry(ReqSwapQry req, Action<RspSwapQry, bool> callback) {
      // The query reply is a Rsp338424, and besides the request fields it adds dates, time, serial
      // number and status.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338424;
        RspSwapQry rsp = new RspSwapQry {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          FundAccount = res.FundAccount,
          InitDate = res.InitDate,
          CurrDate = res.CurrDate,
          FuswapTime = res.FuswapTime,
          SerialNo = res.SerialNo,
          FuswapFlag = res.FuswapFlag,
          FuswapType = res.FuswapType,
          AskBalance = res.AskBalance,
          FuswapStatus = res.FuswapStatus
        };
        // A null callback would throw here, because it is called directly and not through
        // ?.Invoke.
        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 现货期权标的券换入换出撤单
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqSwapCancel(ReqSwapCancel req, Action<RspSwapCancel, bool> callback) {
      // The cancel reply is a Rsp338425 and is copied field for field like the query reply, so a
      // cancel result carries the same status and serial fields as a query row.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338425;
        RspSwapCancel rsp = new RspSwapCancel {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          FundAccount = res.FundAccount,
          InitDate = res.InitDate,
          CurrDate = res.CurrDate,
          FuswapTime = res.FuswapTime,
          SerialNo = res.SerialNo,
          FuswapFlag = res.FuswapFlag,
          FuswapType = res.FuswapType,
          AskBalance = res.AskBalance,
          FuswapStatus = res.FuswapStatus
        };
        callback(rsp, isEnd);
      });
    }
    #endregion
    #endregion

    #region 行情交易业务

    /// <summary>
    /// 组合查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqCombineCodeQry(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback) {
      // The method is captured outside the lambda because inside it GetCurrentMethod would name
      // the anonymous handler, not this override; PagingData needs this override to send the next
      // page.
      var method = MethodBase.GetCurrentMethod();
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp330853;
        // TickSize and PriceStep both take FutuPriceStep. A MinLimitAmount of 0 becomes 1, so a
        // reply with no minimum still yields an order size of at least one, while a reply with 5
        // keeps 5. ProductType is fixed at '3' for every row.
        RspQryHQSnapshot rsp = new RspQryHQSnapshot {
          Code = res.ArbitCode,
          TickSize = res.FutuPriceStep,
          PriceStep = res.FutuPriceStep,
          MaxLimitedAmount = res.MaxLimitAmount,
          MinLimitedAmount = res.MinLimitAmount == 0 ? 1 : res.MinLimitAmount,
          ExchangeType = res.FutuExchType,
          OriginalExchangeType = res.FutuExchType,
          ProductType = '3',
          BusiType = Prironor.DataModel.Common.BusiType.Valuation
        };
        // The empty check keeps IndexOf from running on a null exchange string. CodeName is set
        // only when the exchange string contains the CFFEX or the CZCE code, with CFFEX tested
        // first; any other exchange leaves CodeName at its default.
        if(!string.IsNullOrEmpty(res.FutuExchType)) {
          if(res.FutuExchType.IndexOf(Prironor.DataModel.Common.ExchangeType.CFFEX) != -1) {
            rsp.CodeName = Prironor.DataModel.Common.ShortCodeType.IndexFutures;
          }
          else if(res.FutuExchType.IndexOf(Prironor.DataModel.Common.ExchangeType.CZCE) != -1) {
            rsp.CodeName = Prironor.DataModel.Common.ShortCodeType.CommodityFutures;
          }
        }
        // end starts as the reply's own flag and is cleared only when another page is still to
        // come.
        bool end = isEnd;
        // Example: the final reply of a page has PositionStr "P1". end becomes false,
        // req.PositionStr becomes "P1", and this same method is queued again for the next page.
        // The caller sees end true only on a page whose last reply has an empty PositionStr.
        if(isEnd && !string.IsNullOrEmpty(res.PositionStr)) {
          end = false;
          req.PositionStr = res.PositionStr;
          // The request object itself is changed, so the queued call reuses this req, with its
          // cursor, and the same callback.
          Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
        }

        // Only a combination with ArbitStatus 'N' is delivered. Any other status sends null with
        // the same end flag, so callers must skip null entries, and the end signal still arrives
        // even when the last row is filtered out.
        if(res.ArbitStatus == 'N')
          callback?.Invoke(rsp, end);
        else
          callback?.Invoke(null, end);
      });
    }

    /// <summary>
    /// Takes the same request type as ReqCombineCodeQry but reads a Rsp330854 reply, filling the
    /// quote side of a snapshot for one combination code.
    /// </summary>
    public override void ReqQryHQSnapshot_UY(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback) {

      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp330854;

        // Bid maps to HighBuyPrice and HighBuyAmount and ask to LowSellPrice and LowSellAmount.
        // Totals map sell to TotalOfferqty and buy to TotalBidqty. ProductType '3' and BusiType
        // Valuation match the values set by ReqCombineCodeQry.
        RspQryHQSnapshot rsp = new RspQryHQSnapshot {
          ProductType = '3',
          ExchangeType = res.FutuExchType,
          Code = res.ArbitCode,

          BuyPx = res.HighBuyPrice,
          SalePx = res.LowSellPrice,
          BuyAmount = res.HighBuyAmount,
          SaleAmount = res.LowSellAmount,
          HighPx = res.FutuHighPrice,
          LowPx = res.FutuLowPrice,

          UpPx = res.UplimitedPrice,
          DownPx = res.DownlimitedPrice,

          TotalOfferqty = res.TotalSellAmount,
          TotalBidqty = res.TotalBuyAmount,
          BusiType = Prironor.DataModel.Common.BusiType.Valuation
        };

        // No paging or status filter is applied; each reply is passed on once with its own end
        // flag.
        callback(rsp, isEnd);


      });
    }
    #endregion 

    #region 期权
    #region 代理业务


    /// <summary>
    /// 保证金划出
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqFundDrawerAction(ReqFundDrawerAction req, Action<RspFundDrawer, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338418;
        // Only the error fields, RequestID and the SerialNo of the transfer are copied from the
        // Rsp338418 reply.
        RspFundDrawer rsp = new RspFundDrawer {
          ErrorInfo = res.ErrorInfo,
          ErrorNo = res.ErrorNo,
          RequestID = res.RequestID,
          SerialNo = res.SerialNo,
        };
        callback?.Invoke(rsp, isEnd);
      });
    }
    #endregion

    #region 交易业务

    #region 期权行权指令,代理备兑锁定
    /// <summary>
    /// 期权行权指令委托
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqExerciseOrderInsert(ReqExerciseOrderInsertField req, Action<RspExerciseOrderInsertField, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338205;

        // ExchangeID takes the raw FutuExchType here, while the cancel and query handlers convert
        // it with ExchangeIdToLocal. ExerciseNo is always turned into text, so a zero gives "0"
        // rather than an empty string.
        RspExerciseOrderInsertField rsp = new RspExerciseOrderInsertField {
          RequestID = res.RequestID,
          ErrorInfo = res.ErrorInfo,
          ErrorNo = res.ErrorNo,
          AccountID = res.FundAccount,
          SessionID = res.SessionNo,
          ExerciseOrderSysID = res.ExerciseNo.ToString(),
          ExerciseRef = res.ExerciseReference,
          ExchangeID = res.FutuExchType,
          InstrumentID = res.FutuCode,
          OrderVolume = res.ApplyAmount,
          ExerciseType = res.ApplyFlag,
          HedgeType = res.HedgeType,
          OrderStatus = res.EntrustStatus,
          InsertTime = res.EntrustTime
        };

        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 期权行权指令撤单指令委托
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqExerciseOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338206;
        // The exchange code is converted to the local form, and an ExerciseNo of 0 becomes an
        // empty string; for example, 0 gives "" and 1024 gives "1024".
        RspExerciseOrderActionField rsp = new RspExerciseOrderActionField {
          AccountID = res.FundAccount,
          ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(res.FutuExchType),
          ExerciseOrderSysID = res.ExerciseNo == 0? "" : res.ExerciseNo.ToString(),
          ExerciseRef = res.ExerciseReference,
          SessionID = res.SessionNo,
          OrderStatus = res.EntrustStatus,
          ErrorInfo = res.ErrorInfo,
          ErrorNo = res.ErrorNo,
          RequestID = res.RequestID
        };
        callback?.Invoke(rsp, isEnd);
      });
    }

    /// <summary>
    /// 期权行权指令查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqExpireSerialQry(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338328;

        // ErrorMsg repeats ErrorInfo. InsertDate comes from the logged-in User's InitDate, not
        // from the reply, and PositionDirection is always a blank character. The frozen margin and
        // commission come from the reply's pre-frozen exercise fields.
        RspExpireSerialQry rsp = new RspExpireSerialQry {
          AccountID = res.FundAccount,
          ErrorInfo = res.ErrorInfo,
          ErrorNo = res.ErrorNo,
          ErrorMsg =res.ErrorInfo,
          ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(res.FutuExchType),
          ExerciseOrderSysID = res.ExerciseNo == 0 ? string.Empty : res.ExerciseNo.ToString(),
          ExerciseRef = res.ExerciseReference,
          HedgeType = res.HedgeType,
          InstrumentID = res.FutuCode,
          OrderStatus = res.EntrustStatus,
          OrderVolume = res.ApplyAmount,
          ExerciseType = res.ApplyFlag,
          InsertDate = this.User.InitDate,
          InsertTime = res.ExerciseTime,
          SessionID = res.SessionNo,
          PositionDirection = ' ',
          FrozenMargin = res.ExecPreFrozenMargin,
          FrozenCommission = res.ExecPreFrozenFare
        };
        callback?.Invoke(rsp, isEnd);
      });
    }

    #endregion

    #region 期权报价自成交
    /// <summary>
    /// 期权挂牌委托
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqFutuForQuoteInsert(ReqFutuForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback) {
      // The quote-request insert reply is a Rsp338218, which carries the entrust number, the
      // reference and the session number.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338218;
        RspFutuForQuoteInsert rsp = new RspFutuForQuoteInsert {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          EntrustNo = res.EntrustNo,
          ForquoteReference = res.ForquoteReference,
          SessionNo = res.SessionNo
        };
        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 期权报价委托
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338219;

        // The quote number and the buy and sell entrust numbers are turned into text IDs, with buy
        // mapped to the bid side and sell to the ask side. QuoteSysID takes ForquoteConfirmId,
        // which links the quote to the request it answers.
        RspQuoteInsert rsp = new RspQuoteInsert {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          QuoteBrokerID = res.QuoteNo.ToString(),
          BidOrderSysID = res.BuyEntrustNo.ToString(),
          AskOrderSysID = res.SellEntrustNo.ToString(),
          QuoteRef = res.QuoteReference,
          SessionID = res.SessionNo,
          BidOrderRef = res.BuyEntrustReference,
          AskOrderRef = res.SellEntrustReference,
          QuoteSysID = res.ForquoteConfirmId,
          EntrustOccasion = res.EntrustOccasion
        };
        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 期权报价委托撤单
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338220;

        // The cancel reply identifies the quote by number, reference and session only, with no
        // per-side entrust IDs.
        RspQuoteAction rsp = new RspQuoteAction {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          QuoteBrokerID = res.QuoteNo,
          QuoteRef = res.QuoteReference,
          SessionID = res.SessionNo
        };
        callback(rsp, isEnd);
      });
    }


    /// <summary>
    /// 期权报价查询(与撤销结果叠加)
    /// </summary>
    /// <param name="req">请求</param>
    /// <param name="callback">回调</param>
    public override void ReqFutuQuoteQry(ReqFutuQuoteQry req, Action<RspFutuQuoteQry, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338310;
        // PositionStr is copied into the response but no further page is requested here; a caller
        // that wants more rows must send it back itself.
        RspFutuQuoteQry rsp = new RspFutuQuoteQry {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          PositionStr = res.PositionStr,
          QuoteNo = res.QuoteNo,
          BranchNo = res.BranchNo,
          FundAccount = res.FundAccount,
          FuturesAccount = res.FuturesAccount,
          FutuExchType = res.FutuExchType,
          FutuCode = res.FutuCode,
          QuoteStatus = res.QuoteStatus,
          BuyFuturesDirection = res.BuyFuturesDirection,
          BuyHedgeType = res.BuyHedgeType,
          BuyQuotePrice = res.BuyQuotePrice,
          BuyQuoteAmount = res.BuyQuoteAmount,
          SellFuturesDirection = res.SellFuturesDirection,
          SellHedgeType = res.SellHedgeType,
          SellQuotePrice = res.SellQuotePrice,
          SellQuoteAmount = res.SellQuoteAmount,
          QuoteReference = res.QuoteReference,
          InquiryId = res.InquiryId,
          ForquoteConfirmId = res.ForquoteConfirmId,
          ErrorMessage = res.ErrorMessage,
          ConfirmId = res.ConfirmId,
          QuoteConfirmId = res.QuoteConfirmId,
          BuyConfirmId = res.BuyConfirmId,
          SellConfirmId = res.SellConfirmId,
          BuyEntrustNo = res.BuyEntrustNo,
          SellEntrustNo = res.SellEntrustNo,
          BuyEntrustReference = res.BuyEntrustReference,
          SellEntrustReference = res.SellEntrustReference
        };
        callback(rsp, isEnd);
      });
    }
    #endregion
    #region 查询
    /// <summary>
    /// 持仓明细查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqFutuQryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback) {
      // Captured for the same paging reason as in ReqCombineCodeQry.
      var method = MethodBase.GetCurrentMethod();
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338307;
        RspFutuQryHoldDetail rsp = new RspFutuQryHoldDetail {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          OpenDate = res.OpenDate,
          SerialNo = res.SerialNo,
          BranchNo = res.BranchNo,
          FundAccount = res.FundAccount,
          ExchangeType = res.ExchangeType,
          FutuCode = res.FutuCode,
          EntrustBs = res.EntrustBs,
          HedgeType = res.HedgeType,
          MoneyType = res.MoneyType,
          BeginAmount = res.BeginAmount,
          CurrentAmount = res.CurrentAmount,
          BusinessAmount = res.BusinessAmount,
          FutuOpenPrice = res.FutuOpenPrice,
          SquarePrice = res.SquarePrice,
          HoldMargin = res.HoldMargin,
          HoldIncome = res.HoldIncome,
          HoldIncomeFloat = res.HoldIncomeFloat,
          PreDropAmount = res.PreDropAmount,
          DropAmount = res.DropAmount,
          DropBalance = res.DropBalance,
          BusinessId = res.BusinessId,
          AmountPerHand = res.AmountPerHand,
          MarginPerHand = res.MarginPerHand,
          ArbitholdId = res.ArbitholdId,
          PositionStr = res.PositionStr,
          FuturesAccount = res.FuturesAccount,
          FutucodeType = res.FutucodeType,
          BeginHoldMargin = res.BeginHoldMargin,
          BeginExchHoldMargin = res.BeginExchHoldMargin,
          ExchHoldMargin = res.ExchHoldMargin,
          DropIncome = res.DropIncome,
          RealHoldIncome = res.RealHoldIncome,
          RealHoldIncomeFloat = res.RealHoldIncomeFloat,
          OldUnfrozenMargin = res.OldUnfrozenMargin,
          RealUnfrozenMargin = res.RealUnfrozenMargin,
          RealOpenMargin = res.RealOpenMargin,
          OldUnfrozenExchMargin = res.OldUnfrozenExchMargin,
          RealUnfrozenExchMargin = res.RealUnfrozenExchMargin,
          RealExchOpenMargin = res.RealExchOpenMargin,
          FutulegNo = res.FutulegNo,
          DeliverFlag = res.DeliverFlag,
          ExchMarginPerHand = res.ExchMarginPerHand,
          FutuProductType = res.FutuProductType,
          FoptType = res.FoptType,
          ExercisePrice = res.ExercisePrice,
          UnderlyingCode = res.UnderlyingCode
        };

        // Paging works as in ReqCombineCodeQry: a non-empty PositionStr on the final reply is
        // written into req, the method is queued again, and end is held false. Unlike that method,
        // every row is delivered, none is replaced with null.
        bool end = isEnd;
        if(isEnd && !string.IsNullOrEmpty(res.PositionStr)) {
          end = false;
          req.PositionStr = res.PositionStr;
          Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
        }

        callback(rsp, end);
      });
    }

    /// <summary>
    /// 期权账号查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqFutuTradingCodeQry(ReqFutuTradingCodeQry req, Action<RspFutuTradingCodeQry, bool> callback) {
      // The trading-code query reply is a Rsp331850, one reply call for each futures account.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp331850;
        // PositionStr is passed through as a cursor for the caller; there is no automatic paging.
        RspFutuTradingCodeQry rsp = new RspFutuTradingCodeQry {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          FutuExchType = res.FutuExchType,
          FuturesAccount = res.FuturesAccount,
          FutuacctStatus = res.FutuacctStatus,
          FutuacctType = res.FutuacctType,
          FutuacctRestricts = res.FutuacctRestricts,
          MainFlag = res.MainFlag,
          PositionStr = res.PositionStr
        };
        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 期权手续费查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqFutuAccountFares(ReqFutuAccountFares req, Action<RspFutuAccountFares, bool> callback) {
      // The fare query reply is a Rsp338304.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp338304;
        // The ratio and fixed-fare fields are copied as they are, separately for open, close and
        // close-today; nothing is computed here.
        RspFutuAccountFares rsp = new RspFutuAccountFares {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          FundAccount = res.FundAccount,
          MoneyType = res.MoneyType,
          ExchangeType = res.ExchangeType,
          FutuCode = res.FutuCode,
          FutuName = res.FutuName,
          FutucodeType = res.FutucodeType,
          StopFlag = res.StopFlag,
          OpenRatio = res.OpenRatio,
          AmountPerHand = res.AmountPerHand,
          DropRatio = res.DropRatio,
          DropTodayRatio = res.DropTodayRatio,
          OpenFare = res.OpenFare,
          DropFare = res.DropFare,
          DropTodayFare = res.DropTodayFare,
          PositionStr = res.PositionStr,
          FutufareType = res.FutufareType,
          FutuProductType = res.FutuProductType,
          EntrustBs = res.EntrustBs,
          HedgeType = res.HedgeType,
          OpenDropRatio = res.OpenDropRatio,
          OpenDropFare = res.OpenDropFare
        };
        callback(rsp, isEnd);
      });
    }

    /// <summary>
    /// 银行账号查询
    /// </summary>
    /// <param name="req"></param>
    /// <param name="cb"></param>
    public override void ReqBankinfoQry(ReqBankinfoQry req, Action<RspBankinfoQry, bool> cb) {
      // The bank query reply is a Rsp332213, and the callback is called directly, so cb must not
      // be null.
      this.RequestNew(req, (obj, isEnd) => {
        var res = obj as Ufx.Response.Rsp332213;
        // Only the request, error and three bank fields are copied; each reply gives one bank
        // entry.
        var bankitem = new RspBankinfoQry {
          RequestID = res.RequestID,
          ErrorNo = res.ErrorNo,
          ErrorInfo = res.ErrorInfo,
          BankNo = res.BankNo,
          BankName = res.BankName,
          BankAccount = res.BankAccount
        };
        cb(bankitem, isEnd);
      });
    }
    #endregion
    #endregion
    #endregion
    /// <summary>
    /// 查询监控中心交易账户密钥
    /// </summary>
    /// <param name="req"></param>
    /// <param name="callback"></param>
    public override void ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req, Action<RspCFMMCTradingAccountKeyQry, bool> callback) {
      this.RequestNew(req, (obj, isEnd) => {
      });
    }




  }
}
