/*
 * Hosts the arbitrage (spread) analysis view as a templated control that finds its named chart,
 * matrix, parameter and data parts once its content is initialized, then drives them through
 * commands. ComputeCommand stores the long and short quote codes, the calculate mode and the price
 * precision. It then shows either the trend chart or the day chart, depending on ChartType, and
 * pushes the same values into the spread matrix. ReloadCommand asks the visible chart to recompute
 * and copies its calculate mode back to the matrix. The other commands toggle the width icon, keep
 * the start and end year pickers within a bounded range, export the rendered control as a PNG and
 * record usage events through the shared behavior-analysis manager.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using LiveCharts;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情信息-套利分析容器
    /// </summary>
    [TemplatePart(Name = "Trend_Chart", Type = typeof(QuaberixQuoteSpreadsTrendChart))]
    [TemplatePart(Name = "Day_Chart", Type = typeof(QuaberixQuoteSpreadsDayChart))]
    [TemplatePart(Name = "PART_SpreadsMatrix", Type = typeof(QuaberixQuoteSpreadsMatrix))]
    [TemplatePart(Name = "PART_TargetChart", Type = typeof(QuaberixQuoteSeasonalCycleTargetChart))]
    [TemplatePart(Name = "PART_Parameter", Type = typeof(QuaberixQuoteSpreadsParameter))]
    public class QuaberixQuoteArbitrageAnalysis : ComponentBase, IDisposable
    {
        private const string TrendChart = "Trend_Chart";

        private const string SpreadsData = "PART_SpreadsData";

        /// <summary>
        /// OnComponentContentInitialized fills these part fields; every handler that touches them
        /// assumes that method has already run.
        /// </summary>
        private QuaberixQuoteSpreadsTrendChart trendChart;

        private QuaberixQuoteSpreadsDayChart dayChart;

        private QuaberixQuoteSeasonalCycleTargetChart targetChart;

        private QuaberixQuoteSpreadsMatrix spreadsMatrix;

        private QuaberixQuoteSpreadsParameter parameter;

        private QuaberixQuoteSpreadsData spreadsdata;

        private QuaberixQuoteSpreadsDistribution cycleDistribution;

        //初始化
        private bool IsInit = false;

        /// <summary>
        /// Compute captures the long and short leg codes, the mode and the precision, and
        /// RefreshCharts later passes them to the spread matrix, so the matrix reflects the last
        /// computed selection.
        /// </summary>
        private QuoteCode longQuoteCode;

        private QuoteCode shortQuoteCode;

        private CalculateMode calculateMode;

        private int pricePrecision;

        /// <summary>
        /// Width of the right-hand panel, 256 by default; the property name is used exactly as
        /// registered, so bindings must use the same spelling.
        /// </summary>
        public static readonly DependencyProperty RightPartWdithProperty = DependencyProperty.Register("RightPartWdith", typeof(double), typeof(QuaberixQuoteArbitrageAnalysis), new PropertyMetadata(256.0));

        /// <summary>
        /// 右侧panel宽度
        /// </summary>
        public double RightPartWdith
        {
            get { return (double)GetValue(RightPartWdithProperty); }
            set { SetValue(RightPartWdithProperty, value); }
        }

        /// <summary>
        /// Selects which chart RefreshCharts and IndexRecalculate drive: Day goes to the day chart,
        /// while SingleDay, Week, Month, MultiDay and Year go to the trend chart.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteArbitrageAnalysis),
            new PropertyMetadata(StockChartType.SingleDay));

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>
        /// Width-mode key that ClickCommandExecute toggles between "MaximumWidth" and
        /// "AutomaticWidth"; the default matches the default hover image below.
        /// </summary>
        public static DependencyProperty PicSourceProperty
            = DependencyProperty.Register("PicSource",
                typeof(string), typeof(QuaberixQuoteArbitrageAnalysis),
                new PropertyMetadata("MaximumWidth"));

        public string PicSource
        {
            get { return (string)GetValue(PicSourceProperty); }
            set { SetValue(PicSourceProperty, value); }
        }

        #region 周期分布柱状图

        //第一年
        public DateTime FirstYear
        {
            get { return (DateTime)GetValue(FirstYearProperty); }
            set { SetValue(FirstYearProperty, value); }
        }

        /// <summary>
        /// Default start of the year range, five years before the moment the type was initialized;
        /// DependencyProperty defaults are evaluated once in the static initializer, so they do not
        /// move forward while the process runs.
        /// </summary>
        public static DependencyProperty FirstYearProperty = DependencyProperty.Register("FirstYear", typeof(DateTime), typeof(QuaberixQuoteArbitrageAnalysis), new PropertyMetadata(DateTime.Now.AddYears(-5)));

        //最后一年
        public DateTime LastYear
        {
            get { return (DateTime)GetValue(LastYearProperty); }
            set { SetValue(LastYearProperty, value); }
        }

        /// <summary>
        /// Default end of the year range; like the other date defaults, it is fixed when the type
        /// is first initialized.
        /// </summary>
        public static DependencyProperty LastYearProperty = DependencyProperty.Register("LastYear", typeof(DateTime), typeof(QuaberixQuoteArbitrageAnalysis), new PropertyMetadata(DateTime.Now));

        /// <summary>
        /// 起始最大年份
        /// </summary>
        [Description("起始最大年份")]
        public DateTime? FirstYearMaxValue
        {
            get { return (DateTime?)GetValue(FirstYearMaxValueProperty); }
            set { SetValue(FirstYearMaxValueProperty, value); }
        }

        /// <summary>
        /// Upper bound for the start-year picker, which LastYear_ValueChanged rewrites to one year
        /// before the chosen end year.
        /// </summary>
        public static readonly DependencyProperty FirstYearMaxValueProperty = DependencyProperty.Register("FirstYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteArbitrageAnalysis),
          new UIPropertyMetadata(DateTime.Now.AddYears(-1)));

        /// <summary>
        /// 截止最小年份
        /// </summary>
        [Description("截止最小年份")]
        public DateTime? LastYearMinValue
        {
            get { return (DateTime?)GetValue(LastYearMinValueProperty); }
            set { SetValue(LastYearMinValueProperty, value); }
        }

        /// <summary>
        /// Lower bound for the end-year picker, which FirstYear_ValueChanged rewrites to the year
        /// after the chosen start year.
        /// </summary>
        public static readonly DependencyProperty LastYearMinValueProperty = DependencyProperty.Register("LastYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteArbitrageAnalysis),
        new UIPropertyMetadata(DateTime.Now.AddYears(-9)));

        /// <summary>
        /// 截止最大年份
        /// </summary>
        [Description("截止最大年份")]
        public DateTime? LastYearMaxValue
        {
            get { return (DateTime?)GetValue(LastYearMaxValueProperty); }
            set { SetValue(LastYearMaxValueProperty, value); }
        }

        /// <summary>
        /// Upper bound for the end-year picker, which FirstYear_ValueChanged rewrites to the start
        /// year plus nine, capped at the current year.
        /// </summary>
        public static readonly DependencyProperty LastYearMaxValueProperty = DependencyProperty.Register("LastYearMaxValue", typeof(DateTime?), typeof(QuaberixQuoteArbitrageAnalysis),
        new UIPropertyMetadata(DateTime.Now));

        /// <summary>
        /// 起始最小年份
        /// </summary>
        [Description("起始最小年份")]
        public DateTime? FirstYearMinValue
        {
            get { return (DateTime?)GetValue(FirstYearMinValueProperty); }
            set { SetValue(FirstYearMinValueProperty, value); }
        }

        /// <summary>
        /// Lower bound for the start-year picker, which LastYear_ValueChanged rewrites to nine
        /// years before the chosen end year.
        /// </summary>
        public static readonly DependencyProperty FirstYearMinValueProperty = DependencyProperty.Register("FirstYearMinValue", typeof(DateTime?), typeof(QuaberixQuoteArbitrageAnalysis),
        new UIPropertyMetadata(DateTime.Now.AddYears(-9)));

        /// <summary>
        /// 最近12个月按钮选中
        /// </summary>
        [Description("最近12个月按钮选中")]
        public bool Lately12MonthChecked
        {
            get { return (bool)GetValue(Lately12MonthCheckedProperty); }
            set { SetValue(Lately12MonthCheckedProperty, value); }
        }

        public static readonly DependencyProperty Lately12MonthCheckedProperty = DependencyProperty.Register("Lately12MonthChecked", typeof(bool), typeof(QuaberixQuoteArbitrageAnalysis),
        new UIPropertyMetadata(false));

        #endregion 周期分布柱状图

        /// <summary>
        /// Icon path that ClickCommandExecute swaps together with PicSource, so each width mode has
        /// its own image.
        /// </summary>
        public static DependencyProperty PicHoverSourceProperty
            = DependencyProperty.Register("PicHoverSource",
                typeof(string), typeof(QuaberixQuoteArbitrageAnalysis),
                new PropertyMetadata("/Res/Arbitragetoday/MaximumWidth.png"));

        public string PicHoverSource
        {
            get { return (string)GetValue(PicHoverSourceProperty); }
            set { SetValue(PicHoverSourceProperty, value); }
        }

        #region 命令

        /// <summary>
        /// Each command is assigned in the constructor and forwards to a private handler further
        /// down.
        /// </summary>
        public ICommand ComputeCommand { get; set; }

        public ICommand ReloadCommand { get; set; }

        public ICommand ClickCommand { get; set; }

        public ICommand FirstYearValueChanged { get; set; }

        public ICommand LastYearValueChanged { get; set; }

        public ICommand CalendarYearCommand { get; set; }

        public ICommand Lately12MonthCommand { get; set; }

        public ICommand ExportImgCommand { get; set; }

        #endregion 命令

        #region 构造方法

        static QuaberixQuoteArbitrageAnalysis()
        {
            // Points the default style key at this type, so the control takes the theme style
            // keyed by this type; that style supplies the template holding the named parts looked
            // up below.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteArbitrageAnalysis), new FrameworkPropertyMetadata(typeof(QuaberixQuoteArbitrageAnalysis)));
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Each part is found by name in the visual tree, so these names must match the element
            // names used in the template.
            trendChart = this.FindFirstVisualChild<QuaberixQuoteSpreadsTrendChart>("Trend_Chart");
            dayChart = this.FindFirstVisualChild<QuaberixQuoteSpreadsDayChart>("Day_Chart");
            targetChart = this.FindFirstVisualChild<QuaberixQuoteSeasonalCycleTargetChart>("PART_TargetChart");
            spreadsMatrix = this.FindFirstVisualChild<QuaberixQuoteSpreadsMatrix>("PART_SpreadsMatrix");
            parameter = this.FindFirstVisualChild<QuaberixQuoteSpreadsParameter>("PART_Parameter");
            cycleDistribution = this.FindFirstVisualChild<QuaberixQuoteSpreadsDistribution>("PART_Data");
            spreadsdata = this.FindFirstVisualChild<QuaberixQuoteSpreadsData>("PART_SpreadsData");
        }

        public QuaberixQuoteArbitrageAnalysis()
        {
            // ComputeCommand takes a SpreadsCalculateModel as its parameter; the other commands
            // take none.
            ComputeCommand = new RelayCommand<SpreadsCalculateModel>(Compute);
            ReloadCommand = new RelayCommand(ReloadSpreadsData);
            ClickCommand = new RelayCommand(ClickCommandExecute);
            FirstYearValueChanged = new RelayCommand(FirstYear_ValueChanged);
            LastYearValueChanged = new RelayCommand(LastYear_ValueChanged);
            CalendarYearCommand = new RelayCommand(CalendarYearCommandExecute);
            Lately12MonthCommand = new RelayCommand(Lately12MonthCommandExecute);
            ExportImgCommand = new RelayCommand(ExportImage);
        }

        #endregion 构造方法

        #region 功能

        /// <summary>
        /// 比值设置保存
        /// </summary>
        /// <returns></returns>
        public MessageResult SaveChangedTemplate()
        {
            //比值设置被修改
            if (parameter.TemplateIsChanged())
            {
                // The user is asked only when the parameter part reports changes, and the dialog
                // result is returned as is, so the caller can decide whether to go on or stop.
                MessageResult msgResult = QuaberixMessageBox.ShowDialog(Window.GetWindow(this), "是否保存当前的比值设置", "确认", "是否保存", Visibility.Visible);

                if (msgResult == MessageResult.Yes)
                {
                    // Saving runs only on Yes; any other answer returns without saving.
                    parameter.SaveTemplateCommand?.Execute(null);
                }

                return msgResult;
            }
            else
            {
                // Nothing changed, so Yes is returned and the caller carries on as if the user had
                // agreed.
                return MessageResult.Yes;
            }
        }

        #region 切换价差制图方式

        private void RefreshCharts()
        {
            // One of the two charts is made visible and the other collapsed; a chart type outside
            // the listed values leaves both charts as they were but still refreshes the matrix
            // below.
            switch (this.ChartType)
            {
                case StockChartType.SingleDay:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.MultiDay:
                case StockChartType.Year:
                    trendChart.Visibility = Visibility.Visible;
                    // The trend chart receives the chart type, so one control serves all five
                    // listed chart types.
                    trendChart.SetChart(this.ChartType);
                    dayChart.Visibility = Visibility.Collapsed;
                    break;
                case StockChartType.Day:
                    dayChart.Visibility = Visibility.Visible;
                    dayChart.SetChart();
                    trendChart.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
            RefreshCycleDistribution();
            // The mode is set before InitDataAsync so the matrix loads with the mode from the
            // latest Compute.
            spreadsMatrix.MatrixCalculateMode = calculateMode;
            spreadsMatrix.InitDataAsync(longQuoteCode, shortQuoteCode, pricePrecision);
        }

        #endregion 切换价差制图方式

        #region 指标重新计算

        private void IndexRecalculate()
        {
            // Reduce is the fallback when ChartType matches neither branch; otherwise the mode is
            // read from the chart that was just reloaded.
            CalculateMode mode = CalculateMode.Reduce;
            switch (this.ChartType)
            {
                case StockChartType.SingleDay:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.MultiDay:
                case StockChartType.Year:
                    trendChart.ReloadSpreads();
                    // Read after ReloadSpreads so the matrix follows the mode held by the trend
                    // chart's calculate manager.
                    mode = trendChart.SpreadsCalculateManager.CalculateModel.CalculateMode;
                    break;
                case StockChartType.Day:
                    dayChart.ReloadSpreadsAsync();
                    mode = dayChart.SpreadsCalculateManager.CalculateModel.CalculateMode;
                    break;
                default:
                    break;
            }
            // Only the matrix mode changes here; unlike RefreshCharts, this does not call
            // InitDataAsync on the matrix.
            spreadsMatrix.MatrixCalculateMode = mode;
        }

        #endregion 指标重新计算

        #region 更改季节性年份统计
        /// <summary>
        /// 更改季节性年份统计
        /// </summary>
        private SeasonalCycleParamsModel GetSeasonalCycleParamsModel()
        {
            SeasonalCycleParamsModel model = new SeasonalCycleParamsModel();
            model.LongStock = this.longQuoteCode;
            model.ShortStock = this.shortQuoteCode;
            model.DataType = this.calculateMode == CalculateMode.Division ? SeasonalCycleDataType.VaritetyRatio : SeasonalCycleDataType.VaritetySpread;
            model.FirstYears = this.FirstYear.Year;
            model.LastYears = this.LastYear.Year;
            model.MonthType = Lately12MonthChecked ? MonthType.Lately12Month : MonthType.CalendarYear;
            model.Years = model.LastYears - model.FirstYears + 1;
            return model;
        }

        #endregion 更改季节性年份统计

        #region 加载周期数据

        private void RefreshCycleDistribution()
        {
        }

        #endregion 加载周期数据

        /// <summary>
        /// 导出图片
        /// </summary>
        private void ExportImage()
        {
            // The image is saved first; the usage event below is recorded even if the user cancels
            // the save dialog, as long as the parameter part and its manager exist.
            ExportImgToFile();

            if (parameter != null && parameter.SpreadsCalculateManager != null)
            {
                // GetLongStock and GetShortStock read parameter.SpreadsCalculateManager without
                // checking it, so they are called only inside this null check.
                Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ArbitrageAnalysis_ExportImg", new KeyValuePair<string, object>("ShowTime", "1yr"),
                    new KeyValuePair<string, object>("GraphType", TypeSelectorHelper.GetNameByStockChartType(parameter.ChartType) ?? ""),
                      new KeyValuePair<string, object>("LongStock", this.GetLongStock() ?? ""),
                     new KeyValuePair<string, object>("ShortStock", this.GetShortStock() ?? ""));
            }
        }

        private void ExportImgToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "保存图片";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Filter = "Png图片文件(*.Png)|*.Png";
            saveFileDialog.FileName = saveFileDialog.Title;
            // ShowDialog returns a nullable bool whose Value is false when the user cancels, in
            // which case nothing is written.
            if (saveFileDialog.ShowDialog().Value)
            {
                string fileName = saveFileDialog.FileName;
                // FileMode.Create overwrites an existing file of the same name.
                FileStream fileStream = new FileStream(fileName, FileMode.Create);
                // Renders the whole control at 96 DPI, so one pixel equals one device-independent
                // unit; ActualWidth and ActualHeight are truncated to whole pixels, so 1023.6
                // becomes 1023.
                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                renderTargetBitmap.Render(this);
                PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
                pngBitmapEncoder.Save(fileStream);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Builds "ProdCode|MarketCode" for the long leg, or an empty string when no long stock is
        /// set; parameter and its SpreadsCalculateManager must both be non-null.
        /// </summary>
        private string GetLongStock()
        {
            if (parameter.SpreadsCalculateManager.LongStock == null)
                return string.Empty;
            return parameter.SpreadsCalculateManager.LongStock.ProdCode + "|" + parameter.SpreadsCalculateManager.LongStock.MarketCode;
        }

        /// <summary>
        /// Same format for the short leg, with an empty string when no short stock is set.
        /// </summary>
        private string GetShortStock()
        {
            if (parameter.SpreadsCalculateManager.ShortStock == null)
                return string.Empty;
            return parameter.SpreadsCalculateManager.ShortStock.ProdCode + "|" + parameter.SpreadsCalculateManager.ShortStock.MarketCode;
        }

        #endregion 功能

        #region 事件处理

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="model"></param>
        private void Compute(SpreadsCalculateModel model)
        {
            // IsInit is set on the first computation and stays true afterwards.
            if (!this.IsInit)
            {
                this.IsInit = true;
            }
            //计算
            this.longQuoteCode = model.LongStock.StockCodeKey;
            this.shortQuoteCode = model.ShortStock.StockCodeKey;
            this.calculateMode = model.CalculateMode;
            this.pricePrecision = model.PricePrecision;
            // The fields are assigned before RefreshCharts because it hands them to the spread
            // matrix.
            RefreshCharts();
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        private void ReloadSpreadsData()
        {
            // Recalculation runs before the event is recorded, and it still runs when the
            // parameter part or its manager is missing.
            IndexRecalculate();
            if (parameter != null && parameter.SpreadsCalculateManager != null)
            {
                // Each label maps a numeric setting to text, with 0 giving the first label and any
                // other value the second; for example, CalculateType 0 is recorded as
                // multiplication and anything else as division.
                var ratioName1 = parameter.LongPriceType == 0 ? "收盘价" : "结算价";
                var ratioName2 = parameter.CalculateType == 0 ? "乘法" : "除法";
                var ratioName3 = parameter.LongPriceType == 0 ? "收盘价" : "结算价";
                var ratioName4 = parameter.DateTimeType == 0 ? "仅工作日" : "工作日+非工作日";
                var ratioName5 = parameter.IsCalculateExchangeRate ? "纳入" : "不纳入";
                Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ArbitrageAnalysis_SpreadsReload", new KeyValuePair<string, object>("LongStock", this.GetLongStock() ?? ""),
                     new KeyValuePair<string, object>("LongRatio", parameter.LongRatio ?? ""),
                      new KeyValuePair<string, object>("LongPriceType", ratioName1 ?? ""),
                      new KeyValuePair<string, object>("LongOffsetValue", parameter.LongOffsetValue ?? ""),
                      new KeyValuePair<string, object>("FormulaType", ratioName2 ?? ""),
                      new KeyValuePair<string, object>("ShortStock", this.GetShortStock() ?? ""),
                      new KeyValuePair<string, object>("ShortRatio", parameter.ShortRatio ?? ""),
                      new KeyValuePair<string, object>("ShortPriceType", ratioName3 ?? ""),
                      new KeyValuePair<string, object>("ShortOffsetValue", parameter.ShortOffsetValue ?? ""),
                      new KeyValuePair<string, object>("CalculateType", ratioName4 ?? ""),
                      new KeyValuePair<string, object>("ExchangeRate", ratioName5 ?? ""));
            }
        }

        /// <summary>
        /// 点击右上角的 放大\缩小 按钮。
        /// </summary>
        private void ClickCommandExecute()
        {
            // The event name is chosen from the state before toggling: leaving AutomaticWidth is
            // recorded as "ToSmall", and anything else as "ToBig".
            var behaviorName = PicSource == "AutomaticWidth" ? "ToSmall" : "ToBig";
            // Any value other than "AutomaticWidth", including the default "MaximumWidth",
            // switches to AutomaticWidth; PicSource and PicHoverSource are always set as a pair.
            if (PicSource == "AutomaticWidth")
            {
                PicSource = "MaximumWidth";
                PicHoverSource = "/Res/Arbitragetoday/MaximumWidth.png";
            }
            else
            {
                PicSource = "AutomaticWidth";
                PicHoverSource = "/Res/Arbitragetoday/AutomaticWidth.png";
            }

            if (parameter != null && parameter.SpreadsCalculateManager != null)
            {
                Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ArbitrageAnalysis_Click", new KeyValuePair<string, object>("Behavior", behaviorName ?? ""),
                    new KeyValuePair<string, object>("LongStock", this.GetLongStock() ?? ""),
                     new KeyValuePair<string, object>("ShortStock", this.GetShortStock() ?? ""));
            }
        }

        /// <summary>
        /// 起始年份 值发生改变
        /// </summary>
        private void FirstYear_ValueChanged()
        {
            int value = FirstYear.Year;
            // The end year may be at most nine years after the start year and never beyond the
            // current year Y: a start of Y-5 gives Y+4, which is over Y, so the cap is Y; a start
            // of Y-15 gives Y-6.
            LastYearMaxValue = new DateTime(value + 9 > DateTime.Now.Year ? DateTime.Now.Year : value + 9, 1, 1);
            // The end year must be at least one year after the start year; a start year of 9999
            // makes this DateTime constructor throw ArgumentOutOfRangeException.
            LastYearMinValue = new DateTime(value + 1, 1, 1);

            RefreshCycleDistribution();
        }

        /// <summary>
        /// 截止年份 值发生改变
        /// </summary>
        private void LastYear_ValueChanged()
        {
            int value = LastYear.Year;
            // Mirrors the start-year rule, so for an end year E the start may range from E-9 to
            // E-1; an end year below 10 gives a year below 1, and the DateTime constructor throws.
            FirstYearMaxValue = new DateTime(value - 1, 1, 1);
            FirstYearMinValue = new DateTime(value - 9, 1, 1);

            RefreshCycleDistribution();
        }

        /// <summary>
        /// 自然月按钮被点击了
        /// </summary>
        private void CalendarYearCommandExecute()
        {
            RefreshCycleDistribution();
        }

        /// <summary>
        /// 最近12月按钮被点击了
        /// </summary>
        private void Lately12MonthCommandExecute()
        {
            RefreshCycleDistribution();
        }

        #endregion 事件处理

        public void Dispose()
        {
            // Each resolved part is disposed; the null-conditional calls skip any part that is
            // still null, such as when OnComponentContentInitialized has not run.
            this.trendChart?.Dispose();
            this.dayChart?.Dispose();
            this.spreadsMatrix?.Dispose();
            this.parameter?.Dispose();
            this.spreadsdata?.Dispose();
            this.cycleDistribution?.Dispose();
        }
    }
}
