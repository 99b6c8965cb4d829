/*
 * Shows spread statistics for a pair of stocks (spread value, mean, median, distance from mean,
 * percentile, standard deviation, and max and min with dates) as formatted text and colour brushes
 * in SpreadsData. Assigning SpreadsCalculateManager detaches the handlers from the previous
 * manager and calls Init, which attaches them to the new one. When init data completes, the title
 * is built from both stock names. Published data is moved onto the UI thread, formatted with the
 * manager's precision and the date format chosen by ChartType, and cached. A stock change or a
 * null payload resets every field to NullDisplayString. Theme messages from the event aggregator
 * reformat the cached data, and Dispose detaches from the manager and the aggregator.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The constructor subscribes to the event aggregator so that MsgHandle receives
    /// ThemeChangedMessage, and Dispose removes that subscription.
    /// </summary>
    public class QuaberixQuoteSpreadsData : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 空值或者默认显示字符串,默认为 --
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            // This placeholder fills every text field when there is no data, and fills
            // SpreadsCalculateName when either stock is missing.
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        //声明股票详情初始化显示 --
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteSpreadsData),
            new PropertyMetadata("--"));


        /// <summary>
        /// The default comes from NullDisplayString's registered default, not from an instance's
        /// value, so it is "--" even if NullDisplayString is changed on the control.
        /// </summary>
        public string SpreadsCalculateName
        {
            get { return (string)GetValue(SpreadsCalculateNameProperty); }
            set { SetValue(SpreadsCalculateNameProperty, value); }
        }

        //声明股票详情初始化显示 --
        public static readonly DependencyProperty SpreadsCalculateNameProperty =
            DependencyProperty.Register("SpreadsCalculateName", typeof(string), typeof(QuaberixQuoteSpreadsData),
            new PropertyMetadata(NullDisplayStringProperty.DefaultMetadata.DefaultValue));

        public SpreadsCalculateManager SpreadsCalculateManager
        {
            get { return (SpreadsCalculateManager)GetValue(SpreadsCalculateManagerProperty); }
            set { SetValue(SpreadsCalculateManagerProperty, value); }
        }

        /// <summary>
        /// Setting the manager to null detaches the old manager and then Init returns early, so no
        /// manager events reach the control until a new one is set.
        /// </summary>
        public static readonly DependencyProperty SpreadsCalculateManagerProperty =
            DependencyProperty.Register("SpreadsCalculateManager", typeof(SpreadsCalculateManager),
                typeof(QuaberixQuoteSpreadsData), new PropertyMetadata(null, (a, b) =>
                {
                    QuaberixQuoteSpreadsData ctrl = a as QuaberixQuoteSpreadsData;
                    if (ctrl == null)
                    {
                        return;
                    }

                    // Without this detach, a replaced manager would keep writing into this
                    // control's view model.
                    SpreadsCalculateManager oldManager = b.OldValue as SpreadsCalculateManager;
                    if (oldManager != null)
                    {
                        oldManager.OnInitDataCompleted -= ctrl.Manger_OnInitSpreadsDataCompleted;
                        oldManager.OnSpreadsDataPublished -= ctrl.StockChart_OnStockPriceChanged;
                        oldManager.OnStockChanged -= ctrl.SpreadsCalculateManager_OnStockChanged;
                    }

                    ctrl.Init();
                }));

        /// <summary>
        /// 属性值 值 正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            // All three brushes default to gray, so rises and falls look the same until
            // ValueUpBrush and ValueDownBrush are set.
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        //声明 涨幅 属性值 值 正常颜色
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsData),
                new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 属性值 值 上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        //声明 股票详情 属性值 值 上涨颜色
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsData),
                new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 属性值 值 下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        //声明 股票详情 属性值 值 下跌颜色
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsData),
                new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        //声明股票详情 ChartType 属性
        public static readonly DependencyProperty ChartTypeProperty =
            DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteSpreadsData), new PropertyMetadata(StockChartType.SingleDay, (a, b) =>
            {
                // Picks the date format used for the max and min dates. Text already shown is not
                // reformatted until the next publish or theme message.
                QuaberixQuoteSpreadsData ctrl = a as QuaberixQuoteSpreadsData;
                if (ctrl == null)
                {
                    return;
                }

                // For example, Day selects "yyyy-MM-dd". Values not listed leave dateFormat
                // unchanged.
                StockChartType ActiveType = (StockChartType)b.NewValue;
                switch (ActiveType)
                {
                    case StockChartType.SingleDay:
                        ctrl.dateFormat = DateFormatX;
                        break;
                    case StockChartType.Day:
                        ctrl.dateFormat = DateWithTimeFormat;
                        break;
                    case StockChartType.Minute1:
                    case StockChartType.Minute120:
                    case StockChartType.Minute3:
                    case StockChartType.Minute240:
                    case StockChartType.Minute5:
                    case StockChartType.Minute10:
                    case StockChartType.Minute15:
                    case StockChartType.Minute30:
                    case StockChartType.Minute60:
                        ctrl.dateFormat = DateFormatXMin;
                        break;
                }
            }));

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>
        /// Set once in the constructor and then only changed property by property, so bindings to
        /// its members stay attached to the same instance.
        /// </summary>
        public SpreadsDataViewModel SpreadsData
        {
            get { return GetValue(() => SpreadsData); }
            set { SetValue(() => SpreadsData, value); }
        }

        // 最高/最低值日期的显示格式：分时、日线、分钟线
        private const string DateFormatX = "HH:mm";
        private const string DateWithTimeFormat = "yyyy-MM-dd";
        private const string DateFormatXMin = "MM-dd HH:mm";

        /// <summary>
        /// Starts as DateFormatX to match the default ChartType SingleDay, because the change
        /// callback does not run for a default value.
        /// </summary>
        private string dateFormat;
        /// <summary>
        /// The last non-null published data, kept so that MsgHandle can reformat it.
        /// </summary>
        SpreadsDataInfo _spreadsData;

        static QuaberixQuoteSpreadsData()
        {
            // Makes WPF look up the default style keyed by this type instead of the base class's
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsData), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsData)));
        }

        public QuaberixQuoteSpreadsData()
        {
            dateFormat = DateFormatX;
            SpreadsData = new SpreadsDataViewModel();
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // With no manager there is nothing to attach to, so the control keeps showing whatever
            // it already has.
            if (SpreadsCalculateManager == null)
            {
                return;
            }

            // Detaching before attaching keeps each handler registered once, even when Init runs
            // again for the same manager. A manager that is replaced is detached in the property
            // change callback before this runs.
            SpreadsCalculateManager.OnInitDataCompleted -= Manger_OnInitSpreadsDataCompleted;
            SpreadsCalculateManager.OnInitDataCompleted += Manger_OnInitSpreadsDataCompleted;
            SpreadsCalculateManager.OnSpreadsDataPublished -= StockChart_OnStockPriceChanged;
            SpreadsCalculateManager.OnSpreadsDataPublished += StockChart_OnStockPriceChanged;
            SpreadsCalculateManager.OnStockChanged -= SpreadsCalculateManager_OnStockChanged;
            SpreadsCalculateManager.OnStockChanged += SpreadsCalculateManager_OnStockChanged;
        }


        private void SpreadsCalculateManager_OnStockChanged(object sender, EventArgs e)
        {
            // The name is reset only when a stock is missing, but the values are always reset,
            // because they belong to the previous pair.
            if (SpreadsCalculateManager.LongStock == null || SpreadsCalculateManager.ShortStock == null)
            {
                SpreadsCalculateName = NullDisplayString;
            }

            UpdateSpreadsInfoNull();
        }

        private void Manger_OnInitSpreadsDataCompleted(object sender, EventArgs e)
        {
            // Reads both stock names without a null check, so both stocks must be set when this
            // event fires. For example, Division mode with names A and B gives "A / B"; any other
            // mode gives "A + B".
            var calculateMode = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? " / " : " + ";
            SpreadsCalculateName = SpreadsCalculateManager.LongStock.Name
                + calculateMode
                + SpreadsCalculateManager.ShortStock.Name;

            if (!SpreadsCalculateManager.SpreadsValues.Any())
            {
                //进入到这里，说明未返回任何数据，属于这种情况需要将数据源重置为 --
                UpdateSpreadsInfoNull();
            }
        }

        /// <summary>
        /// 股价发生变化
        /// </summary>
        private void StockChart_OnStockPriceChanged(SpreadsDataInfo data)
        {
            // BeginInvoke queues the update onto the UI thread without blocking the publisher.
            // Queued updates at the same priority run in the order they were queued.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (data == null)
                {
                    UpdateSpreadsInfoNull();
                }
                else
                {
                    UpdateSpreadsInfo(data);
                    // Cached only after it has been formatted, so a theme message re-applies the
                    // data last shown.
                    _spreadsData = data;
                }
            }));
        }

        /// <summary>
        /// 值的颜色，大于基准值使用上涨颜色，小于基准值使用下跌颜色
        /// </summary>
        /// <param name="value"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private SolidColorBrush GetValueColor(decimal value, decimal baseValue = 0)
        {
            // Uses exact decimal comparison. For example, with baseValue 1, the value 1.2 gives
            // the up brush, 0.8 gives the down brush, and 1.0 gives the normal brush.
            if (value == baseValue)
            {
                return ValueNormalBrush;
            }
            else if (value > baseValue)
            {
                return ValueUpBrush;
            }

            return ValueDownBrush;
        }


        /// <summary>
        /// 将股票详情中的所有属性值设置为 --
        /// </summary>
        private void UpdateSpreadsInfoNull()
        {
            // Every text field and every brush is reset, so no coloured value from the previous
            // data is left showing.
            SpreadsData.SpreadsValue = NullDisplayString;
            SpreadsData.SpreadsValueBrush = ValueNormalBrush;

            SpreadsData.MeanValue = NullDisplayString;
            SpreadsData.MidValue = NullDisplayString;
            SpreadsData.FromMeanValue = NullDisplayString;
            SpreadsData.Percentile = NullDisplayString;
            SpreadsData.PercentileBrush = ValueNormalBrush;

            SpreadsData.StandardDeviation = NullDisplayString;
            SpreadsData.FromMeanValueDeviation = NullDisplayString;

            SpreadsData.MaxValueWithDate = NullDisplayString;
            SpreadsData.MaxValueWithDateBrush = ValueNormalBrush;
            SpreadsData.MinValueWithDate = NullDisplayString;
            SpreadsData.MinValueWithDateBrush = ValueNormalBrush;
        }

        /// <summary>
        /// 更新股票详情中的内容
        /// </summary>
        private void UpdateSpreadsInfo(SpreadsDataInfo spreads)
        {
            // Ratios (Division) are coloured against 1 and differences against 0. The int is
            // widened to decimal when passed to GetValueColor.
            var baseValue = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? 1 : 0;
            var numFmt = "F" + SpreadsCalculateManager.CalculateModel.PricePrecision.ToString() + "";
            // Doubled braces produce literal braces. With PricePrecision 2, numFmt is "F2" and
            // valueFormat is "{0:F2}", so 1.236 displays as "1.24".
            string valueFormat = string.Format("{{0:{0}}}", numFmt);
            SpreadsData.SpreadsValue = string.Format(valueFormat, spreads.SpreadValue);
            SpreadsData.SpreadsValueBrush = GetValueColor(spreads.SpreadValue, baseValue);
            SpreadsData.MeanValue = string.Format(valueFormat, spreads.MeanValue);
            SpreadsData.MidValue = string.Format(valueFormat, spreads.MidValue);
            SpreadsData.FromMeanValue = string.Format(valueFormat, spreads.FromMeanValue);
            // Uses the price precision and adds "%", so 62.5 shows as "62.50%". It is coloured
            // against 50, so a percentile above 50 gets the up brush.
            SpreadsData.Percentile = string.Format(valueFormat, spreads.Percentile) + "%";
            SpreadsData.PercentileBrush = GetValueColor(spreads.Percentile, 50);

            SpreadsData.StandardDeviation = string.Format(valueFormat, spreads.StandardDeviation);
            // Distance from the mean in standard deviations. For example, FromMeanValue 3 with
            // StandardDeviation 1.5 gives 2, shown as "2.00". A zero or negative deviation gives 0
            // instead of dividing.
            double fmvd = spreads.StandardDeviation > 0 ? (spreads.FromMeanValue.ToDouble() / spreads.StandardDeviation) : 0D;
            SpreadsData.FromMeanValueDeviation = string.Format(valueFormat, fmvd);

            // Under SingleDay this gives text such as "12.50 ( 14:30 )". The date uses dateFormat
            // as it is at the time of the call.
            SpreadsData.MaxValueWithDate = string.Format(valueFormat, spreads.MaxValue) + " ( " + spreads.MaxValueDate.ToString(dateFormat) + " )";
            SpreadsData.MinValueWithDate = string.Format(valueFormat, spreads.MinValue) + " ( " + spreads.MinValueDate.ToString(dateFormat) + " )";
            // Max and min are coloured against the same base as the spread value, not against each
            // other.
            SpreadsData.MaxValueWithDateBrush = GetValueColor(spreads.MaxValue, (decimal)baseValue);
            SpreadsData.MinValueWithDateBrush = GetValueColor(spreads.MinValue, (decimal)baseValue);
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // If no data has been published yet, the placeholder state is left untouched.
            if (_spreadsData == null)
            {
                return;
            }

            // Reformatting reads the Value*Brush properties again, so brushes changed by the theme
            // are applied to the cached values.
            UpdateSpreadsInfo(_spreadsData);
        }

        public void Dispose()
        {
            // Only the current manager is detached. The property keeps its reference.
            if (SpreadsCalculateManager != null)
            {
                SpreadsCalculateManager.OnInitDataCompleted -= Manger_OnInitSpreadsDataCompleted;
                SpreadsCalculateManager.OnSpreadsDataPublished -= StockChart_OnStockPriceChanged;
                SpreadsCalculateManager.OnStockChanged -= SpreadsCalculateManager_OnStockChanged;
            }

            UcfContext.EventAggregator.Unsubscribe(this);
        }
    }
}
