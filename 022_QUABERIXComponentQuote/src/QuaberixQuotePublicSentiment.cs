/*
 * Shows a list of public-sentiment items for one security and keeps it up to date. Setting
 * StockCodeKey runs a full query through the static QuotePublicSentimentHandler on a worker task,
 * then replaces the list on the UI thread. After that query, a one-shot timer that is re-armed on
 * each tick asks the refresh handler for items newer than the last request time and appends them.
 * _requestVersion and _lastRefreshDateTime are the state that the full query, the refresh and the
 * timer share, and the list is changed only inside Dispatcher actions. Choosing an item opens it
 * in one AnnouncementWnd shared by every instance, and InfluenceEnumConverter turns an influence
 * value into a display label.
 */
using HSUCF.WPF.Core.Dock.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuotePublicSentiment : ComponentBase
    {
        /// <summary>
        /// One-shot timer: each Change(Interval, Timeout.Infinite) fires it once, and the callback
        /// re-arms it, so a new tick is scheduled only after the previous one has been handled.
        /// Null means no polling; it is created after a first query and disposed on Unloaded.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// End time of the last query or refresh. It stays DateTime.MinValue until ReqeustData
        /// first runs, which lets OnLoaded tell whether a query has already happened. RefreshData
        /// reads it as the start of its window.
        /// </summary>
        private DateTime _lastRefreshDateTime;
        /// <summary>
        /// Bumped by each ReqeustData call. Continuations compare their captured value with it to
        /// drop stale results: a query issued as version 1 is ignored if the code changed and
        /// version 2 was issued before it returned.
        /// </summary>
        private int _requestVersion;

        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuotePublicSentiment), new PropertyMetadata(null, OnStockCodeKeyPropertyChanged));
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Runs for every new value, null included; OnStockCodeChanged filters out null.
        /// </summary>
        private static void OnStockCodeKeyPropertyChanged(DependencyObject src, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuotePublicSentiment sentiment = src as QuaberixQuotePublicSentiment;
            if (sentiment != null)
            {
                 QuoteCode value = e.NewValue as QuoteCode;
                 sentiment.OnStockCodeChanged(value);
            }
        }

        /// <summary>
        /// Only StockCodeKey triggers a query. Changing Type or DayCount alone does not rerun it;
        /// they are read at the next query.
        /// </summary>
        private void OnStockCodeChanged(QuoteCode code)
        {
            if (code != null && QuotePublicSentimentHandler.OnQueryQuotePublicSentimentHandler != null)
            {
                // The query is skipped when the code is null or no query handler is registered.
                ReqeustData(code.ProdCode, code.MarketCode, this.Type);
            }
        }

        /// <summary>
        /// Delay in milliseconds between refresh ticks, as passed to Timer.Change; the default
        /// 300000 is five minutes. It is read each time the timer is re-armed, so a change applies
        /// from the next tick.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
        DependencyProperty.Register(nameof(Interval), typeof(int), typeof(QuaberixQuotePublicSentiment), new PropertyMetadata(300000));
        [Description("定时刷新间隔")]
        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>
        /// Passed as the count argument of the full query together with the current time; refreshes
        /// do not use it.
        /// </summary>
        public static readonly DependencyProperty DayCountProperty =
        DependencyProperty.Register(nameof(DayCount), typeof(int), typeof(QuaberixQuotePublicSentiment), new PropertyMetadata(30));
        [Description("查询天数")]
        public int DayCount
        {
            get { return (int)GetValue(DayCountProperty); }
            set { SetValue(DayCountProperty, value); }
        }

        public static readonly DependencyProperty TypeProperty =
        DependencyProperty.Register(nameof(Type), typeof(Common.Model.SentimentType), typeof(QuaberixQuotePublicSentiment), new PropertyMetadata(Common.Model.SentimentType.All));
        [Description("信息类型")]
        public Common.Model.SentimentType Type
        {
            get { return (Common.Model.SentimentType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public static readonly RoutedEvent QuaberixQuoteAnnouncementClickedEvent = EventManager.RegisterRoutedEvent(
"QuaberixQuoteAnnouncementClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuotePublicSentiment));

        [Description("公告单击事件")]
        public event QuaberixQuoteEventHandler QuaberixQuoteAnnouncementClicked
        {
            add { AddHandler(QuaberixQuoteAnnouncementClickedEvent, value); }
            remove { RemoveHandler(QuaberixQuoteAnnouncementClickedEvent, value); }
        }

        /// <summary>
        /// This raises QuaberixQuoteAnnouncementClickedEvent, which bubbles up the element tree.
        /// </summary>
        protected virtual void OnQuaberixQuoteAnnouncementClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// Set as the ListBox ItemsSource in OnLoaded; cleared or added to only on the Dispatcher.
        /// </summary>
        private ObservableCollection<PublicSentimentModel> Announcements;

        static QuaberixQuotePublicSentiment()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuotePublicSentiment), new FrameworkPropertyMetadata(typeof(QuaberixQuotePublicSentiment)));
        }

        public QuaberixQuotePublicSentiment()
        {
            Announcements = new ObservableCollection<PublicSentimentModel>();
            this.Unloaded += OnUnloaded;
        }

        private ListBox listBox;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Loaded is re-attached on every template application; removing it first keeps a
            // repeated apply from adding a second OnLoaded.
            this.Loaded -= OnLoaded;
            this.Loaded += OnLoaded;
        }

        private ScrollViewer _scrollViewer;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The control's template needs a ListBox named "listBox" for the list to show.
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "listBox");
            listBox.ItemsSource = Announcements;
            // Detaching before attaching leaves exactly one handler when Loaded fires more than
            // once.
            listBox.SelectionChanged -= OnSelectionChanged;
            listBox.SelectionChanged += OnSelectionChanged;
            _scrollViewer = listBox.FindVisualChildren<ScrollViewer>().FirstOrDefault();
            // Covers a reload after Unloaded disposed the timer: polling restarts here only if a
            // query has already set _lastRefreshDateTime. Otherwise the continuation in
            // ReqeustData starts the timer once the first query finishes.
            if (_timer == null && _lastRefreshDateTime != DateTime.MinValue && QuotePublicSentimentHandler.OnRefreshQuotePublicSentimentHandler != null)
            {
                _timer = new Timer(new TimerCallback(Timer_Callback));
                _timer.Change(this.Interval, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Stopping the timer ends polling while the control is off screen; OnLoaded restarts it
        /// when the control comes back.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Static, so every instance of the control shares one announcement window; the Closed
        /// handler clears it so the next selection creates a fresh one.
        /// </summary>
        private static AnnouncementWnd childwnd = null;
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBox.SelectedItem == null)
            {
                return;
            }
            PublicSentimentModel openItem = listBox.SelectedItem as PublicSentimentModel;
            if (openItem == null)
                return;
            // An open window is reused and pointed at the new URL rather than a second one being
            // opened.
            if (childwnd == null)
            {
                childwnd = new AnnouncementWnd(openItem.URL);
                childwnd.Owner = Window.GetWindow(this);
                childwnd.Closed += (s, e1) =>
                {
                    childwnd = null;
                };
                childwnd.Show();
            }
            else
            {
                childwnd.OpenPage(openItem.URL);
                childwnd.Show();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the work is marshalled to the Dispatcher before any
        /// dependency property is read.
        /// </summary>
        private void Timer_Callback(Object o)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // With no product code there is nothing to refresh. The timer is re-armed anyway
                // so polling resumes once a code is set.
                if (StockCodeKey == null || string.IsNullOrEmpty(StockCodeKey.ProdCode))
                {
                    // The null-conditional call covers Unloaded disposing and clearing the timer
                    // before this queued action ran.
                    _timer?.Change(Interval, Timeout.Infinite);
                    return;
                }
                if (QuotePublicSentimentHandler.OnRefreshQuotePublicSentimentHandler != null)
                {
                    RefreshData(StockCodeKey.ProdCode, StockCodeKey.MarketCode, Type);
                }
                // RefreshData advances the timestamp to the end of the range it requests, so the
                // next refresh continues from there.
                _timer?.Change(Interval, Timeout.Infinite);
            }));
        }


        /// <summary>
        /// Full query. It uses DayCount with the current time as the anchor and records that time
        /// so the first refresh starts there. It also bumps the version, so any earlier query or
        /// refresh still in flight is discarded.
        /// </summary>
        private void ReqeustData(string prodCode, string marketCode, SentimentType type)
        {
            int count = this.DayCount;
            int version = ++_requestVersion;
            DateTime now = DateTime.Now;
            _lastRefreshDateTime = now;
            try
            {
                // The handler call runs off the UI thread; its result or fault is then handled in
                // the continuation.
                Task.Factory.StartNew<List<PublicSentimentModel>>(() =>
                {
                    return QuotePublicSentimentHandler.OnQueryQuotePublicSentimentHandler(prodCode, marketCode, now, count, type);
                }).ContinueWith((task) =>
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        // The list is cleared only when a response arrives, not when the code
                        // changes. Until then the old security's items stay visible. If two
                        // stock-code changes overlap, only the response to the latest request is
                        // shown.
                        if (version != _requestVersion)
                        {
                            return;
                        }
                        Announcements.Clear();
                        // A faulted or cancelled task, or a null result, leaves the list empty
                        // because it was already cleared.
                        if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
                        {
                            foreach (var item in task.Result)
                            {
                                // Each result is copied into a new model whose Date is the short
                                // date string of Time in the current culture.
                                Announcements.Add(new PublicSentimentModel
                                {
                                    Date = item.Time.ToShortDateString(),
                                    Title = item.Title,
                                    URL = item.URL,
                                    Type = item.Type,
                                    Influence = item.Influence,
                                    Level = item.Level
                                });
                            }
                        }
                        //启动刷新计时器
                        if (_timer == null && IsLoaded && QuotePublicSentimentHandler.OnRefreshQuotePublicSentimentHandler != null)
                        {
                            // The timer is created only after a query has finished and only if the
                            // control is loaded; if it is not loaded yet, OnLoaded creates it
                            // later.
                            _timer = new Timer(new TimerCallback(Timer_Callback));
                            _timer.Change(this.Interval, Timeout.Infinite);
                        }
                    }));
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch { }
        }

        /// <summary>
        /// Incremental query over the window from the last request or refresh time to now. For
        /// example, a query at 10:00 and a tick at 10:05 ask for 10:00 to 10:05 and move the mark
        /// to 10:05. The version is captured here, not bumped.
        /// </summary>
        private void RefreshData(string prodCode, string marketCode, SentimentType type)
        {
            int version = _requestVersion;
            DateTime from = _lastRefreshDateTime;
            DateTime to = DateTime.Now;
            _lastRefreshDateTime = to;
            try
            {
                Task.Factory.StartNew<List<PublicSentimentModel>>(() =>
                {
                    // This queries only the span since the previous tick, from
                    // the previous request's time to now. Results are appended, not merged, so the list
                    // grows with each refresh and earlier items are never dropped.
                    return QuotePublicSentimentHandler.OnRefreshQuotePublicSentimentHandler(prodCode, marketCode, from, to, type);
                }).ContinueWith((task) =>
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        // A refresh started for the previous security is dropped once a newer
                        // request has been made.
                        if (version == _requestVersion && task.Status == TaskStatus.RanToCompletion && task.Result != null)
                        {
                            foreach (var item in task.Result)
                            {
                                Announcements.Add(new PublicSentimentModel
                                {
                                    Date = item.Time.ToShortDateString(),
                                    Title = item.Title,
                                    URL = item.URL,
                                    Type = item.Type,
                                    Influence = item.Influence,
                                    Level = item.Level
                                });
                            }
                        }
                    }));
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch { }
        }
    }

    /// <summary>
    /// Value converter for showing an influence as a label in bindings. Because it is a
    /// MarkupExtension that returns itself, it can be written inline in XAML without a resource
    /// entry.
    /// </summary>
    public class InfluenceEnumConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a SentimentInfluence; a null or another type fails the cast and
            // throws.
            Common.Model.SentimentInfluence date = (Common.Model.SentimentInfluence)value;
            if (date == Common.Model.SentimentInfluence.None)
            {
                return "无影响";
            }
            if (date == Common.Model.SentimentInfluence.Negative)
            {
                return "利空";
            }
            if (date == Common.Model.SentimentInfluence.Neutral)
            {
                return "中性";
            }
            // Any value other than Negative and Neutral gets the same label as None.
            return "无影响";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: there is no conversion back to the enum.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
