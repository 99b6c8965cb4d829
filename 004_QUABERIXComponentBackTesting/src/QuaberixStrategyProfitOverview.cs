/*
 * Shows a strategy backtest's headline metrics as a list of label/value rows in a WPF control.
 * Results arrive either by setting the StrategyResult property or as a StrategyResultMessage from
 * the event aggregator, and both paths go through SetResult. SetResult caches the last detail
 * entry in _strategyDetailInfo and rebuilds ResultCollection through SetResultModels. Content
 * initialization, a ShowAllIndicator change and a theme change also rebuild the rows, each from
 * that cached detail. The constructor subscribes to the aggregator and Dispose unsubscribes, so an
 * owner should dispose the control once it is no longer shown.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 策略盈利概览
    /// </summary>
    public class QuaberixStrategyProfitOverview : ComponentBase, IHandle<StrategyResultMessage>, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Last detail entry of the most recent result; null until a result with details arrives,
        /// and while null every row shows "--".
        /// </summary>
        private StrategyDetailInfo _strategyDetailInfo;
        #endregion

        #region 路由事件和依赖属性


        /// <summary>
        /// Defaults to true; when false, aggregator messages are ignored, but setting
        /// StrategyResult directly still updates the view.
        /// </summary>
        public static readonly DependencyProperty HandleMessageProperty =
            DependencyProperty.Register(nameof(HandleMessage), typeof(bool), typeof(QuaberixStrategyProfitOverview), new PropertyMetadata(true));


        #endregion

        #region Properties
        public bool HandleMessage
        {
            get { return (bool)GetValue(HandleMessageProperty); }
            set { SetValue(HandleMessageProperty, value); }
        }
        /// <summary>
        /// Stored through the base class's expression-keyed GetValue/SetValue rather than a
        /// dependency property; set to "--" when the result has no strategy info or no name.
        /// </summary>
        public string BacktestStrategyName
        {
            get { return GetValue(() => BacktestStrategyName); }
            set { SetValue(() => BacktestStrategyName, value); }
        }
        #endregion

        #region StrategyResult
        public ResultMessage StrategyResult
        {
            get { return (ResultMessage)GetValue(StrategyResultProperty); }
            set { SetValue(StrategyResultProperty, value); }
        }

        /// <summary>
        /// The change callback hands the new value to SetResult, so assigning null resets all rows
        /// to "--". WPF only runs the callback when the value actually changes.
        /// </summary>
        public static DependencyProperty StrategyResultProperty =
            DependencyProperty.Register("StrategyResult", typeof(ResultMessage), typeof(QuaberixStrategyProfitOverview), new PropertyMetadata(null, OnStrategyResult));

        private static void OnStrategyResult(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixStrategyProfitOverview;
            if (obj == null) return;
            obj.SetResult(obj.StrategyResult);
        }
        #endregion

        #region ShowAllIndicatorProperty
        public bool ShowAllIndicator
        {
            get { return (bool)GetValue(ShowAllIndicatorProperty); }
            set { SetValue(ShowAllIndicatorProperty, value); }
        }

        public static DependencyProperty ShowAllIndicatorProperty =
            DependencyProperty.Register("ShowAllIndicator", typeof(bool), typeof(QuaberixStrategyProfitOverview), new PropertyMetadata(false, OnShowAllIndicator));

        private static void OnShowAllIndicator(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixStrategyProfitOverview;
            // Rows built before content initialization would be redundant, because
            // OnComponentContentInitialized builds them from the same cache.
            if (obj == null || !obj.IsComponentContentInitialized) return;
            obj.SetResultModels(obj._strategyDetailInfo);
        }
        #endregion

        #region Constructors
        static QuaberixStrategyProfitOverview()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixStrategyProfitOverview), new FrameworkPropertyMetadata(typeof(QuaberixStrategyProfitOverview)));
        }

        public QuaberixStrategyProfitOverview()
        {
            ResultCollection = new ObservableCollection<ResultModel>();
            // Dispose is the only place that undoes this subscription.
            UcfContext.EventAggregator.Subscribe(this);
        }
        #endregion

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Builds the initial rows, which are placeholders unless a result arrived before
            // initialization.
            SetResultModels(_strategyDetailInfo);
        }

        public ObservableCollection<ResultModel> ResultCollection
        {
            get { return GetValue(() => ResultCollection); }
            set { SetValue(() => ResultCollection, value); }
        }

        #region MsgHandle
        public void MsgHandle(StrategyResultMessage value, string srcHandleID = null)
        {
            // Messages may be published from a worker thread, and ResultCollection and dependency
            // properties must be touched on the UI thread, so the call is queued to the dispatcher
            // and re-entered with the same arguments.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => { MsgHandle(value, srcHandleID); }));
                return;
            }
            // Only messages whose GroupId matches this control's GroupID are applied, so several
            // overviews can coexist.
            if (value == null || value.GroupId != GroupID) return;
            if (!HandleMessage) return;
            SetResult(value?.Message);
        }
        #endregion

        public void SetResult(ResultMessage result)
        {
            // Only the final entry of Details is shown; a null result, null Details or an empty
            // list all yield null and so placeholder rows.
            _strategyDetailInfo = result?.Details?.LastOrDefault();
            SetResultModels(_strategyDetailInfo);

            if (result?.StrategyInfo != null)
            {
                if (result?.StrategyInfo?.StrategyName != null)
                {
                    BacktestStrategyName = result?.StrategyInfo?.StrategyName;
                }
                else
                {
                    BacktestStrategyName = "--";
                }
            }
            else
            {
                BacktestStrategyName = "--";
            }

           
        }

        /// <summary>
        /// Always clears first, then adds 7 headline rows, plus 11 more when ShowAllIndicator is
        /// true, giving 7 or 18 rows. Both branches add the same labels in the same order so bound
        /// item positions stay stable between empty and filled states.
        /// </summary>
        private void SetResultModels(StrategyDetailInfo detail)
        {
            ResultCollection.Clear();

            if (detail == null)
            {
                var _Default = "--";

                ResultCollection.Add(new ResultModel("策略收益(%)", _Default, true));
                ResultCollection.Add(new ResultModel("基准收益(%)", _Default, true));
                // Three headline rows carry ShowToolTip, tied to ShowAllIndicator, so they get a
                // tooltip only in the full view.
                ResultCollection.Add(new ResultModel("阿尔法", _Default, true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("贝塔", _Default, true));
                ResultCollection.Add(new ResultModel("夏普比率", _Default, true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("索提诺比率", _Default, true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("最大回撤(%)", _Default, true));

                if (ShowAllIndicator)
                {
                    ResultCollection.Add(new ResultModel("策略年化收益(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("基准年化收益(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("超额收益(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("超额年化收益(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("日胜率(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("交易胜率(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("盈亏比(%)", _Default, true));
                    ResultCollection.Add(new ResultModel("盈利天", _Default, true));
                    ResultCollection.Add(new ResultModel("亏损天", _Default, true));
                    ResultCollection.Add(new ResultModel("信息比率", _Default, true));
                    ResultCollection.Add(new ResultModel("平均持仓天数", _Default, true));
                }
            }
            else
            {
                // Returns and percentages use "f2" and ratios use "f3" with the current culture,
                // so an AlgorithmPeriodReturn of 12.3456 displays as 12.35 and an Alpha of 0.12345
                // as 0.123 under a culture using "." as the decimal separator.
                ResultCollection.Add(new ResultModel("策略收益(%)", detail.AlgorithmPeriodReturn.ToString("f2"), true));
                ResultCollection.Add(new ResultModel("基准收益(%)", detail.BenchmarkPeriodReturn.ToString("f2"), true));
                ResultCollection.Add(new ResultModel("阿尔法", detail.Alpha.ToString("f3"), true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("贝塔", detail.Beta.ToString("f3"), true));
                ResultCollection.Add(new ResultModel("夏普比率", detail.Sharpe.ToString("f3"), true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("索提诺比率", detail.Sortino.ToString("f3"), true) { ShowToolTip = ShowAllIndicator });
                ResultCollection.Add(new ResultModel("最大回撤(%)", detail.MaxDrawdown.ToString("f2"), true));

                if (ShowAllIndicator)
                {
                    ResultCollection.Add(new ResultModel("策略年化收益(%)", detail.AnnualReturn.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("基准年化收益(%)", detail.BenchmarkAnnualReturn.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("超额收益(%)", detail.ExcessReturn.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("超额年化收益(%)", detail.ExcessAnnualReturn.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("日胜率(%)", detail.DailyWinRatio.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("交易胜率(%)", detail.TradeWinRatio.ToString("f2"), true));
                    ResultCollection.Add(new ResultModel("盈亏比(%)", detail.ProfitLossRatio.ToString("f2"), true));
                    // The day counts use plain ToString with no fixed decimal format.
                    ResultCollection.Add(new ResultModel("盈利天", detail.WinTime.ToString(), true));
                    ResultCollection.Add(new ResultModel("亏损天", detail.LostTime.ToString(), true));
                    ResultCollection.Add(new ResultModel("信息比率", detail.Information.ToString("f3"), true));
                    ResultCollection.Add(new ResultModel("平均持仓天数", detail.HoldDays.ToString("f3"), true));
                }
            }
        }

        #region IHandle<ThemeChangedMessage> Members

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Rebuilds the rows from the cached detail without needing a new result.
            SetResultModels(_strategyDetailInfo);
        }
        #endregion

        public void Dispose()
        {
            // Removes this control from the aggregator so it stops receiving result and theme
            // messages.
            UcfContext.EventAggregator.Unsubscribe(this);
        }
    }


    /// <summary>
    /// Turns true into a fixed tooltip string and anything else into null.
    /// </summary>
    public class ProfitToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direct cast throws InvalidCastException if a non-null, non-bool value is bound.
            if (value != null && (bool)value)
                return "盈利率一天会不变动两次  分别是9：15 和15:31的收盘价计算";

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way in effect: converting back always yields null.
            return null;
        }
    }
}
