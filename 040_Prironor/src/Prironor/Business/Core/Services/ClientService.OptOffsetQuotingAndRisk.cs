/*
 * Routes option offset, quote and risk warning requests to per-user trade or quote APIs, and hands
 * replies to subscribers through events backed by private delegate fields. Each request method
 * looks up the user's trade API in ClientTradeApiMgr and passes one of this class's Raise or
 * Handle methods as the callback, so replies return through the matching Notify event rather than
 * the return value. Quote requests replace the caller's user with the one from GetOprUsers when
 * that is non-null. The static constructor creates the shared instance, and history query replies
 * are forwarded to stored delegates unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        #region Member Declartion

        #region Singleton

        //Singleton
        static ClientService()
        {
            // The runtime runs a static constructor once, before the first use of the type, so the
            // instance exists before any caller can reach it.
            instance = new ClientService();
        }

        #endregion

        #endregion


        #region 行情相关(QryInvestor)       
        /// <summary>
        /// Asks HQServiceMgr for the contracts subscribed by sender, then sends that set to every
        /// user's quote API; str is not read.
        /// </summary>
        private void ScheduleQuoteRequery(object sender, string str)
        {
            //如果全部取消，也触发
            var needReQryQuote = Prironor.Api.HQAPI.Services.HQServiceMgr.GetInstance().GetSubscribedContracted(sender);
            // The lookup above runs on the calling thread and only the re-subscription runs on the
            // task; the caller does not wait, so errors inside the task never reach it.
            Task.Factory.StartNew(() =>
            {
                //重新订阅所有的行情
                if (needReQryQuote != null)
                {
                    // A null contract set means nothing is re-subscribed, and users whose GetHQApi
                    // returns null are skipped, so one missing API does not stop the rest.
                    foreach (var user in GetAllUsers())
                    {
                        var api = Prironor.Api.HQAPI.Services.HQServiceMgr.GetInstance().GetHQApi(user);
                        if (api != null)
                        {
                            api.ReqSubabscribeQuote(needReQryQuote);
                        }
                    }
                }
            });
        }
        #endregion



        #region 账户历史查询

        #region 历史数据 // 初始化也需要访问,所以在此区域.
        //查询出金记录回调.
        private void HandleHisTransfer(RspHisTransfer rsp, bool finished)
        {
            // The finished flag is dropped here and in the handlers below, so subscribers get each
            // partial reply and cannot tell which one is last.
            RaiseHisTransferNotify(rsp);
        }

        //查询资金流水记录回调.
        private void HandleHisOrder(RspHisOrder rsp, bool finished)
        {
            RaiseHisOrderNotify(rsp);
        }

        //查询历史持仓回调.
        private void HandlePositionRecordCallback(Prironor.DataModel.Rsponse.RspHisTrade rsp, bool finished)
        {
            RaiseHisTradeNotify(rsp);
        }


        //查询交易历史记录.
        private void HandleFutuHisjourQry(RspFutuHisjourQry rsp, bool finished)
        {
            // With no subscriber attached the reply is discarded.
            futuHisjourQryCallback?.Invoke(rsp);
        }
        #endregion


        //查询资金流水记录回调.
        private void HandleCheckAmount(RspCheckAmount rsp, bool finished)
        {
            checkAmountDelegate?.Invoke(rsp);
        }

        //查询出入金结果回调.
        private void HandleAmountQry(RspamtQry rsp, bool finished)
        {
            amountQryHandler?.Invoke(rsp);
        }


        #endregion

        #region 期权行权
        /// <summary>
        /// The event stores subscribers in combActionInstrumentDelegate, which
        /// RaiseCombActionInstrumentField reads.
        /// </summary>
        public event Action<RspQryCombActionInstrumentField> RspQryCombActionInstrumentFieldNotify
        {
            add { combActionInstrumentDelegate += value; }
            remove { combActionInstrumentDelegate -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseCombActionInstrumentField(RspQryCombActionInstrumentField rsp){if(combActionInstrumentDelegate != null){combActionInstrumentDelegate(rsp);}}
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOptOffsetSet(ReqOptOffsetSet req, UserBase user)
        {
            // A null user returns -1 without touching any trade API.
            if (user == null)
            {
                return -1;
            }
            // If no trade API exists for the user, the null-conditional call skips the request and
            // no callback will ever fire.
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            trade?.ReqOptOffsetSet(req, this.RaiseOptOffsetSet);
            // This is -1 on every path, so callers learn the outcome only through
            // RspOptOffsetSetNotify, fed by RaiseOptOffsetSet.
            return -1;
        }

        public event Action<RspOptOffsetSet> RspOptOffsetSetNotify
        {
            add { OptOffsetSetHandler += value; }
            remove { OptOffsetSetHandler -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOptOffsetAction(ReqOptOffsetAction req, UserBase user)
        {
            if (user == null)
            {
                return -1;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            trade?.ReqOptOffsetAction(req, this.RaiseOptOffsetAction);
            // Same pattern as ReqOptOffsetSet: the reply comes through RaiseOptOffsetAction and
            // RspOptOffsetActionNotify, not the return value.
            return -1;
        }

        public event Action<RspOptOffsetAction> RspOptOffsetActionNotify
        {
            add { OptOffsetActionHandler += value; }
            remove { OptOffsetActionHandler -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, UserBase user)
        {
            if (user == null)
            {
                return -1;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            trade?.ReqOptOffsetResultQry(req, this.RaiseOptOffsetResultQry);
            // The query result reaches subscribers through RspOptOffsetResultQryNotify.
            return -1;
        }

        public event Action<RspOptOffsetResultQry> RspOptOffsetResultQryNotify
        {
            add { OptOffsetResultQryHandler += value; }
            remove { OptOffsetResultQryHandler -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, UserBase user)
        {
            if (user == null)
            {
                return -1;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            trade?.ReqOptOffsetSerialQry(req, this.RaiseOptOffsetSerialQry);
            // The result reaches subscribers through RspOptOffsetSerialQryNotify.
            return -1;
        }

        public event Action<RspOptOffsetSerialQry> RspOptOffsetSerialQryNotify
        {
            add { OptOffsetSerialQryHandler += value; }
            remove { OptOffsetSerialQryHandler -= value; }
        }
        #endregion

        #region 报价流程
        public int ReqQryQuote(ReqQryQuoteField req, UserBase userBase)
        {
            // A non-null operator user from GetOprUsers overrides the userBase argument, so the
            // argument matters only when there is none.
            var user = this.GetOprUsers();
            if (user != null)
            {
                userBase = user;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            // Returns the trade API's result, or -1 when no trade API exists for the chosen user.
            return trade?.ReqQryQuote(req, this.HandleQryQuote) ?? -1;
        }

        public event Action<RspQryQuoteField> RspQryQuoteFieldNotify
        {
            add { quoteFieldHandler += value; }
            remove { quoteFieldHandler -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseQuoteField(RspQryQuoteField rsp) { quoteFieldHandler?.Invoke(rsp); }

        public event Action<PushQuoteField> PushQuoteFieldNotify
        {
            add { pushQuoteDelegate += value; }
            remove { pushQuoteDelegate -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPushQuoteField(PushQuoteField push)
        {
            // Volumes at or below 0.000001 count as zero, so an empty bid side is not logged; the
            // bid and ask sides can both be logged for one push.
            if (push.BidOrderVolume > 0.000001)
            {
                // The resource format string takes seven values in order: broker id, status text,
                // order price, order volume, trade price, trade volume and cancel volume.
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString(StringKeys.QUOTE_INFO_BUY_MESSAGE), push.QuoteBrokerID, EntrustConverter.GetStatus(push.BidOrderStatus),
                    push.BidOrderPrice, push.BidOrderVolume, push.BidTradePrice, push.BidTradeVolume,
                    push.BidCancelVolume));
            }
            if (push.AskOrderVolume > 0.000001)
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString(StringKeys.QUOTE_INFO_SELL_MESSAGE), push.QuoteBrokerID, EntrustConverter.GetStatus(push.AskOrderStatus),
                    push.AskOrderPrice, push.AskOrderVolume, push.AskTradePrice, push.AskTradeVolume,
                    push.AskCancelVolume));
            }
            // Subscribers are notified after logging whether or not either side was logged.
            pushQuoteDelegate?.Invoke(push);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqQuoteAction(ReqQuoteAction req, UserBase userBase)
        {
            var user = this.GetOprUsers();
            if (user != null)
            {
                userBase = user;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            // Uses the same user choice as ReqQryQuote; the cancel result comes back through
            // RaiseQuoteAction and RspQuoteActionNotify.
            return trade?.ReqQuoteAction(req, this.RaiseQuoteAction) ?? -1;
        }

        public event Action<RspQuoteAction> RspQuoteActionNotify
        {
            add { QuoteActionHandler += value; }
            remove { QuoteActionHandler -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqQuoteInsert(ReqQuoteInsert req, UserBase userBase)
        {
            var user = this.GetOprUsers();
            if (user != null)
            {
                userBase = user;
            }
            var trade = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            // The insert result comes back through RaiseQuoteInsert and RspQuoteInsertNotify.
            return trade?.ReqQuoteInsert(req, this.RaiseQuoteInsert) ?? -1;
        }

        public event Action<RspQuoteInsert> RspQuoteInsertNotify
        {
            add { QuoteInsertHandler += value; }
            remove { QuoteInsertHandler -= value; }
        }
        #endregion

        #region 风控预警
        public List<RspRiskWarnningInfo> GetRiskWarnning()
        {
            // Returns whatever list RiskWarnningMgr currently holds; this call sends no query.
            return RiskWarnningMgr.GetInstance().GetRiskWarnning();
        }

        public void QryRiskWarnning(ReqRiskWarnningInfo req, UserBase user)
        {
            // Queries for exactly the given user, without the operator-user override used by the
            // other overload.
            RiskWarnningMgr.GetInstance().QueryRiskWarnning(req, user);
        }


        /// <summary>
        /// Queries for the operator user if there is one, otherwise for every user, and logs the
        /// accounts queried as one tab-separated string.
        /// </summary>
        public void QryRiskWarnning(ReqRiskWarnningInfo req)
        {
            var users = string.Empty;

            var user = this.GetOprUsers();
            if (user != null)
            {
                RiskWarnningMgr.GetInstance().QueryRiskWarnning(req, user);
                // users is still empty at this point, so the first branch always runs and the log
                // holds just the operator's account.
                if (string.IsNullOrWhiteSpace(users))
                {
                    users = user.AccountID;
                }
                else
                {
                    users = users + "\t" + user.AccountID;
                }
            }
            else
            {
                foreach (var us in this.GetAllUsers())
                {
                    RiskWarnningMgr.GetInstance().QueryRiskWarnning(req, us);
                    if (string.IsNullOrWhiteSpace(users))
                    {
                        users = us.AccountID;
                    }
                    else
                    {
                        // For accounts A then B the string becomes "A" and then "A\tB".
                        users = users + "\t" + us.AccountID;
                    }
                }
            }
            NLogger.LogSysDebug("预警信息查询：" + users);
        }

        /// <summary>
        /// The bool carries the finished flag from RaiseRiskWarnning, so subscribers can tell the
        /// last reply of a query.
        /// </summary>
        public event Action<RspRiskWarnningInfo, bool> RiskWarnningNotify
        {
            add { riskWarnningDelegate += value; }
            remove { riskWarnningDelegate -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseRiskWarnning(RspRiskWarnningInfo info, bool finished) { riskWarnningDelegate?.Invoke(info, finished); }

        /// <summary>
        /// Each read fetches the pool from UserLoginMgr again rather than keeping its own
        /// reference.
        /// </summary>
        public BasicDataPool BasicDataPool => UserLoginMgr.GetInstance().basicDataPool;
        #endregion
    }
}
