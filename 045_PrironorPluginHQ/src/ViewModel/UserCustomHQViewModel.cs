/*
 * Drives a WPF watchlist grid for the current user page. UserSelfHqList holds one DisplayHqCode
 * row per entry of CurrentUserCombPage.UserCustomHqInfos, ordered by DisplayIndex, and every add,
 * delete, reorder or code change is written back through ClientService so rows and stored entries
 * keep matching positions. Quote subscriptions follow each row's IsLoaded flag and are queued on
 * _subQue as subCode or cancelSubCode actions instead of being sent inline. The same
 * QuoteSubscriber feeds PriceMonitor, which tests the operator's price conditions against each
 * pushed snapshot and flags, logs and stores any that fire. Grid clicks turn the selected quote
 * into an EntrustHq published on the event aggregator for the trade plugin, or point that plugin's
 * chart at the code.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.View;
using Prironor.Plugin.KLines;
using Prironor.Plugin.UserComb;
using Prironor.Plugin.UserComb.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// <description>UserCustomHQ View Model.</description>
    /// </summary>
    public class UserCustomHQViewModel : INotifyPropertyChanged, IQuoteSubscriber
    {
        #region 属性     
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged by name. In the shown code only the UserSelfHqList setter calls
        /// it, so CurrentUserCombPage changes are not announced to bindings.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region 价格监听相关

        /// <summary>
        /// Price conditions grouped under the snapshot of their EntrustCode, and rebuilt whole by
        /// createHqConditionInfo. PriceMonitor looks pushes up here, so a condition is tested only
        /// when the pushed snapshot equals a stored key under RspQryHQSnapshot's own equality.
        /// </summary>
        private ConcurrentDictionary<RspQryHQSnapshot, List<ConditionInfo>> hqConditionDic = new ConcurrentDictionary<RspQryHQSnapshot, List<ConditionInfo>>();
        /// <summary>
        /// The operator's price conditions, loaded only in the constructor. Each run of
        /// createHqConditionInfo regroups this same collection.
        /// </summary>
        private ObservableCollection<ConditionInfo> mPriceMonitorInfo;
        /// <summary>
        /// Held while createHqConditionInfo fills the per-snapshot lists and while PriceMonitor
        /// walks them, so a rebuild and a quote push do not touch the same
        /// List&lt;ConditionInfo&gt; at once.
        /// </summary>
        private object lockObject = new object();
        #endregion

        /// <summary>
        /// 行情订阅者
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; } = null;


        /// <summary>
        /// Used only as an expression evaluator: PriceMonitor passes condition strings to its
        /// Compute method with an empty filter.
        /// </summary>
        private DataTable dc = new DataTable();

        /// <summary>
        /// 订阅队列线程
        /// </summary>
        private HQSingleThreadQueue _subQue = new HQSingleThreadQueue();

        /// <summary>
        /// 自选行情设置窗口
        /// </summary>
        private SelfHQSettingsView hqSettingsWindow;

        /// <summary>
        /// 交易插件
        /// </summary>
        private static PluginBase tradeWnd;

        /// <summary>
        /// 最近一次发送的行情
        /// </summary>
        private RspQryHQSnapshot __hqPush;

        /// <summary>
        /// 是否正在移动
        /// </summary>
        private bool isOperates;
        #endregion

        /// <summary>
        /// Order matters here. The row collection exists before the page and combination events are
        /// hooked, because their handlers read it. QuoteSubscriber is created and wired to
        /// PriceMonitor before createHqConditionInfo queues subscriptions that use it.
        /// CurrentUserCombPage is not set here, so the grid stays empty until a caller assigns a
        /// page.
        /// </summary>
        public UserCustomHQViewModel()
        {
            this.UserSelfHqList = new ObservableCollection<DisplayHqCode>();

            // Fires with a page ID; OnSelfHQChanged ignores every page but the current one.
            ClientService.GetInstance().SelfHqChanged += OnSelfHQChanged;

            // A deleted combination contract drops its grid row and its stored entry, and the
            // entries after it are renumbered.
            PublicDataService.GetInstance().UserCombDeletedEvent += onUserCombDeleted;
            // A combination contract whose code or exchange changed is rewritten in every stored
            // page.
            PublicDataService.GetInstance().UserCombUpdateEvent += updateSelfHqCode;

            //初始化行情订阅
            this.QuoteSubscriber = new QuoteSubscriber
            {
                Subscriber = "SubscribeHQ_User"
            };
            //订阅行情监听
            this.QuoteSubscriber.QuotePushReceived += PriceMonitor;
            // Loaded once, for the CurOperatorNo in effect at construction time.
            mPriceMonitorInfo = ProtfTradDataService.GetProtfTradInstance().GetPriceMonitorInfoByAcc(ClientService.GetInstance().CurOperatorNo);
            createHqConditionInfo();
        }

        /// <summary>
        /// Rebuilds hqConditionDic from mPriceMonitorInfo. Each condition is looked up by its
        /// EntrustCode, and conditions whose code has no last snapshot are skipped. The rest are
        /// grouped under their snapshot, and a subscription is queued so PriceMonitor starts
        /// receiving pushes for it. Example: a snapshot with two conditions gets one key, one list
        /// of two conditions and two queued subscribe actions.
        /// </summary>
        private void createHqConditionInfo()
        {
            // Cleared first so that conditions removed since the last run stop being watched.
            hqConditionDic.Clear();
            foreach (ConditionInfo item in mPriceMonitorInfo)
            {
                RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode);
                if (snapshot != null)
                {
                    lock (lockObject)
                    {
                        if (hqConditionDic.ContainsKey(snapshot))
                        {
                            hqConditionDic[snapshot].Add(item);
                        }
                        else
                        {
                            hqConditionDic.TryAdd(snapshot, new List<ConditionInfo>() { item });
                        }
                        // Queued rather than sent inline. subCode also subscribes the snapshot's
                        // UnderlyingCode when it has one.
                        _subQue.AddActionParam(new DoActionParam() { obj = snapshot, fun = (obj) => { subCode(obj); } });
                    }
                }
            }
        }

        /// <summary>
        /// Handles a deleted combination contract. The snapshot maps to its grid row through the
        /// GetDisplayHQCode delegate. Nothing happens when the delegate is null, returns no
        /// DisplayHqCode, or the row is not in UserSelfHqList. CurrentUserCombPage must be set.
        /// </summary>
        private void onUserCombDeleted(RspQryHQSnapshot obj)
        {
            if (!(obj.GetDisplayHQCode?.Invoke() is DisplayHqCode displayHqCode)) return;
            if (!UserSelfHqList.Contains(displayHqCode)) return;

            // Captured before the removal. Stored entries are matched by this row position, which
            // relies on DisplayIndex being equal to the grid position.
            var index = UserSelfHqList.IndexOf(displayHqCode);

            UserSelfHqList.Remove(displayHqCode);

            // Cancelled directly by code and exchange, not through the _subQue queue used
            // elsewhere.
            ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, displayHqCode.Code, displayHqCode.ExchangeType);

            var pageID = CurrentUserCombPage.PageID;
            // Only entries at or after the deleted position change. Example with entries 0 to 4
            // and index 2: entry 2 is deleted from storage, 3 becomes 2 and 4 becomes 3, and each
            // change is saved.
            var hqList = CurrentUserCombPage.UserCustomHqInfos.FindAll(s => s.DisplayIndex >= index);

            SelfHqInfo target = null;
            foreach (var uhq in hqList)
            {
                // Only the first entry at exactly this index is treated as the deleted one; every
                // other entry in hqList moves up one place.
                if (target == null&& uhq.DisplayIndex==index)
                {
                    ClientService.GetInstance().RemoveSelfHQ(pageID, uhq.Code, uhq.ExchangeType);
                    target = uhq;
                    continue;
                }
                
                uhq.DisplayIndex -= 1;
                ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, uhq);
            }

            // Removed from the in-memory page after the loop. FindAll returned a separate list, so
            // the loop was not iterating this one.
            CurrentUserCombPage.UserCustomHqInfos.Remove(target);
        }

        /// <summary>
        /// Carries a combination contract's new code or exchange into every stored watchlist page,
        /// not only the current one. Does nothing when both are unchanged, and does not touch the
        /// visible grid rows.
        /// </summary>
        private void updateSelfHqCode(RspQryHQSnapshot oldCode, RspQryHQSnapshot newCode)
        {

            if (newCode.Code != oldCode.Code || newCode.ExchangeType != oldCode.ExchangeType)
            {
                var combPageList = ClientService.GetInstance().GetSelfHQPageList();
                foreach (UserCombPageModel pageModel in combPageList)
                {
                    // Matched by old code only, with exchange ignored, and only the first match in
                    // each page is rewritten.
                    SelfHqInfo uhq = pageModel.UserCustomHqInfos.FirstOrDefault(i => i.Code == oldCode.Code);
                    if (uhq != null)
                    {
                        uhq.Code = newCode.Code;
                        uhq.ExchangeType = newCode.ExchangeType;
                        // Saved under the old code so the service can find the record. A false
                        // result is logged with the page ID and both codes.
                        if (!ClientService.GetInstance().UpdateCombPageHQCode(pageModel.PageID, oldCode.Code, uhq))
                        {
                            NLogger.LogSysError(string.Format("修改合约代码时，行情自选页数据保存失败。PageID：[{0}]，原Code：[{1}]，新Code：[{2}]",
                                pageModel.PageID, oldCode.Code, newCode.Code), string.Empty);
                        }
                    }
                }
            }
        }

        #region OnSelfHQChanged
        /// <summary>
        /// 自选行情改变事件
        /// </summary>
        /// <param name="pageID"></param>
        private void OnSelfHQChanged(Int64 pageID)
        {
            // Reacts only to the page shown here. A null current page means nothing is shown, so
            // nothing is refreshed.
            if (this.CurrentUserCombPage != null && pageID == this.CurrentUserCombPage.PageID)
            {
                onSelfHQChanged(this.CurrentUserCombPage);
            }
        }

        /// <summary>
        /// Runs on every quote push for this subscriber. Only conditions in run state are tested. A
        /// match sets the condition to trigged at once, so later pushes skip it. The UI-facing work
        /// is posted to the Dispatcher, while the SqlQueueService update is called directly from
        /// this handler.
        /// </summary>
        private void PriceMonitor(RspQryHQSnapshot shot, bool dynamic)
        {  
            //Monitor Condition
            if (hqConditionDic.ContainsKey(shot))
            {
                lock (lockObject)
                {
                    foreach (ConditionInfo info in hqConditionDic[shot])
                    {
                        if (info.CDStatu == ConditionStatu.run)
                        {
                            // The price compared is chosen by matching EntrustPrice against
                            // localized labels. The last-price label picks LastPx, the buy-price
                            // label picks BuyPx, and any other text falls back to SalePx.
                            double compare = info.EntrustPrice.Equals(ResourceUtility.LoadString("lblPriceCondition_ConditionListView_LastPrice")) ? shot.LastPx :
                             info.EntrustPrice.Equals(ResourceUtility.LoadString("lblPriceCondition_ConditionListView_BuyPrice")) ? shot.BuyPx : shot.SalePx;
                            // Builds a DataTable expression by plain string concatenation.
                            // Example: with compare 101.5, LastExpress ">=" and LastPriceEx "100",
                            // the string is "101.5>=100", which Compute evaluates to true.
                            string strlt = compare + info.LastExpress + info.LastPriceEx;
                            object result = dc.Compute(strlt, "");
                            // Any result that is not a boolean counts as not met.
                            if (result is bool && (bool)result)
                            {
                                // 监听到点价单满足条件
                                info.CDStatu = ConditionStatu.trigged;
                                // BeginInvoke returns at once. PriceTiggered, BusinessPrice, the
                                // sound, the log entry and the optional publish happen later on
                                // the UI thread while this loop continues.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    shot.PriceTiggered = true;
                                    info.BusinessPrice = compare;

                                    SoundUtility.GetInstance().PlayPriceTriggered();
                                    NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("Log_Mt.Plugin.HQ_UserCustomHQViewModel_PriceMonitor_Info"),
                                        string.Empty, info.EntrustCode, info.EntrustPrice, info.LastExpress, info.LastPriceEx, compare, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), string.Empty);
                                    // The triggered ConditionInfo itself is published only when
                                    // the feedback setting asks for a prompt; the sound and the
                                    // log entry happen either way.
                                    if (ConfigManager.GetInstance().FeedBackConfig.MonitorTriggeredPrompt)
                                    {
                                        UcfContext.EventAggregator.Publish(info);
                                    }
                                }));
                                // Saves the new trigged status with the current operator and the
                                // 条件单 object type.
                                SqlQueueService.GetInstance().Update(info, ClientService.GetInstance().CurOperatorNo, (int)ObjType.条件单);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 自选行情
        /// </summary>
        private ObservableCollection<DisplayHqCode> _UserSelfHqList;

        /// <summary>
        /// 自选行情
        /// </summary>
        public ObservableCollection<DisplayHqCode> UserSelfHqList
        {
            get
            {
                return this._UserSelfHqList;
            }
            set
            {
                this._UserSelfHqList = value;
                // Replacing the whole collection notifies bindings. After construction, the code
                // here only changes the existing instance.
                this.NotifyPropertyChanged("UserSelfHqList");
            }
        }

        /// <summary>
        /// 客户端当前分页
        /// </summary>
        private UserCombPageModel _CurrentUserCombPage;

        /// <summary>
        /// 客户端当前分页
        /// </summary>
        public UserCombPageModel CurrentUserCombPage
        {
            get { return _CurrentUserCombPage; }
            set
            {
                this._CurrentUserCombPage = value;
                // Assigning a page immediately aligns the grid rows and their subscriptions with
                // it; assigning null clears the rows.
                onSelfHQChanged(this._CurrentUserCombPage);
            }
        }

        /// <summary>
        /// 自选Change
        /// </summary>
        /// <param name="currUserCombPage"></param>
        private void onSelfHQChanged(UserCombPageModel currUserCombPage)
        {
            // A missing page, or a page with no entry list, empties the grid. No cancel is queued
            // on this path.
            if (currUserCombPage == null || currUserCombPage.UserCustomHqInfos == null)
            {
                UserSelfHqList?.Clear();
                return;
            }

            // Entries are sorted by DisplayIndex, so the rows end up in stored order whatever the
            // list order is.
            var list = currUserCombPage.UserCustomHqInfos.OrderBy(hq => hq.DisplayIndex).ToList();

            if (list != null)
            {
                //因为要循环取消不需要订阅的自选，重新订阅removed中的自选行情，所以需要记录重新订阅的行情
                Dictionary<RspQryHQSnapshot, int> containsHQ = new Dictionary<RspQryHQSnapshot, int>();
                // j counts the rows actually filled. Entries whose code has no last snapshot are
                // skipped, so later entries move up. Example: entries A, B, C with no snapshot for
                // B fill rows 0 and 1 with A and C.
                int j = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    var hs = PublicDataService.GetInstance().GetLastHQ(item.Code, item.ExchangeType);

                    if (hs != null)
                    {
                        // Rows are reused by position. Positions past the end are appended.
                        // Existing rows are rebound in place with ChangeCode, so the same
                        // DisplayHqCode object stays in the list and keeps its IsLoaded flag.
                        if (UserSelfHqList.Count <= j)
                        {
                            UserSelfHqList.Add(new DisplayHqCode(hs));
                        }
                        else
                        {
                            //如果不相等 ，说明顺序有改变
                            var uhq = UserSelfHqList[j];

                            // Only Code is compared, so a position whose code is unchanged but
                            // whose exchange differs is left as it is.
                            if (uhq.Code != hs.Code)
                            {
                                //如果已加载然后替换掉的进行取消订阅
                                if (uhq.IsLoaded)
                                {

                                    // Reached only for loaded rows, so the subscription moves
                                    // along with the row. An unloaded row is rebound without queue
                                    // work, and DataGridRowRequestSubHq subscribes it when it
                                    // loads.
                                    uhq.RemoveSubscribe();
                                    // Read before ChangeCode, so the old quote is the one that
                                    // gets cancelled.
                                    var oldhs = uhq.GetHQSnapshot();

                                    if (oldhs == null)
                                    {
                                        return;
                                    }

                                    // A code already re-subscribed for an earlier position in this
                                    // pass is not cancelled. Example: when rows A, B, C become B,
                                    // C, position 0 cancels A and subscribes B. Position 1 then
                                    // skips cancelling B and subscribes C.
                                    if (!containsHQ.ContainsKey(oldhs))
                                    {
                                        _subQue.AddActionParam(new DoActionParam() { obj = oldhs, fun = (obj) => { cancelSubCode(obj); } });
                                    }

                                    if (hs != null)
                                    {
                                        // Recorded so that later positions and the trailing
                                        // removal know this quote is still in use.
                                        containsHQ[hs] = 1;
                                        _subQue.AddActionParam(new DoActionParam() { obj = hs, fun = (obj) => { subCode(obj); } });
                                    }

                                }
                                uhq.ChangeCode(hs);
                            }
                        }
                        j++;
                    }
                }

                //然后如果list.Count小于添加行数 ，那么直接removeRow
                int removeCount = this.UserSelfHqList.Count - j;
                // Surplus rows are trimmed from the end. Continuing the example, the old third row
                // still shows C. C is in containsHQ, so that row's IsLoaded is cleared first, and
                // DataGridRowRequestUnSubHq will not cancel the C that row 1 now shows.
                while (removeCount > 0)
                {
                    var lastHq = this.UserSelfHqList.Last();

                    if (lastHq != null)
                    {
                        var model = lastHq.GetHQSnapshot();

                        if (model != null&&containsHQ.ContainsKey(model))
                        {
                            lastHq.IsLoaded = false;
                        }

                        lastHq.RemoveSubscribe();

                        this.UserSelfHqList.Remove(lastHq);

                        removeCount--;
                    }
                }
            }
        }

        #region 设置自选行情cmd
        /// <summary>
        /// Each get returns a new RelayCommand wrapping the handler; every command property here
        /// works the same way.
        /// </summary>
        public ICommand SelfHQSettingsCommand
        {
            get
            {
                return new RelayCommand<object>(SelfHQSettings);
            }
        }
        #endregion

        #region 行情预设交易所列表
        /// <summary>
        /// Built on the first use of the settings dialog and reused after that, so exchanges that
        /// appear in the market later are not listed.
        /// </summary>
        private List<HqExchangeOpr> mHqExchangeDataList = null;
        #endregion

        #region 自选行情设置
        /// <summary>
        /// 自选行情设置
        /// </summary>
        /// <param name="obj"></param>
        private void SelfHQSettings(object obj)
        {
            // The combination exchange and the catch-all exchange are held back from the general
            // loop so they can be placed in fixed slots.
            if (mHqExchangeDataList == null)
            {
                mHqExchangeDataList = new List<HqExchangeOpr>();
                bool containsOtherExData = false;
                bool containsCombData = false;
                foreach (var ex in PublicDataService.GetInstance().Market.Keys)
                {
                    if (ex == ExchangeConvert.EXCHANGE_COMB)
                    {
                        containsCombData = true;
                    }
                    else if (ex == ExchangeConvert.EXCHANGE_OTHER)
                    {
                        containsOtherExData = true;
                    }
                    else
                    {
                        mHqExchangeDataList.Add(new HqExchangeOpr() { Exchange = ex, ExchangeName = ex.GetExchangeTypeAbbrName(), SortIndex = ex.GetExchangeTypeSortIndex() });
                    }
                }

                if (containsOtherExData)
                {
                    mHqExchangeDataList.Add(new HqExchangeOpr() { Exchange = ExchangeConvert.EXCHANGE_OTHER, ExchangeName = ExchangeConvert.EXCHANGE_OTHER.GetExchangeTypeAbbrName(), SortIndex = ExchangeConvert.EXCHANGE_OTHER.GetExchangeTypeSortIndex() });
                }

                // The catch-all exchange is sorted with the others by its own SortIndex. The
                // combination exchange is appended after sorting, with no SortIndex, so it always
                // comes last.
                mHqExchangeDataList = mHqExchangeDataList.OrderBy(ex => ex.SortIndex).ToList();

                if (containsCombData)
                {
                    mHqExchangeDataList.Add(new HqExchangeOpr() { Exchange = ExchangeConvert.EXCHANGE_COMB, ExchangeName = ExchangeConvert.EXCHANGE_COMB.GetExchangeTypeAbbrName() });
                }
            }

            // Gives the dialog the current rows' snapshots in grid order.
            var snapShotList = new ObservableCollection<RspQryHQSnapshot>();

            foreach (var hs in this.UserSelfHqList)
            {
                RspQryHQSnapshot shot = hs.GetHQSnapshot();
                snapShotList.Add(shot);
            }

            // Shown modally over the main window. Rows and page entries change only when the
            // dialog returns true.
            hqSettingsWindow = new SelfHQSettingsView(snapShotList, mHqExchangeDataList);
            hqSettingsWindow.Owner = PBoxContext.MainWindow;

            //弹模态对话框
            bool? result = hqSettingsWindow.ShowDialog();

            if (result != null && result == true)
            {
                // The stored entry list is emptied first and rebuilt from the dialog result below,
                // so its DisplayIndex values become 0, 1, 2 and so on, in dialog order.
                this.CurrentUserCombPage.UserCustomHqInfos.Clear();
                var thisSnapShotList = hqSettingsWindow.GetSelfMarket();
                var containsHQ = new Dictionary<RspQryHQSnapshot, int>();

                if (thisSnapShotList != null)
                {
                    // Same positional alignment as onSelfHQChanged, except that every dialog
                    // snapshot takes the row at its own index i and nothing is skipped.
                    for (int i = 0; i < thisSnapShotList.Count; i++)
                    {
                        var hs = thisSnapShotList[i];

                        if (UserSelfHqList.Count <= i)
                        {
                            UserSelfHqList.Add(new DisplayHqCode(hs));
                        }
                        else
                        {
                            //如果不相等 ，说明顺序有改变
                            var uhq = UserSelfHqList[i];

                            if (uhq.Code != hs.Code)
                            {
                                //如果已加载然后替换掉的进行取消订阅
                                if (uhq.IsLoaded)
                                {
                                    uhq.RemoveSubscribe();
                                    var oldhs = uhq.GetHQSnapshot();

                                    if (oldhs == null)
                                    {
                                        return;
                                    }

                                    if (!containsHQ.ContainsKey(oldhs))
                                    {
                                        _subQue.AddActionParam(new DoActionParam() { obj = oldhs, fun = (obj) => { cancelSubCode(obj); } });
                                    }

                                    if (hs != null)
                                    {
                                        containsHQ[hs] = 1;
                                        _subQue.AddActionParam(new DoActionParam() { obj = hs, fun = (obj) => { subCode(obj); } });
                                    }
                                }
                                UserSelfHqList[i].ChangeCode(hs);
                            }
                        }
                    }

                    //然后如果list.Count小于添加行数 ，那么直接removeRow
                    int removeCount = this.UserSelfHqList.Count - thisSnapShotList.Count;
                    // Rows beyond the dialog's count are trimmed from the end. Rows whose quote
                    // was re-subscribed above have IsLoaded cleared first, so their unload does
                    // not cancel it.
                    while (removeCount > 0)
                    {
                        var lastHq = this.UserSelfHqList.Last();
                        if (lastHq != null)
                        {
                            var model = lastHq.GetHQSnapshot();

                            if (containsHQ.ContainsKey(model))
                            {
                                lastHq.IsLoaded = false;
                            }

                            lastHq.RemoveSubscribe();

                            this.UserSelfHqList.Remove(lastHq);

                            removeCount--;
                        }
                    }

                    var index = 0;
                    foreach (var shot in thisSnapShotList)
                    {
                        //监听条件增加自选行情的列表
                        IUserCombContractMarketData combShot = null;
                        // LocalID comes from the combination contract only for
                        // combination-exchange snapshots that implement
                        // IUserCombContractMarketData; every other entry gets -1.
                        if (shot.ExchangeType == ExchangeConvert.EXCHANGE_COMB)
                        {
                            combShot = shot as IUserCombContractMarketData;
                        }

                        this.CurrentUserCombPage.UserCustomHqInfos.Add(new SelfHqInfo()
                        {
                            Code = shot.Code,
                            ExchangeType = shot.ExchangeType,
                            DisplayIndex = index,
                            LocalID = combShot != null ? combShot.GetUserCombContract().LocalID : -1
                        });
                        index++;
                    }
                }
                else
                {
                    // A null dialog result empties the grid as well as the page entries already
                    // cleared.
                    UserSelfHqList.Clear();
                }
                // The whole page is saved in one call, whether it was rebuilt or emptied.
                ClientService.GetInstance().UpdateUserPageHQ(this.CurrentUserCombPage);
            }

            // Disposed whether or not the dialog was confirmed.
            hqSettingsWindow.Dispose();
        }
        #endregion

        #region 自选行情从持仓添加行情 图标点击
        /// <summary>
        /// 自选行情从持仓添加行情 图标点击
        /// </summary>
        public ICommand ImportCodesInHoldCommand
        {
            get { return new RelayCommand(ImportCodesInHold); }
        }
        /// <summary>
        /// 自选行情从持仓添加行情 图标点击
        /// </summary>
        private void ImportCodesInHold()
        {
            // The confirmation is shown only while ImportHoldsPrompt is on. Cancelling stops the
            // import. Confirming with promptAgain unchecked turns the prompt off for later
            // imports.
            if (ConfigManager.GetInstance().BizConfig.ImportHoldsPrompt)
            {
                var dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("dlgTitle"), ResourceUtility.LoadString("lblPromptFrequently"), "");
                if (!dialog.ShowModal())
                {
                    return;
                }
                else
                {
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.ImportHoldsPrompt = false;
                    }
                }
            }

            UserBase user = ClientService.GetInstance().CurUserBase;
            if (user == null)
            {
                return;
            }
            List<RspQryHold> holdList = new List<RspQryHold>();

            // The admin account gets every hold under its trader ID; any other user gets only its
            // own holds.
            if (user?.AccountID == "admin")
            {
                holdList = ClientService.GetInstance().GetAllHolds(user.TraderID);
            }
            else
            {
                holdList = ClientService.GetInstance().GetHoldByUserBase(user, user.TraderID);
            }

            // Only positions with a positive HoldAmount are imported. If none remain, the no-hold
            // message is shown.
            holdList = holdList.Where(h => h.HoldAmount > 0).ToList();

            if (holdList.Count == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("lblNoHold"), ResourceUtility.LoadString("prompt"), MessageBoxButton.OK);
                return;
            }
            // New entries continue the numbering after the existing rows. Example: with 3 rows and
            // two new holds, the new entries get DisplayIndex 3 and 4.
            var displayIndex = this.UserSelfHqList.Count;
            var userHq = new List<SelfHqInfo>();
            foreach (var hq in holdList)
            {

                // Skips contracts already in the grid, matched by code and exchange. Each import
                // adds its row at once, so two holds on the same contract add it only once.
                if (UserSelfHqList.Count(uhq => uhq.Code.Equals(hq.EntrustCode) && uhq.ExchangeType.Equals(hq.ExchangeType)) <= 0)
                {
                    // Holds without a last snapshot are skipped and take no index.
                    var uhq = PublicDataService.GetInstance().GetLastHQ(hq.EntrustCode, hq.ExchangeType);
                    if (uhq != null)
                    {
                        UserSelfHqList.Add(new DisplayHqCode(uhq));

                        //这里其实有一个组合编码的BUG ，因为只有组合才会出现一个底层合约存在多个条目的情况 现在还不知道策略下的组合持仓是不是会持仓同一个复合 一个流水加两条持仓 这里先这么判断
                        IUserCombContractMarketData combShot = null;
                        if (uhq.ExchangeType == ExchangeConvert.EXCHANGE_COMB)
                        {
                            combShot = uhq as IUserCombContractMarketData;
                        }

                        var selfInfo = new SelfHqInfo() { Code = uhq.Code, ExchangeType = uhq.ExchangeType, DisplayIndex = displayIndex,
                            LocalID = combShot != null ? combShot.GetUserCombContract().LocalID:-1
                        };

                        // Entries join both the in-memory page and userHq; only userHq, which
                        // holds just the new ones, is sent to AddSelfHqList.
                        CurrentUserCombPage.UserCustomHqInfos.Add(selfInfo);
                        userHq.Add(selfInfo);
                        displayIndex++;
                    }
                }
            }
            // When nothing new was found, a message is shown and nothing is sent to storage.
            if (userHq.Count == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("lblNoConform"), ResourceUtility.LoadString("prompt"), MessageBoxButton.OK);
                return;
            }

            // Success is announced in a dialog; failure is only logged.
            if (ClientService.GetInstance().AddSelfHqList(userHq, this.CurrentUserCombPage.PageID))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("lblImportHoldSuccess"), ResourceUtility.LoadString("prompt"), MessageBoxButton.OK);
            }
            else
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("lblImportHoldFail"), "");
            }
        }
        #endregion

        #region 从自选行情移除行情/删除自选cmd
        /// <summary>
        /// 从自选行情移除行情 cmd
        /// </summary>
        public ICommand RemoveSelfHQCommand
        {
            get
            {
                return new RelayCommand<object>(RemoveSelfHQ);
            }
        }
        #endregion

        #region 添加预警监听cmd
        /// <summary>
        /// 添加预警监听 cmd
        /// </summary>
        public ICommand AddPriceMonitoringCommand
        {
            get
            {
                return new RelayCommand<object>(AddPriceMonitoring);
            }
        }
        private PriceMonitorSettingView monitorService;
        #endregion


        #region 添加预警监听
        /// <summary>
        /// 添加预警监听
        /// </summary>
        /// <param name="obj"></param>
        private void AddPriceMonitoring(object obj)
        {
            RspQryHQSnapshot shot = null;
            // The dialog gets a preselected quote only when the command parameter is a
            // SettingDataGrid whose row context menu is visible. Otherwise it opens with no quote.
            SettingDataGrid sg = obj as SettingDataGrid;
            if (sg != null && sg.RowContextMenuVisibility == System.Windows.Visibility.Visible)
            {
                shot = sg.SelectedItem as RspQryHQSnapshot;
            }

            monitorService = new PriceMonitorSettingView(shot);
            monitorService.Owner = PBoxContext.MainWindow;
            monitorService.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            monitorService.CommitEdit();
            monitorService.ShowDialog();
            // After the modal dialog closes, the condition map is rebuilt so new or edited
            // conditions are watched and subscribed. This runs whether or not anything changed.
            createHqConditionInfo();
        }
        #endregion

        #region 用户合并cmd
        /// <summary>
        /// 用户合并
        /// </summary>
        public ICommand SetUserCombCommand
        {
            get
            {
                return new RelayCommand(OpenCombCodeMng);
            }
        }
        #endregion

        #region 修改用户合并cmd
        /// <summary>
        /// 修改用户合并
        /// </summary>
        public ICommand ModifyUserCombCommand
        {
            get
            {
                // Opens the combination editor for the grid's selected row. Does nothing unless
                // the selection is a snapshot on the combination exchange.
                return new RelayCommand<object>((obj) =>
                {
                    var hq = obj as HsDataGrid;
                    if (hq == null)
                    {
                        return;
                    }
                    var snap = hq.SelectedItem as RspQryHQSnapshot;

                    if (snap == null)
                    {
                        return;
                    }

                    if (snap.ExchangeType != ExchangeConvert.EXCHANGE_COMB)
                    {
                        return;
                    }
                    // The contract is looked up by code alone.
                    UserCombContractModel unserCombContract = PublicDataService.GetInstance().GetUserCombContract(snap.Code);
                    CombWndManager.ShowCombWindow(unserCombContract, true);
                    // Focus returns to the grid after the window call.
                    hq.Focus();
                });
            }
        }
        #endregion

        /// <summary>
        /// 用户合并
        /// </summary>
        private void OpenCombCodeMng()
        {
            // Opens the combination manager for the current page without blocking. Any exception
            // from creating or showing it is logged, not rethrown.
            try
            {
                var ucbm = new UserCombMngWnd(CurrentUserCombPage);
                ucbm.Owner = PBoxContext.MainWindow;
                ucbm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                ucbm.Show();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "OpenCombEx");
            }
        }

        /// <summary>
        /// DataGrid Current State
        /// </summary>
        /// <param name="row"></param>
        public void DataGridRowRequestSubHq(DataGridRow row)
        {
            // Subscribes one row's quote: marks the DisplayHqCode as loaded and queues subCode for
            // its snapshot. The alignment methods and DataGridRowRequestUnSubHq check IsLoaded to
            // decide whether a row's subscription must be moved or cancelled. Null rows, and rows
            // not bound to a DisplayHqCode, are ignored.
            if (row == null)
            {
                return;
            }
            var hq = row.DataContext as DisplayHqCode;

            if (hq == null)
            {
                return;
            }
            // Set even when the row has no snapshot; in that case nothing is queued.
            hq.IsLoaded = true;

            RspQryHQSnapshot snap = hq.GetHQSnapshot();

            if (snap != null)
            {
                _subQue.AddActionParam(new DoActionParam() { obj = snap, fun = (obj) => { subCode(obj); } });
            }
        }

        /// <summary>
        /// Counterpart of DataGridRowRequestSubHq. Cancels only rows still flagged IsLoaded, and
        /// clears the flag first. A second call for the same row queues nothing, and neither does a
        /// row whose flag the alignment code cleared.
        /// </summary>
        public void DataGridRowRequestUnSubHq(DataGridRow row)
        {
            if (row == null)
            {
                return;
            }
            var hq = row.DataContext as DisplayHqCode;

            if (hq == null)
            {
                return;
            }
            if (hq.IsLoaded)
            {
                hq.IsLoaded = false;

                var snap = hq.GetHQSnapshot();

                if (snap == null)
                {
                    return;
                }

                //订阅类型 1订阅 2取消订阅
                snap.SubType = 2;

                _subQue.AddActionParam(new DoActionParam() { obj = snap, fun = (obj) => { cancelSubCode(obj); } });
            }
        }

        /// <summary>
        /// Runs from the _subQue queue with the snapshot as obj. Subscribes the contract, and also
        /// its UnderlyingCode when that is not blank.
        /// </summary>
        private void subCode(object obj)
        {
            RspQryHQSnapshot snap = obj as RspQryHQSnapshot;
            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, snap);
            if (!string.IsNullOrWhiteSpace(snap.UnderlyingCode))
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, snap.UnderlyingCode);
            }
        }

        /// <summary>
        /// Runs from the _subQue queue and cancels the snapshot's subscription for this
        /// QuoteSubscriber.
        /// </summary>
        private void cancelSubCode(object obj)
        {
            RspQryHQSnapshot snap = obj as RspQryHQSnapshot;
            ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, snap);
        }

        #region 自选行情变买价cmd
        /// <summary>
        /// 自选行情变买价cmd
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(MouseDoubleClick);
            }
        }
        #endregion
        #region 自选行情变买价 SelectionChanged cmd
        /// <summary>
        /// 自选行情变价 SelectionChanged cmd
        /// </summary>
        public ICommand SelectionChangedCommand
        {
            get
            {
                return new RelayCommand<object>(SelectionChanged);
            }
        }

        /// <summary>
        /// 自选行情变买价
        /// </summary>
        private void MouseDoubleClick(object obj)
        {
            // Double-click handler, where the clicked column chooses the action. The price and
            // volume columns of either book side, and the limit-up and limit-down columns, build
            // an order ticket. Any other column opens or activates the trade plugin and points its
            // chart at the contract. Needs an ExCommandParameter whose event args lead to a
            // DataGridRow bound to a RspQryHQSnapshot.
            var exArg = obj as ExCommandParameter;
            if (exArg == null)
            {
                return;
            }

            var eventArgs = (RoutedEventArgs)exArg.EventArgs;
            DataGridRow dg = null;
            if (eventArgs != null)
            {
                dg = DataGridPlus.GetDataGridRowByRoutedEventArgs(eventArgs);
            }
            if (dg == null)
            {
                return;
            }

            if (!(dg.DataContext is RspQryHQSnapshot hq)) return;
            
            // Any double-click on the row clears the trigger highlight set by PriceMonitor.
            if (hq.PriceTiggered)
            {
                hq.PriceTiggered = false;
            }

            var objGrid = exArg.Sender as HsDataGrid;

            if (hq == null || string.IsNullOrEmpty(hq.ExchangeType) || string.IsNullOrEmpty(hq.Code))
            {
                return;
            }

            var dataGridCellInfo = objGrid.CurrentCell;

            if (dataGridCellInfo.Column == null)
            {
                return;
            }

            // Header text is compared against localized resource strings, so the mapping follows
            // the active language.
            var nameHeard = (string)dataGridCellInfo.Column?.Header;

            var entrustHq = new EntrustHq();
            // Clicking the sale side buys at SalePx and clicking the buy side sells at BuyPx; both
            // are QuickHq tickets.
            if (nameHeard == ResourceUtility.LoadString("lblHqGridSaleHead") || nameHeard == ResourceUtility.LoadString("lblHqGridSaleVolHead"))
            {
                entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_BUY;
                entrustHq.EntrustPx = hq.SalePx;
                entrustHq.Type = EntrustHqType.QuickHq;
            }
            else if (nameHeard == ResourceUtility.LoadString("lblHqGridBuyHead") || nameHeard == ResourceUtility.LoadString("lblHqGridBuyVolHead"))
            {
                entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_SALE;
                entrustHq.EntrustPx = hq.BuyPx;
                entrustHq.Type = EntrustHqType.QuickHq;
            }
            else if (nameHeard == ResourceUtility.LoadString("lblHQGridUpPriceHeader"))
            {
                // The limit columns buy at UpPx or sell at DownPx, as DataLimit tickets.
                entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_BUY;
                entrustHq.EntrustPx = hq.UpPx;
                entrustHq.Type = EntrustHqType.DataLimit;
            }
            else if (nameHeard == ResourceUtility.LoadString("lblHQGridDownPriceHeader"))
            {
                entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_SALE;
                entrustHq.EntrustPx = hq.DownPx;
                entrustHq.Type = EntrustHqType.DataLimit;
            }

            // Taken only when one of the four column groups set a direction.
            if (entrustHq.TradeDirection == HQConstant.CHAR_TDIRECTION_BUY || entrustHq.TradeDirection == HQConstant.CHAR_TDIRECTION_SALE)
            {

                entrustHq.ExchangeType = hq.ExchangeType;
                entrustHq.LastPx = hq.LastPx;
                entrustHq.Code = hq.Code;
                entrustHq.SalePx = hq.SalePx;
                entrustHq.BuyPx = hq.BuyPx;
                // The default quantity is the contract's MinLimitedAmount.
                entrustHq.EntrustAmount = hq.MinLimitedAmount;

                // The order view is requested through showOrder before the ticket is published.
                showOrder();

                UcfContext.EventAggregator.Publish(entrustHq);
            }
            else
            {
                // tradeWnd is static, so the plugin found or opened here is shared with every
                // instance of this view model and with SelectionChanged.
                tradeWnd = UcfContext.PluginOper.GetOpenedPlugins().FirstOrDefault(p => p.PluginID == PluginManager.TradePluginID);
                if (tradeWnd == null)
                {
                    // Opened docked, because Convert.ToBoolean(0) is false.
                    var pluginOpenParam = new PluginOpenParam(PluginManager.TradePluginPath, PluginManager.TradePluginName, PluginManager.TradePluginID, null)
                    { IsFloat = Convert.ToBoolean(0) };
                    tradeWnd = UcfContext.PluginOper.OpenPlugin(pluginOpenParam);
                }
                else
                {
                    // An open, docked plugin that is not the selected tab is activated.
                    if (tradeWnd.LayoutContent is HSUCF.WPF.Core.Dock.Layout.LayoutAnchorable)
                    {
                        var content = tradeWnd.LayoutContent as HSUCF.WPF.Core.Dock.Layout.LayoutAnchorable;
                        if (!content.IsSelected)
                            tradeWnd.Activate();
                    }
                }
                if (tradeWnd != null)
                {
                    // Only a KLineFromQUABERIX plugin takes a code. Combination contracts go
                    // through SetGroupCodeKey with the raw code; others go through SetCodeKey with
                    // an upper-cased code and an exchange converted by SelfTypeToH5.
                    var orderWnd = tradeWnd as KLineFromQUABERIX;
                    if (orderWnd != null)
                    {
                        if (hq.ExchangeType == ExchangeConvert.EXCHANGE_COMB)
                        {
                            var codes = new List<QuoteCode>() { new QuoteCode(hq.Code, ExchangeConvert.EXCHANGE_COMB) };
                            orderWnd.SetGroupCodeKey(codes);
                        }
                        else
                        {
                            orderWnd.SetCodeKey(new QuoteCode(hq.Code.ToUpper(), hq.ExchangeType.SelfTypeToH5()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Publishes OpenPlugined only when the layout setting IsNeedShowOrder is on.
        /// </summary>
        private void showOrder()
        {
            if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
            {
                OpenPlugined open = new OpenPlugined(600);
                UcfContext.EventAggregator.Publish(open);
            }
        }

        /// <summary>
        /// SelectionChanged
        /// </summary>
        private void SelectionChanged(object obj)
        {
            // Selection handler that publishes a ClickQuote ticket for the current row. The sale
            // or buy column sets a direction and price. Any other column only refreshes the quote,
            // and is skipped when it names the same contract as the last ticket sent, held in
            // __hqPush. A floating trade plugin also has its chart code changed.
            var exArg = obj as ExCommandParameter;
            if (exArg == null)
            {
                return;
            }

            var sender = exArg.Sender as HsDataGrid;
            if (sender == null || sender.CurrentItem == null)
            {
                return;
            }

            if (sender.CurrentItem is RspQryHQSnapshot hq)
            {
                // Rows with an empty code or exchange publish nothing.
                if (hq == null
                    || string.IsNullOrEmpty(hq.ExchangeType)
                    || string.IsNullOrEmpty(hq.Code)
                    )
                {
                    return;
                }

                if (hq.PriceTiggered)
                {
                    hq.PriceTiggered = false;
                }

                var entrustHq = new EntrustHq();
                // CurrentColumn may be null. The null-conditional then gives a null header, which
                // matches neither side and falls to the repeat check.
                var nameHeard = (string)sender.CurrentColumn?.Header;

                if (nameHeard == ResourceUtility.LoadString("lblHqGridSaleHead") || nameHeard == ResourceUtility.LoadString("lblHqGridSaleVolHead"))
                {
                    entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_BUY;
                    entrustHq.EntrustPx = hq.SalePx;
                }
                else if (nameHeard == ResourceUtility.LoadString("lblHqGridBuyHead") || nameHeard == ResourceUtility.LoadString("lblHqGridBuyVolHead"))
                {
                    entrustHq.TradeDirection = HQConstant.CHAR_TDIRECTION_SALE;
                    entrustHq.EntrustPx = hq.BuyPx;
                }
                else
                {
                    //如果已经为快报行情 则不请求行情数据
                    if (__hqPush != null && __hqPush.Code.Equals(hq.Code) && __hqPush.ExchangeType.Equals(hq.ExchangeType))
                    {
                        return;
                    }
                }

                // Remembered for the repeat check. Clicks on the price columns update it too, so a
                // later plain click on the same contract is suppressed.
                __hqPush = hq;

                entrustHq.Type = EntrustHqType.ClickQuote;

                entrustHq.ExchangeType = hq.ExchangeType;
                entrustHq.LastPx = hq.LastPx;
                entrustHq.Code = hq.Code;
                entrustHq.BuyPx = hq.BuyPx;
                entrustHq.SalePx = hq.SalePx;
                // Contracts that GetCodeType reports as futures get 100; every other type uses
                // MinLimitedAmount.
                if (PublicDataService.GetInstance().GetCodeType(entrustHq.Code, entrustHq.ExchangeType) == BusiType.BusiFutu)
                {
                    //因为后面价格计算会乘以数量 所以先让最小限价为100
                    entrustHq.EntrustAmount = 100;
                }
                else
                {
                    entrustHq.EntrustAmount = hq.MinLimitedAmount;
                }

                UcfContext.EventAggregator.Publish(entrustHq);//发送行情内容到交易界面，交易界面全部改变。
                // Looked up only while unset. After that the static tradeWnd is reused, including
                // a plugin opened by MouseDoubleClick.
                if (tradeWnd == null)
                {
                    tradeWnd = UcfContext.PluginOper.GetOpenedPlugins().FirstOrDefault(p => p.PluginID == PluginManager.TradePluginID);
                }

                // The chart is redirected only when the trade plugin is floating; a docked one
                // only receives the published ticket.
                if (tradeWnd != null && tradeWnd.IsFloat)
                {
                    var orderWnd = tradeWnd as KLineFromQUABERIX;
                    if (orderWnd != null)
                    {
                        if (hq.ExchangeType == ExchangeConvert.EXCHANGE_COMB)
                        {
                            var codes = new List<QuoteCode>() { new QuoteCode(hq.Code, ExchangeConvert.EXCHANGE_COMB) };
                            orderWnd.SetGroupCodeKey(codes);
                        }
                        else
                        {
                            orderWnd.SetCodeKey(new QuoteCode(hq.Code.ToUpper(), hq.ExchangeType.SelfTypeToH5()));
                        }
                    }
                }
            }
        }
        #endregion

        #region 从自选行中 上移/下移/删除 cmd
        /// <summary>
        /// 从自选行中 下移
        /// </summary>
        public ICommand ISelfQuotaMoveDown
        {
            get
            {
                return new RelayCommand<object>(SelfQuotaMoveDown);
            }
        }

        /// <summary>
        /// 从自选行中 上移
        /// </summary>
        public ICommand ISelfQuotaMoveUp
        {
            get
            {
                return new RelayCommand<object>(SelfQuotaMoveUp);
            }
        }

        /// <summary>
        /// 从自选行中 删除
        /// </summary>
        public ICommand ISelfQuotaDelete
        {
            get
            {
                return new RelayCommand<object>(SelfQuotaDelete);
            }
        }
        #endregion

        #region 从自选行情移除行情/删除自选
        /// <summary>
        /// 从自选行情移除行情
        /// </summary>
        /// <param name="obj"></param>
        private void RemoveSelfHQ(object obj)
        {
            // Removes the selected row, its subscription and its stored entry, then keeps a
            // selection at the same position. CurrentUserCombPage must be set. Confirmation
            // follows the RemoveSelfHQPrompt setting, in the same way as the import prompt.
            var objGrid = obj as HsDataGrid;

            if (objGrid == null)
            {
                return;
            }

            var selectedHq = objGrid.SelectedItem as DisplayHqCode;

            if (selectedHq == null)
            {
                return;
            }
            var snapShot = selectedHq.GetHQSnapshot();

            if (snapShot == null)
            {
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.RemoveSelfHQPrompt)
            {
                string str = string.Format(ResourceUtility.LoadString("lblRmoveSelfHq"), snapShot.Code);
                var dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("dlgTitle"), str, "");
                if (!dialog.ShowModal())
                {
                    return;
                }
                else
                {
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.RemoveSelfHQPrompt = false;
                    }
                }
            }

            // Combination-exchange rows get no cancel queued here; only other rows are cancelled.
            if (snapShot.ExchangeType != ExchangeConvert.EXCHANGE_COMB)
            {
                //订阅类型 1订阅 2取消订阅
                snapShot.SubType = 2;
                _subQue.AddActionParam(new DoActionParam() { obj = snapShot, fun = (obj) => { cancelSubCode(obj); } });
            }

            // The grid index is read before the row is removed and also serves as the DisplayIndex
            // to delete. The renumbering then matches onUserCombDeleted: entries after it move up
            // by one and are saved one by one.
            var index = objGrid.SelectedIndex;

            this.UserSelfHqList.Remove(selectedHq);

            var pageID = CurrentUserCombPage.PageID;

            var hqList = CurrentUserCombPage.UserCustomHqInfos.FindAll(s => s.DisplayIndex >= index);

            SelfHqInfo target = null;
            foreach (var uhq in hqList)
            {
                if (target == null && uhq.DisplayIndex == index)
                {
                    ClientService.GetInstance().RemoveSelfHQ(pageID, uhq.Code, uhq.ExchangeType);
                    target = uhq;
                    continue;
                }

                uhq.DisplayIndex -= 1;
                ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, uhq);
            }

           CurrentUserCombPage.UserCustomHqInfos.Remove(target);

            // Reselects the row that moved into the deleted position, or else the new last row.
            // With an empty list this sets -1, which in WPF clears the selection.
            if (index < UserSelfHqList.Count)
            {
                objGrid.SelectedIndex = index;
            }
            else
            {
                objGrid.SelectedIndex = UserSelfHqList.Count - 1;
            }
            objGrid.Focus();
        }
        #endregion

        #region 自选行情数据表行替换事件
        /// <summary>
        /// 自选行情数据表行替换事件
        /// </summary>
        public ICommand RowReplacedCommand
        {
            get
            {
                return new RelayCommand(RowReplaced);
            }
        }
        #endregion

        #region 自选行情数据表行替换
        /// <summary>
        /// 自选行情数据表行替换
        /// </summary>
        private void RowReplaced()
        {
            // Renumbers stored entries after the grid's row order changes. Each row's position
            // becomes the DisplayIndex of the entry with the same code and exchange, and the whole
            // page is saved. A row with no matching entry still uses up its position. Example:
            // rows C, A, B give C 0, A 1 and B 2.
            var index = 0;
            foreach (var d in UserSelfHqList)
            {
                var item = CurrentUserCombPage.UserCustomHqInfos.FirstOrDefault(x => x.ExchangeType == d.ExchangeType && x.Code == d.Code);
                if (item != null)
                {
                    item.DisplayIndex = index;
                }
                index++;
            }
            ClientService.GetInstance().UpdateUserPageHQ(this.CurrentUserCombPage);
        }
        #endregion

        #region 从自选行中 上移/下移/删除 cmd
        /// <summary>
        /// 从自选行中下移商品
        /// </summary>
        /// <param name="obj"></param>
        private void SelfQuotaMoveDown(object obj)
        {
            // isOperates blocks re-entry while a move is running and is reset on every exit path.
            if (isOperates)
            {
                return;
            }
            isOperates = true;
            var objGrid = obj as HsDataGrid;

            if (objGrid == null)
            {
                isOperates = false;
                return;
            }

            var selectedHq = objGrid.SelectedItem as RspQryHQSnapshot;

            if (selectedHq == null)
            {
                isOperates = false;
                return;
            }
            int index = objGrid.SelectedIndex;
            // The last row cannot move down; the selection and focus code below still runs.
            if (index < UserSelfHqList.Count - 1)
            {
                // The grid collection is moved first. The two stored entries then swap
                // DisplayIndex values, and each is saved separately.
                UserSelfHqList.Move(index, index + 1);

                var pageID = CurrentUserCombPage.PageID;
                // Both entries are found before either index changes; a lookup of index + 1 after
                // the first change would return the moved entry itself.
                var currentHqInfo = CurrentUserCombPage.UserCustomHqInfos.FirstOrDefault(s => s.DisplayIndex == index);
                var downSelfHqInfo = CurrentUserCombPage.UserCustomHqInfos.FirstOrDefault(s => s.DisplayIndex == index + 1);

                // Example: moving index 2 down sets the selected entry to 3 and the entry that was
                // at 3 to 2.
                currentHqInfo.DisplayIndex = index + 1;
                if (!ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, currentHqInfo))
                {
                    currentHqInfo.DisplayIndex = index;

                    HsMessageBox.Show("操作失败，请重试");
                }

                downSelfHqInfo.DisplayIndex = index;

                // If the second save fails, both in-memory indexes are put back and the first
                // entry is saved again with its old index.
                if (!ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, downSelfHqInfo))
                {
                    currentHqInfo.DisplayIndex = index;
                    downSelfHqInfo.DisplayIndex = index + 1;

                    HsMessageBox.Show("操作失败，请重试");

                    ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, currentHqInfo);
                }
            }
            // UpdateLayout runs layout now, so ContainerFromItem can return the row at its new
            // position; that row's first cell then gets keyboard focus when it is found.
            objGrid.SelectedItem = selectedHq;
            objGrid.UpdateLayout();

            var datagrid = (DataGridRow)objGrid.ItemContainerGenerator.ContainerFromItem(selectedHq);

            if (datagrid != null)
            {
                DataGridCell dataGridCell = (DataGridCell)Common.Extend.VisualSearch.GetVisualChild<DataGridCellsPresenter>(datagrid).ItemContainerGenerator.ContainerFromIndex(0);
                if (dataGridCell != null)
                {
                    dataGridCell.Focus();
                }
            }
            isOperates = false;
        }

        /// <summary>
        /// 从自选行中上移商品
        /// </summary>
        /// <param name="obj"></param>
        private void SelfQuotaMoveUp(object obj)
        {
            // Mirror of SelfQuotaMoveDown. The first row cannot move up, and the selected entry
            // swaps DisplayIndex with the entry at index - 1; both are found before either
            // changes.
            if (isOperates)
            {
                return;
            }
            isOperates = true;
            var objGrid = obj as HsDataGrid;

            if (objGrid == null)
            {
                isOperates = false;
                return;
            }
            var selectedHq = objGrid.SelectedItem as RspQryHQSnapshot;

            if (selectedHq == null)
            {
                isOperates = false;
                return;
            }
            int index = objGrid.SelectedIndex;
            if (index > 0)
            {
                UserSelfHqList.Move(index, index - 1);

                var pageID = CurrentUserCombPage.PageID;
                var currentHqInfo = CurrentUserCombPage.UserCustomHqInfos.FirstOrDefault(s => s.DisplayIndex == index);
                var upSelfHqInfo = CurrentUserCombPage.UserCustomHqInfos.FirstOrDefault(s => s.DisplayIndex == index - 1);

                currentHqInfo.DisplayIndex = index - 1;
                if (!ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, currentHqInfo))
                {
                    currentHqInfo.DisplayIndex = index;

                    HsMessageBox.Show("操作失败，请重试");
                }

                upSelfHqInfo.DisplayIndex = index;

                if (!ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, upSelfHqInfo))
                {
                    currentHqInfo.DisplayIndex = index;
                    upSelfHqInfo.DisplayIndex = index - 1;

                    HsMessageBox.Show("操作失败，请重试");

                    ClientService.GetInstance().UpdateSelfHQDisplayIndex(pageID, currentHqInfo);
                }
            }
            objGrid.SelectedItem = selectedHq;
            objGrid.UpdateLayout();

            var datagrid = (DataGridRow)objGrid.ItemContainerGenerator.ContainerFromItem(selectedHq);

            if (datagrid != null)
            {
                DataGridCell dataGridCell = (DataGridCell)Common.Extend.VisualSearch.GetVisualChild<DataGridCellsPresenter>(datagrid).ItemContainerGenerator.ContainerFromIndex(0);
                if (dataGridCell != null)
                {
                    dataGridCell.Focus();
                }
            }
            isOperates = false;
        }
        /// <summary>
        /// 从自选行中删除商品
        /// </summary>
        private void SelfQuotaDelete(object obj)
        {
            // Takes the same path as the remove command, including the confirmation prompt.
            RemoveSelfHQ(obj);
        }
        #endregion
    }
}
