/*
 * Collects futures hold-detail records for each account from hold-detail queries and returns them
 * as filtered copies. QueryHoldDetails sends the query through the account's trade API. Each
 * response is first reported to UserLoginMgr for progress and then passed to AddHoldDetail.
 * AddHoldDetail stores the record both in a per-account dictionary, keyed by hold-detail key, and
 * in one flat list. Readers filter the flat list under its lock and return new lists, and
 * ClearHoldDetails empties both stores.
 */
using Prironor.Log;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services.Detail {
    public class HoldsDetailMgr {
        #region
        private static Lazy<HoldsDetailMgr> lazy = new Lazy<HoldsDetailMgr>(() => {
            return new HoldsDetailMgr();
        });
        private List<RspFutuQryHoldDetail> rspFutuQryHoldDetail;
        /// <summary>
        /// Per-account index used to reject a record whose hold-detail key that account already
        /// has; the flat list holds the same records for readers.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspFutuQryHoldDetail>> Holds;
        public static HoldsDetailMgr GetInstance() {
            return lazy.Value;
        }

        /// <summary>
        /// 群发径赛交易账号,交易员数据更新前清除
        /// </summary>
        internal void ClearHoldDetails() {
           
            // Takes the Holds lock before the list lock, the same order AddHoldDetail uses when it
            // nests them.
            lock (Holds) {
                Holds.Clear();
            }
            lock (rspFutuQryHoldDetail) {
                rspFutuQryHoldDetail.Clear();
            }

        }
        #endregion 基础


        internal List<RspFutuQryHoldDetail> GetAllHoldDetails() {
            List<RspFutuQryHoldDetail> data = new List<RspFutuQryHoldDetail>();
            lock (rspFutuQryHoldDetail) {
                data = rspFutuQryHoldDetail.ToList();
            }
            return data;
        }
        internal List<RspFutuQryHoldDetail> GetHoldDetailsByUser(UserBase info) {
            List<RspFutuQryHoldDetail> data = new List<RspFutuQryHoldDetail>();
            lock (rspFutuQryHoldDetail) {
                // Records are matched by comparing the user key derived from each record with the
                // one derived from the given account, not by the UserBase object itself.
                data = rspFutuQryHoldDetail.Where(x => RspFutuQryHoldDetailEx.GetUserKey(x) == UserBaseEx.GetUserKey(info)).ToList();
            }
            return data;
        }

        public List<RspFutuQryHoldDetail> GetHoldDetailArrayByTraderIDFundAccout(string traderID,UserBase user) {
            List<RspFutuQryHoldDetail> data = new List<RspFutuQryHoldDetail>();
            lock (rspFutuQryHoldDetail) {
                data = rspFutuQryHoldDetail.Where(x => x.TraderId == traderID && RspFutuQryHoldDetailEx.GetUserKey(x) == UserBaseEx.GetUserKey(user)).ToList();
            }
            return data;
        }


        internal void AddHoldDetail(UserBase user, RspFutuQryHoldDetail rsp, bool isEnd) {
            // Error responses and records without a futures code are skipped, and so is any call
            // with a null account.
            if (rsp.ErrorNo != 0 || string.IsNullOrEmpty(rsp.FutuCode))
                return;
            if (user != null) {
                // The flat list is changed here under the Holds lock and its own lock, so readers
                // locking the list do not run at the same time.
                lock(Holds) {
                    string key = RspFutuQryHoldDetailEx.GetHoldDetailKey(rsp);
                    // Example: if the account already has key K, a second record with key K
                    // changes neither store, while a record with a new key is added to both.
                    if (Holds.ContainsKey(user)) {
                        //判断主键是否重复
                        if (!Holds[user].ContainsKey(key)) {
                            Holds[user].TryAdd(key, rsp);
                            lock (rspFutuQryHoldDetail) {
                                rspFutuQryHoldDetail.Add(rsp);
                            }

                        }
                    } else {
                        ConcurrentDictionary<string, RspFutuQryHoldDetail> t = new ConcurrentDictionary<string, RspFutuQryHoldDetail>();
                        t.TryAdd(key, rsp);
                        lock (rspFutuQryHoldDetail) {
                            rspFutuQryHoldDetail.Add(rsp);
                        }
                        Holds.TryAdd(user, t);
                    }                    
                }
            }

        }

        internal void QueryHoldDetails(ReqQryField reqQryField, UserBase user) {
            var req = new ReqQryHoldDetail();
            req.RequestNum = 500;
            var reqHandle = ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryHoldDetail(req, (rsp, isEnd) => {
                // Progress is dispatched for every response, including error responses that
                // AddHoldDetail then drops.
                UserLoginMgr.GetInstance().DispatchResponse("QryHoldsDetail", user, new ResponseInfo() { ErrorNo=rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish=isEnd }, false);
                this.AddHoldDetail(user, rsp, isEnd);
            });
           // When no trade API exists the handle is null, which also differs from 0, so the log
           // shows -1; any other nonzero handle is logged as well.
           if (reqHandle != 0)
                NLogger.LogSysError("reqHoldDetail ErrorNo:" + (reqHandle ?? -1), "");
        }

        public HoldsDetailMgr() : base() {
            rspFutuQryHoldDetail = new List<RspFutuQryHoldDetail>();
            Holds = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspFutuQryHoldDetail>>();
        }
    }
}
