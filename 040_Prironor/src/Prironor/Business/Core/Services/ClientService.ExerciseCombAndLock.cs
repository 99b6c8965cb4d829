/*
 * Sends option exercise, combination and lock requests to the trade API of a given user, and
 * republishes the replies as events. Each request method checks the user, gets that user's API
 * from the ClientTradeApiMgr singleton, and passes in a callback that later delivers the reply.
 * Most request methods return the API's own result, or -1 when the user or the API is missing.
 * Subscribers attach through event accessors that wrap private delegate fields. The Raise and Set
 * methods invoke a field only when at least one handler is attached.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using System;
using Prironor.DataModel.Rsponse;
using Prironor.Api.TradeApi.Mgr;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        #region 通知
        /// <summary>
        /// 行权相关手续费参数查询
        /// </summary>
        public event Action<RspOptOffsetSerialQry> SetOptOffseResultFieldNotify
        {
            // The custom accessors keep the multicast delegate in a field, so
            // SetOptOffseResultField can invoke it directly. Adding to a null field creates the
            // delegate, and removing the last handler sets the field back to null.
            add { optOffsetSerialQryDelegate += value; }
            remove { optOffsetSerialQryDelegate -= value; }
        }

        public void SetOptOffseResultField(RspOptOffsetSerialQry qry)
        {
            // With no subscribers the field is null, and invoking it would throw
            // NullReferenceException, so the call is skipped.
            if (optOffsetSerialQryDelegate != null)
                optOffsetSerialQryDelegate(qry);
        }

        public int ReqExerciseOrderInsert(ReqExecOrderInsert req, UserBase user) {
            // A null user never reaches ClientTradeApiMgr and gets the same -1 as a user with no
            // API.
            if (user == null) return -1;
            // The ?. and ?? pair turns a missing trade API into -1; otherwise the API's return
            // value passes through. RaiseExerciseOrderInsert is handed over as the reply callback.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExecOrderInsert(req, RaiseExerciseOrderInsert) ?? -1;
        }

        public event Action<RspExerciseOrderInsertField> RspExerciseOrderInsertFieldNotify
        {
            add { ExerciseOrderInsertHandler += value; }
            remove { ExerciseOrderInsertHandler -= value; }
        }

        public int ReqExerciseOrderAction(ReqExerciseOrderActionField req, UserBase user) {
            if (user == null) return -1;
            // Same pattern as the insert: a null user or missing API gives -1. Replies arrive
            // through RaiseExerciseOrderAction.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExecOrderAction(req, RaiseExerciseOrderAction) ?? -1;
        }

        private Action<RspExerciseOrderActionField> exerciseOrderActionHandlers;
        public event Action<RspExerciseOrderActionField> RspExerciseOrderActionFieldNotify
        {
            add { exerciseOrderActionHandlers += value; }
            remove { exerciseOrderActionHandlers -= value; }
        }

        public int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, UserBase user) {
            if (user == null) return -1;
            // RaisePositionCombineDetail receives the query replies; -1 comes back when no API
            // exists for the user.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryPositionCombineDetail(req,
                RaisePositionCombineDetail) ?? -1;
        }

        public event Action<RspQryPositionCombineDetailField> RspQryPositionCombineDetailFieldNotify
        {
            add { PositionCombineDetailHandler += value; }
            remove { PositionCombineDetailHandler -= value; }
        }

        /// <summary>
        /// 查询行权申报可用数量
        /// </summary>
        /// <param name="req"></param>
        public int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, UserBase user) {
            if (user == null) return -1;
            // RaiseQueryExerciseVolume is the callback for the available exercise volume reply.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQueryExerciseVolume(req,
                RaiseQueryExerciseVolume) ?? -1;
        }
        public event Action<RspQueryExerciseVolumeField> RspQueryExerciseVolumeFieldNotify
        {
            add { QueryExerciseVolumeHandler += value; }
            remove { QueryExerciseVolumeHandler -= value; }
        }

        /// <summary>
        /// 添加组合设置
        /// </summary>
        public int ReqCombActionInsert(ReqCombActionInsertField req, UserBase user) {
            // A new relay per call carries this service and the requesting user to
            // ForwardCombActionInsert, so the reply can be routed back with the user that sent it.
            CombActionInsertRelay relay = new CombActionInsertRelay();
            relay.Owner = this;
            relay.user = user;
            // The relay is built before this check, so a null user still allocates one, but no
            // request is sent.
            if (relay.user == null) return -1;
            return ClientTradeApiMgr.GetIntance().TradeApi(relay.user)?.ReqCombActionInsert(req, relay.ForwardCombActionInsert) ?? -1;
        }
        private Action<RspCombActionInsertField> combActionInsertHandlers;
        public event Action<RspCombActionInsertField> RspCombActionInsertFieldNotify
        {
            add { combActionInsertHandlers += value; }
            remove { combActionInsertHandlers -= value; }
        }
        /// <summary>
        /// 请求查询组合设置
        /// </summary>
        /// <param name="req"></param>
        public int ReqQryCombAction(ReqQryCombActionField req, UserBase user) {
            if (user == null) return -1;
            // RaiseQryCombAction is handed over as the reply callback; -1 comes back for a null
            // user or missing API.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryCombAction(req, RaiseQryCombAction) ?? -1;
        }
        public event Action<RspQryCombActionField> RspQryCombActionFieldNotify
        {
            add { QryCombActionHandler += value; }
            remove { QryCombActionHandler -= value; }
        }
        /// <summary>
        /// 请求查询组合设置额度
        /// </summary>
        /// <param name="req"></param>
        public int ReqQryCombVolume(ReqQryCombVolumeField req, UserBase user) {
            if (user == null) return -1;
            // RaiseQryCombVolume receives the volume reply.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryCombVolume(req, RaiseQryCombVolume) ?? -1;
        }
        public event Action<RspQryCombVolumeField> RspQryCombVolumeFieldNotify
        {
            add { QryCombVolumeHandler += value; }
            remove { QryCombVolumeHandler -= value; }
        }
        /// <summary>
        /// 可添加的组合设置
        /// </summary>
        /// <param name="rsp"></param>
        internal void RaiseCombActionField(RspCombActionField rsp)
        {
            // Skips the call when no handler is attached, because invoking a null delegate would
            // throw.
            if (combActionHandlers != null) combActionHandlers(rsp);
        }
        private Action<RspCombActionField> combActionHandlers;
        public event Action<RspCombActionField> RspCombActionFieldNotify
        {
            add { combActionHandlers += value; }
            remove { combActionHandlers -= value; }
        }

        #region 锁仓
        /// <summary>
        /// 请求查询锁仓量
        /// </summary>
        public int ReqQryLockVolume(ReqQryLockVolumeField req, UserBase user) {
            // The state object holds the owner and the request for its ForwardLockVolume callback,
            // which handles the reply to this particular query.
            LockVolumeQueryState state = new LockVolumeQueryState();
            state.Owner = this;
            state.req = req;
            // The request goes out only when user is non-null; there is no early return here,
            // unlike the other request methods.
            if (user != null)
                ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryLockVolume(state.req, state.ForwardLockVolume);
            return -1;
        }
        public event Action<RspQryLockVolumeField> RspQryLockVolumeFieldNotify
        {
            add { qryLockVolumeDelegate += value; }
            remove { qryLockVolumeDelegate -= value; }
        }
        /// <summary>
        /// 请求查询锁仓量
        /// </summary>
        public void SetRspQryLockVolumeField(RspQryLockVolumeField rsp)
        {
            // Delivers the lock volume reply to subscribers, or does nothing when there are none.
            if (qryLockVolumeDelegate != null) qryLockVolumeDelegate(rsp);
        }
        /// <summary>
        /// 请求锁仓
        /// </summary>
        public int ReqLockInsert(ReqLockInsertField req, UserBase user) {
            if (user == null) return -1;
            // HandleLockInsert is passed as the callback for the lock insert reply.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqLockInsert(req, HandleLockInsert);
            return -1;
        }
        private Action<RspLockInsertField> lockInsertHandlers;
        public event Action<RspLockInsertField> RspLockInsertFieldNotify
        {
            add { lockInsertHandlers += value; }
            remove { lockInsertHandlers -= value; }
        }
        /// <summary>
        /// 请求锁仓
        /// </summary>
        public void SetRspLockInsertField(RspLockInsertField rsp)
        {
            // The null check keeps a reply with no subscribers from throwing.
            if (lockInsertHandlers != null) lockInsertHandlers(rsp);
        }
        /// <summary>
        /// 请求查询锁仓
        /// </summary>
        public int ReqQryLock(ReqQryLockField req, UserBase user) {
            if (user == null) return -1;
            // HandleQryLock receives the lock query reply.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryLock(req, HandleQryLock);
            return -1;

        }
        public event Action<RspQryLockField> RspQryLockFieldNotify
        {
            add { qryLockDelegate += value; }
            remove { qryLockDelegate -= value; }
        }
        /// <summary>
        /// 请求查询锁仓
        /// </summary>
        public void SetRspQryLockField(RspQryLockField rsp)
        {
            // Forwards the lock query reply to every attached handler, if any are attached.
            if (qryLockDelegate != null) qryLockDelegate(rsp);
        }
        #endregion
        #endregion
    }
}
