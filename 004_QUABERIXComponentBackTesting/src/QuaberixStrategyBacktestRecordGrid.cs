/*
 * Shows the saved backtest results of one strategy engine as a list sorted live by pinned state,
 * then by time, newest first. Rows come from that engine's persistence service, loaded off the UI
 * thread whenever StrategyEngine changes. The control listens on the shared event aggregator for
 * result, delete, compare and stick messages, and it filters each message by GroupID. Its own
 * buttons publish those same messages instead of acting directly, so every grid in the group
 * applies the change the same way. Downloading pulls results from the engine and saves each one,
 * and each save reloads the whole list.
 */
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.BackTesting
{
    using global::QUABERIX.Component.BackTesting;
    using global::QUABERIX.Core;
    using global::QUABERIX.Engine.BackTesting;
    using HSUCF.WPF.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// Subscribes to the event aggregator in the constructor and unsubscribes only in Dispose, so
    /// the owner must call Dispose to stop message delivery.
    /// </summary>
    public class QuaberixStrategyBacktestRecordGrid : ComponentBase, IHandle<StrategyResultMessage>, IHandle<StrategyDeleteMessage>, IHandle<StrategyCompareMessage>, IHandle<StrategyStickMessage>, IDisposable
    {
        #region Private Field

        /// <summary>
        /// Found in the visual tree once the content is initialized, so it is null before that
        /// point.
        /// </summary>
        private DataGrid grid;
        private HsButton resetBtn;
        /// <summary>
        /// Replaced at the start of every download, which cancels the token handed to any download
        /// still in progress.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        #endregion Private Field

        #region Depdnency Property

        /// <summary>
        /// Key that selects both the engine and its persistence service; changing it starts a
        /// reload of the list.
        /// </summary>
        public static DependencyProperty StrategyEngineProperty = DependencyProperty.Register(
            "StrategyEngine",
            typeof(string),
            typeof(QuaberixStrategyBacktestRecordGrid),
            new PropertyMetadata(string.Empty, OnStrategyEngineChanged));

        public string StrategyEngine
        {
            get { return (string)this.GetValue(StrategyEngineProperty); }
            set { this.SetValue(StrategyEngineProperty, value); }
        }

        #endregion Depdnency Property

        #region Property

        public bool PublishGlobalMessage
        {
            get { return GetValue(() => PublishGlobalMessage); }
            set { SetValue(() => PublishGlobalMessage, value); }
        }

        #region IsAllChecked

        /// <summary>
        /// <see cref="IsAllChecked"/>
        /// </summary>
        public static readonly DependencyProperty IsAllCheckedProperty =
            DependencyProperty.Register("IsAllChecked", typeof(bool), typeof(QuaberixStrategyBacktestRecordGrid), new PropertyMetadata(false));

        /// <summary>
        /// Kept true only while every row is checked; recomputed after compare messages and
        /// single-row toggles, and cleared when rows are added or bulk-deleted.
        /// </summary>
        public bool IsAllChecked
        {
            get { return (bool)GetValue(IsAllCheckedProperty); }
            set { SetValue(IsAllCheckedProperty, value); }
        }

        #endregion IsAllChecked

        #region CompareMessage

        /// <summary>
        /// <see cref="CompareMessage"/>
        /// </summary>
        public static readonly DependencyProperty CompareMessageProperty =
            DependencyProperty.Register("CompareMessage", typeof(StrategyCompareMessage), typeof(QuaberixStrategyBacktestRecordGrid), new PropertyMetadata(null, OnCompareMessageChanged));

        /// <summary>
        /// Forwards the change to the instance, so a new comparison selection is reflected in the
        /// row checks.
        /// </summary>
        private static void OnCompareMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixStrategyBacktestRecordGrid;

            if (obj == null)
                return;

            obj.OnCompareMessageChanged();
        }

        /// <summary>
        /// Clears every row's check, then checks the rows whose ResultRevisonId is in the message.
        /// A null message or empty list returns first and leaves the current checks alone. For rows
        /// A, B and C with a message of [B], only B ends up checked and IsAllChecked becomes false.
        /// The reload also calls this so the selection survives a refresh.
        /// </summary>
        private void OnCompareMessageChanged()
        {
            if (CompareMessage == null || !CompareMessage.ResultRevisons.Any())
                return;

            foreach (var item in this.ItemsSource)
            {
                item.IsChecked = false;
            }

            foreach (var revison in CompareMessage.ResultRevisons)
            {
                var record = this.ItemsSource.FirstOrDefault(x => x.ResultRevisonId == revison);

                if (record != null)
                {
                    record.IsChecked = true;
                }
            }

            // Enumerable.All returns true on an empty list, so a grid with no rows reports all
            // checked.
            IsAllChecked = this.ItemsSource.All(x => x.IsChecked);
        }

        public StrategyCompareMessage CompareMessage
        {
            get { return (StrategyCompareMessage)GetValue(CompareMessageProperty); }
            set { SetValue(CompareMessageProperty, value); }
        }

        #endregion CompareMessage

        #region ShowDeleteButton

        /// <summary>
        /// Read only once, when the content is initialized, to show or collapse ResetBtn; setting
        /// it later does not update the button.
        /// </summary>
        public static readonly DependencyProperty ShowDeleteButtonProperty =
            DependencyProperty.RegisterAttached("ShowDeleteButton", typeof(bool), typeof(QuaberixStrategyBacktestRecordGrid), new PropertyMetadata(true));

        public static bool GetShowDeleteButton(DependencyObject obj)
        {
            return (bool)(obj.GetValue(ShowDeleteButtonProperty));
        }

        public static void SetShowDeleteButton(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowDeleteButtonProperty, value);
        }

        #endregion ShowDeleteButton

        /// <summary>
        /// This caption, together with DownProgressText and DownBackTestEnable, forms the download
        /// button state driven by DownloadHistoryBackTest.
        /// </summary>
        public string DownBackTextBtnText
        {
            get { return GetValue(() => DownBackTextBtnText); }
            set { SetValue(() => DownBackTextBtnText, value); }
        }

        public string DownProgressText
        {
            get { return GetValue(() => DownProgressText); }
            set { SetValue(() => DownProgressText, value); }
        }

        public bool DownBackTestEnable
        {
            get { return GetValue(() => DownBackTestEnable); }
            set { SetValue(() => DownBackTestEnable, value); }
        }

        /// <summary>
        /// Row models shown by the grid; its StickedPropertyChanged event is handled to write a
        /// row's Sticked flag back to storage.
        /// </summary>
        public StickObservableCollection<BacktestRecordViewModel> ItemsSource
        {
            get { return GetValue(() => ItemsSource); }
            set { SetValue(() => ItemsSource, value); }
        }

        /// <summary>
        /// View over ItemsSource whose live sorting, set up in the constructor, reorders rows when
        /// their Sticked or Time values change.
        /// </summary>
        public CollectionViewSource CollectionView
        {
            get { return GetValue(() => CollectionView); }
            set { SetValue(() => CollectionView, value); }
        }

        /// <summary>
        /// This command and the other commands stored in properties are assigned once in the
        /// constructor.
        /// </summary>
        public ICommand DiffCommand
        {
            get { return GetValue(() => DiffCommand); }
            set { SetValue(() => DiffCommand, value); }
        }

        public ICommand DeleteAllCommand
        {
            get { return GetValue(() => DeleteAllCommand); }
            set { SetValue(() => DeleteAllCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue(() => DeleteCommand); }
            set { SetValue(() => DeleteCommand, value); }
        }

        public ICommand DetailCommand
        {
            get { return GetValue(() => DetailCommand); }
            set { SetValue(() => DetailCommand, value); }
        }

        public ICommand StickCommand
        {
            get { return GetValue(() => StickCommand); }
            set { SetValue(() => StickCommand, value); }
        }

        /// <summary>
        /// Sets every row to the passed value but does not touch IsAllChecked itself; each read of
        /// the property builds a new command.
        /// </summary>
        public ICommand CheckedAllCommand
        {
            get { return new RelayCommand<bool>(x => { foreach (var item in this.ItemsSource) { item.IsChecked = x; } }); }
        }

        /// <summary>
        /// Meant for a single row toggle. Checking a row scans the rows and stops at the first
        /// unchecked one; unchecking a row clears IsAllChecked at once without a scan.
        /// </summary>
        public ICommand CheckedCommand
        {
            get
            {
                return new RelayCommand<bool>(x =>
                {
                    if (x)
                    {
                        bool isAllChecked = true;

                        foreach (var item in this.ItemsSource)
                        {
                            if (!item.IsChecked)
                            {
                                isAllChecked = false;
                                break;
                            }
                        }

                        this.IsAllChecked = isAllChecked;
                    }
                    else
                    {
                        this.IsAllChecked = false;
                    }
                });
            }
        }

        #endregion Property

        #region Command

        public ICommand DownloadCommand
        {
            get { return new RelayCommand(() => { DownloadHistoryBackTest(); }); }
        }

        #endregion Command

        #region Static

        /// <summary>
        /// Points the default style key at this type, so the control takes its template from the
        /// theme style for this type.
        /// </summary>
        static QuaberixStrategyBacktestRecordGrid()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
               typeof(QuaberixStrategyBacktestRecordGrid),
               new FrameworkPropertyMetadata(typeof(QuaberixStrategyBacktestRecordGrid)));
        }

        #region OnStrategyEngineChanged

        /// <summary>
        /// Forwards to the instance method so every change of StrategyEngine triggers a reload.
        /// </summary>
        private static void OnStrategyEngineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixStrategyBacktestRecordGrid;

            if (obj == null)
                return;

            obj.OnStrategyEngineChanged();
        }

        /// <summary>
        /// Captures the engine before awaiting. If StrategyEngine changes during the load, the
        /// stale result is dropped: switching A to B while A loads keeps only B's later load. A
        /// null result leaves the current rows in place. Otherwise the rows are rebuilt and the
        /// comparison checks are reapplied.
        /// </summary>
        private async void OnStrategyEngineChanged()
        {
            var strategyEngine = this.StrategyEngine;

            // Can run on a worker thread because GetBacktestPersistService reads StrategyEngine
            // through Dispatcher.Invoke.
            var items = await Task.Run(() => this.GetHistoryForList());
            if (items != null && strategyEngine == StrategyEngine)
            {
                this.ItemsSource.Clear();

                foreach (var item in items)
                {
                    this.ItemsSource.Add(ConvertToBacktestRecordViewModel(item));
                }

                OnCompareMessageChanged();
            }
        }

        #endregion OnStrategyEngineChanged

        #endregion Static

        public QuaberixStrategyBacktestRecordGrid()
        {
            _cancellationTokenSource = new CancellationTokenSource();

            // Deferred until content initialization because the DataGrid and ResetBtn only exist
            // in the visual tree from then on.
            ComponentContentInitialized += (s, e) =>
            {
                grid = VisualTreeOper.GetVisualChild<DataGrid>(this);

                if (grid != null)
                {
                    grid.MouseDoubleClick += Grid_MouseDoubleClick;
                }

                resetBtn = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "ResetBtn");

                if (resetBtn != null)
                {
                    resetBtn.Visibility = GetShowDeleteButton(this) ? Visibility.Visible : Visibility.Collapsed;
                }

                // 设计状态下不加载历史回测记录
                if (DesignerProperties.GetIsInDesignMode(this))
                {
                    return;
                }

                // First load of the list, skipped in design mode by the check above.
                OnStrategyEngineChanged();
            };

            // The collection and its handler are created before any load can add rows to it.
            this.ItemsSource = new StickObservableCollection<BacktestRecordViewModel>();
            this.ItemsSource.StickedPropertyChanged += ItemsSource_StickedPropertyChanged;
            CollectionView = new CollectionViewSource();

            CollectionView.Source = this.ItemsSource;
            // Live sorting keeps pinned rows first and the newest first within each group, even
            // when a row's Sticked flag is toggled after it was added.
            CollectionView.IsLiveSortingRequested = true;
            CollectionView.LiveSortingProperties.Add("Sticked");
            CollectionView.LiveSortingProperties.Add("Time");
            CollectionView.SortDescriptions.Add(new SortDescription("Sticked", System.ComponentModel.ListSortDirection.Descending));
            CollectionView.SortDescriptions.Add(new SortDescription("Time", System.ComponentModel.ListSortDirection.Descending));

            this.DownBackTextBtnText = "下载历史回测";
            this.DownBackTestEnable = true;
            this.DiffCommand = new RelayCommand(() => DiffCommandAction());
            this.DeleteCommand = new RelayCommand<string>(x => { DeleteCommandAction(x); });
            this.DetailCommand = new RelayCommand<string>(x => DetailCommandAction(x));
            this.StickCommand = new RelayCommand<string>(x => { StickCommandAction(x); });
            this.DeleteAllCommand = new RelayCommand(() => { DeleteAllCommandAction(); });
            // From here on the MsgHandle overloads receive published messages until Dispose
            // unsubscribes.
            UcfContext.EventAggregator.Subscribe(this);
        }

        #region Grid_MouseDoubleClick

        /// <summary>
        /// Walks up from the clicked element to its DataGridRow, so clicks outside a row or on a
        /// row with no ResultRevisonId do nothing. The full stored result is then published with
        /// the source id "DetailCommandAction", which this control's own result handler ignores, so
        /// the row is not added again.
        /// </summary>
        private void Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;

            if (element == null)
                return;

            var row = VisualTreeOper.FindVisualParent<DataGridRow>(element, null);

            if (row == null)
                return;

            var record = row.Item as BacktestRecordViewModel;

            if (record == null || string.IsNullOrEmpty(record.ResultRevisonId))
                return;

            var historyResult = GetBacktestPersistService()?.GetHistoricBacktest(record.ResultRevisonId);

            if (historyResult == null)
                return;

            UcfContext.EventAggregator.Publish(new StrategyResultMessage(historyResult.Result, this.GroupID), false, "DetailCommandAction");
        }

        #endregion Grid_MouseDoubleClick

        #region ItemsSource_StickedPropertyChanged

        /// <summary>
        /// Reads the stored brief record by RevisonId, copies the row's Sticked flag into it and
        /// writes it back; with no stored record or no service, nothing is saved.
        /// </summary>
        private void ItemsSource_StickedPropertyChanged(object sender, EventArgs e)
        {
            var record = sender as BacktestRecordViewModel;

            if (record == null)
                return;

            var historyResult = GetBacktestPersistService()?.GetSimpleHistoricBacktest(record.RevisonId);

            if (historyResult == null)
                return;

            historyResult.Sticked = record.Sticked;

            GetBacktestPersistService()?.UpdateSimpleHistoricBacktest(historyResult);
        }

        #endregion ItemsSource_StickedPropertyChanged

        #region MessageHandle

        /// <summary>
        /// Handles each revision id that matches a row in order. It deletes the engine-side
        /// backtest when a BackTestId is stored, then the brief and full stored records, then the
        /// row. An exception is logged and stops the loop, so ids already handled stay deleted.
        /// </summary>
        public void MsgHandle(StrategyDeleteMessage value, string srcHandleID = null)
        {
            if (value.GroupId != this.GroupID)
                return;

            try
            {
                foreach (var revison in value?.Revisons)
                {
                    var record = this.ItemsSource.FirstOrDefault(x => x.RevisonId == revison);

                    if (record != null)
                    {
                        var historyBacktest = GetBacktestPersistService()?.GetSimpleHistoricBacktest(record.RevisonId);

                        if (!string.IsNullOrEmpty(historyBacktest?.BackTestId))
                        {
                            // Only records that carry a BackTestId have a copy on the engine side
                            // to remove.
                            StrategyEngineManager.GetEngine(this.StrategyEngine).DeleteBackTest(historyBacktest.BackTestId);
                        }

                        GetBacktestPersistService()?.DeleteSimpleHistoricBacktest(record.RevisonId);
                        GetBacktestPersistService()?.DeleteHistoricBacktest(record.ResultRevisonId);
                        this.ItemsSource.Remove(record);
                    }
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }

        /// <summary>
        /// Toggles rather than sets, so the same id published twice restores the original state.
        /// The change flows on to storage through StickedPropertyChanged and re-sorts the view.
        /// </summary>
        public void MsgHandle(StrategyStickMessage value, string srcHandleID = null)
        {
            if (value.GroupId != this.GroupID)
                return;

            if (value != null)
            {
                foreach (var revison in value?.Revisons)
                {
                    var record = this.ItemsSource.FirstOrDefault(x => x.RevisonId == revison);

                    if (record != null)
                    {
                        record.Sticked = !record.Sticked;
                    }
                }
            }
        }

        /// <summary>
        /// Re-queues itself on the UI thread when called from another thread, because it changes
        /// ItemsSource and other UI-bound state.
        /// </summary>
        public void MsgHandle(StrategyResultMessage value, string srcHandleID = null)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => MsgHandle(value, srcHandleID)));
                return;
            }

            // Besides its own GroupID, messages carrying this fixed group value are also accepted.
            if (value.GroupId != 3863308 && value.GroupId != this.GroupID)
                return;

            // Skips results published by this control's own double-click handler, since those are
            // already stored rows.
            if (srcHandleID == "DetailCommandAction")
                return;

            try
            {
                // A result with no detail entries has no metrics to list and is ignored.
                var lastDetail = value.Message?.Details?.LastOrDefault();

                if (lastDetail == null)
                    return;

                // 若没有找到相同策略名和时间的记录，则先保存回测结果
                var result = this.GetBacktestPersistService()?.GetSimpleHistoricBacktest(x => x.StrategyName == value.Message.StrategyInfo.StrategyName && x.Time == value.Message.Time);

                // The full result is stored first so its RevisonId can be linked from the brief
                // record through ResultRevisonId.
                if (result == null)
                {
                    // 插入回测结果
                    var resultRevison = new StrategyResultRevison(value.Message.Time) { Result = value.Message };
                    this.GetBacktestPersistService().AddHistoricBacktest(resultRevison);

                    result = ConvertToSimple(value.Message);
                    result.ResultRevisonId = resultRevison.RevisonId;
                    this.GetBacktestPersistService().AddSimpleHistoricBacktest(result);
                }

                // Stops duplicate rows when the same stored record arrives more than once.
                if (this.ItemsSource.Any(x => x.RevisonId == result.RevisonId))
                    return;

                var record = ConvertToBacktestRecordViewModel(result);
                // Inserted at the top, although the sorted view decides where it is actually
                // shown.
                this.ItemsSource.Insert(0, record);

                // The new row is unchecked, so not all rows can be checked.
                IsAllChecked = false;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }

        #region DownloadHistoryBackTest

        /// <summary>
        /// 下载历史回测
        /// </summary>
        public async void DownloadHistoryBackTest()
        {
            // Each call cancels the previous run and waits 300 ms before starting. Two clicks 100
            // ms apart make the first call return after its delay, and only the second one
            // downloads. The cancelled call leaves the button state to the newer call.
            this.DownProgressText = string.Empty;
            this.DownBackTextBtnText = "暂停下载";
            this.DownBackTestEnable = false;
            this._cancellationTokenSource?.Cancel();
            this._cancellationTokenSource?.Dispose();
            this._cancellationTokenSource = new CancellationTokenSource();

            var token = this._cancellationTokenSource.Token;
            await Task.Delay(300);
            if (token.IsCancellationRequested)
                return;

            var service = GetBacktestPersistService();

            // Without a persistence service, nothing can be saved, so the idle button state is
            // restored and the call returns.
            if (service == null)
            {
                this.DownBackTextBtnText = "下载历史回测";
                this.DownProgressText = string.Empty;
                this.DownBackTestEnable = true;
                return;
            }

            try
            {
                // Progress callbacks may come from another thread, so the text update is queued on
                // the dispatcher. Each downloaded result is passed to SaveHistoryBackTest.
                var results = await StrategyEngineManager.GetEngine(this.StrategyEngine).DownloadBackTestInfo(
                    service,
                    token,
                    (index, totalCount) =>
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.DownProgressText = $"正在下载{index}，总共{totalCount}";
                        }));
                    },
                    SaveHistoryBackTest);
            }
            catch (Exception exx)
            {
                UcfContext.LogException(exx);
            }

            // Reached after completion or a logged exception, so the button always returns to its
            // idle state and is enabled again.
            await Task.Delay(300);
            this.DownBackTextBtnText = "下载历史回测";
            this.DownProgressText = string.Empty;
            this.DownBackTestEnable = true;
        }

        #endregion DownloadHistoryBackTest


        #region SaveHistoryBackTest

        /// <summary>
        /// 保存历史回测
        /// </summary>
        /// <param name="value"></param>
        public void SaveHistoryBackTest(ResultMessage value)
        {
            // Can be called from any thread because the work is queued on the UI thread. It stores
            // the full result and then the linked brief record, and after each save it reloads the
            // whole list. Unlike the result message handler, it does no duplicate lookup before
            // inserting.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // 插入回测结果
                    var resultRevison = new StrategyResultRevison(value.Time) { Result = value };
                    this.GetBacktestPersistService().AddHistoricBacktest(resultRevison);

                    var result = ConvertToSimple(value);
                    result.ResultRevisonId = resultRevison.RevisonId;
                    this.GetBacktestPersistService().AddSimpleHistoricBacktest(result);

                    OnStrategyEngineChanged();
                }
                catch (Exception ex)
                {
                    UcfContext.LogException(ex);
                }
            }));
        }

        #endregion SaveHistoryBackTest

        /// <summary>
        /// Dates are shown as yyyy-MM-dd. If the conversion throws, the error is logged and a blank
        /// row model is returned instead of the exception.
        /// </summary>
        private static BacktestRecordViewModel ConvertToBacktestRecordViewModel(StrategySimpleResultRevison result)
        {
            try
            {
                return new BacktestRecordViewModel
                {
                    StrategyName = result.StrategyName,
                    StartDate = result.StartDate.ToString("yyyy-MM-dd"),
                    EndDate = result.EndDate.ToString("yyyy-MM-dd"),
                    StartBalance = result.StartBalance,
                    Cost = result.CostTime,
                    Time = result.Time,
                    Sticked = result.Sticked,
                    RevisonId = result.RevisonId,
                    ResultRevisonId = result.ResultRevisonId,
                    Alpha = result.Alpha,
                    BenchmarkProfit = result.BenchmarkProfit,
                    Beta = result.Beta,
                    MaxDrawdown = result.MaxDrawdown,
                    StrategyProfit = result.StrategyProfit,
                    Sharp = result.Sharp,
                    StrategyContent = result.StrategyContent,
                    SpeedOfProgress = result.SpeedOfProgress
                };
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "转换为历史回测记录失败");
            }

            return new BacktestRecordViewModel();
        }

        /// <summary>
        /// Metrics come from the last detail entry, or from an empty StrategyDetailInfo when there
        /// are none. NaN alpha, beta and Sharpe values become 0. If StrategyInfo or the message is
        /// null, the exception is logged and an empty record stamped with the current time is
        /// returned.
        /// </summary>
        private static StrategySimpleResultRevison ConvertToSimple(ResultMessage value)
        {
            var lastDetail = value?.Details?.LastOrDefault() ?? new StrategyDetailInfo();
            var content = value?.StrategyInfo?.StrategyContent;

            try
            {
                var result = new StrategySimpleResultRevison(value.Time)
                {
                    StrategyName = value.StrategyInfo.StrategyName,
                    StartDate = value.StrategyInfo.StartDate,
                    EndDate = value.StrategyInfo.EndDate,
                    StartBalance = value.StrategyInfo.StartBalance,
                    Alpha = double.IsNaN(lastDetail.Alpha) ? 0 : lastDetail.Alpha,
                    BenchmarkProfit = lastDetail.BenchmarkPeriodReturn,
                    Beta = double.IsNaN(lastDetail.Beta) ? 0 : lastDetail.Beta,
                    MaxDrawdown = lastDetail.MaxDrawdown,
                    StrategyProfit = lastDetail.AlgorithmPeriodReturn,
                    Sharp = double.IsNaN(lastDetail.Sharpe) ? 0 : lastDetail.Sharpe,
                    CostTime = value.CostTime,
                    StrategyContent = content,
                    BackTestId = value.BackTestId,
                    SpeedOfProgress = value.SpeedOfProgress
                };

                return result;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "转换为简历历史回测记录失败");
            }

            return new StrategySimpleResultRevison(DateTime.Now);
        }

        #region Compare MessageHandle

        /// <summary>
        /// Same check logic as OnCompareMessageChanged, but runs on the UI thread and skips
        /// messages this instance published itself. Here a missing list still clears all checks,
        /// whereas the property callback leaves them alone.
        /// </summary>
        public void MsgHandle(StrategyCompareMessage value, string srcHandleID = null)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => MsgHandle(value, srcHandleID)));
                return;
            }

            if (value.GroupId != this.GroupID)
                return;

            // 说明自己发布了该消息
            if (srcHandleID == this.GetHashCode().ToString() || value == null)
                return;

            foreach (var item in this.ItemsSource)
            {
                item.IsChecked = false;
            }

            if (value.ResultRevisons == null)
                return;

            foreach (var revison in value.ResultRevisons)
            {
                var record = this.ItemsSource.FirstOrDefault(x => x.ResultRevisonId == revison);

                if (record != null)
                {
                    record.IsChecked = true;
                }
            }

            IsAllChecked = this.ItemsSource.All(x => x.IsChecked);
        }

        #endregion Compare MessageHandle

        /// <summary>
        /// Reads StrategyEngine through Dispatcher.Invoke so worker threads can call this method.
        /// Returns null when no manager is registered for the engine, which callers treat as no
        /// storage.
        /// </summary>
        private BacktestPersistService GetBacktestPersistService()
        {
            var strategyManager = StrategyEngineManager.GetManager(this.Dispatcher.Invoke(() => StrategyEngine));

            if (strategyManager == null)
                return null;

            return BacktestPersistService.GetService(strategyManager.StrategyPersistKey);
        }

        #endregion MessageHandle




        /// <summary>
        /// Ends message delivery to this instance.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #region 按钮事件处理函数

        /// <summary>
        /// More than 5 checked rows shows a message and publishes nothing. Otherwise setting
        /// CompareMessage applies the checks locally, and the published copy carries this
        /// instance's hash code, so this instance's own handler ignores it.
        /// </summary>
        private void DiffCommandAction()
        {
            var selectedItems = this.ItemsSource.Where(x => x.IsChecked);

            if (selectedItems.Count() > 5)
            {
                HsMessageBox.Show(Window.GetWindow(this), "最多选择5条进行对比，请重新选择", "提示", MessageBoxButton.OK);
                return;
            }

            if (selectedItems.Any())
            {
                CompareMessage = new StrategyCompareMessage(selectedItems.Select(x => x.ResultRevisonId).ToArray(), this.StrategyEngine, this.GroupID);
                UcfContext.EventAggregator.Publish(CompareMessage, false, this.GetHashCode().ToString());
            }
        }

        /// <summary>
        /// Publishes a delete message instead of removing the row; every grid in the group, this
        /// one included, does the removal in its delete handler.
        /// </summary>
        private void DeleteCommandAction(string revisonId)
        {
            var selectedItems = this.ItemsSource.Where(x => x.RevisonId == revisonId);

            if (selectedItems.Any())
            {
                var msg = new StrategyDeleteMessage(selectedItems.Select(x => x.RevisonId).ToArray(), this.GroupID);
                UcfContext.EventAggregator.Publish(msg);
            }
        }

        /// <summary>
        /// Opens a modal window owned by this control's window, showing the strategy content of the
        /// first matching row.
        /// </summary>
        private void DetailCommandAction(string revisonId)
        {
            var selectedItems = this.ItemsSource.Where(x => x.RevisonId == revisonId);

            if (selectedItems.Any())
            {
                var parent = Window.GetWindow(this);
                var window = new BacktestRecordContentWindow(selectedItems.FirstOrDefault()?.StrategyContent);
                window.Owner = parent;
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Publishes the toggle request, and the stick handler flips the row in every grid of the
        /// group.
        /// </summary>
        private void StickCommandAction(string revisonId)
        {
            var selectedItems = this.ItemsSource.Where(x => x.RevisonId == revisonId);

            if (selectedItems.Any())
            {
                var msg = new StrategyStickMessage(selectedItems.Select(x => x.RevisonId).ToArray(), this.GroupID);
                UcfContext.EventAggregator.Publish(msg);
            }
        }

        /// <summary>
        /// Publishes one delete message for all checked rows, and clears IsAllChecked even when
        /// none were checked.
        /// </summary>
        private void DeleteAllCommandAction()
        {
            var selectedItems = this.ItemsSource.Where(x => x.IsChecked);

            if (selectedItems.Any())
            {
                var msg = new StrategyDeleteMessage(selectedItems.Select(x => x.RevisonId).ToArray(), this.GroupID);
                UcfContext.EventAggregator.Publish(msg);
            }

            IsAllChecked = false;
        }

        #endregion 按钮事件处理函数

        /// <summary>
        /// 注意：是获取简要的历史回测记录（由于这里只显示简要记录）
        /// </summary>
        /// <returns></returns>
        private StrategySimpleResultRevison[] GetHistoryForList()
        {
            try
            {
                return GetBacktestPersistService()?.GetSimpleHistoricBacktest().ToArray();
            }
            catch { }

            return null;
        }

    }
}
