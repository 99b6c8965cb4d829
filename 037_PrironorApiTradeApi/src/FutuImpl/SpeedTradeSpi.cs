/*
 * Turns callbacks from a native trading API (the TALBERIATradeSpi interface) into objects of the
 * program's own data model and delivers them to the rest of the program. Each OnRsp handler uses
 * the request id to find the pending entry in the DelegateContainer. It copies the native record
 * into a Prironor response object, adds the error number and text from mRspInfo and usually the
 * request id kept in that entry, and then calls the stored callback, cast to the delegate type it
 * expects. OnRtn handlers deal with unsolicited pushes, which carry no request id, and send their
 * results through the public events instead. The login response writes session data into UserInfo,
 * which later order, trade and fund responses read back.
 */
using System;
using CLRHSInsTraderApi;
using Prironor.Log;
using Prironor.Api.TradeApi.Extend;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;
using OBVITIX;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Extend;


namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Implements the native callback interface with no locking of its own. Every handler runs on
    /// whichever thread calls it, and so do the callbacks and event subscribers it invokes, except
    /// the two handlers that use BeginInvoke. Each handler builds a new result object per call, so
    /// results are never reused between calls.
    /// </summary>
    public class SpeedTradeSpi : TALBERIATradeSpi
    {
        /// <summary>
        /// Holds the pending requests shared with the sending side. Each OnRsp handler passes the
        /// request id as text, together with bIsLast, and gets back an entry whose param and
        /// callback were stored when the request went out. Every lookup goes through ?., so a null
        /// container makes all OnRsp handlers return without doing anything. OnRtn pushes do not
        /// use it.
        /// </summary>
        DelegateContainer Container;
        /// <summary>
        /// Account and session data for this connection. OnRspUserLogin fills in the name, dates,
        /// branch and session id. OnRspQryOrder and OnRspQryTrade attach this object to each row
        /// they deliver. OnRspQryTradingAccount reads SysType from it to choose the result type, so
        /// it must be non-null before a fund query response arrives.
        /// </summary>
        Prironor.DataModel.Common.UserBase UserInfo;
        #region
        /// <summary>
        /// 组合下单推送回报
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.RspCombActionField> CombRtn;

        /// <summary>
        /// 期权行权回报
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.RspExpireSerialQry> ExerciseRtn;

        /// <summary>
        /// 锁定推送
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.RspQryLockField> LockRtn;

        /// <summary>
        /// 报单回报
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.PushOrderRtn> OrderRtn;

        /// <summary>
        /// 成交回报
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.PushTradeRtn> TradeRtn;

        /// <summary>
        /// 委托失败推送回报
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.PushErrOrderActionRtn> ErrOrderActionRtn;

        /// <summary>
        /// 客户通知推送 
        /// </summary>
        public event Action<Prironor.DataModel.Rsponse.RspClientNotice> NoticeRtn;

        /// <summary>
        /// Raised from OnFrontConnected with no arguments when the native layer reports that the
        /// front connection is up. Nothing else is done on connect, so subscribers decide what
        /// follows.
        /// </summary>
        public event Action OnTradeFrontConnected;

        /// <summary>
        /// Raised from OnFrontDisconnected with the native reason code passed through unchanged.
        /// The code is not interpreted or logged here, so subscribers get the raw value.
        /// </summary>
        public event Action<int> OnTradeFrontDisconnected;
        #endregion
        /// <summary>
        /// alnonex构造函数
        /// </summary>
        /// <param name="Ct"></param>
        /// <param name="user"></param>
        public SpeedTradeSpi(DelegateContainer Ct, Prironor.DataModel.Common.UserBase user)
        {
            //初始化
            Container = Ct;
            // Neither argument is checked. A null Ct silences every OnRsp handler through the ?.
            // lookups. A null user makes OnRspUserLogin and OnRspQryTradingAccount throw
            // NullReferenceException as soon as they touch UserInfo.
            this.UserInfo = user;
        }
        /// <summary>
        /// 链接
        /// </summary>
        public void OnFrontConnected()
        {
            // The null test covers the case where nobody has subscribed, because calling a null
            // event delegate would throw NullReferenceException inside the native callback.
            if (this.OnTradeFrontConnected != null) this.OnTradeFrontConnected();
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="nResult">失败原因</param>
        public void OnFrontDisconnected(int nResult)
        {
            // nResult is forwarded exactly as received, so subscribers see the native layer's own
            // reason code and no mapping happens in between.
            if(this.OnTradeFrontDisconnected!=null) this.OnTradeFrontDisconnected(nResult);
        }

        #region 请求响应
        /// <summary>
        /// 登录系统认证响应
        /// </summary>
        /// <param name="mRspAuthenticate"></param>
        /// <param name="mRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        public void OnRspAuthenticate(TALBERIARspAuthenticateField mRspAuthenticate, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // mRspInfo is read without a null check here and in every other OnRsp handler, so the
            // native layer must always supply it. mRspAuthenticate may be null. In that case ?.
            // yields null and string concatenation prints an empty value, for example
            // "AccountID:".
            Console.WriteLine("ErrorID:" + mRspInfo.ErrorID + "--ErrorMsg:" + mRspInfo.ErrorMsg);
            Console.WriteLine("AccountID:" + mRspAuthenticate?.AccountID);
            Console.WriteLine("AppID:" + mRspAuthenticate?.AppID);
            // Prints a fixed mask instead of the code, so the console never shows the
            // authentication code. The real AuthCode is still copied into the result further down,
            // so the callback gets it unmasked.
            Console.WriteLine("AuthCode:******");

            // This is the lookup every OnRsp handler starts with. The integer request id is turned
            // into its decimal text, for example 42 becomes "42", and that text must be the key
            // the sending side registered. bIsLast goes along with it. When no entry comes back
            // the response is dropped; only the console lines above have already been written.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                // Built even when mRspAuthenticate is null, so a failed authentication still
                // reaches the callback. In that case only ErrorNo, ErrorInfo and RequestID are
                // filled in.
                Prironor.DataModel.Rsponse.RspAuthenticateField para = new RspAuthenticateField();
                if(mRspAuthenticate!=null){
                    para.AccountID=mRspAuthenticate.AccountID;
                    para.AppID=mRspAuthenticate.AppID;
                    para.AuthCode=mRspAuthenticate.AuthCode;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                // (int)pop.param unboxes, so the sending side must have stored a boxed int as the
                // entry's param. Any other type throws InvalidCastException here before the
                // callback runs. The callback is then fetched with as, so a delegate with any
                // other signature gives null and ?.Invoke drops the result without a sound. Most
                // handlers below repeat both rules.
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspAuthenticateField, bool>)?.Invoke(para, bIsLast);
               
            }
        }

        /// <summary>
        /// 账单确认响应
        /// </summary>
        public void OnRspBillConfirm(TALBERIARspBillConfirmField mRspBillConfirm, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // Matched by request id text like the other responses. The bill record supplies only
            // the account and its confirmation status; the error data comes from mRspInfo.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspBillInfoConfirm para = new RspBillInfoConfirm();
                if (mRspBillConfirm != null)
                {
                    para.FundAccount = mRspBillConfirm.AccountID;
                    // BillConfirmStatus is copied into BillFlag unchanged, so callers compare it
                    // against the native status values themselves.
                    para.BillFlag = mRspBillConfirm.BillConfirmStatus;
                }

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspBillInfoConfirm, bool>)?.Invoke(para, bIsLast);
              
            }

        }

        /// <summary>
        /// 组合检查错误响应
        /// </summary>
        public void OnRspErrorCombActionInsert(TALBERIARspCombActionInsertField mRspCombActionInsert,
            TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // A null record still gives a result with just the error data. When the record is
            // present, its ids (CombOrderSysID, CombPositionID, CombStrategyID) are copied, so the
            // callback can match the response to its combination order by these as well as by
            // RequestID.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspCombActionInsertField para = new RspCombActionInsertField();
                if(mRspCombActionInsert!=null){
                    para.AccountID=mRspCombActionInsert.AccountID;
                    para.CombOrderSysID=mRspCombActionInsert.CombOrderSysID;
                    // Native exchange ids pass through Util.ExchangeIdToLocal here and in most
                    // handlers, so callbacks get the local exchange type rather than the native
                    // code. OnRspQryOptUnderly and OnRspQrySecuDepthMarket are the exceptions:
                    // they copy ExchangeID unchanged.
                    para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspCombActionInsert.ExchangeID);
                    para.InstrumentID=mRspCombActionInsert.InstrumentID;
                    para.CombStrategyID=mRspCombActionInsert.CombStrategyID;
                    para.CombPositionID=mRspCombActionInsert.CombPositionID;
                    para.CombDirection = mRspCombActionInsert.CombDirection;
                    para.OrderVolume=mRspCombActionInsert.OrderVolume;
                    para.HedgeType=mRspCombActionInsert.HedgeType;
                    para.OrderStatus=mRspCombActionInsert.OrderStatus;
                    para.InsertTime=mRspCombActionInsert.InsertTime;
                    para.Direction = mRspCombActionInsert.Direction;
                }
                para.ErrorNo =mRspInfo.ErrorID;
                para.ErrorInfo =mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspCombActionInsertField, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 行权指令请求校验响应
        /// </summary>
        public void OnRspErrorExerciseOrderInsert(TALBERIARspExerciseOrderInsertField mRspExerciseOrderInsert,
            TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // Unlike its neighbours, this handler reads no field of mRspExerciseOrderInsert. The
            // callback learns only the error number, the error text and the request id, and must
            // find the exercise order from its own records through RequestID.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspExerciseOrderInsertField para = new RspExerciseOrderInsertField();
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspExerciseOrderInsertField, bool>)?.Invoke(para, bIsLast);

            }
        }

        /// <summary>
        /// 锁定-解锁响应
        /// </summary>
        public void OnRspErrorLockInsert(TALBERIARspLockInsertField mRspExerciseOrderAction, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // When the lock record is present, its account, exchange, lock id, lock type, time,
            // volume, status and both underlying ids are copied. The error fields are set in every
            // case, so a missing record still produces a result.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspLockInsertField para = new RspLockInsertField();
                if(mRspExerciseOrderAction!=null){
                    para.AccountID = mRspExerciseOrderAction.AccountID;
                    para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
                    para.LockOrderSysID = mRspExerciseOrderAction.LockOrderSysID;
                    para.LockType = mRspExerciseOrderAction.LockType;
                    para.InsertTime = mRspExerciseOrderAction.InsertTime;
                    para.OrderVolume = mRspExerciseOrderAction.OrderVolume;
                    para.OrderStatus = mRspExerciseOrderAction.OrderStatus;
                    para.UnderlyingAccountID = mRspExerciseOrderAction.UnderlyingAccountID;
                    para.UnderlyingInstrID = mRspExerciseOrderAction.UnderlyingInstrID;
                }
                

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspLockInsertField, bool>)?.Invoke(para, bIsLast);

            }
        }

        /// <summary>
        /// 委托响应(下单)错误响应
        /// </summary>
        public void OnRspErrorOrderInsert(TALBERIARspOrderInsertField mRspOrderInsert, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // The order echo is copied only when present. EntrustBs, EntrustKp and HedgeType take
            // the native direction, offset and hedge codes as they are, with no translation.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspEntrust para = new RspEntrust();

                if(mRspOrderInsert!=null){
                    para.FundAccount = mRspOrderInsert.AccountID;
                    // EntrustNo is assigned only when BrokerOrderID parses as an int. An empty or
                    // non-numeric id, or one too large such as "3000000000" (above int.MaxValue,
                    // 2147483647), leaves EntrustNo at whatever value RspEntrust starts with.
                    // OrderRef still ends up in EntrustReference, so the order can still be
                    // identified.
                    int ts=0;
                    if(int.TryParse(mRspOrderInsert.BrokerOrderID,out ts)){
                       para.EntrustNo=ts;
                    }
                    para.EntrustReference = mRspOrderInsert.OrderRef;
                    para.EntrustCode = mRspOrderInsert.InstrumentID;
                    para.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspOrderInsert.ExchangeID);
                    para.EntrustBs = mRspOrderInsert.Direction;//方向
                    para.EntrustKp = mRspOrderInsert.OffsetFlag;
                    para.HedgeType = mRspOrderInsert.HedgeType;
                    para.EntrustPrice = mRspOrderInsert.OrderPrice;
                    para.EntrustAmount = (int)mRspOrderInsert.OrderVolume;
                    para.EntrustStatus =mRspOrderInsert.OrderStatus;//委托状态
                    para.EntrustTime = mRspOrderInsert.InsertTime;
                    para.CombPositionID = mRspOrderInsert.CombPositionID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo=mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspEntrust, bool>)?.Invoke(para, bIsLast);
            }
        }
        /// <summary>
        /// 行权响应1
        /// </summary>
        public void OnRspExerciseOrderAction(TALBERIARspExerciseOrderActionField mRspExerciseOrderAction,
            TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // Copies the exercise order's system id, reference, status and session id when the
            // record exists. ErrorNo, ErrorInfo and RequestID are set regardless, so the callback
            // is called even for a null record.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspExerciseOrderActionField para = new RspExerciseOrderActionField();
                if(mRspExerciseOrderAction!=null){
                    para.AccountID=mRspExerciseOrderAction.AccountID;
                    para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
                    para.ExerciseOrderSysID=mRspExerciseOrderAction.ExerciseOrderSysID;
                    para.ExerciseRef=mRspExerciseOrderAction.ExerciseRef;
                    para.OrderStatus=mRspExerciseOrderAction.OrderStatus;
                    para.SessionID = mRspExerciseOrderAction.SessionID;
                }

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspExerciseOrderActionField, bool>)?.Invoke(para, bIsLast);
            }
            
        }

        /// <summary>
        /// 做市商做市报价响应
        /// </summary>
        public void OnRspForQuoteInsert(TALBERIARspForQuoteInsertField mRspForQuoteInsert, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
        }
        /// <summary>
        /// 委托响应（撤单）
        /// </summary>
        public void OnRspOrderAction(TALBERIARspOrderActionField mRspOrderAction, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // This handler keeps a different entry shape from the others. Its param is the
            // original ReqWithdrawField, read with as rather than unboxed as an int.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                // If param is not a ReqWithdrawField, rr is null and every rr?. below falls back:
                // EntrustCode becomes null, and OldEntrustNo and RequestID become 0. No cast
                // exception can occur here.
                var rr = pop.param as ReqWithdrawField;

                Prironor.DataModel.Rsponse.RspWithdraw para = new RspWithdraw();
                if(mRspOrderAction!=null){
                    para.ConfirmId=mRspOrderAction.OrderSysID;
                    para.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspOrderAction.ExchangeID);
                    para.SessionNo=mRspOrderAction.SessionID;
                    para.EntrustReference=mRspOrderAction.OrderRef;
                    para.EntrustStatus=mRspOrderAction.OrderStatus;
                    para.EntrustTime=mRspOrderAction.InsertTime;
                    para.EntrustCode = rr?.EntrustCode;
                    int ts = 0;
                    // TryParse sets ts to 0 when it fails, so OrderSysID "12345" gives EntrustNo
                    // 12345 while "A12" gives 0. The same OrderSysID is also kept as text in
                    // ConfirmId, so the original value is never lost.
                    int.TryParse(mRspOrderAction.OrderSysID, out ts);
                    para.EntrustNo = ts;  
  
                    // OldEntrustNo is the order number the cancel request targeted, taken from the
                    // request. EntrustNo above is parsed from this response's OrderSysID, so the
                    // two values can differ.
                    para.OldEntrustNo = rr?.EntrustNo ?? 0;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                // RequestID comes from the request object, not from the container entry. If the
                // request carried no id, or the param had a different type, the callback sees 0.
                para.RequestID = rr?.RequestID ?? 0;

                (pop.callback as Action<DataModel.Rsponse.RspWithdraw, bool>)?.Invoke(para, bIsLast);

            }
        }

        /// <summary>
        /// 组合查询响应
        /// </summary>
        public void OnRspQryCombAction(TALBERIACombActionField mRspQryCombAction, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // bIsLast is passed to the callback unchanged, so a callback that gathers several
            // combination records can use it to tell when the series ends.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryCombActionField para = new RspQryCombActionField();
                if(mRspQryCombAction!=null){
                     para.AccountID=mRspQryCombAction.AccountID;
                     para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryCombAction.ExchangeID);
                     para.CombOrderSysID=mRspQryCombAction.CombOrderSysID;
                     para.CombPositionID=mRspQryCombAction.CombPositionID;
                     para.InstrumentID=mRspQryCombAction.InstrumentID;
                     para.CombStrategyID=mRspQryCombAction.CombStrategyID;
                     para.Direction=mRspQryCombAction.Direction;
                     para.CombDirection=mRspQryCombAction.CombDirection;
                     para.HedgeType=mRspQryCombAction.HedgeType;
                     para.OrderVolume=mRspQryCombAction.OrderVolume;
                     para.OrderStatus=mRspQryCombAction.OrderStatus;
                     para.TradingDay=mRspQryCombAction.TradingDay;
                     para.InsertDate=mRspQryCombAction.InsertDate;
                     para.InsertTime=mRspQryCombAction.InsertTime;
                     // ErrorMsg holds the record's own message, separate from ErrorInfo below,
                     // which holds mRspInfo's text for the response as a whole.
                     para.ErrorMsg=mRspQryCombAction.ErrorMsg;
                     para.OrderSource=mRspQryCombAction.OrderSource;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspQryCombActionField, bool>)?.Invoke(para, bIsLast);
            }

        }

        /// <summary>
        /// 手续费查询响应
        /// </summary>
        public void OnRspQryCommission(TALBERIARspQryCommissionField mRspQryCommission, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {

            // One native commission record produces two results for the same callback. The first
            // holds the long-side ratios and amounts, the second the short-side ones. Both carry
            // the same RequestID and the same bIsLast, so for the last record the callback
            // receives true twice and must not stop listening after the first.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspFutuAccountFares para = new RspFutuAccountFares();

                if(mRspQryCommission!=null){
                    para.FundAccount=mRspQryCommission.AccountID;
                    para.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
                    para.FutuProductType=mRspQryCommission.ProductType;
                    para.FutuCode=mRspQryCommission.InstrumentID;
                    // The long-side open, close and close-today commissions become
                    // OpenRatio/OpenFare, DropRatio/DropFare and DropTodayRatio/DropTodayFare. In
                    // each pair the first field takes the native ratio and the second the native
                    // amount.
                    para.OpenRatio=mRspQryCommission.LongOpenCommissionRatio;
                    para.OpenFare=mRspQryCommission.LongOpenCommission;
                    para.DropRatio=mRspQryCommission.LongCloseCommissionRatio;
                    para.DropFare=mRspQryCommission.LongCloseCommission;
                    para.DropTodayRatio=mRspQryCommission.LongCloseTodayCommissionRatio;
                    para.DropTodayFare=mRspQryCommission.LongCloseTodayCommission;
                }
             
                para.ErrorNo =mRspInfo.ErrorID;
                para.ErrorInfo=mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspFutuAccountFares, bool>)?.Invoke(para, bIsLast);

                // 空头
                Prironor.DataModel.Rsponse.RspFutuAccountFares para1 = new RspFutuAccountFares();
                // The second object repeats account, exchange, product and instrument, so each of
                // the two results stands on its own. With a null record both results still go out,
                // carrying only the error fields.
                if(mRspQryCommission!=null){
                    para1.FundAccount=mRspQryCommission.AccountID;
                    para1.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
                    para1.FutuProductType=mRspQryCommission.ProductType;
                    para1.FutuCode=mRspQryCommission.InstrumentID;
                    para1.OpenRatio=mRspQryCommission.ShortOpenCommissionRatio;
                    para1.OpenFare=mRspQryCommission.ShortOpenCommission;
                    para1.DropRatio=mRspQryCommission.ShortCloseCommissionRatio;
                    para1.DropFare=mRspQryCommission.ShortCloseCommission;
                    para1.DropTodayRatio=mRspQryCommission.ShortCloseTodayCommissionRatio;
                    para1.DropTodayFare=mRspQryCommission.ShortCloseTodayCommission;
                }
              
                para1.ErrorNo =mRspInfo.ErrorID;
                para1.ErrorInfo=mRspInfo.ErrorMsg;
                para1.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspFutuAccountFares, bool>)?.Invoke(para1, bIsLast);
            }
        }

        /// <summary>
        /// 备兑可开数量查询响应
        /// </summary>
        public void OnRspQryCoveredShort(TALBERIARspQryCoveredShortField mRspQryCoveredShort, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // The record's three volumes (estimated short, locked and short) and MsgContent are
            // copied as they arrive. No sum or consistency check is made across them.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryCoveredShortField para = new RspQryCoveredShortField();
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID =(int)pop.param;
                if(mRspQryCoveredShort!=null){
                    para.AccountID=mRspQryCoveredShort.AccountID;
                    para.CoveredEstimateShortVolume=mRspQryCoveredShort.CoveredEstimateShortVolume;
                    para.CoveredLockVolume=mRspQryCoveredShort.CoveredLockVolume;
                    para.CoveredShortVolume=mRspQryCoveredShort.CoveredShortVolume;
                    para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryCoveredShort.ExchangeID);
                    para.MsgContent=mRspQryCoveredShort.MsgContent;
                    para.UnderlyingInstrID=mRspQryCoveredShort.UnderlyingInstrID;
                }
                (pop.callback as Action<DataModel.Rsponse.RspQryCoveredShortField, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 查询深度行情响应
        /// </summary>
        public void OnRspQryDepthMarketData(TALBERIADepthMarketDataField mRspQryDepthMarketData, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // Unlike the other handlers, a non-zero ErrorID is logged and the method returns, so
            // the callback gets nothing for an error response. By then the entry has already been
            // looked up with bIsLast.
            var pop=Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                //错误响应处理
                if (mRspInfo.ErrorID != 0)
                {
                    // The log text is the error number followed directly by the message with no
                    // separator. For example, 1001 and "no data" log as "1001no data".
                    NLogger.LogSysError(mRspInfo.ErrorID + mRspInfo.ErrorMsg, "查询深度行情响应错误：");
                    return;
                }

                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot para = new RspQryHQSnapshot();
                if (mRspQryDepthMarketData != null)
                {
                    // The top-of-book fields repeat level 1 of the ladders built below, so BuyPx
                    // equals the first entry added to BidGrd and SalePx equals the first entry
                    // added to OfferGrp.
                    para.BuyAmount=mRspQryDepthMarketData.BidVolume1;
                    para.BuyPx=mRspQryDepthMarketData.BidPrice1;
                    para.SaleAmount=mRspQryDepthMarketData.AskVolume1;
                    para.SalePx=mRspQryDepthMarketData.AskPrice1;

                    // Each level becomes one FiveRangeHQ, added in level order 1 to 5.
                    // EntrustCount and TotalEntrustAmount both take that level's volume through a
                    // uint cast, so a volume of 300 gives 300 in both.
                    var fRangHq1 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                    fRangHq1.EntrustPx=mRspQryDepthMarketData.BidPrice1;
                    fRangHq1.EntrustCount =(uint)mRspQryDepthMarketData.BidVolume1;
                    fRangHq1.TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume1;
                    para.BidGrd.Add(fRangHq1);

                    var fRangHq2 = new FiveRangeHQ();
                    fRangHq2.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.BidVolume2;
                    fRangHq2.EntrustCount=(uint)mRspQryDepthMarketData.BidVolume2;
                    fRangHq2.EntrustPx=mRspQryDepthMarketData.BidPrice2;
                    para.BidGrd.Add(fRangHq2);

                    var fRangHq3 = new FiveRangeHQ();
                    fRangHq3.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.BidVolume3;
                    fRangHq3.EntrustCount=(uint)mRspQryDepthMarketData.BidVolume3;
                    fRangHq3.EntrustPx=mRspQryDepthMarketData.BidPrice3;
                    para.BidGrd.Add(fRangHq3);

                    var fRangHq4 = new FiveRangeHQ();
                    fRangHq4.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.BidVolume4;
                    fRangHq4.EntrustCount=(uint)mRspQryDepthMarketData.BidVolume4;
                    fRangHq4.EntrustPx=mRspQryDepthMarketData.BidPrice4;
                    para.BidGrd.Add(fRangHq4);

                    var fRangHq5 = new FiveRangeHQ();
                    fRangHq5.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.BidVolume5;
                    fRangHq5.EntrustCount=(uint)mRspQryDepthMarketData.BidVolume5;
                    fRangHq5.EntrustPx=mRspQryDepthMarketData.BidPrice5;
                    para.BidGrd.Add(fRangHq5);

                    // Ask levels fill OfferGrp the same way. Both lists gain exactly five entries
                    // per call, whatever the depth values are, zeros included, so consumers cannot
                    // use the list length to tell how many levels are actually quoted.
                    var fOfferGrp1 = new FiveRangeHQ();
                    fOfferGrp1.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.AskVolume1;
                    fOfferGrp1.EntrustCount=(uint)mRspQryDepthMarketData.AskVolume1;
                    fOfferGrp1.EntrustPx=mRspQryDepthMarketData.AskPrice1;
                    para.OfferGrp.Add(fOfferGrp1);

                    var fOfferGrp2 = new FiveRangeHQ();
                    fOfferGrp2.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.AskVolume2;
                    fOfferGrp2.EntrustCount=(uint)mRspQryDepthMarketData.AskVolume2;
                    fOfferGrp2.EntrustPx=mRspQryDepthMarketData.AskPrice2;
                    para.OfferGrp.Add(fOfferGrp2);

                    var fOfferGrp3 = new FiveRangeHQ();
                    fOfferGrp3.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.AskVolume3;
                    fOfferGrp3.EntrustCount=(uint)mRspQryDepthMarketData.AskVolume3;
                    fOfferGrp3.EntrustPx=mRspQryDepthMarketData.AskPrice3;
                    para.OfferGrp.Add(fOfferGrp3);

                    var fOfferGrp4 = new FiveRangeHQ();
                    fOfferGrp4.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.AskVolume4;
                    fOfferGrp4.EntrustCount=(uint)mRspQryDepthMarketData.AskVolume4;
                    fOfferGrp4.EntrustPx=mRspQryDepthMarketData.AskPrice4;
                    para.OfferGrp.Add(fOfferGrp4);

                    var fOfferGrp5 = new FiveRangeHQ();
                    fOfferGrp5.TotalEntrustAmount=(ulong)(uint)mRspQryDepthMarketData.AskVolume5;
                    fOfferGrp5.EntrustCount=(uint)mRspQryDepthMarketData.AskVolume5;
                    fOfferGrp5.EntrustPx=mRspQryDepthMarketData.AskPrice5;
                    para.OfferGrp.Add(fOfferGrp5);

                    // DataTimestamp gets UpdateTime narrowed to uint, while the UpdateTime
                    // property further down keeps the native value, so both forms are available.
                    para.DataTimestamp=(uint)mRspQryDepthMarketData.UpdateTime;
                    para.Code=mRspQryDepthMarketData.InstrumentID;
                    para.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryDepthMarketData.ExchangeID);
                    // The exchange type from ExchangeIdToLocal is adjusted for this snapshot:
                    // MtSHOPT becomes MtSHOPT2 and MtMtError becomes MtSHOPT3. The two checks are
                    // independent, since a value changed by the first cannot match the second.
                    if (para.ExchangeType == MtExchangeType.MtSHOPT)
                    {
                        para.ExchangeType = MtExchangeType.MtSHOPT2;
                    }
                    if (para.ExchangeType == MtExchangeType.MtMtError)
                    {
                        para.ExchangeType = MtExchangeType.MtSHOPT3;
                    }
                    para.LastPx=mRspQryDepthMarketData.LastPrice;
                    para.PrevSettlement=mRspQryDepthMarketData.PreSettlementPrice;
                    para.PreClosePx=mRspQryDepthMarketData.PreClosePrice;
                    para.OpenPx=mRspQryDepthMarketData.OpenPrice;
                    para.HighPx=mRspQryDepthMarketData.HighestPrice;
                    para.LowPx=mRspQryDepthMarketData.LowestPrice;
                    para.BusinessAmount=mRspQryDepthMarketData.TradeVolume;
                    para.BusinessBalance=mRspQryDepthMarketData.TradeBalance;
                    para.HoldAmount=(long)mRspQryDepthMarketData.OpenInterest;
                    para.ClosePx=mRspQryDepthMarketData.ClosePrice;
                    para.Settlement=mRspQryDepthMarketData.SettlementPrice;
                    para.UpPx=mRspQryDepthMarketData.UpperLimitPrice;
                    para.DownPx=mRspQryDepthMarketData.LowerLimitPrice;
                    para.AvgPx=mRspQryDepthMarketData.AveragePrice;
                    para.PrevAmount=(long)mRspQryDepthMarketData.PreOpenInterest;
                    para.PreDelta=mRspQryDepthMarketData.PreDelta;
                    para.CurrDelta=mRspQryDepthMarketData.CurrDelta;
                    para.UpdateTime=mRspQryDepthMarketData.UpdateTime;
                    // TradeStatus holds the string form of InstrumentTradeStatus.
                    // OnRspQryInstrument fills the same property from TradingFlag instead, so its
                    // meaning depends on which response produced the snapshot.
                    para.TradeStatus=mRspQryDepthMarketData.InstrumentTradeStatus.ToString();
                    para.OpenRestriction=mRspQryDepthMarketData.OpenRestriction;
                }

                (pop.callback as Action<DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 行权查询响应
        /// </summary>
        public void OnRspQryExercise(TALBERIAExerciseField mRspQryExercise, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // Uses RspExpireSerialQry, the same type the ExerciseRtn push sends, so one consumer
            // can handle both. Here PositionDirection is set to a space and ErrorMsg is left
            // unset, while the push sets ErrorMsg and leaves PositionDirection alone.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspExpireSerialQry para = new RspExpireSerialQry();
                if(mRspQryExercise!=null){
                    para.AccountID=mRspQryExercise.AccountID;
                    para.ExchangeID = Util.ExchangeIdToLocal(mRspQryExercise.ExchangeID);
                    para.ExerciseOrderSysID=mRspQryExercise.ExerciseOrderSysID;
                    para.ExerciseRef=mRspQryExercise.ExerciseRef;
                    para.ExerciseType=mRspQryExercise.ExerciseType;
                    para.HedgeType=mRspQryExercise.HedgeType;
                    para.InsertDate=mRspQryExercise.InsertDate;
                    para.InsertTime=mRspQryExercise.InsertTime;
                    para.InstrumentID=mRspQryExercise.InstrumentID;
                    para.OrderVolume=mRspQryExercise.OrderVolume;
                    para.OrderSource=mRspQryExercise.OrderSource;
                    para.OrderStatus=mRspQryExercise.OrderStatus;
                    para.SessionID=mRspQryExercise.SessionID;
                    para.UnderlyingInstrID=mRspQryExercise.UnderlyingInstrID;
                    para.PositionDirection=' ';
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspExpireSerialQry, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 组合持仓可用数量查询响应
        /// </summary>
        public void OnRspQryCombVolume(TALBERIARspQryCombVolumeField mRspQryCombVolume, TALBERIARspInfoField mRspInfo,
            int nRequestID,
            bool bIsLast)
        {
            // MaxOrderVolumeUnit is copied unchanged. No unit conversion happens here, so callers
            // read it in the native unit.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryCombVolumeField para = new RspQryCombVolumeField();
                if(mRspQryCombVolume!=null){
                    para.AccountID=mRspQryCombVolume.AccountID;
                    para.ExchangeID = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryCombVolume.ExchangeID);
                    para.InstrumentID=mRspQryCombVolume.InstrumentID;
                    para.CombStrategyID=mRspQryCombVolume.CombStrategyID;
                    para.CombPositionID=mRspQryCombVolume.CombPositionID;
                    para.CombDirection=mRspQryCombVolume.CombDirection;
                    para.MaxOrderVolumeUnit=mRspQryCombVolume.MaxOrderVolumeUnit;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspQryCombVolumeField, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 行权后持仓查询响应
        /// </summary>
        public void OnRspQryExerciseAssign(TALBERIARspQryExerciseAssignField mRspQryExerciseAssign,
            TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // The error fields and RequestID are filled first and the record's fields only when
            // the record is present. A null record therefore still gives a result that carries
            // only the error data.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryExerciseAssignField para = new RspQryExerciseAssignField();
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                if(mRspQryExerciseAssign!=null){
                    para.AccountID = mRspQryExerciseAssign.AccountID;
                    para.DeliveryVolume = mRspQryExerciseAssign.DeliveryVolume;
                    para.ExchangeID = Util.ExchangeIdToLocal(mRspQryExerciseAssign.ExchangeID);
                    para.ExerciseFrozenBalance = mRspQryExerciseAssign.ExerciseFrozenBalance;
                    para.ExercisePrice = mRspQryExerciseAssign.ExercisePrice;
                    para.ExerciseVolume = mRspQryExerciseAssign.ExerciseVolume;
                    para.InstrumentID = mRspQryExerciseAssign.InstrumentID;
                    para.OptionsType = mRspQryExerciseAssign.OptionsType;
                    para.PositionType = mRspQryExerciseAssign.PositionType;
                    para.SettlementBalance = mRspQryExerciseAssign.SettlementBalance;
                    para.UnderlyingInstrID = mRspQryExerciseAssign.UnderlyingInstrID;
                }
                
                (pop.callback as Action<DataModel.Rsponse.RspQryExerciseAssignField, bool>)?.Invoke(para, bIsLast);

            }
        }

        /// <summary>
        /// 查询保证金率响应
        /// </summary>
        public void OnRspQryInstrument(TALBERIARspQryInstrumentField mRspQryInstrument, TALBERIARspInfoField mRspInfo,
            int nRequestID,
            bool bIsLast)
        {
            // Contract data is mapped into RspQryHQSnapshot, the same type OnRspQryDepthMarketData
            // returns, but filled with static fields: names, exercise and delivery dates,
            // multiplier, tick size and order-size limits. TickSize, ExePrice, ExeDate,
            // UnderlyingCode and OptionsType are written twice from the same sources, so the later
            // writes are the ones that count.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot para = new RspQryHQSnapshot();

                if(mRspQryInstrument!=null){
                    para.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(mRspQryInstrument.ExchangeID);
                    para.Code=mRspQryInstrument.InstrumentID;
                    para.CodeName=mRspQryInstrument.InstrumentName;
                    para.CodeEngName=mRspQryInstrument.InstrumentEngName;
                    para.ExePrice=mRspQryInstrument.ExercisePrice;
                    para.ExeDate=mRspQryInstrument.ExpireDate;
                    para.ExeBeginDate=mRspQryInstrument.BeginExerciseDate;
                    para.ExeEndDate=mRspQryInstrument.EndExerciseDate;
                    para.StartDeliverDate=mRspQryInstrument.BeginDeliveryDate;
                    para.EndDeliverDate=mRspQryInstrument.EndDeliveryDate;
                    para.ContractUnit=mRspQryInstrument.VolumeMultiple;
                    para.TickSize=mRspQryInstrument.PriceTick;
                    para.OptionsType=mRspQryInstrument.OptionsType;
                    para.UnderlyingCode=mRspQryInstrument.UnderlyingInstrID;
                    // A zero ProductType from the native record is stored as '7'; any other value
                    // passes through. The status check and the name parsing below both test
                    // para.ProductType, so they see the substituted value.
                    para.ProductType = (mRspQryInstrument.ProductType == 0) ? '7' : mRspQryInstrument.ProductType;
                    // 合约信息状态进行判断，若状态非【M】正常则打印告警日志
                    if (para.ProductType == '7' && !string.IsNullOrEmpty(mRspQryInstrument.InstrumentEngName)
                        && mRspQryInstrument.InstrumentEngName.Length > 12)
                    {
                        // The status character is index 11 of the upper-cased English name, which
                        // is why 'm' and 'M' count the same. The Length > 12 test requires at
                        // least 13 characters, so a name of exactly 12 characters is skipped even
                        // though index 11 exists.
                        char updateStatus = mRspQryInstrument.InstrumentEngName.ToUpper()[11];
                        para.OptionUpdatedStatus = updateStatus;
                        if (updateStatus != 'M')
                        {
                            // The message comes from the OPTION_UPDATE_STATUS_MSG resource,
                            // formatted with the instrument id, name and status character.
                            // OptionUpdatedStatus keeps the character whether or not a warning is
                            // logged.
                            NLogger.LogBusiWarn(
                                string.Format(Prironor.Common.Utilities.ResourceUtility.LoadString("OPTION_UPDATE_STATUS_MSG"),
                                    mRspQryInstrument.InstrumentID, mRspQryInstrument.InstrumentName, updateStatus), "");
                        }
                    }
                    // 当数据产品为期权时
                    if (para.ProductType == '7' || para.ProductType == '2')
                    {
                        // para.CodeName comes from InstrumentName, so a null name throws
                        // NullReferenceException at IndexOf inside this branch.
                        string optionsName, currMonth;
                        // 标的与月份及认购/认沽
                        if (para.CodeName.IndexOf("购") != -1)
                        {
                            // For example, CodeName "ABC购3月1000" splits on 购 into "ABC" and
                            // "3月1000". Splitting the second part on 月 keeps "3", and appending 月
                            // again gives CurrMonth "3月", with UnderlyingCodeName "ABC". A tail
                            // without 月, such as "X", still becomes "X月". If 购 appears twice, only
                            // the text between its first two occurrences is used.
                            string[] item = para.CodeName.Split('购');
                            currMonth = item[1];
                            currMonth = currMonth.Split('月')[0] + "月";
                            para.CurrMonth = currMonth;
                            para.UnderlyingCodeName = item[0];
                        }
                        else if (para.CodeName.IndexOf("沽") != -1)
                        {
                            // Same split, but on 沽, and this branch also sets BuyOrSale to "沽".
                            // The 购 branch leaves BuyOrSale as created. A name containing both
                            // characters takes the 购 branch, because that test comes first.
                            string[] item = para.CodeName.Split('沽');
                            currMonth = item[1];
                            currMonth = currMonth.Split('月')[0] + "月";
                            para.CurrMonth = currMonth;
                            para.BuyOrSale = "沽";
                            para.UnderlyingCodeName = item[0];
                        }
                    }

                    // A null, empty or whitespace-only ProductID falls back to the underlying
                    // instrument id, so HqTypeCode is filled whenever either id is present.
                    para.HqTypeCode=string.IsNullOrWhiteSpace(mRspQryInstrument.ProductID)
                        ? mRspQryInstrument.UnderlyingInstrID
                        : mRspQryInstrument.ProductID;
                    para.MaxMarketAmount = (int)mRspQryInstrument.MaxMarketOrderVolume;
                    para.MinMarketAmount = (int)mRspQryInstrument.MinMarketOrderVolume;
                    para.MaxLimitedAmount = (int)mRspQryInstrument.MaxLimitOrderVolume;
                    // A zero MinLimitOrderVolume becomes 1, so the limit-order minimum is never 0:
                    // 0 gives 1, 10 stays 10. The market-order minimum just above gets no such
                    // substitution.
                    para.MinLimitedAmount = (int)mRspQryInstrument.MinLimitOrderVolume == 0 ? 1 : (int)mRspQryInstrument.MinLimitOrderVolume;
                    para.TickSize = mRspQryInstrument.PriceTick;
                    // PriceStep and TickSize both carry PriceTick, so code reading either property
                    // gets the same step.
                    para.PriceStep = mRspQryInstrument.PriceTick;
                    para.UnderlyingCode = mRspQryInstrument.UnderlyingInstrID;
                    para.ExePrice = mRspQryInstrument.ExercisePrice;
                    para.ReportFlag = mRspQryInstrument.TradingFlag;
                    para.MarketDate = mRspQryInstrument.MarketDate;
                    para.ExeDate = mRspQryInstrument.ExpireDate;
                    // TradeStatus here is TradingFlag as text, the same flag that is also stored
                    // as ReportFlag.
                    para.TradeStatus=mRspQryInstrument.TradingFlag.ToString();
                    para.OptionsType=mRspQryInstrument.OptionsType;
                }

                (pop.callback as Action<DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 锁定持仓查询响应
        /// </summary>
        public void OnRspQryLock(TALBERIALockField mRspQryLock, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // Maps the lock record onto RspQryLockField, the type the LockRtn push also uses. In
            // both places InsertTime becomes LockTime and OrderVolume becomes LockVolume, so query
            // rows and pushes can be merged directly.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryLockField para = new RspQryLockField();
                if(mRspQryLock!=null){
                    para.AccountID = mRspQryLock.AccountID;
                    para.ErrorMsg = mRspQryLock.ErrorMsg;
                    para.ExchangeID = Util.ExchangeIdToLocal(mRspQryLock.ExchangeID);
                    para.LockOrderSysID = mRspQryLock.LockOrderSysID;
                    para.LockTime = mRspQryLock.InsertTime;
                    para.LockType = mRspQryLock.LockType;
                    para.LockVolume = mRspQryLock.OrderVolume;
                    para.OrderSource = mRspQryLock.OrderSource;
                    para.OrderStatus = mRspQryLock.OrderStatus;
                    para.TradingDay = mRspQryLock.TradingDay;
                    para.UnderlyingInstrID = mRspQryLock.UnderlyingInstrID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspQryLockField, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 保证金查询响应
        /// </summary>
        public void OnRspQryMargin(TALBERIARspQryMarginField mRspQryMargin, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // Like the commission handler, one margin record gives two results. The first has
            // EntrustBs '1' with the long margin and ratio, the second EntrustBs '2' with the
            // short ones, and both share RequestID and bIsLast. The account id is stored in
            // TradeUnit.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspFutuQryMarginInfo para = new RspFutuQryMarginInfo();
                if (mRspQryMargin != null)
                {
                    para.TradeUnit = mRspQryMargin.AccountID;
                    para.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
                    para.FutuCode = mRspQryMargin.InstrumentID;
                    para.EntrustBs = '1';
                    para.HedgeType = mRspQryMargin.HedgeType;
                    para.OpenMargin = mRspQryMargin.LongMargin;
                    para.OpenRatio = mRspQryMargin.LongMarginRatio;
                }

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspFutuQryMarginInfo, bool>)?.Invoke(para, bIsLast);

                //空头
                Prironor.DataModel.Rsponse.RspFutuQryMarginInfo para1 = new RspFutuQryMarginInfo();
                // With a null record both results are still delivered, each carrying only the
                // error fields and RequestID.
                if (mRspQryMargin != null)
                {
                    para1.TradeUnit = mRspQryMargin.AccountID;
                    para1.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
                    para1.FutuCode = mRspQryMargin.InstrumentID;
                    para1.EntrustBs = '2';
                    para1.HedgeType = mRspQryMargin.HedgeType;
                    para1.OpenMargin = mRspQryMargin.ShortMargin;
                    para1.OpenRatio = mRspQryMargin.ShortMarginRatio;
                }
                para1.ErrorNo = mRspInfo.ErrorID;
                para1.ErrorInfo = mRspInfo.ErrorMsg;
                para1.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspFutuQryMarginInfo, bool>)?.Invoke(para1, bIsLast);
            }
        }

        /// <summary>
        /// 委托查询响应
        /// </summary>
        public void OnRspQryOrder(TALBERIAOrderField mRspQryOrder, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // Each order row reaches the callback on its own, with bIsLast passed through, so a
            // list query arrives as a series of calls.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryOrder para = new RspQryOrder();
                if(mRspQryOrder!=null){
                    para.FundAccount = mRspQryOrder.AccountID;
                    para.ConfirmId = mRspQryOrder.OrderSysID;
                    int temp=0;
                    // A failed TryParse leaves temp at 0, so a non-numeric or out-of-range
                    // BrokerOrderID gives EntrustNo 0. OrderSysID is kept as text in ConfirmId
                    // either way.
                    int.TryParse(mRspQryOrder.BrokerOrderID, out temp);
                    para.EntrustNo=temp;
                    para.SessionNo = mRspQryOrder.SessionID;
                    para.EntrustReference = mRspQryOrder.OrderRef;
                    para.ExchangeType = Util.ExchangeIdToLocal(mRspQryOrder.ExchangeID);
                    para.EntrustCode = mRspQryOrder.InstrumentID;
                    para.EntrustBs = mRspQryOrder.Direction;
                    para.EntrustKp = mRspQryOrder.OffsetFlag;
                    // A zero HedgeType is shown as '-'; any other value passes through unchanged.
                    para.Hedge = mRspQryOrder.HedgeType == 0 ? '-' : mRspQryOrder.HedgeType;
                    para.EntrustPrice = mRspQryOrder.OrderPrice;
                    para.EntrustAmount=(int)mRspQryOrder.OrderVolume;
                    para.EntrustStatus = mRspQryOrder.OrderStatus;
                    para.BusinessAmount = (int)mRspQryOrder.TradeVolume;
                    para.WithdrawAmount=(int)mRspQryOrder.CancelVolume;
                    // The volume still open on the book is order volume minus traded minus
                    // cancelled, for example 10 - 3 - 2 = 5. The subtraction happens in the native
                    // type before the int cast.
                    para.GuadanAmount=(int)(mRspQryOrder.OrderVolume-mRspQryOrder.TradeVolume-mRspQryOrder.CancelVolume);
                    para.BusinessPrice=mRspQryOrder.TradePrice;
                    para.InitDate = mRspQryOrder.TradingDay;
                    para.EntrustTime = mRspQryOrder.InsertTime;
                    para.OrderCommand = mRspQryOrder.OrderCommand;
                    para.FexMinVolume=(int)mRspQryOrder.MinVolume;
                    para.SpringPrice=mRspQryOrder.SpringPrice;
                    para.WeaveType=mRspQryOrder.SwapOrderFlag;
                    para.ForcecloseReason=mRspQryOrder.ForceCloseReason;
                    para.UnderlyingCode=mRspQryOrder.UnderlyingInstrID;
                    para.CombPositionID= mRspQryOrder.CombPositionID;
                    para.ErrorMessage = mRspQryOrder.ErrorMsg;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                // UserInfo is attached to every order row, so each row carries the account and
                // session data filled in at login.
                para.UserInfo = UserInfo;

                (pop.callback as Action<DataModel.Rsponse.RspQryOrder, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 合约持仓查询响应
        /// </summary>
        public void OnRspQryPosition(TALBERIARspQryPositionField mRspQryPosition, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            // Position volumes are narrowed to int: YdPositionVolume goes to BeginAmount,
            // PositionVolume to HoldAmount, AvailablePositionVolume to EnableAmount,
            // TodayAvailablePositionVolume to RealEnableAmount and TodayPositionVolume to
            // CurrentAmount.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryHold para = new RspQryHold();
                if(mRspQryPosition!=null){
                    para.FundAccount = mRspQryPosition.AccountID;
                    para.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
                    para.EntrustCode = mRspQryPosition.InstrumentID;
                    para.EntrustBs=mRspQryPosition.Direction;
                    para.BeginAmount = (int)mRspQryPosition.YdPositionVolume;
                    para.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
                    para.HoldAmount = (int)mRspQryPosition.PositionVolume;
                    para.EnableAmount = (int)mRspQryPosition.AvailablePositionVolume;
                    para.RealEnableAmount = (int)mRspQryPosition.TodayAvailablePositionVolume;
                    para.CurrentAmount = (int)mRspQryPosition.TodayPositionVolume;
                    para.EntrustBs = mRspQryPosition.Direction;
                    // EntrustKp is set to '\0' on every position row, and Direction is written to
                    // both EntrustBs and HoldType, so callers can read either property.
                    para.EntrustKp = '\0';
                    para.CostBalace = mRspQryPosition.PositionCost;
                    para.OpenCost = mRspQryPosition.OpenCost;
                    para.HoldIncomeFloat = mRspQryPosition.PositionProfit;
                    para.MarketValue = mRspQryPosition.OptionsMarketValue;
                    para.HoldMargin = mRspQryPosition.PositionMargin;
                    para.Hedge = mRspQryPosition.HedgeType;
                    para.HoldType = mRspQryPosition.Direction;
                    para.UnderlyingCode=mRspQryPosition.UnderlyingInstrID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;

                (pop.callback as Action<DataModel.Rsponse.RspQryHold, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 组合和原始持仓查询响应
        /// </summary>
        public void OnRspQryPositionCombineDetail(TALBERIARspQryPositionCombineDetailField mRspQryPositionCombineDetail,
            TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // TotalCombVolume and TotalSplitVolume are copied as given. Neither is derived from
            // the other or from the position volumes.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryPositionCombineDetailField para = new RspQryPositionCombineDetailField();
                if(mRspQryPositionCombineDetail!=null){
                   para.AccountID=mRspQryPositionCombineDetail.AccountID;
                   para.CombPositionID=mRspQryPositionCombineDetail.CombPositionID;
                   para.ExchangeID = Util.ExchangeIdToLocal(mRspQryPositionCombineDetail.ExchangeID);
                   para.InstrumentID=mRspQryPositionCombineDetail.InstrumentID;
                   para.CombStrategyID=mRspQryPositionCombineDetail.CombStrategyID;
                   para.HedgeType=mRspQryPositionCombineDetail.HedgeType;
                   para.Direction=mRspQryPositionCombineDetail.Direction;
                   para.YdPositionVolume=mRspQryPositionCombineDetail.YdPositionVolume;
                   para.AvailablePositionVolume=mRspQryPositionCombineDetail.AvailablePositionVolume;
                   para.TotalCombVolume=mRspQryPositionCombineDetail.TotalCombVolume;
                   para.TotalSplitVolume=mRspQryPositionCombineDetail.TotalSplitVolume;
                   para.PositionMargin=mRspQryPositionCombineDetail.PositionMargin;
                   para.OpenDate=mRspQryPositionCombineDetail.OpenDate;
               }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspQryPositionCombineDetailField, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 合约明查询响应
        /// </summary>
        public void OnRspQryPositionDetail(TALBERIARspQryPositionDetailField mRspQryPositionDetail, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // TradeID becomes BusinessId and LegID becomes FutulegNo (narrowed to int), so a
            // callback can tie each detail row to its trade and leg. TodayCloseVolume goes to
            // DropAmount.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspFutuQryHoldDetail para = new RspFutuQryHoldDetail();
                if(mRspQryPositionDetail!=null){
                     para.FundAccount=mRspQryPositionDetail.AccountID;              
                     para.BusinessId=mRspQryPositionDetail.TradeID;
                     para.OpenDate=mRspQryPositionDetail.OpenDate;                   
                     para.ExchangeType = Util.ExchangeIdToLocal(mRspQryPositionDetail.ExchangeID);                    
                     para.FutuCode=mRspQryPositionDetail.InstrumentID; 
                     para.EntrustBs=mRspQryPositionDetail.Direction;                   
                     para.HedgeType=mRspQryPositionDetail.HedgeType; 
                     para.BusinessAmount =(int)mRspQryPositionDetail.TradeVolume;             
                     para.FutuOpenPrice=mRspQryPositionDetail.PositionPrice;               
                     para.DropAmount = (int)mRspQryPositionDetail.TodayCloseVolume;
                     para.ArbitholdId = mRspQryPositionDetail.ArbitragePositionID;
                     para.FutulegNo = (int)mRspQryPositionDetail.LegID;
                     para.ArbitholdId = mRspQryPositionDetail.ArbitragePositionID;
                }
                
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspFutuQryHoldDetail, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 系统参数查询响应
        /// </summary>
        public void OnRspQrySysConfig(TALBERIARspQrySysConfigField mRspQrySysConfig, TALBERIARspInfoField mRspInfo,
            int nRequestID,
            bool bIsLast)
        {
            // Each config row gives a ConfigNo narrowed to int and its ConfigValue stored in
            // ConfigStatus. The callback receives one row per call, with bIsLast forwarded.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspFutuSysConfigQry para = new RspFutuSysConfigQry();
                if(mRspQrySysConfig!=null){
                    para.ConfigNo = (int)mRspQrySysConfig.ConfigNo;
                    para.ConfigStatus=mRspQrySysConfig.ConfigValue;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspFutuSysConfigQry, bool>)?.Invoke(para, bIsLast);


            }
        }

        /// <summary>
        /// 成交查询响应
        /// </summary>
        public void OnRspQryTrade(TALBERIATradeField mRspQryTrade, TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // Follows the same TryParse rule as order rows: BrokerOrderID "500" gives EntrustNo
            // 500, and an empty string gives 0.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryBusiness para = new RspQryBusiness();
                if(mRspQryTrade!=null){
                    para.FundAccount = mRspQryTrade.AccountID;
                    para.BusinessId = mRspQryTrade.TradeID;
                    int ts = 0;
                    int.TryParse(mRspQryTrade.BrokerOrderID, out ts);
                    para.EntrustNo=ts;
                    para.SessionNo = mRspQryTrade.SessionID;
                    para.EntrustReference = mRspQryTrade.OrderRef;
                    para.ExchangeType = Util.ExchangeIdToLocal(mRspQryTrade.ExchangeID);
                    para.EntrustCode = mRspQryTrade.InstrumentID;
                    para.EntrustBs = mRspQryTrade.Direction;
                    para.EntrustKp = mRspQryTrade.OffsetFlag;
                    para.HedgeType = mRspQryTrade.HedgeType;
                    para.BusinessAmount = (int)mRspQryTrade.TradeVolume;
                    para.BusinessPrice = mRspQryTrade.TradePrice;
                    para.InitDate = mRspQryTrade.TradingDay;
                    para.BusinessTime = mRspQryTrade.TradeTime;
                    para.CombPositionID=mRspQryTrade.CombPositionID;
                }
                    para.ErrorNo = mRspInfo.ErrorID;
                    para.ErrorInfo = mRspInfo.ErrorMsg;
                    para.RequestID = (int)pop.param;
                    // UserInfo is attached after the error fields, so every trade row carries the
                    // login data just like the order rows.
                    para.UserInfo = UserInfo;

                    (pop.callback as Action<DataModel.Rsponse.RspQryBusiness, bool>)?.Invoke(para, bIsLast);
                
            }
        }

        /// <summary>
        /// 资金参数查询响应
        /// </summary>
        public void OnRspQryTradingAccount(TALBERIARspQryTradingAccountField mRspQryTradingAccount, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                // The result type depends on UserInfo.SysType. SysSpeedFutu gets RspFutuQryFund
                // with renamed fields, and any other type gets SpeedRspQryTradingAccountField with
                // the native names. The callback must be registered with the delegate type that
                // matches the account's SysType, otherwise the as cast gives null and nothing is
                // delivered.
                if (UserInfo.SysType == SystemType.SysSpeedFutu)
                {
                    Prironor.DataModel.Rsponse.RspFutuQryFund para = new RspFutuQryFund();
                    if(mRspQryTradingAccount!=null){ 
                        para.FundAccount = mRspQryTradingAccount.AccountID;
                        para.BeginBalance = mRspQryTradingAccount.YdBalance;
                        para.BeginHoldMargin = mRspQryTradingAccount.YdPositionMargin;
                        para.BeginEquityBalance = mRspQryTradingAccount.YdFundEquity;
                        para.EquityBalance = mRspQryTradingAccount.FundEquity;
                        para.DynaMarketValue = mRspQryTradingAccount.OptionsMarketValue;
                        para.MarketBalance = mRspQryTradingAccount.Equity;
                        para.EnableBalance = mRspQryTradingAccount.AvailableBalance;
                        para.FetchBalance = mRspQryTradingAccount.WithdrawBalance;
                        para.HoldMargin = mRspQryTradingAccount.Margin;
                        para.CurrEntrustMargin = mRspQryTradingAccount.FrozenMargin;
                        para.ClientRiskRate = mRspQryTradingAccount.RiskDegree;
                        // PreEntrustBalance is the total frozen amount: FrozenMargin +
                        // FrozenPremium + FrozenCommission, for example 100 + 20 + 5 = 125. The
                        // three parts are also stored separately below.
                        para.PreEntrustBalance = mRspQryTradingAccount.FrozenMargin + mRspQryTradingAccount.FrozenPremium +
                                                     mRspQryTradingAccount.FrozenCommission;
                        para.FrozenMargin = mRspQryTradingAccount.FrozenMargin;
                        para.FrozenPremium = mRspQryTradingAccount.FrozenPremium;
                        para.FrozenCommission = mRspQryTradingAccount.FrozenCommission;
                        para.Premium = mRspQryTradingAccount.Premium;
                        para.BusinessFare = mRspQryTradingAccount.Commission;
                        para.DropIncome = mRspQryTradingAccount.CloseProfit;
                        para.HoldIncome = mRspQryTradingAccount.PositionProfit;
                        para.DropIncomeFloat = mRspQryTradingAccount.CloseProfitByDate;
                        para.HoldIncomeFloat = mRspQryTradingAccount.PositionProfitByDate;
                        para.InBalance = mRspQryTradingAccount.Deposit;
                        para.OutBalance = mRspQryTradingAccount.Withdraw;
                        para.InImpawnBalance = mRspQryTradingAccount.FundMortgage;
                        para.FutuImpawnBalance = mRspQryTradingAccount.WarrantMortgage;
                        para.FrozenBalance = mRspQryTradingAccount.FrozenBalance;
                        para.UnFrozenBalance = mRspQryTradingAccount.UnFrozenBalance;
                        // CurrencyID is cast to char and turned into a one-character string here.
                        // The other branch stores CurrencyID in MoneyType without conversion.
                        para.MoneyType = ((char)mRspQryTradingAccount.CurrencyID).ToString();
                    }

                    (pop.callback as Action<DataModel.Rsponse.RspFutuQryFund, bool>)?.Invoke(para, bIsLast);
                }
                else
                {
                    // The field names follow the native record one for one and include
                    // HedgeRiskDegree, which the SysSpeedFutu branch does not carry.
                    Prironor.DataModel.Rsponse.SpeedRspQryTradingAccountField para = new SpeedRspQryTradingAccountField();
                    if(mRspQryTradingAccount!=null){
                        para.AccountID = mRspQryTradingAccount.AccountID;
                        para.YdFundEquity = mRspQryTradingAccount.YdFundEquity;
                        para.FundEquity = mRspQryTradingAccount.FundEquity;
                        para.OptionsMarketValue = mRspQryTradingAccount.OptionsMarketValue;
                        para.Equity = mRspQryTradingAccount.Equity;
                        para.AvailableBalance = mRspQryTradingAccount.AvailableBalance;
                        para.WithdrawBalance = mRspQryTradingAccount.WithdrawBalance;
                        para.Margin = mRspQryTradingAccount.Margin;
                        para.RiskDegree = mRspQryTradingAccount.RiskDegree;
                        para.Premium = mRspQryTradingAccount.Premium;
                        para.Commission = mRspQryTradingAccount.Commission;
                        para.FrozenMargin = mRspQryTradingAccount.FrozenMargin;
                        para.FrozenPremium = mRspQryTradingAccount.FrozenPremium;
                        para.FrozenCommission = mRspQryTradingAccount.FrozenCommission;
                        para.CloseProfit = mRspQryTradingAccount.CloseProfit;
                        para.PositionProfit = mRspQryTradingAccount.PositionProfit;
                        para.CloseProfitByDate = mRspQryTradingAccount.CloseProfitByDate;
                        para.PositionProfitByDate = mRspQryTradingAccount.PositionProfitByDate;
                        para.Deposit = mRspQryTradingAccount.Deposit;
                        para.Withdraw = mRspQryTradingAccount.Withdraw;
                        para.FundMortgage = mRspQryTradingAccount.FundMortgage;
                        para.WarrantMortgage = mRspQryTradingAccount.WarrantMortgage;
                        para.FrozenBalance = mRspQryTradingAccount.FrozenBalance;
                        para.UnFrozenBalance = mRspQryTradingAccount.UnFrozenBalance;
                        para.HedgeRiskDegree = mRspQryTradingAccount.HedgeRiskDegree;
                        para.MoneyType = mRspQryTradingAccount.CurrencyID;
                    }

                    para.ErrorNo = mRspInfo.ErrorID;
                    para.ErrorInfo = mRspInfo.ErrorMsg;

                    para.RequestID = (int)pop.param;
                    (pop.callback as Action<DataModel.Rsponse.SpeedRspQryTradingAccountField, bool>)?.Invoke(
                        para, bIsLast);
                }
            }
        }

        /// <summary>
        /// 银行流水查询响应
        /// </summary>
        public void OnRspQryTransfer(TALBERIARspQryTransferField mRspQryTransfer, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // TransferSerialID becomes EntrustNo. Transfer status and source are copied as native
            // codes, and Remarks goes to Remark.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspBanktransferQry para = new RspBanktransferQry();
                if(mRspQryTransfer!=null){
                     para.EntrustNo = mRspQryTransfer.TransferSerialID;
                     para.BankNo = mRspQryTransfer.BankID;
                     para.BankName = mRspQryTransfer.BankName;
                     para.TransName = mRspQryTransfer.BusinessName;
                     para.OccurBalance = mRspQryTransfer.OccurBalance;
                     para.EntrustTime = mRspQryTransfer.TransferTime;
                     para.BktransStatus = mRspQryTransfer.TransferStatus;
                     para.SourceFlag = mRspQryTransfer.TransferSource;
                     para.Remark = mRspQryTransfer.Remarks;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID=(int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspBanktransferQry, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 银期账号查询响应
        /// </summary>
        public void OnRspQueryBankAccount(TALBERIARspQueryBankAccountField mRspQueryBankAccount,
            TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // Only the bank id, bank name and bank account id are taken from the record.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspClientBankacctQry para = new RspClientBankacctQry();
                if(mRspQueryBankAccount!=null){
                    para.BankNo = mRspQueryBankAccount.BankID;
                    para.BankName = mRspQueryBankAccount.BankName;
                    para.BankAccount = mRspQueryBankAccount.BankAccountID;
                }

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspClientBankacctQry, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 期商银期查询余额响应
        /// </summary>
        public void OnRspQueryBankBalance(TALBERIARspQueryBankBalanceField mRspQueryBankBalance,
            TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            // Only TransferSerialID is copied, into SerialNo. The result carries just that serial
            // number and the error data.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspamtQry para = new RspamtQry();
                if(mRspQueryBankBalance!=null){
                    para.SerialNo = mRspQueryBankBalance.TransferSerialID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspamtQry, bool>)?.Invoke(para, bIsLast);
            }
        }

        /// <summary>
        /// 期商市场行情查询响应（账单查询）
        /// </summary>
        public void OnRspQueryBillContent(TALBERIARspQueryBillContentField mRspQueryBillContent, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
            
            // Each call passes its BillContent block unchanged in CheckTabData, and bIsLast is
            // forwarded, so a callback can collect blocks until it becomes true.
            var pop = Container?.GetOnReceivedCallbackHandler (nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspBillInfoQry para = new RspBillInfoQry();
                if(mRspQueryBillContent!=null){
                   para.CheckTabData = mRspQueryBillContent.BillContent;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspBillInfoQry, bool>)?.Invoke(para, bIsLast);
                
            }
        }

        /// <summary>
        /// 行权查询响应
        /// </summary>
        public void OnRspQueryExerciseVolume(TALBERIARspQueryExerciseVolumeField mRspQueryExerciseVolume,
            TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            
            var pop = Container?.GetOnReceivedCallbackHandler (nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQueryExerciseVolumeField para = new RspQueryExerciseVolumeField();
                if(mRspQueryExerciseVolume!=null){
                    // MaxOrderVolumeUnit is copied without conversion, and the exchange goes
                    // through ExchangeIdToLocal as in the other handlers.
                    para.AccountID = mRspQueryExerciseVolume.AccountID;
                    para.MaxOrderVolumeUnit = mRspQueryExerciseVolume.MaxOrderVolumeUnit;
                    para.ExchangeID = Util.ExchangeIdToLocal(mRspQueryExerciseVolume.ExchangeID);
                    para.InstrumentID = mRspQueryExerciseVolume.InstrumentID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;

                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspQueryExerciseVolumeField, bool>)?.Invoke(para, bIsLast);
            }

        }

        /// <summary>
        /// 期权锁定持仓可用数量查询响应
        /// </summary>
        public void OnRspQryLockVolume(TALBERIARspQryLockVolumeField mRspQryLockVolume, TALBERIARspInfoField mRspInfo,
            int nRequestID,
            bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryLockVolumeField para = new RspQryLockVolumeField();
                // A null record still gives a result with error data only. Otherwise
                // AvailablePositionVolume and LockType are copied unchanged for the given
                // underlying.
                if (mRspQryLockVolume!=null)
                {
                    para.AccountID = mRspQryLockVolume.AccountID;
                    para.AvailablePositionVolume = mRspQryLockVolume.AvailablePositionVolume;
                    para.ExchangeID = Util.ExchangeIdToLocal(mRspQryLockVolume.ExchangeID);
                    para.LockType = mRspQryLockVolume.LockType;
                    para.UnderlyingInstrID = mRspQryLockVolume.UnderlyingInstrID;
                }
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspQryLockVolumeField, bool>)?.Invoke(para, bIsLast);

            }
        }


        /// <summary>
        /// 查询最大可报数量响应
        /// </summary>
        public void OnRspQueryMaxOrderVolume(TALBERIARspQueryMaxOrderVolumeField mRspQueryMaxOrderVolume,
            TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // The callback is called with true instead of bIsLast, so it always treats this result
            // as final. MaxOrderVolumeUnit becomes EnableAmount and MaxOrderVolume becomes
            // MaxEntrustAmount, both narrowed to int.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspCheckAmount para = new RspCheckAmount();
                if(mRspQueryMaxOrderVolume!=null){
                    para.EnableAmount=(int)mRspQueryMaxOrderVolume.MaxOrderVolumeUnit;
                    para.MaxEntrustAmount = (int)mRspQueryMaxOrderVolume.MaxOrderVolume;
                    para.CombPositionID=mRspQueryMaxOrderVolume.CombPositionID;
                }
              
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspCheckAmount, bool>)?.Invoke(para, true);
            }
        }

        /// <summary>
        /// 银期转账响应
        /// </summary>
        public void OnRspTransfer(TALBERIARspTransferField mRspTransfer, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspBankTransfer para = new RspBankTransfer();
                // The if has no braces and covers only the next statement; the error fields below
                // are set whether or not the record is null.
                if(mRspTransfer!=null)
                    para.EntrustNo = mRspTransfer.TransferSerialID;

                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                // The callback is started with BeginInvoke and the last flag fixed to true, so it
                // runs asynchronously and this handler returns without waiting. The callback
                // therefore does not run on the native layer's thread.
                para.RequestID = (int)pop.param;
                (pop.callback as Action<DataModel.Rsponse.RspBankTransfer, bool>)?.BeginInvoke(para, true, null, null);

            }
        }


        /// <summary>
        /// 登录系统响应
        /// </summary>
        public void OnRspUserLogin(TALBERIARspUserLoginField mRspUserLogin, TALBERIARspInfoField mRspInfo, int nRequestID,
            bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspLogin para = new  RspLogin();
                // Error data and RequestID are set before the record is checked, so a failed login
                // without a record still reaches the callback, again through BeginInvoke with the
                // last flag fixed to true.
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                // The login data goes to two places: into the result for the callback, and into
                // UserInfo for the later order, trade and fund handlers.
                if(mRspUserLogin!=null){
                    para.AccountContent = mRspUserLogin.AccountID;
                    para.OpEntrustWay = mRspUserLogin.UserApplicationType;
                     para.InitDate = mRspUserLogin.TradingDay;
                    para.LastDate = mRspUserLogin.PreTradingDay;
                     para.AccountName = mRspUserLogin.UserName;
                     para.BranchNo = mRspUserLogin.BranchID;
                    para.TabconfirmFlag = mRspUserLogin.BillConfirmFlag;
                     para.SessionNo = mRspUserLogin.SessionID;

                    //设置用户信息
                    UserInfo.AccountName = mRspUserLogin.UserName;
                    UserInfo.InitDate = mRspUserLogin.TradingDay;
                    UserInfo.LastDate = mRspUserLogin.PreTradingDay;
                    UserInfo.BranchNo = mRspUserLogin.BranchID;
                    UserInfo.SessionID = mRspUserLogin.SessionID;
                    // Init runs only after UserInfo has received its session id, dates and branch,
                    // and before BeginInvoke, so OrderRefMgr is ready before the login callback
                    // starts. It runs on every login response that carries a record, whatever the
                    // error code.
                    Prironor.Common.Utilities.OrderRefMgr.GetInstance().Init(UserInfo);
                }
               
                (pop.callback as Action<RspLogin, bool>)?.BeginInvoke(para, true, null, null);
            }      
        }

        /// <summary>
        /// 用户口令更新响应
        /// </summary>
        public void OnRspUserPasswordUpdate(TALBERIARspUserPasswordUpdateField mRspUserPasswordUpdate,
            TALBERIARspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // No field of mRspUserPasswordUpdate is read. The callback gets only the error number,
            // the text and RequestID, with the last flag fixed to true.
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspClientPwdMod para = new RspClientPwdMod();
                para.ErrorNo = mRspInfo.ErrorID;
                para.ErrorInfo = mRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;

                (pop.callback as Action<DataModel.Rsponse.RspClientPwdMod, bool>)?.Invoke(para, true);
            }
        }

        /// <summary>
        /// 组合下单推送回报
        /// </summary>
        public void OnRtnCombAction(TALBERIACombActionField mRtnCombAction)
        {
            // 组合下单推送回报
            Prironor.DataModel.Rsponse.RspCombActionField para = new RspCombActionField();
            // Push handlers have no request id and never touch Container. The record is
            // dereferenced without a null check, so the native layer must pass a non-null one.
            para.AccountID = mRtnCombAction.AccountID;
            para.CombDirection = mRtnCombAction.CombDirection; // 组合理论方向
            para.CombOrderSysID = mRtnCombAction.CombOrderSysID; // 组合系统编码
            para.CombPositionID = mRtnCombAction.CombPositionID; // 组合持仓编号
            para.Direction = mRtnCombAction.Direction; // 买卖方向
            para.ExchangeID = Util.ExchangeIdToLocal(mRtnCombAction.ExchangeID);// 交易所代码
            para.HedgeType = mRtnCombAction.HedgeType; // 投机套保标志
            /** 插入日期 */
            para.InsertDate = mRtnCombAction.InsertDate;
            para.InsertTime = mRtnCombAction.InsertTime; // 委托时间
            para.InstrumentID = mRtnCombAction.InstrumentID; // 交易合约
            para.OrderSource = mRtnCombAction.OrderSource; // 委托来源
            para.OrderStatus = mRtnCombAction.OrderStatus; // 委托状态
            para.OrderVolume = mRtnCombAction.OrderVolume; // 数量
            para.TradingDay = mRtnCombAction.TradingDay; // 交易日

            // Subscribers run synchronously, one after another, on the thread that delivered the
            // push. An exception in one of them stops the rest and propagates back into the native
            // callback.
            if (CombRtn != null)
            {
                CombRtn(para);
            }
        }

        /// <summary>
        /// 期权行权回报
        /// </summary>
        public void OnRtnExercise(TALBERIAExerciseField mRtnExercise)
        {
            // mRtnExercise must be non-null. The result goes only to ExerciseRtn; with no
            // subscriber it is built and then discarded.
            Prironor.DataModel.Rsponse.RspExpireSerialQry para = new RspExpireSerialQry();
            para.AccountID = mRtnExercise.AccountID;
            para.ErrorMsg = mRtnExercise.ErrorMsg; // 错误消息
            para.ExchangeID = Util.ExchangeIdToLocal(mRtnExercise.ExchangeID);//交易所代码
            para.ExerciseOrderSysID = mRtnExercise.ExerciseOrderSysID; // 行权委托号
            para.ExerciseRef = mRtnExercise.ExerciseRef; // 行权申请编号
            para.ExerciseType = mRtnExercise.ExerciseType; // 行权类型
            para.HedgeType = mRtnExercise.HedgeType; // 投机保值
            para.InsertDate = mRtnExercise.InsertDate; // 插入日期
            para.InsertTime = mRtnExercise.InsertTime; // 委托时间
            para.InstrumentID = mRtnExercise.InstrumentID; // 交易合约
            para.OrderSource = mRtnExercise.OrderSource; // 委托来源
            para.OrderStatus = mRtnExercise.OrderStatus; // 委托状态
            para.OrderVolume = mRtnExercise.OrderVolume; // 数量
            para.SessionID = mRtnExercise.SessionID; // 会话编号
            para.UnderlyingInstrID = mRtnExercise.UnderlyingInstrID; // 行权标的代码

            if (ExerciseRtn != null)
            {
                ExerciseRtn(para);
            }
        }

        /// <summary>
        /// 锁定推送
        /// </summary>
        public void OnRtnLock(TALBERIALockField mRtnLock)
        {
            // 锁定推送
            Prironor.DataModel.Rsponse.RspQryLockField para = new RspQryLockField();

            // Uses the same mapping as OnRspQryLock, but a push has no ErrorNo, ErrorInfo or
            // RequestID to fill.
            para.AccountID = mRtnLock.AccountID;
            para.ErrorMsg = mRtnLock.ErrorMsg; // 错误消息
            para.ExchangeID = Util.ExchangeIdToLocal(mRtnLock.ExchangeID); // 交易所代码
            para.LockOrderSysID = mRtnLock.LockOrderSysID; // 锁定委托号
            para.LockTime = mRtnLock.InsertTime; // 锁定时间
            para.LockType = mRtnLock.LockType; // 锁定类型
            para.LockVolume = mRtnLock.OrderVolume; // 锁定数量
            para.OrderSource = mRtnLock.OrderSource; // 委托来源
            para.OrderStatus = mRtnLock.OrderStatus; // 委托状态
            para.TradingDay = mRtnLock.TradingDay; // 交易日
            para.UnderlyingInstrID = mRtnLock.UnderlyingInstrID; // 行权标的代码
            if (LockRtn != null)
            {
                LockRtn(para);
            }
        }

        /// <summary>
        /// 报单回报
        /// </summary>
        public void OnRtnOrder(TALBERIAOrderField mRtnOrder)
        {
            // 报单回报
            Prironor.DataModel.Rsponse.PushOrderRtn para = new PushOrderRtn();

            // OffsetFlag goes into FuturesDirection here, whereas order query rows put it in
            // EntrustKp, and InstrumentID goes into Code rather than EntrustCode. Consumers that
            // handle both pushes and query rows must read the matching property names.
            para.FundAccount = mRtnOrder.AccountID;
            para.ConfirmId = mRtnOrder.OrderSysID; // 委托系统编码
            int ts=0;
            // A failed parse leaves ts at 0, so an empty or non-numeric BrokerOrderID gives
            // EntrustNo 0, the same rule as in the query handlers.
            int.TryParse(mRtnOrder.BrokerOrderID,out ts);
            para.EntrustNo = ts;  // 委托编号
            para.SessionNo = mRtnOrder.SessionID; // 会话编号
            para.EntrustReference = mRtnOrder.OrderRef; // 报单引用
            para.ExchangeType = Util.ExchangeIdToLocal(mRtnOrder.ExchangeID);//交易所类型
            para.Code = mRtnOrder.InstrumentID; // 交易合约
            para.EntrustBs = mRtnOrder.Direction; // 买卖方向
            para.FuturesDirection = mRtnOrder.OffsetFlag; // 开平方向
            para.HedgeType = mRtnOrder.HedgeType; // 投机套保标志
            para.EntrustPrice = mRtnOrder.OrderPrice; // 委托价格
            para.EntrustAmount = (int)mRtnOrder.OrderVolume; // 数量
            para.EntrustStatus = mRtnOrder.OrderStatus; // 委托状态
            para.BusinessAmount = (int)mRtnOrder.TradeVolume; // 成交数量
            para.WithdrawAmount = (int)mRtnOrder.CancelVolume; // 撤单数量
            para.BusinessPrice = mRtnOrder.TradePrice; // 成交均价
            para.InitDate = mRtnOrder.TradingDay; // 交易日
            para.EntrustTime = mRtnOrder.InsertTime; // 委托时间
            para.ReportTime = mRtnOrder.ReportTime; // 委托确认时间
            para.OrderCommand = mRtnOrder.OrderCommand; // 委托指令
            para.FexMinVolume = (int)mRtnOrder.MinVolume; // 最小成交量
            para.SpringPrice = mRtnOrder.SpringPrice; // 动态深度价格
            para.WeaveType = mRtnOrder.SwapOrderFlag; // 期权互换单标志
            para.ForcedropReason = mRtnOrder.ForceCloseReason; // 强平原因
            para.ErrorMessage = mRtnOrder.ErrorMsg; // 错误消息
            para.CombPositionID = mRtnOrder.CombPositionID; // 组合持仓编号

            // ?.Invoke reads the event field once and then calls each subscriber in order on this
            // thread before returning to the native layer.
            OrderRtn?.Invoke(para);
        }

        /// <summary>
        /// 成交回报
        /// </summary>
        public void OnRtnTrade(TALBERIATradeField mRtnTrade)
        {
            // Carries both the fill (TradeVolume, TradePrice, TradeTime) and the parent order's
            // state (OrderVolume, OrderPrice, TotalTradeVolume, OrderStatus), so a subscriber can
            // update an order from a trade push alone.
            Prironor.DataModel.Rsponse.PushTradeRtn para = new PushTradeRtn();
            para.FundAccount = mRtnTrade.AccountID;
            para.BusinessId = mRtnTrade.TradeID; // 成交编号
            int ts = 0;
            int.TryParse(mRtnTrade.BrokerOrderID,out ts);
            para.EntrustNo = ts; // 委托编号

            para.SessionNo = mRtnTrade.SessionID; // 会话编号
            para.EntrustReference = mRtnTrade.OrderRef; // 报单引用
            para.ExchangeType = Util.ExchangeIdToLocal(mRtnTrade.ExchangeID);//交易所类型
            para.Code = mRtnTrade.InstrumentID; // 交易合约
            para.EntrustBs = mRtnTrade.Direction; // 买卖方向
            para.FuturesDirection = mRtnTrade.OffsetFlag; // 开平方向
            para.HedgeType = mRtnTrade.HedgeType; // 投机套保标志
            para.BusinessAmount = (int)mRtnTrade.TradeVolume; // 成交数量
            para.BusinessPrice = mRtnTrade.TradePrice; // 成交价格
            para.InitDate = mRtnTrade.TradingDay; // 交易日
            para.BusinessTime = mRtnTrade.TradeTime; // 成交时间
            para.CombPositionID = mRtnTrade.CombPositionID; // 组合持仓编号
            para.EntrustAmount = (int)mRtnTrade.OrderVolume; // 委托数量
            para.EntrustPrice = mRtnTrade.OrderPrice; // 委托价格
            // TotalTradeVolume is assigned without an int cast, unlike BusinessAmount and
            // EntrustAmount above.
            para.BusinessAmountTot = mRtnTrade.TotalTradeVolume; // 成交总量
            para.EntrustStatus = mRtnTrade.OrderStatus; // 委托状态

            // TradeRtn subscribers run before this handler returns, so slow work in a subscriber
            // holds up this native callback until it finishes.
            TradeRtn?.Invoke(para);
        }

        #region  不重要的接口不实现
        /// <summary>
        /// 查询交易所汇率响应
        /// </summary>
        public void OnRspQryExchangeRate(TALBERIARspQryExchangeRateField mRspQryExchangeRate, TALBERIARspInfoField mRspInfo,
            int nRequestID, bool bIsLast)
        {
        }
        /// <summary>
        /// 报单错误（指令）
        /// </summary>
        public void OnErrRtnOrderAction(TALBERIAOrderActionField mErrRtnOrderAction)
        {
        }
        /// <summary>
        /// From here on the callbacks are single-argument Action&lt;T&gt;. bIsLast is used for the
        /// container lookup but is not passed on, so the callback cannot tell the last record from
        /// the others. CurrencyID and TransDirection are cast to char.
        /// </summary>
        public void OnRspMultiCentreFundTrans(TALBERIARspMultiCentreFundTransField pRspMultiCentreFundTrans,
            TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspMultiCenterFundTransField para = new RspMultiCenterFundTransField();
                para.RequestID = (int)pop.param;
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                if(pRspMultiCentreFundTrans!=null){
                    para.AccountID = pRspMultiCentreFundTrans.AccountID;
                    para.CurrencyID = (char)pRspMultiCentreFundTrans.CurrencyID;
                    para.LocalTransferSerialID = pRspMultiCentreFundTrans.LocalTransferSerialID;
                    para.OccurBalance = pRspMultiCentreFundTrans.OccurBalance;
                    para.OppositeTransferSerialID = pRspMultiCentreFundTrans.OppositeTransferSerialID;
                    para.TransDirection = (char)pRspMultiCentreFundTrans.TransDirection;

                }
                    (pop.callback as Action<DataModel.Rsponse.RspMultiCenterFundTransField>)?.Invoke(para);
                
            }
        }
        /// <summary>
        /// Only FundTransSerialID is taken from the record. Error data and RequestID are set first,
        /// so a null record still gives a complete error result.
        /// </summary>
        public void OnRspFundTrans(TALBERIARspFundTransField pRspFundTrans, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspFundTransField para = new RspFundTransField();
                para.RequestID = (int)pop.param;
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                if (pRspFundTrans != null)
                {
                    para.FundTransSerialID = pRspFundTrans.FundTransSerialID;
                }
                (pop.callback as Action<DataModel.Rsponse.RspFundTransField>)?.Invoke(para);
            
            }

        }

        /// <summary>
        /// OccurBalance and PostBalance are copied side by side for each record. CurrencyID keeps
        /// its native form here, unlike the char cast in the multi-centre handler.
        /// </summary>
        public void OnRspQryFundTrans(TALBERIARspQryFundTransField pRspQryFundTrans, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryFundTransField para = new RspQryFundTransField();
                para.RequestID = (int)pop.param;
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                if (pRspQryFundTrans != null)
                {
                    para.AccountID = pRspQryFundTrans.AccountID;
                    para.TradingDay = pRspQryFundTrans.TradingDay;
                    para.OccurDate = pRspQryFundTrans.OccurDate;
                    para.OccurTime = pRspQryFundTrans.OccurTime;
                    para.TransferSerialID = pRspQryFundTrans.TransferSerialID;
                    para.CurrencyID = pRspQryFundTrans.CurrencyID;
                    para.OccurBalance = pRspQryFundTrans.OccurBalance;
                    para.PostBalance = pRspQryFundTrans.PostBalance;
                }
                (pop.callback as Action<DataModel.Rsponse.RspQryFundTransField>)?.Invoke(para);
            }
        
        }

        /// <summary>
        /// ExchangeID is copied without ExchangeIdToLocal, so this result holds the native exchange
        /// id rather than the local type most other handlers produce.
        /// </summary>
        public void OnRspQryOptUnderly(TALBERIARspQryOptUnderlyField pRspQryOptUnderly, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQryOptUnderlyField para = new RspQryOptUnderlyField();

                para.RequestID = (int)pop.param;
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                if (pRspQryOptUnderly != null)
                {
                    para.ExchangeID = pRspQryOptUnderly.ExchangeID;
                    para.UnderlyingInstrID = pRspQryOptUnderly.UnderlyingInstrID;
                    para.UnderlyingType = pRspQryOptUnderly.UnderlyingType;
                    para.CurrencyID = pRspQryOptUnderly.CurrencyID;
                    para.UnderlyingStatus = pRspQryOptUnderly.UnderlyingStatus;
                    para.UpperLimitPrice = pRspQryOptUnderly.UpperLimitPrice;
                    para.LowerLimitPrice = pRspQryOptUnderly.LowerLimitPrice;
                    para.UnderlyingHighAmount = pRspQryOptUnderly.UnderlyingHighAmount;
                    para.UnderlyingLowAmount = pRspQryOptUnderly.UnderlyingLowAmount;
                    para.VolumeMultiple = pRspQryOptUnderly.VolumeMultiple;
                    para.BuyUnit = pRspQryOptUnderly.BuyUnit;
                    para.SellUnit = pRspQryOptUnderly.SellUnit;
                    para.PriceStep = pRspQryOptUnderly.PriceStep;
                    para.MarketDate = pRspQryOptUnderly.MarketDate;
                    para.DelistDate = pRspQryOptUnderly.DelistDate;
                    para.UnderlyingMarketHighAmount = pRspQryOptUnderly.UnderlyingMarketHighAmount;
                    para.UnderlyingMarketLowAmount = pRspQryOptUnderly.UnderlyingMarketLowAmount;
                    para.UnderlyingName = pRspQryOptUnderly.UnderlyingName;
                    para.MarketBuyUnit = pRspQryOptUnderly.MarketBuyUnit;
                    para.MarketSellUnit = pRspQryOptUnderly.MarketSellUnit;
                    para.UnderlyingValidDate = pRspQryOptUnderly.UnderlyingValidDate;
                    para.UpdateType = pRspQryOptUnderly.UpdateType;
                }
                (pop.callback as Action<DataModel.Rsponse.RspQryOptUnderlyField>)?.Invoke(para);
            }        
        }
        /// <summary>
        /// The five bid and ask levels are kept as flat numbered properties, not as the FiveRangeHQ
        /// lists that OnRspQryDepthMarketData builds. ExchangeID is again copied without
        /// conversion.
        /// </summary>
        public void OnRspQrySecuDepthMarket(TALBERIARspQrySecuDepthMarketField pRspQrySecuDepthMarket, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspQrySecuDepthMarketField para = new RspQrySecuDepthMarketField();

                para.RequestID = (int)pop.param;
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                if (pRspQrySecuDepthMarket != null)
                {
                    para.ExchangeID = pRspQrySecuDepthMarket.ExchangeID;
                    para.UnderlyingInstrID = pRspQrySecuDepthMarket.UnderlyingInstrID;
                    para.UnderlyingName = pRspQrySecuDepthMarket.UnderlyingName;
                    para.LastPrice = pRspQrySecuDepthMarket.LastPrice;
                    para.OpenPrice = pRspQrySecuDepthMarket.OpenPrice;
                    para.UnderlyingPreClosePrice = pRspQrySecuDepthMarket.UnderlyingPreClosePrice;
                    para.HighestPrice = pRspQrySecuDepthMarket.HighestPrice;
                    para.LowestPrice = pRspQrySecuDepthMarket.LowestPrice;
                    para.TradeBalance = pRspQrySecuDepthMarket.TradeBalance;
                    para.TradeVolume = pRspQrySecuDepthMarket.TradeVolume;
                    para.BidPrice1 = pRspQrySecuDepthMarket.BidPrice1;
                    para.BidVolume1 = pRspQrySecuDepthMarket.BidVolume1;
                    para.AskPrice1 = pRspQrySecuDepthMarket.AskPrice1;
                    para.AskVolume1 = pRspQrySecuDepthMarket.AskVolume1;
                    para.BidPrice2 = pRspQrySecuDepthMarket.BidPrice2;
                    para.BidVolume2 = pRspQrySecuDepthMarket.BidVolume2;
                    para.AskPrice2 = pRspQrySecuDepthMarket.AskPrice2;
                    para.AskVolume2 = pRspQrySecuDepthMarket.AskVolume2;
                    para.BidPrice3 = pRspQrySecuDepthMarket.BidPrice3;
                    para.BidVolume3 = pRspQrySecuDepthMarket.BidVolume3;
                    para.AskPrice3 = pRspQrySecuDepthMarket.AskPrice3;
                    para.AskVolume3 = pRspQrySecuDepthMarket.AskVolume3;
                    para.BidPrice4 = pRspQrySecuDepthMarket.BidPrice4;
                    para.BidVolume4 = pRspQrySecuDepthMarket.BidVolume4;
                    para.AskPrice4 = pRspQrySecuDepthMarket.AskPrice4;
                    para.AskVolume4 = pRspQrySecuDepthMarket.AskVolume4;
                    para.BidPrice5 = pRspQrySecuDepthMarket.BidPrice5;
                    para.BidVolume5 = pRspQrySecuDepthMarket.BidVolume5;
                    para.AskPrice5 = pRspQrySecuDepthMarket.AskPrice5;
                    para.AskVolume5 = pRspQrySecuDepthMarket.AskVolume5;
                }
                (pop.callback as Action<DataModel.Rsponse.RspQrySecuDepthMarketField>)?.Invoke(para);
            }
        }
        /// <summary>
        /// Maps notice records into RspClientNotice, the same type the NoticeRtn push uses, adding
        /// the response's error data and RequestID. Unlike the handlers just above, its callback
        /// takes bIsLast.
        /// </summary>
        public void OnRspQryClientNotice(TALBERIAClientNoticeField pRspQryClientNotice, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var pop = Container?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (pop != null)
            {
                Prironor.DataModel.Rsponse.RspClientNotice para = new RspClientNotice();
                para.ErrorNo = pRspInfo.ErrorID;
                para.ErrorInfo = pRspInfo.ErrorMsg;
                para.RequestID = (int)pop.param;
                if(pRspQryClientNotice!=null)
                {
                    para.FundAccount = pRspQryClientNotice.AccountID;
                    para.Type = pRspQryClientNotice.MsgType;
                    para.Title = pRspQryClientNotice.MsgTitle;
                    para.Content = pRspQryClientNotice.MsgContent;
                    para.Date = pRspQryClientNotice.MsgDate;
                    para.Time = pRspQryClientNotice.MsgTime;
                    (pop.callback as Action<DataModel.Rsponse.RspClientNotice, bool>)?.Invoke(para, bIsLast);
                }
            }
        
        }
        /// <summary>
        /// The push counterpart of the notice query. It has no error data or RequestID, and the
        /// record must be non-null because its fields are read directly.
        /// </summary>
        public void OnRtnClientNotice(TALBERIAClientNoticeField pRtnClientNotice)
        {
            var para = new Prironor.DataModel.Rsponse.RspClientNotice();
            para.FundAccount = pRtnClientNotice.AccountID;
            para.Type = pRtnClientNotice.MsgType;
            para.Title = pRtnClientNotice.MsgTitle;
            para.Content = pRtnClientNotice.MsgContent;
            para.Date = pRtnClientNotice.MsgDate;
            para.Time = pRtnClientNotice.MsgTime;
            // With no subscriber the notice is built and then discarded; nothing is queued for
            // later delivery.
            NoticeRtn?.Invoke(para);
        }
        public void OnRspQryHistOrder(TALBERIAOrderField pRspQryHistOrder, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {

        }

        public void OnRspQryHistTrade(TALBERIATradeField pRspQryHistTrade, TALBERIARspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {

        }
        #endregion
        #endregion
    }
}
