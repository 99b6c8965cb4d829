/*
 * Keeps a live list of two-sided quotes for the current account and lets the user cancel them.
 * Query responses and pushes arrive through ClientService events and are merged into SrcDict,
 * keyed by quote system id, broker id, account and instrument. One-sided pushes wait in TmpDict
 * until the other side arrives. Each accepted change is queued to the WPF dispatcher, where
 * UpdateDicts mirrors it into QuotesDict and the bound Quotes collection. UserChanged clears the
 * view and requests a fresh query, and UnLoading clears everything and detaches the handlers.
 */
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Common;
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class QryQuoteVm : INotifyPropertyChanged
    {
        public readonly char FILTER_NORMAL = '0';
        public readonly char FILTER_FINISH = '1';
        /// <summary>
        /// Set per instance through the constructor. When it equals FILTER_FINISH ('1'), quotes in
        /// a final state are kept out of SrcDict and the view; any other value keeps them listed.
        /// </summary>
        public char FilterModel = '0';

        /// <summary>
        /// Construction alone subscribes the event handlers through Init, so every instance needs a
        /// matching UnLoading call.
        /// </summary>
        public QryQuoteVm(char filtermodel = '0')
        {
            FilterModel = filtermodel;
            Init();
        }

        /// <summary>
        /// 属性修改通知事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性修改通知
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Set by UserChanged; while it is null, no query is sent and query responses are ignored.
        /// </summary>
        private UserBase _CurUserBase;

        /// <summary>
        /// 当前账号
        /// </summary>
        public UserBase CurUserBase
        {
            get { return _CurUserBase; }
            set { _CurUserBase = value; }
        }

        private ObservableCollection<QryQuoteModel> _Quotes;
        /// <summary>
        /// 报价记录集合
        /// </summary>
        public ObservableCollection<QryQuoteModel> Quotes
        {
            get
            {
                return this._Quotes;
            }
            set
            {
                if (this._Quotes != value)
                {
                    this._Quotes = value;
                    this.OnPropertyChanged("Quotes");
                }
            }
        }

        /// <summary>
        /// A new RelayCommand is built on every read.
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(MouseDoubleClickFunc);
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(ExecuteRefresh);
            }
        }

        /// <summary>
        /// Maps the same key as SrcDict to the row object shown in Quotes, so an update finds its
        /// row without scanning the collection.
        /// </summary>
        private ConcurrentDictionary<string, QryQuoteModel> QuotesDict;
        /// <summary>
        /// Holds the merged raw record of each accepted quote; cancels and double-click lookups
        /// read from here.
        /// </summary>
        public ConcurrentDictionary<string, RspQryQuoteField> SrcDict;
        /// <summary>
        /// Parks a one-sided push until a push for the other side with the same key completes it.
        /// </summary>
        public ConcurrentDictionary<string, RspQryQuoteField> TmpDict;

        private void Init()
        {
            Quotes = new ObservableCollection<QryQuoteModel>();
            QuotesDict = new ConcurrentDictionary<string, QryQuoteModel>();
            SrcDict = new ConcurrentDictionary<string, RspQryQuoteField>();
            TmpDict = new ConcurrentDictionary<string, RspQryQuoteField>();


            // Removing before adding keeps this instance from being subscribed twice if Init runs
            // again.
            ClientService.GetInstance().RspQryQuoteFieldNotify -= ClientService_RspQryQuoteFieldNotify;
            ClientService.GetInstance().RspQryQuoteFieldNotify += ClientService_RspQryQuoteFieldNotify;
            ClientService.GetInstance().PushQuoteFieldNotify -= ClientService_PushQuoteFieldNotify;
            ClientService.GetInstance().PushQuoteFieldNotify += ClientService_PushQuoteFieldNotify;
            ClientService.GetInstance().RspQuoteActionNotify -= ClientService_RspQuoteActionNotify;
            ClientService.GetInstance().RspQuoteActionNotify += ClientService_RspQuoteActionNotify;
        }

        public void UnLoading()
        {
            Quotes.Clear();
            QuotesDict.Clear();
            SrcDict.Clear();
            TmpDict.Clear();

            // The event source holds a delegate that references this instance, so the handlers
            // must be removed or it keeps calling into a discarded view model.
            ClientService.GetInstance().RspQryQuoteFieldNotify -= ClientService_RspQryQuoteFieldNotify;
            ClientService.GetInstance().PushQuoteFieldNotify -= ClientService_PushQuoteFieldNotify;
            ClientService.GetInstance().RspQuoteActionNotify -= ClientService_RspQuoteActionNotify;
        }

        public void UserChanged(UserBase userBase)
        {
            if (userBase == null) { return; }

            // Choosing the user already set does nothing, so no duplicate query is sent.
            if (userBase != CurUserBase)
            {
                Quotes.Clear();
                QuotesDict.Clear();
                SrcDict.Clear();
                CurUserBase = userBase;

                ReqFunc();
            }
        }

        private void ReqFunc()
        {
            if (CurUserBase == null)
            {
                return;
            }

            MtObjectLocator.GetOrDefault<QryQuoteHelper>().ReqQryQuoteInfo(CurUserBase);
        }

        private void ClientService_RspQryQuoteFieldNotify(RspQryQuoteField rsp)
        {
            if (CurUserBase == null)
            {
                return;
            }

            // Records without an instrument or broker id are dropped before a key is built.
            if (string.IsNullOrWhiteSpace(rsp.InstrumentID) || string.IsNullOrWhiteSpace(rsp.QuoteBrokerID))
            {
                return;
            }

            string key = GetDictKey(rsp);

            RspQryQuoteField data = null;
            if (SrcDict.TryGetValue(key, out data))
            {
                // The view is refreshed only when Update reports a change.
                if (data.Update(rsp))
                {
                    // Copied to a local because TryRemove below writes to data before the queued
                    // call may have run.
                    RspQryQuoteField updated = data;
                    RunInMainThread(() => UpdateDicts(updated));
                }

                // The queued UpdateDicts sees the same final state and removes the row from the
                // view as well.
                if (data.IsFinalState() && FilterModel == FILTER_FINISH)
                {
                    SrcDict.TryRemove(key, out data);
                    return;
                }
            }
            else
            {
                // New final-state quotes are neither stored nor shown when FilterModel is
                // FILTER_FINISH.
                if (!rsp.IsFinalState() || FilterModel != FILTER_FINISH)
                {
                    SrcDict.TryAdd(key, rsp);

                    RunInMainThread(() => UpdateDicts(rsp));
                }
            }
        }

        private void ClientService_RspQuoteActionNotify(RspQuoteAction rsp)
        {
            // Only logs the outcome; SrcDict and the view are changed only by later quote
            // responses or pushes.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogBusiError(
                    string.Format("操作失败！原因：{0}, {1}", rsp.ErrorNo, rsp.ErrorInfo), "");
                return;
            }
            else
            {
                NLogger.LogBusiInfo("操作成功", "");
            }
            return;
        }

        private void ClientService_PushQuoteFieldNotify(PushQuoteField push)
        {
            // Same key format as the RspQryQuoteField overload, so the converted record lands on
            // the same entry.
            string key = GetDictKey(push);

            RspQryQuoteField data = null;

            RspQryQuoteField rsp = new RspQryQuoteField(push);
            // A side counts as present when its volume exceeds 0.000001; for example Ask 5 and Bid
            // 3 is two-sided and goes straight to the normal response path.
            if (rsp.AskOrderVolume > 0.000001 && rsp.BidOrderVolume > 0.000001)         //双边
            {
                ClientService_RspQryQuoteFieldNotify(rsp);
                return;
            }

            // The quote is already known, so the side missing from this push is copied from the
            // stored record before merging.
            if (SrcDict.TryGetValue(key, out data))     //存在双边
            {
                if (rsp.BidOrderVolume <= 0.000001)         //买方不存在
                {
                    rsp.BidBrokerOrderID = data.BidBrokerOrderID;
                    rsp.BidCancelVolume = data.BidCancelVolume;
                    rsp.BidOrderVolume = data.BidOrderVolume;
                    rsp.BidOrderPrice = data.BidOrderPrice;
                    rsp.BidHedgeType = data.BidHedgeType;
                    rsp.BidOffsetFlag = data.BidOffsetFlag;
                    rsp.BidOrderRef = data.BidOrderRef;
                    rsp.BidOrderStatus = data.BidOrderStatus;
                    rsp.BidOrderSysID = data.BidOrderSysID;
                    rsp.BidTradePrice = data.BidTradePrice;
                    rsp.BidTradeVolume = data.BidTradeVolume;
                }
                else if (rsp.AskOrderVolume <= 0.000001)  //卖方不存在
                {
                    rsp.AskBrokerOrderID = data.AskBrokerOrderID;
                    rsp.AskCancelVolume = data.AskCancelVolume;
                    rsp.AskOrderVolume = data.AskOrderVolume;
                    rsp.AskOrderPrice = data.AskOrderPrice;
                    rsp.AskHedgeType = data.AskHedgeType;
                    rsp.AskOffsetFlag = data.AskOffsetFlag;
                    rsp.AskOrderRef = data.AskOrderRef;
                    rsp.AskOrderStatus = data.AskOrderStatus;
                    rsp.AskOrderSysID = data.AskOrderSysID;
                    rsp.AskTradePrice = data.AskTradePrice;
                    rsp.AskTradeVolume = data.AskTradeVolume;
                }

                ClientService_RspQryQuoteFieldNotify(rsp);
                return;
            }
            else if (TmpDict.TryGetValue(key, out data))  //临时缓存存在
            {
                // The side this push carries is copied onto the cached one-sided record.
                if (rsp.BidOrderVolume > 0.000001)         //买方不存在
                {
                    data.BidBrokerOrderID = rsp.BidBrokerOrderID;
                    data.BidCancelVolume = rsp.BidCancelVolume;
                    data.BidOrderVolume = rsp.BidOrderVolume;
                    data.BidOrderPrice = rsp.BidOrderPrice;
                    data.BidHedgeType = rsp.BidHedgeType;
                    data.BidOffsetFlag = rsp.BidOffsetFlag;
                    data.BidOrderRef = rsp.BidOrderRef;
                    data.BidOrderStatus = rsp.BidOrderStatus;
                    data.BidOrderSysID = rsp.BidOrderSysID;
                    data.BidTradePrice = rsp.BidTradePrice;
                    data.BidTradeVolume = rsp.BidTradeVolume;
                }
                else if (rsp.AskOrderVolume > 0.000001)  //卖方不存在
                {
                    data.AskBrokerOrderID = rsp.AskBrokerOrderID;
                    data.AskCancelVolume = rsp.AskCancelVolume;
                    data.AskOrderVolume = rsp.AskOrderVolume;
                    data.AskOrderPrice = rsp.AskOrderPrice;
                    data.AskHedgeType = rsp.AskHedgeType;
                    data.AskOffsetFlag = rsp.AskOffsetFlag;
                    data.AskOrderRef = rsp.AskOrderRef;
                    data.AskOrderStatus = rsp.AskOrderStatus;
                    data.AskOrderSysID = rsp.AskOrderSysID;
                    data.AskTradePrice = rsp.AskTradePrice;
                    data.AskTradeVolume = rsp.AskTradeVolume;
                }

                // Example: a cached Ask of 5 plus a pushed Bid of 3 gives both volumes above the
                // threshold, so the record is promoted.
                if (data.AskOrderVolume > 0.000001 && data.BidOrderVolume > 0.000001)   //临时缓存补齐双边
                {
                    if (!data.IsFinalState() || FilterModel != FILTER_FINISH)
                    {
                        SrcDict.TryAdd(key, data);

                        RspQryQuoteField completed = data;
                        RunInMainThread(() => UpdateDicts(completed));
                    }

                    // Removed even when the filter kept it out of SrcDict, so a completed pair
                    // never stays parked.
                    TmpDict.TryRemove(key, out data);
                    return;
                }
            }
            else
            {
                // First sight of this key with one side only; nothing is shown until the other
                // side arrives.
                TmpDict.TryAdd(key, rsp);
            }
        }

        private void CancelQuote(RspQryQuoteField rsp)
        {
            // A cancel is identified by instrument, exchange and QuoteRef, and is sent under
            // CurUserBase.
            ReqQuoteAction cancel = new ReqQuoteAction();
            cancel.InstrumentID = rsp.InstrumentID;
            cancel.ExchangeID = rsp.ExchangeID;
            cancel.QuoteRef = rsp.QuoteRef;
            ClientService.GetInstance().ReqQuoteAction(cancel, CurUserBase);
        }

        /// <summary>
        /// 全撤
        /// </summary>
        public void CacnelAll()
        {
            // Iterates a snapshot, so responses arriving during the loop cannot disturb the
            // enumeration; quotes already in a final state are skipped.
            foreach (RspQryQuoteField rsp in SrcDict.Values.ToList())
            {
                if (!rsp.IsFinalState())
                {
                    CancelQuote(rsp);
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread because it changes Quotes, which the view binds to.
        /// </summary>
        private void UpdateDicts(RspQryQuoteField rsp)
        {
            string key = GetDictKey(rsp);
            QryQuoteModel data = null;
            if (QuotesDict.TryGetValue(key, out data))
            {
                data.UpdateBySrc(rsp);

                // The row is updated first, then removed when the filter hides final states.
                if (rsp.IsFinalState() && FilterModel == FILTER_FINISH)
                {
                    QuotesDict.TryRemove(key, out data);
                    Quotes.Remove(data);
                    return;
                }
            }
            else
            {
                if (!rsp.IsFinalState() || FilterModel != FILTER_FINISH)
                {
                    QryQuoteModel c = new QryQuoteModel(rsp);
                    QuotesDict.TryAdd(key, c);
                    Quotes.Add(c);
                }
            }
        }

        private string GetDictKey(RspQryQuoteField rsp)
        {
            // Null system or broker ids become empty text; for example ids S1 and B1, account A
            // and instrument X give "S1_B1_A_X".
            return string.Format("{0}_{1}_{2}_{3}", rsp.QuoteSysID ?? "", rsp.QuoteBrokerID ?? "",
                rsp.AccountID, rsp.InstrumentID);
        }

        private string GetDictKey(QryQuoteModel model)
        {
            return string.Format("{0}_{1}_{2}_{3}", model.QuoteSysID ?? "", model.QuoteBrokerID ?? "",
                model.AccountID, model.InstrumentID);
        }

        private string GetDictKey(PushQuoteField rsp)
        {
            return string.Format("{0}_{1}_{2}_{3}", rsp.QuoteSysID ?? "", rsp.QuoteBrokerID ?? "",
                rsp.AccountID, rsp.InstrumentID);
        }

        private void RunInMainThread(Action action)
        {
            // Queued asynchronously, so handlers return before the view changes and updates apply
            // in queue order.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, action);
        }

        #region

        private void MouseDoubleClickFunc(object p)
        {
            ExCommandParameter param = p as ExCommandParameter;
            if (param == null)
            {
                return;
            }

            var routeArgs = param.EventArgs as RoutedEventArgs;
            DataGridRow targetRow = null;
            if (routeArgs != null)
            {
                // Resolves the DataGrid row that received the double-click.
                targetRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(routeArgs);
            }

            if (targetRow == null)
            {
                return;
            }

            QryQuoteModel model = targetRow.DataContext as QryQuoteModel;
            RspQryQuoteField data = null;
            // The row's key is looked up in SrcDict so the cancel uses the full raw record,
            // including QuoteRef.
            if (SrcDict.TryGetValue(GetDictKey(model), out data))
            {
                // A final-state quote cannot be cancelled, so an error is logged instead of
                // sending a request.
                if (data.IsFinalState())
                {
                    NLogger.LogBusiError("已处于最终状态，无法撤单", "");
                    return;
                }
                CancelQuote(data);
            }
        }

        private void ExecuteRefresh()
        {
            ReqFunc();
        }

        #endregion
    }
}
