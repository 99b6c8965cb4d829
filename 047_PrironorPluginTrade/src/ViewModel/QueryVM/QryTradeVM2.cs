/*
 * Keeps a per-user list of trade records and running per-category counts for a WPF view. Loading
 * or a user change stores the current user, stops both worker tasks, and starts a load task that
 * fetches that user's trades, rebuilds the list and totals, and resets both collect processors.
 * Its continuation, Deal, then drains the trades that OnTradeNotify queued in _newItems. Each
 * queued trade is checked against _bussels by Key, and only unseen ones are inserted, counted and
 * passed to the processors under _dataLock. Changes to the visible list are posted to the UI
 * dispatcher, and config notifications toggle the two summary panels.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.UC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 成交查询ViewModel2
    /// </summary>
    public class QryTradeVM2 : ViewModelBase
    {
        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public QryTradeVM2()
        {
            // _newItems hands trades from OnTradeNotify to Deal; both touch it only inside
            // lock(_newItems).
            _newItems = new Queue<RspQryBusiness>();
            _dataLock = new object();
            _curUserBase = null;
            _bussels = new List<RspQryBusiness>();
            BusinessDetailsList = new System.Collections.ObjectModel.ObservableCollection<RspQryBusiness>();
            EntrustCollectProcessor = new EntrustCollectProcessor();
            ContractCollectProcessor = new ContractCollectProcessor();
        }
        #endregion

        #region public property
        /// <summary>
        /// 成交列表
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RspQryBusiness> BusinessDetailsList
        {
            get { return GetValue(() => BusinessDetailsList); }
            set { SetValue(() => BusinessDetailsList, value); }
        }

        /// <summary>
        /// 合约汇总信息
        /// </summary>
        public string ContractInfo
        {
            get { return GetValue(() => ContractInfo); }
            set { SetValue(() => ContractInfo, value); }
        }

        /// <summary>
        /// 成交统计
        /// </summary>
        public string StatisticsInfo
        {
            get { return GetValue(() => StatisticsInfo); }  
            set { SetValue(() => StatisticsInfo, value); }  
        }

        /// <summary>
        /// 成交统计信息
        /// </summary>
        public int TotalBusinessAmount
        {
            get { return GetValue(() => TotalBusinessAmount); }
            set { SetValue(() => TotalBusinessAmount, value); }
        }

        /// <summary>
        /// 合约统计显示状态
        /// </summary>
        public System.Windows.Visibility ContractSummaryVisibility
        {
            get { return GetValue(() => ContractSummaryVisibility); }
            set { SetValue(() => ContractSummaryVisibility, value); }
        }

        /// <summary>
        /// 成交统计显示状态
        /// </summary>
        public System.Windows.Visibility TradeSummaryVisibility
        {
            get { return GetValue(() => TradeSummaryVisibility); }
            set { SetValue(() => TradeSummaryVisibility, value); }
        }

        /// <summary>
        /// 成交合计
        /// </summary>
        public EntrustCollectProcessor EntrustCollectProcessor { get; set; }
        /// <summary>
        /// 合约合计
        /// </summary>
        public ContractCollectProcessor ContractCollectProcessor { get; set; }

        /// <summary>
        /// 窗口加载
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Removing each handler before adding it means repeated loads never attach the
                    // same handler twice.
                    ConfigManager.GetInstance().ConfigChangeNofity -= OnConfigChangeNotify;
                    ConfigManager.GetInstance().ConfigChangeNofity += OnConfigChangeNotify;

                    ClientService.GetInstance().TradeNotify -= OnTradeNotify;
                    ClientService.GetInstance().TradeNotify += OnTradeNotify;

                    ClientService.GetInstance().UserChangeNotify -= OnUserChangeNotify;
                    ClientService.GetInstance().UserChangeNotify += OnUserChangeNotify;

                    // At load a disabled setting only collapses its panel; OnConfigChangeNotify is
                    // what switches panels back to Visible.
                    if (!ConfigManager.GetInstance().BizConfig.ContractSummaryDisplay)
                    {
                        ContractSummaryVisibility = System.Windows.Visibility.Collapsed;
                    }

                    if (!ConfigManager.GetInstance().BizConfig.TransactionStatisticsyDisplay)
                    {
                        TradeSummaryVisibility = System.Windows.Visibility.Collapsed;
                    }
                    // Uses the user that is current at load time; later changes arrive through
                    // OnUserChangeNotify.
                    ShowCurrentUserTrades(ClientService.GetInstance().CurUserBase);
                });
            }
        }
        /// <summary>
        /// 刷新成交
        /// </summary>
        public ICommand RefreshBusinessCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    // The command only issues this query; it does not change the list or the
                    // totals itself.
                    ReqQryField internalOrder = new ReqQryField();
                    internalOrder.QueryMode = '1';
                    internalOrder.RequestNum = 500;

                    ClientService.GetInstance().QryBusiness(internalOrder);
                });
            }
        }

        private void OnTradeNotify(RspQryBusiness c)
        {
            // Trades are dropped until a user has been shown.
            if (_curUserBase == null)
            {
                return;
            }
            // Without a trader ID only the account is checked: the trade passes if its user key
            // equals the current user's, or if the current account is the all-accounts marker.
            // With a trader ID, the trade must also carry the same TraderId before the account
            // check applies.
            if (string.IsNullOrWhiteSpace(_curUserBase.TraderID))
            {
                if (_curUserBase.GetUserKey() != c.GetUserKey() && _curUserBase.AccountID != CoreConstants.ALL_ACCOUNT)
                {
                    return;
                }
            }
            else
            {
                if (c.TraderId != _curUserBase.TraderID)
                {
                    return;
                }
                if (_curUserBase.GetUserKey() != c.GetUserKey() && _curUserBase.AccountID != CoreConstants.ALL_ACCOUNT)
                {
                    return;
                }
            }
            // Only enqueued here; Deal dequeues on its worker task, so the lock keeps Enqueue and
            // Dequeue from running at once.
            lock (_newItems)
            {
                _newItems.Enqueue(c);
            }
        }

        /// <summary>
        /// 获取数据锁
        /// 防止合计线程操作和数据更新线程/加载线程操作合计数据时的线程冲突！！！
        /// </summary>
        /// <returns>用于数据更新线程和合计用到的数据锁</returns>
        public object GetDataLock()
        {
            // UpdateOneItem holds this lock while it changes _bussels, the counters and both
            // processors, so a caller that takes it reads totals that are not mid-update.
            return _dataLock;
        }

        private void OnConfigChangeNotify(object obj)
        {
            // Unlike the load-time check, this sets each panel both ways, Visible or Collapsed.
            if (obj is BizConfig bizConfig)
            {
                ContractSummaryVisibility = bizConfig.ContractSummaryDisplay ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                TradeSummaryVisibility = bizConfig.TransactionStatisticsyDisplay ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region private
        private void OnUserChangeNotify(UserBase c)
        {
            // Reference equality: passing the same UserBase object again does not restart the
            // tasks.
            if (c == _curUserBase)
            {
                return;
            }

            ShowCurrentUserTrades(c);
        }
        /// <summary>
        /// 显示当前用户订单
        /// </summary>
        /// <param name="c"></param>
        private void ShowCurrentUserTrades(UserBase c)
        {
            // Set before the tasks are stopped, so OnTradeNotify filters by the new user at once.
            _curUserBase = c;
            //先通知线程关闭
            if (_task != default(Task) && !_task.IsCompleted)
            {
                _tokenForQryTask.Cancel();
            }
            // Deal exits only when this token is cancelled, so without cancelling it _taskDeal
            // would never complete and the wait below would not end.
            if (_taskDeal != null && !_taskDeal.IsCompleted)
            {
                _tokenForTradeTask.Cancel();
            }
            //等待线程结束
            while ((_task != null && !_task.IsCompleted) || (_taskDeal != null && !_taskDeal.IsCompleted))
            {
                // The calling thread blocks here, polling every 10 ms until both tasks are done.
                Thread.Sleep(10);
            }
            //再次查询将可能存在的旧数据清除
            lock (_newItems)
            {
                // Trades queued for the previous user are discarded; trades arriving from here on
                // already pass the new user's filter.
                _newItems.Clear();
            }
            //查询实时数据
            _tokenForQryTask = new CancellationTokenSource();
            _tokenForTradeTask = new CancellationTokenSource();

            // The user is passed as task state rather than read from _curUserBase inside the task.
            _task = Task.Factory.StartNew(obj =>
            {
                LoadInternalData(obj as UserBase, _tokenForQryTask.Token);
            }, c, _tokenForQryTask.Token);

            // Deal starts only after the load finishes, so trades that arrive during the load wait
            // in _newItems and are merged into the freshly loaded list. If the trade token is
            // cancelled before the load ends, the continuation does not run.
            _taskDeal = _task.ContinueWith(_ =>
            {
                Deal();
            }, _tokenForTradeTask.Token);
        }

        private void LoadInternalData(UserBase userBase, CancellationToken token)
        {
            List<RspQryBusiness> busList;
            // A null userBase makes this comparison false and takes the per-user branch.
            if (userBase?.AccountID == CoreConstants.ALL_ACCOUNT)
            {
                //查询所有帐户
                busList = ClientService.GetInstance().GetAllTrades(userBase.TraderID);
            }
            else
            {
                busList = ClientService.GetInstance().GetBusByUserBase(userBase, CoreConstants.ALL_EXCHANGE);
            }
            // Reverse works in place, so the processors below also receive the reversed order.
            busList.Reverse();
            // A separate copy, so later inserts into _bussels do not change busList.
            _bussels = new List<RspQryBusiness>(busList);

            BusinessDetailsList = new System.Collections.ObjectModel.ObservableCollection<RspQryBusiness>(busList);

            // Counters restart at zero so the totals cover only this user's loaded trades.
            _totalCount = 0;
            _buyOpenCount = 0;
            _sellCloseCount = 0;
            _buyOpenTotalAmount = 0;
            _sellCloseTotalAmount = 0;
            _totalAmount = 0;
            _buyCoverCount = 0;
            _buyCoverTotalAmount = 0;
            _sellOpenCount = 0;
            _sellOpenTotalAmount = 0;
            _badDeliveryAmount = 0;
            _badDeliveryCount = 0;

            foreach (var item in busList)
            {
                _StatisticsData(item);
            }
            _RefreshSummaryInfo();

            // Cancellation is checked only between steps: a cancelled load has already replaced
            // the list and totals but skips resetting the processors.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Both processors are reset from the full list; later trades reach them one at a time
            // through AddBusiness in UpdateOneItem.
            EntrustCollectProcessor.ResetBusinessDatas(busList);

            if (token.IsCancellationRequested)
            {
                return;
            }

            ContractCollectProcessor.ResetBusinessDatas(busList);
        }
        /// <summary>
        /// 处理数据
        /// </summary>
        private void Deal()
        {
            // Loops until the trade token is cancelled, taking at most one item per pass and
            // sleeping 1 ms between passes.
            while (!_tokenForTradeTask.IsCancellationRequested)
            {
                RspQryBusiness rsp = null;
                lock (_newItems)
                {
                    if (_newItems.Count() > 0)
                    {
                        rsp = _newItems.Dequeue();
                    }
                }
                if (rsp != null)
                {
                    // Handled outside the queue lock, so OnTradeNotify can keep enqueuing while
                    // this item is processed.
                    UpdateOneItem(rsp);
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// 解析一条推送信息，已有的忽略，新的插入，并重计算合计
        /// </summary>
        /// <param name="c"></param>
        private void UpdateOneItem(RspQryBusiness c)
        {
            lock (_dataLock)
            {
                // A duplicate Key returns false, and the trade is then neither counted nor passed
                // to the processors.
                bool ret = _UpdateOrder(c);
                if (ret)
                {
                    _StatisticsData(c);
                    _RefreshSummaryInfo();
                    //合计
                    EntrustCollectProcessor.AddBusiness(c);
                    ContractCollectProcessor.AddBusiness(c);
                }
            }
        }

        private bool _UpdateOrder(RspQryBusiness c)
        {
            // The scan expects _bussels ordered by descending Key and inserts before the first
            // entry with a smaller Key. Example: with keys 9, 7, 4, a new 8 is inserted at index
            // 1, giving 9, 8, 7, 4; a new 7 stops at index 1 and returns false; a new 2 finds no
            // smaller key and is appended.
            for (int i = 0; i < _bussels.Count; ++i)
            {
                RspQryBusiness old = _bussels[i];
                if (c.Key > old.Key)
                {
                    //当前id是新订单，在此处插入
                    _bussels.Insert(i, c);
                    // The index is copied for the posted action. _bussels and BusinessDetailsList
                    // start from the same items, and posted inserts run in order, so the same
                    // index applies to the view.
                    var index = i;
                    //更新视图
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BusinessDetailsList.Insert(index, c);
                    }));
                    return true;
                }
                else if (c.Key == old.Key)
                {
                    return false;
                }
            }
            // No smaller Key was found, which includes an empty list, so the trade goes at the
            // end.
            _bussels.Add(c);
            //更新视图
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                BusinessDetailsList.Add(c);
            }));
            return true;
        }

        private void _StatisticsData(RspQryBusiness c)
        {
            // Types outside these five cases change no counter, yet both totals are still
            // recomputed below.
            switch (c.ExchangeType)
            {
                case CoreConstants.EXCHANGE_TYPE_BUY_OPEN:
                    _buyOpenCount += 1;
                    _buyOpenTotalAmount += c.BusinessAmount;
                    break;
                case CoreConstants.EXCHANGE_TYPE_SELL_CLOSE:
                    _sellCloseCount += 1;
                    _sellCloseTotalAmount += c.BusinessAmount;
                    break;
                case CoreConstants.EXCHANGE_TYPE_BUY_COVER:
                    _buyCoverCount += 1;
                    _buyCoverTotalAmount += c.BusinessAmount;
                    break;
                case CoreConstants.EXCHANGE_TYPE_SELL_OPEN:
                    _sellOpenCount += 1;
                    _sellOpenTotalAmount += c.BusinessAmount;
                    break;
                case CoreConstants.EXCHANGE_TYPE_BADDELIVERY:
                    _badDeliveryCount += 1;
                    _badDeliveryAmount += c.BusinessAmount;
                    break;
                default:
                    break;
            }
            // Totals are sums of the five categories. Example: buy-open trades of 3 and 5 plus a
            // sell-close of 2 give _buyOpenCount 2, _buyOpenTotalAmount 8, _totalCount 3 and
            // _totalAmount 10.
            _totalCount = _buyOpenCount + _sellCloseCount + _buyCoverCount + _sellOpenCount + _badDeliveryCount;
            _totalAmount = _buyOpenTotalAmount + _sellCloseTotalAmount + _buyCoverTotalAmount + _sellOpenTotalAmount + _badDeliveryAmount;
        }

        private void _RefreshSummaryInfo()
        {
            // Each pair is printed as amount/count after a localized label, for example 10/3 for
            // the totals in the example above.
            ContractInfo = $"{LanguageResource.LoadString("SummaryCount")}：" + _totalAmount +
                "/" + _totalCount +
                $"  {LanguageResource.LoadString("BusOpenSummary")}：" + _buyOpenTotalAmount +
                "/" + _buyOpenCount +
                $"   {LanguageResource.LoadString("SellOpenSummary")}：" + _sellCloseTotalAmount +
                "/" + _sellCloseCount +
                $"   {LanguageResource.LoadString("BuyCoverSummary")}：" + _buyCoverTotalAmount +
                "/" + _buyCoverCount +
                $"   {LanguageResource.LoadString("SellOpenSummaryNew")}：" + _sellOpenTotalAmount +
                "/" + _sellOpenCount +
                $"   {LanguageResource.LoadString("leryOpenSummary")}：" + _badDeliveryAmount +
                "/" + _badDeliveryCount;
        }

        /// <summary>
        /// 大宗成交统计
        /// </summary>
        /// <param name="amount">成交数量</param>
        /// <param name="handamount">成交合计金额</param>
        /// <param name="Average">成交均价</param>
        public void RefreshStatisticsInfo(double amount, double handamount, string Average)
        {
            // The resource string is used as a composite format, with amount, handamount and
            // Average as arguments 0, 1 and 2.
            StatisticsInfo = string.Format(ResourceUtility.LoadString("Trade_StatisticsInfo"), amount, handamount, Average);
        }
        #endregion

        #region Common
        private UserBase _curUserBase;
        private System.Threading.CancellationTokenSource _tokenForQryTask;
        private System.Threading.CancellationTokenSource _tokenForTradeTask;
        private Task _task;
        private Task _taskDeal;
        #endregion

        #region Init
        private int _totalAmount = 0;         //成交总合计数量

        private int _totalCount = 0;          //成交总合计笔数
        private int _buyOpenCount = 0;        //买开笔数
        private int _sellCloseCount = 0;      //卖平笔数
        private int _buyOpenTotalAmount = 0;  //买开合计
        private int _sellCloseTotalAmount = 0;//卖平合计
        private int _buyCoverCount = 0;       //买平笔数
        private int _buyCoverTotalAmount = 0; //备兑平仓统计
        private int _sellOpenCount = 0;       //备兑开仓笔数
        private int _sellOpenTotalAmount = 0; //卖开合计
        private int _badDeliveryAmount = 0;      //坏交割合计
        private int _badDeliveryCount = 0;       //坏交割笔数
        private Queue<RspQryBusiness> _newItems;
        private List<RspQryBusiness> _bussels;  //用于判别无序的成交通知是否重复
        /// <summary>
        /// Held by UpdateOneItem and handed out by GetDataLock.
        /// </summary>
        private object _dataLock;
        #endregion
    }
}
