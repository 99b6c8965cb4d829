/*
 * Sends a client's fund, bank-transfer, journal, withdrawal, password and history requests to the
 * trade API that the ClientTradeApiMgr singleton returns for a user, passing a callback that
 * handles the reply. Most request methods first swap the caller's user for the result of
 * GetOprUsers when that is non-null, so the operating user takes precedence. Replies reach the
 * delegate fields behind the public events, and subscribers add or remove handlers through those
 * events. The int-returning methods give -1 when the user is null (where checked) or no trade API
 * is found; otherwise they return the API call's own result.
 */
using System;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services.Detail;
using UserBase = Prironor.DataModel.Common.UserBase;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        #region 查询银行信息
        /// <summary>
        /// Subscribers are combined into clientBankacctQryDelegate, whose signature carries the
        /// user, the response and a bool flag.
        /// </summary>
        public event Action<UserBase, RspClientBankacctQry, bool> RspClientBankacctQryNotify
        {
            add { clientBankacctQryDelegate += value; }
            remove { clientBankacctQryDelegate -= value; }
        }
        #endregion
        #region 基金金额查询
        /// <summary>
        /// 基金金额查询
        /// </summary>
        public void FundamtQry(ReqamtQry req,UserBase user)
        {
            // Unlike the other requests, there is no null check on user first, so a null user
            // reaches TradeApi when GetOprUsers also returns null.
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            // The null-conditional call means that when TradeApi returns null, no request is sent
            // and HandleAmountQry never fires.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqAmtQry(req, HandleAmountQry);
        }
        public event Action<RspamtQry> RspamtQryNotify
        {
            add { amountQryHandler += value; }
            remove { amountQryHandler -= value; }
        }
        #endregion

        #region 银证转账流水查询
        /// <summary>
        /// 银证转账流水查询
        /// </summary>
        public void ReqBankTransferQry(ReqBanktransferQry req, UserBase user)
        {
            // The null check runs before the operator swap, so a null caller user sends nothing
            // even when an operating user exists.
            if (user == null)
            {
                return;
            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBanktransferQry(req, RaiseBankTransferQry);
        }
        /// <summary>
        /// Multicast backing field for RspBanktransferQryNotify; the event accessors combine and
        /// remove handlers here.
        /// </summary>
        private Action<RspBanktransferQry> banktransferQryHandlers;
        public event Action<RspBanktransferQry> RspBanktransferQryNotify
        {
            add { banktransferQryHandlers += value; }
            remove { banktransferQryHandlers -= value; }
        }
        #endregion

        #region 银证转账
        /// <summary>
        /// 银证转账
        /// </summary>
        public void ReqBankTransfer(ReqBankTransfer req, UserBase user)
        {
            if (user == null)
            {
                return;
            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBankTransfer(req, RaiseBankTransfer);
        }
        public event Action<RspBankTransfer> RspBankTransferNotify
        {
            add { BankTransferHandler += value; }
            remove { BankTransferHandler -= value; }
        }

        #endregion

        #region 账户流水查询

        public void ReqjourQry(ReqjourQry req, UserBase user)
        {
            if (user == null)
            {
                return;
            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqJourQry(req, RaiseJourQry);
        }
        /// <summary>
        /// Multicast backing field for RspjourQryNotify, filled through the event accessors below.
        /// </summary>
        private Action<RspjourQry> jourQryHandlers;
        public event Action<RspjourQry> RspjourQryNotify
        {
            add { jourQryHandlers += value; }
            remove { jourQryHandlers -= value; }
        }

        #endregion

        #region 出金 取现签发

        /// <summary>
        /// Returns -1 for a null user; otherwise it returns the trade API's result for the
        /// withdrawal request.
        /// </summary>
        public int ReqFundDrawer(ReqFundDrawer req,UserBase user)
        {
            if (user == null)
            {
                return -1;
            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            // If TradeApi returns null, the ?. yields a null int?, and ?? turns it into -1, the
            // same value as the null-user case.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqFunddDrawer(req, RaiseFundDrawer) ?? -1;
        }
        public event Action<RspFundDrawer> RspFundDrawerNotify
        {
            add { FundDrawerHandler += value; }
            remove { FundDrawerHandler -= value; }
        }
        #endregion

        #region 资金互转
        /// <summary>
        /// No null check and no operator substitution here, so the request always goes out under
        /// the user that was passed in.
        /// </summary>
        public int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, UserBase user)
        {
            return ClientTradeApiMgr.GetIntance().TradeApi(user)
                ?.ReqMultiCenterFundTrans(req, RaiseMultiCenterFundTrans) ?? -1;
        }
        public event Action<RspMultiCenterFundTransField> RspMultiCenterFundTransNotify
        {
            add { MultiCenterFundTransHandler += value; }
            remove { MultiCenterFundTransHandler -= value; }
        }
        #endregion

        /// <summary>
        /// Same as ReqMultiCenterFundTrans: the passed user is used as-is, and -1 is returned only
        /// when TradeApi yields null.
        /// </summary>
        public int ReqFundTrans(ReqFundTransField req, UserBase user)
        {
            return ClientTradeApiMgr.GetIntance().TradeApi(user)
                ?.ReqFundTrans(req, RaiseFundTrans) ?? -1;
        }
        public event Action<RspFundTransField> RspFundTransNotify
        {
            add { FundTransHandler += value; }
            remove { FundTransHandler -= value; }
        }

        #region 权限资金查询
        /// <summary>
        /// 权限资金查询
        /// </summary>
        public void ReqOptFundQry(ReqOptFundQry req, UserBase user)
        {
            if (user == null)
            {
                return;
            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            // The lambda captures user after the swap, so subscribers receive the operating user
            // when one exists; IsLast is ignored and every reply is forwarded.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptFundQry(req, (Rsp, IsLast) =>
            {
                optFundQryDelegate?.Invoke(Rsp, user);
            });
        }
        public event Action<RspOptFundQry, UserBase> RspOptFundQryNotify
        {
            add { optFundQryDelegate += value; }
            remove { optFundQryDelegate -= value; }
        }
        #endregion

        #region 修改帐号密码
        /// <summary>
        /// 修改帐号密码
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void ReqClientPwdMod(ReqClientPwdMod req, UserBase user)
        {
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ClientPwdMod(req, (Rsp, IsLast) =>
            {
                // Runs on each reply before any subscriber check, so it happens even with no
                // handlers attached.
                Rsp.Action(false);

                // The null check skips notification when no handler has subscribed to
                // RspClientPwdModNotify.
                if (clientPwdModDelegate != null)
                    clientPwdModDelegate(Rsp);
            });
        }
        public event Action<RspClientPwdMod> RspClientPwdModNotify
        {
            add { clientPwdModDelegate += value; }
            remove { clientPwdModDelegate -= value; }
        }

        #endregion


        /// <summary>
        /// 通知 信息资金板块刷新
        /// </summary>
        public void RefreshFundBoard()
        {
            // Only forwards to the FundsService singleton; no trade API request is involved.
            FundsService.GetInstance().RefreshFutuSummary();

        }

        #region 历史委托查询
        /// <summary>
        /// Follows the fund-withdrawal pattern: -1 for a null user, then the operator swap, then
        /// the API result or -1.
        /// </summary>
        public int ReqHisFundStockAllQry(ReqHisFundStockAllQry req,UserBase user)
        {
            if (user == null)
            {
                return -1;

            }
            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }

            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisFundStockAllQry(req, RaiseHisFundStockAllQry) ?? -1;
        }

        public event Action<RspHisFundStockAllQry> RspHisFundStockAllQryNotify
        {
            add { HisFundStockAllQryHandler += value; }
            remove { HisFundStockAllQryHandler -= value; }
        }

        #endregion

        #region 历史交割查询
        /// <summary>
        /// Same pattern as the order-history query: a null user or a missing trade API returns -1,
        /// and replies go to RaiseHisDeliver.
        /// </summary>
        public int ReqHisDeliverQry(ReqHisDeliver req, UserBase user)
        {
            if (user == null)
            {
                return -1;
            }

            var opUser = GetOprUsers();
            if (opUser != null)
            {
                user = opUser;
            }

            return ClientTradeApiMgr.GetIntance().TradeApi(user)
                ?.ReqHisDeliverQry(req, RaiseHisDeliver) ?? -1;
        }
        public event Action<RspHisDeliver> RspHisDeliverNotify
        {
            add { HisDeliverHandler += value; }
            remove { HisDeliverHandler -= value; }
        }
        #endregion
    }
}
