/*
 * Keeps client notices in memory for each account and announces each new one. Notices come in two
 * ways: from a notice query that RefreshNotices runs through the account's trade API, and from
 * pushed messages passed to AddNotice. Both paths append the notice to that account's list in
 * noticesByUser and then call ClientService.RaiseClientNotice. AddNotice also brings the notice
 * window into view. GetNotices reads the lists back under each list's lock, for one account or for
 * all of them.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Common.Public;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Core;
using Prironor.DataModel.Combine;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace ClientNotices {
    class ClientNoticeCache {
        #region
        /// <summary>
        /// Maps each account to the notices it has received. The dictionary is concurrent, but each
        /// List inside it is guarded by locking on the list itself.
        /// </summary>
        public ConcurrentDictionary<UserBase, List<RspClientNotice>> noticesByUser;
        /// <summary>
        /// Created eagerly when the class is first used, and GetInstance hands out this one shared
        /// object; the public constructor can still create others.
        /// </summary>
        private static ClientNoticeCache instance = new ClientNoticeCache();
        public static ClientNoticeCache GetInstance() {
            return instance;
        }
        public ClientNoticeCache() : base() {
            noticesByUser = new ConcurrentDictionary<UserBase, List<RspClientNotice>>();
        }
        #endregion 基础
        /// <summary>
        /// 刷新单个客户账号的消息通知
        /// </summary>
        /// <param name="user"></param>
        public void RefreshNotices(UserBase user) {
            //client  msg 客户信息
            var reqClientNotice = new ReqClientNotice();
               // When no trade API is found for the account, the null-conditional call below skips
               // the query and nothing is cached.
               var traderApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
                traderApi?.QryClientNotice(reqClientNotice, (rsp, isEnd) => {
                    // Responses that are null, carry a nonzero error code or have no fund account
                    // are dropped without being stored or raised.
                    if (rsp == null || rsp.ErrorNo != 0 || string.IsNullOrEmpty(rsp.FundAccount))
                        return;
                    List<RspClientNotice> ls;
                    // The inner List is not thread-safe, so adds to it are made under a lock on
                    // the list.
                    if (noticesByUser.TryGetValue(user, out ls)) {
                        lock (ls) { ls.Add(rsp); }
                    } else {
                        ls = new List<RspClientNotice>();
                        ls.Add(rsp);
                        noticesByUser.TryAdd(user, ls);
                    }
                    ClientService.GetInstance().RaiseClientNotice(rsp);
               });
        }

        /// <summary>
        /// 获取所有客户消息通知
        /// </summary>
        public List<RspClientNotice> GetNotices(UserBase userInfo) {
            // A null account means all accounts. Each list is copied in turn under its own lock,
            // so the result may combine lists read at different moments.
            if (userInfo == null) {
                List<RspClientNotice> allList = new List<RspClientNotice>();
                foreach (var ls in noticesByUser) {
                    lock (ls.Value) {
                        foreach (var f in ls.Value) {
                            allList.Add(f);
                        }
                    }
                }
                return allList;
            }
            List<RspClientNotice> list;
            bool FindResult = noticesByUser.TryGetValue(userInfo, out list); 
            if (FindResult) {
                // Returns a copy taken under the list's lock, so callers can enumerate it while
                // notices are added; an unknown account gives null, not an empty list.
                lock (list) {
                    return new List<RspClientNotice>(list);
                }
            }
            return null;
        }

        // 响应消息推送 
        public void AddNotice(UserBase user, RspClientNotice rsp) {
            List<RspClientNotice> ls;
            if (noticesByUser.TryGetValue(user, out ls)) {
                lock (ls) { ls.Add(rsp); }

            } else {
                ls = new List<RspClientNotice>();
                ls.Add(rsp);
                noticesByUser.TryAdd(user, ls);
            }
            ClientService.GetInstance().RaiseClientNotice(rsp);
            // The window work is queued to the UI dispatcher. A hidden notice window is shown
            // again, and when no window exists a plugin-open event is published instead.
            UiDispatcher.BeginInvoke(new Action(() => {
                if (PBoxContext.WinClientNotice != null) {
                    if (PBoxContext.WinClientNotice.Visibility == Visibility.Hidden) {
                        PBoxContext.WinClientNotice.Show();
                    }

                } else {
                    var pub = new OpenPlugined(998);
                    UcfContext.EventAggregator.Publish(pub);
                }

            }));
            
        }  

    }
}
