/*
 * Relays trade API responses to the subscribers held by ClientService, and holds the per-request
 * state that some of those callbacks need. Most Raise and Handle methods take a response plus an
 * end flag and pass only the response to one delegate, setter or other Raise method. The nested
 * context classes each capture a user, request or owning service. Their methods can then forward a
 * reply with that state attached, fill in missing fields first, or queue follow-up work through
 * CoreDataService. Small selector and matcher classes supply cached delegates and predicates for
 * LINQ filters, and two classes hold state for combined K-line queries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Prironor.Api.TradeApi.Api;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 执行链接服务器的连接和发送命令的行为
    /// </summary>
    public partial class ClientService
    {
        /// <summary>
        /// Like most relays below, forwards only the response and ignores isEnd, so a subscriber
        /// sees each row of a multi-row reply on its own and cannot tell which row is last. The ?.
        /// call means a reply that arrives with no subscriber is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseBankTransferQry(RspBanktransferQry rsp, bool isEnd)
        {
            banktransferQryHandlers?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseBankTransfer(RspBankTransfer rsp, bool isEnd)
        {
            BankTransferHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseJourQry(RspjourQry rsp, bool isEnd)
        {
            jourQryHandlers?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseFundDrawer(RspFundDrawer rsp, bool isEnd)
        {
            FundDrawerHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseMultiCenterFundTrans(RspMultiCenterFundTransField rsp, bool isEnd)
        {
            MultiCenterFundTransHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseFundTrans(RspFundTransField rsp, bool isEnd)
        {
            FundTransHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseHisFundStockAllQry(RspHisFundStockAllQry rsp, bool isEnd)
        {
            HisFundStockAllQryHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseHisDeliver(RspHisDeliver rsp, bool isEnd)
        {
            HisDeliverHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCfmmcTradingAccountKeyQry(RspCFMMCTradingAccountKeyQry rsp, bool isEnd)
        {
            CfmmcTradingAccountKeyQryHandler?.Invoke(rsp);
        }

        /// <summary>
        /// Runs on the UI dispatcher from SysLoginCallbackContext.CheckLoginDate when a login reply
        /// carries a different InitDate than the stored user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyReconnectRequired()
        {
            ReconnectHandler(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseFutuAccountFares(RspFutuAccountFares rsp, bool isEnd)
        {
            // The fares reply goes to QuoteCommissionReceived, not to a handler named after fares.
            QuoteCommissionReceived?.Invoke(rsp);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseExpireSerialQry(RspExpireSerialQry rsp, bool isEnd)
        {
            // Unlike most relays here, this one passes isEnd on, with false as the second
            // argument. RaiseExpireSerialQryAlternate makes the identical call, so subscribers
            // cannot tell which path delivered a row.
            expireSerialQryHandlers?.Invoke(rsp, arg2: false, isEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseExpireSerialQryAlternate(RspExpireSerialQry rsp, bool isEnd)
        {
            expireSerialQryHandlers?.Invoke(rsp, arg2: false, isEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseExerciseOrderInsert(RspExerciseOrderInsertField rsp, bool isEnd)
        {
            ExerciseOrderInsertHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseExerciseOrderAction(RspExerciseOrderActionField rsp, bool isEnd)
        {
            exerciseOrderActionHandlers?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaisePositionCombineDetail(RspQryPositionCombineDetailField rsp, bool isEnd)
        {
            PositionCombineDetailHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQueryExerciseVolume(RspQueryExerciseVolumeField rsp, bool isEnd)
        {
            QueryExerciseVolumeHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQryCombAction(RspQryCombActionField rsp, bool isEnd)
        {
            QryCombActionHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQryCombVolume(RspQryCombVolumeField rsp, bool isEnd)
        {
            QryCombVolumeHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleLockInsert(RspLockInsertField rsp, bool isEnd)
        {
            // Lock replies are stored through a setter instead of being raised as an event.
            SetRspLockInsertField(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleQryLock(RspQryLockField rsp, bool isEnd)
        {
            SetRspQryLockField(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseActionTradeCmd(RspActionTradeCmdFeild rsp, bool isEnd)
        {
            ActionTradeCmdHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCmdStatusAction(RspCmdStatusActionField rsp, bool isEnd)
        {
            CmdStatusActionHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTradeCmd(Prironor.DataModel.TradeCmd.TradeCmd rsp, bool isEnd)
        {
            TradeCmdHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTradeCmdOrder(TradeCmdOrder rsp, bool isEnd)
        {
            TradeCmdOrderHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseSwapAction(RspSwapAction rsp, bool isEnd)
        {
            SwapActionHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseSwapQry(RspSwapQry rsp, bool isEnd)
        {
            SwapQryHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseSwapCancel(RspSwapCancel rsp, bool isEnd)
        {
            SwapCancelHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQryCombActionInstrument(RspQryCombActionInstrumentField rsp, bool isEnd)
        {
            // Delegates to another raise method instead of invoking a handler field directly.
            RaiseCombActionInstrumentField(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOptOffsetSet(RspOptOffsetSet rsp, bool isEnd)
        {
            OptOffsetSetHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOptOffsetAction(RspOptOffsetAction rsp, bool isEnd)
        {
            OptOffsetActionHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOptOffsetResultQry(RspOptOffsetResultQry rsp, bool isEnd)
        {
            OptOffsetResultQryHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOptOffsetSerialQry(RspOptOffsetSerialQry rsp, bool isEnd)
        {
            OptOffsetSerialQryHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleQryQuote(RspQryQuoteField rsp, bool isEnd)
        {
            // Quote query rows are passed to RaiseQuoteField, which handles them from there.
            RaiseQuoteField(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQuoteAction(RspQuoteAction rsp, bool isEnd)
        {
            QuoteActionHandler?.Invoke(rsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseQuoteInsert(RspQuoteInsert rsp, bool isEnd)
        {
            QuoteInsertHandler?.Invoke(rsp);
        }

        /// <summary>
        /// Captures one group so that IsNotInGroup can be used as a filter predicate, for example
        /// to find users not yet in that group.
        /// </summary>
        private sealed class GroupLoadContext
        {
            public GroupUser group;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNotInGroup(UserBase u)
            {
                // Projects the group's members to UserBase, builds a list and tests membership
                // with the default equality of UserBase. Example: a group holding users A and B
                // gives true for C and false for A. The list is rebuilt on every call, so each
                // check costs one pass over the group. The selector delegate is created on first
                // use and kept in a static field for later calls.
                return !((IEnumerable<GroupUserBase>)group.Users)
                    .Select(SnapshotCodeSelectors.UserSelector ?? (SnapshotCodeSelectors.UserSelector = SnapshotCodeSelectors.Instance.SelectUser))
                    .ToList()
                    .Contains(u);
            }
        }

        /// <summary>
        /// Singleton that supplies the projection methods behind the static cached delegates, so
        /// LINQ calls can reuse one delegate instead of allocating a new one each time.
        /// </summary>
        [Serializable]
        private sealed class SnapshotCodeSelectors
        {
            public static readonly SnapshotCodeSelectors Instance = new SnapshotCodeSelectors();

            public static Func<GroupUserBase, UserBase> UserSelector;

            public static Func<RspQryHQSnapshot, string> ExchangeTypeSelector;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal UserBase SelectUser(GroupUserBase user)
            {
                return user.User;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string SelectExchangeType(RspQryHQSnapshot p)
            {
                return p.ExchangeType;
            }
        }

        /// <summary>
        /// Holds what a deferred password change needs. Execute checks that the API is connected
        /// before sending the request.
        /// </summary>
        private sealed class ChangePwdContext
        {
            public UserBase tuser;

            public ClientTradeApi api;

            public ReqClientPwdMod req;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void Execute()
            {
                // Gives the connection two chances to come up: a short wait, then a longer wait
                // only if the API still reports Disconnected.
                tuser.WaitEvent(500);
                if (api.GetConnectStatus() == ApiStatus.Disconnected)
                {
                    tuser.WaitEvent(5000);
                }
                if (api.GetConnectStatus() == ApiStatus.Disconnected)
                {
                    // Still disconnected after both waits, so the request is never sent. The
                    // failure is reported with ErrorNo -1 through the same delegate that normal
                    // replies use.
                    RspClientPwdMod rsp = new RspClientPwdMod();
                    rsp.ErrorNo = -1;
                    rsp.ErrorInfo = StringTable.StringLookup.iyTiU2nRbJ(8706);
                    Owner.clientPwdModDelegate?.Invoke(rsp);
                    return;
                }
                // The request goes through the shared ClientService instance rather than Owner,
                // using the captured request and user.
                ClientService.GetInstance().ReqClientPwdMod(req, tuser);
            }
        }

        /// <summary>
        /// Wraps a caller-supplied callback so it can be registered where a method is expected. A
        /// null callback makes each reply a no-op.
        /// </summary>
        private sealed class CallbackRelay
        {
            public Action<RspDictaterInfo> callBack;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardDictaterInfo(RspDictaterInfo rsp)
            {
                callBack?.Invoke(rsp);
            }
        }

        /// <summary>
        /// Attaches the user the bill confirmation was sent for, because the reply alone does not
        /// identify it to billInfoConfirmCallback. isEnd is not passed on.
        /// </summary>
        private sealed class BillConfirmRelay
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardBillInfoConfirm(RspBillInfoConfirm obj, bool isEnd)
            {
                Owner.billInfoConfirmCallback?.Invoke(obj, user);
            }
        }

        /// <summary>
        /// Predicate that selects users whose key from UserBaseEx.GetUserKey equals UserKey. The
        /// string == comparison is ordinal, and a null UserKey matches only users whose key is also
        /// null.
        /// </summary>
        private sealed class FundAccountFilter
        {
            public string UserKey;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool Matches(UserBase p)
            {
                return UserBaseEx.GetUserKey(p) == UserKey;
            }
        }

        private sealed class EntrustChangeContext
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void EnrichAndForward(RspEntrust obj, bool isend)
            {
                // Finds the stored order by fund account, entrust time, entrust number and init
                // date. All four must match the change notice for the lookup to hit.
                RspQryOrder order = TradeOrderMgr.GetInstance().GetOrder(new BusinessOrderKey(obj.FundAccount, obj.EntrustTime, obj.EntrustNo, obj.InitDate));
                if (order != null)
                {
                    // Copies EntrustBs, EntrustKp and the hedge value from the stored order onto
                    // the notice before it is forwarded. If no order is found, the notice is
                    // forwarded without them.
                    obj.EntrustBs = order.EntrustBs;
                    obj.EntrustKp = order.EntrustKp;
                    obj.HedgeType = order.Hedge;
                }
                Owner.OnRspEntrustChange(obj);
                // Queues user tasks after every change notice, whatever isend says, so a multi-row
                // reply queues once per row.
                CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
            }
        }

        private sealed class BankAcctRelay
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardBankAcct(RspClientBankacctQry rsp, bool isEnd)
            {
                // Unlike the other user relays, this one keeps isEnd, so clientBankacctQryDelegate
                // can tell when the account list is complete.
                Owner.clientBankacctQryDelegate?.Invoke(user, rsp, isEnd);
            }
        }

        private sealed class FundOptRelay
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardOptFund(RspOptFundQry rsp, bool isEnd)
            {
                // Attaches the querying user to each option fund row. isEnd is dropped.
                Owner.optFundQryDelegate?.Invoke(rsp, user);
            }
        }

        private sealed class ClientPwdModContext
        {
            public ReqClientPwdMod req;

            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void HandlePasswordMod(RspClientPwdMod rsp, bool isEnd)
            {
                // The new password is stored on the user only when the change succeeded and
                // PasswordType is '2'. Other password types, or a failed change, leave
                // user.Password untouched.
                if (rsp.ErrorNo == 0 && req.PasswordType == '2')
                {
                    // The password is stored in encrypted form, not as the plain NewPassword from
                    // the request.
                    user.Password = Util.Encrypt(req.NewPassword);
                }
                // The reply is forwarded in every case, success or failure.
                Owner.clientPwdModDelegate?.Invoke(rsp);
            }
        }

        private sealed class HisEntrustCallbackContext
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardHisEntrust(RspHisEntrust rsp, bool isEnd)
            {
                Owner.hisEntrustDelegate?.Invoke(rsp, user);
            }
        }

        private sealed class HisRealtimeCallbackContext
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardHisRealtime(RspHisRealtime rsp, bool isEnd)
            {
                Owner.hisRealtimeDelegate?.Invoke(rsp, user);
            }
        }

        /// <summary>
        /// Compares the trading day in a successful login reply with the day stored on the user,
        /// and asks for a reconnect when they differ.
        /// </summary>
        private sealed class SysLoginCallbackContext
        {
            public UserBase userBase;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CheckLoginDate(RspSysLogin rsp, bool isEnd)
            {
                // Failed logins and zero dates are ignored, so a reply or user with no InitDate
                // never triggers a reconnect.
                if (rsp.ErrorNo != 0)
                {
                    return;
                }
                if (rsp.InitDate == 0 || userBase.InitDate == 0)
                {
                    return;
                }
                // isReady works as a one-shot guard. The first mismatch sets it and dispatches
                // NotifyReconnectRequired. Later mismatches do nothing while it stays true.
                if (rsp.InitDate != userBase.InitDate && !Owner.isReady)
                {
                    Owner.isReady = true;
                    UiDispatcher.Invoke(new Action(Owner.NotifyReconnectRequired));
                }
            }
        }

        private sealed class CombActionInsertRelay
        {
            public UserBase user;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardCombActionInsert(RspCombActionInsertField rsp, bool isEnd)
            {
                // User tasks are queued only for a successful combination insert. The reply is
                // forwarded either way.
                if (rsp.ErrorNo == 0)
                {
                    CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
                }
                Owner.combActionInsertHandlers?.Invoke(rsp);
            }
        }

        private sealed class LockVolumeQueryState
        {
            public ReqQryLockVolumeField req;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardLockVolume(RspQryLockVolumeField rsp, bool isEnd)
            {
                // A reply with LockType 0 inherits the type from the request. For example, a
                // request with LockType 1 and a reply with 0 gives a stored reply with LockType 1.
                if (rsp.LockType == 0)
                {
                    rsp.LockType = req.LockType;
                }
                Owner.SetRspQryLockVolumeField(rsp);
            }
        }

        private sealed class ExerciseAssignCallbackScope
        {
            public Action<RspQryExerciseAssignField, bool> Callback;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardExerciseAssign(RspQryExerciseAssignField rsp, bool IsEnd)
            {
                // With no per-call callback, the row goes to the shared exerciseAssignHandlers
                // without isEnd. With a callback, only that callback runs, receives isEnd, and the
                // shared handlers are skipped.
                if (Callback == null)
                {
                    Owner.exerciseAssignHandlers?.Invoke(rsp);
                    return;
                }
                Callback(rsp, IsEnd);
            }
        }

        private sealed class CoveredShortCallbackScope
        {
            public Action<RspQryCoveredShortField, bool> Callback;

            public ClientService Owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ForwardCoveredShort(RspQryCoveredShortField rsp, bool IsEnd)
            {
                // Same routing as ExerciseAssignCallbackScope: either the shared
                // coveredShortHandlers or the per-call callback, never both.
                if (Callback == null)
                {
                    Owner.coveredShortHandlers?.Invoke(rsp);
                    return;
                }
                Callback(rsp, IsEnd);
            }
        }

        private sealed class CodeMatcher
        {
            public string code;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCode(RspQryHQSnapshot r)
            {
                // string.Equals compares ordinally and case-sensitively, so codes that differ only
                // in case do not match.
                return r.Code.Equals(code);
            }
        }

        /// <summary>
        /// Holds the shared state of one combined K-line request: per-key bar lists, legs, the
        /// combination model and a link to the owning query state.
        /// </summary>
        private sealed class KLineBatchState
        {
            public ConcurrentDictionary<string, List<KLineData>> klineDic;

            public int alreadyCount;

            /// <summary>
            /// Set once the first combined result has been delivered. Later results reaching
            /// OnKLinesReceived are dropped.
            /// </summary>
            public bool _isCallBack;

            public List<UserCombLegModel> userLegs;

            public UserCombContractModel model;

            public KLineQueryState Owner;

            public Action<List<KLineData>> Callback;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnKLinesReceived(List<KLineData> combklines)
            {
                if (!_isCallBack)
                {
                    // Delivers through the owner's callBack, not through this class's Callback
                    // field. The flag is set only after the call returns.
                    Owner.callBack?.Invoke(combklines);
                    _isCallBack = true;
                }
            }
        }

        /// <summary>
        /// Pairs one leg of the combination with the batch it belongs to, so per-leg results can be
        /// tied back to the shared state.
        /// </summary>
        private sealed class KLineLegState
        {
            public UserCombLegModel Leg;

            public KLineBatchState Owner;
        }
    }
}
