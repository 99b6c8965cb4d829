/*
 * A WPF templated control for a price-spread comparison view. When its template content is
 * initialized it finds its child parts by name: trend chart, day chart, parameter panel,
 * distribution and data view. It shows either the trend chart or the day chart according to
 * ChartType. Constructor-built commands drive the rest: compute redraws the chart, reload
 * refreshes it and records a behavior entry, click swaps the fold button images, and export
 * renders the control to a PNG file. The chart methods use mTrendChart and mDayChart without null
 * checks, so they rely on LightWeight having run first.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 价格价差对比
    /// </summary>
    [TemplatePart(Name = TrendChart, Type = typeof(QuaberixQuoteSpreadsTrendChart))]
    [TemplatePart(Name = SpreadsData, Type = typeof(QuaberixQuoteSpreadsData))]
    [TemplatePart(Name = "PART_Distribution", Type = typeof(QuaberixQuoteSpreadsDistribution))]
    [TemplatePart(Name = "Day_Chart", Type = typeof(QuaberixQuoteSpreadsDayChart))]
    [TemplatePart(Name = "PART_Parameter", Type = typeof(QuaberixQuoteSpreadsParameter))]
    public class QuaberixQuoteSpreadsAnalysis : ComponentBase, IDisposable
    {
        /// <summary>
        /// The two constants match the TemplatePart names declared on the class, and LightWeight
        /// passes them to the child lookup.
        /// </summary>
        private const string TrendChart = "Trend_Chart";
        private const string SpreadsData = "PART_SpreadsData";
        private QuaberixQuoteSpreadsTrendChart mTrendChart;
        private QuaberixQuoteSpreadsDayChart mDayChart;
        private QuaberixQuoteSpreadsParameter mSpread;
        private QuaberixQuoteSpreadsData mSpreadsData;
        private QuaberixQuoteSpreadsDistribution mPART_Distribution;
        /// <summary>
        /// Starts false and is set true by GetCompute. While it is false, LightWeight draws the
        /// chart during template initialization; afterwards only the compute command draws it.
        /// </summary>
        private bool isFirstIn = false;

        /// <summary>
        /// 关联品种列表宽度
        /// </summary>
        public double ListBoxWidth
        {
            // Defaults to 70 through the metadata registered in the static constructor.
            get => (double)GetValue(ListBoxWidthProperty);
            set => SetValue(ListBoxWidthProperty, value);
        }

        /// <summary>
        /// 右侧折线图宽度
        /// </summary>
        public double RightPartWdith
        {
            // Defaults to 256 through the metadata registered in the static constructor.
            get => (double)GetValue(RightPartWdithProperty);
            set => SetValue(RightPartWdithProperty, value);
        }

        /// <summary>
        ///  StockChart类型（ChartType.Trend：走势图；ChartType.SingleDay：分时；ChartType.Days：日K;
        ///  [CL_Week：周K;CL_Month：月K;;CL_Year：年K;CL_SerialVs：前复权;CL_SerialDs：后复权]）
        /// </summary>
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }
        /// <summary>
        /// Registers every dependency property with its default and overrides the default style
        /// key, so the theme style keyed to this type supplies the template that holds the named
        /// parts.
        /// </summary>
        static QuaberixQuoteSpreadsAnalysis()
        {
            ListBoxWidthProperty = DependencyProperty.Register("ListBoxWidth", typeof(double), typeof(QuaberixQuoteSpreadsAnalysis), new PropertyMetadata(70d));
            RightPartWdithProperty = DependencyProperty.Register("RightPartWdith", typeof(double), typeof(QuaberixQuoteSpreadsAnalysis), new PropertyMetadata(256d));
            ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteSpreadsAnalysis), new PropertyMetadata(StockChartType.SingleDay));
            // The default is the drop_down image, so ChartClick treats the first click as a change
            // to the pack_up images.
            PicSourceProperty = DependencyProperty.Register("PicSource", typeof(string), typeof(QuaberixQuoteSpreadsAnalysis), new PropertyMetadata("/QUABERIX.Component.Quote;component/ButtonImages/drop_down.png"));
            PicHoverSourceProperty = DependencyProperty.Register("PicHoverSource", typeof(string), typeof(QuaberixQuoteSpreadsAnalysis), new PropertyMetadata("/QUABERIX.Component.Quote;component/ButtonImages/drop-down-hover.png ")); DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsAnalysis), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsAnalysis)));
        }
        /// <summary>
        /// 初始化一个<see cref="QuaberixQuoteSpreadsAnalysis"/>类型的新实例
        /// </summary>
        public QuaberixQuoteSpreadsAnalysis()
        {
            // Each command wraps a parameterless private method, so any command parameter from the
            // view is not used.
            ComputeCommand = new RelayCommand(GetCompute);
            ReloadCommand = new RelayCommand(GetReload);
            ClickCommand = new RelayCommand(ChartClick);
            ExportImgCommand = new RelayCommand(ExportImgClick);
        }
        /// <summary>
        /// 在模版应用时被调用（InitializeComponent）
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The base call runs first so that the template content exists before LightWeight
            // searches it.
            base.OnComponentContentInitialized(e);
            LightWeight();
        }

        private void LightWeight()
        {
            // Each lookup yields the first visual descendant of that type with the given name. A
            // part that is absent leaves its field null, which Dispose and the logging checks
            // allow for.
            mTrendChart = this.FindFirstVisualChild<QuaberixQuoteSpreadsTrendChart>(TrendChart);
            mDayChart = this.FindFirstVisualChild<QuaberixQuoteSpreadsDayChart>("Day_Chart");
            mSpread = this.FindFirstVisualChild<QuaberixQuoteSpreadsParameter>("PART_Parameter");
            mPART_Distribution = this.FindFirstVisualChild<QuaberixQuoteSpreadsDistribution>("PART_Distribution");
            mSpreadsData = this.FindFirstVisualChild<QuaberixQuoteSpreadsData>(SpreadsData);

            // Any exception raised by the first automatic draw is caught here and goes no further,
            // so initialization itself finishes.
            try
            {
                if (isFirstIn == false)
                {
                    CompareChartShow();
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// 图形自动刷新方式
        /// </summary>
        private void ReLoadCompareChart()
        {
            // Refreshes only the chart that matches the current type, without changing visibility.
            // Unlike CompareChartShow, which calls SetChart, it calls the reload methods on the
            // charts.
            var type = ChartType;
            switch (type)
            {
                case StockChartType.SingleDay:
                    {
                        mTrendChart.ReloadSpreads();
                        break;
                    }
                case StockChartType.Day:
                    {
                        // The call is made without awaiting, so GetReload goes on to record
                        // behavior without waiting for it.
                        mDayChart.ReloadSpreadsAsync();
                        break;
                    }
                default:
                    {
                        // Types whose numeric value lies from 16 to 24 inclusive reload the trend
                        // chart. For example, a value of 20 reloads it, while 25 does nothing.
                        // This range must stay the same as the one in CompareChartShow.
                        if ((int)type >= 16 && (int)type <= 24)
                        {
                            mTrendChart.ReloadSpreads();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 根据走势类型画图
        /// </summary>
        private void CompareChartShow()
        {
            // Makes exactly one of the two charts visible and collapses the other. It passes the
            // current ChartType to the trend chart so the chart can draw for that type.
            var type = ChartType;
            switch (type)
            {
                case StockChartType.SingleDay:
                    {
                        mTrendChart.Visibility = Visibility.Visible;
                        mTrendChart.SetChart(ChartType);
                        mDayChart.Visibility = Visibility.Collapsed;
                        break;
                    }
                case StockChartType.Day:
                    {
                        mDayChart.Visibility = Visibility.Visible;
                        mDayChart.SetChart();
                        mTrendChart.Visibility = Visibility.Collapsed;
                        break;
                    }
                default:
                    {
                        // Same numeric range as in ReLoadCompareChart. A type outside SingleDay,
                        // Day and 16 to 24 leaves both charts' visibility and content as they
                        // were.
                        if ((int)type >= 16 && (int)type <= 24)
                        {
                            mTrendChart.Visibility = Visibility.Visible;
                            mTrendChart.SetChart(ChartType);
                            mDayChart.Visibility = Visibility.Collapsed;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 图片下载功能方法
        /// </summary>
        /// <param name="control"></param>
        private void ExportImg(Visual control)
        {
            // The default file name is the dialog title, so the suggested name is "下载图片" with the
            // png filter selected first.
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Title = "下载图片";
            sfd.RestoreDirectory = true;
            sfd.Filter = "png files (*.png)|*.png|All files (*.*)|*.*";
            sfd.FileName = sfd.Title;
            // ShowDialog returns a nullable bool. A cancel gives false, so no file is created.
            if (sfd.ShowDialog().Value)
            {
                // FileMode.Create overwrites any existing file at the chosen path.
                FileStream fs = new FileStream(sfd.FileName, FileMode.Create);
                // The bitmap size comes from this control's actual size truncated to whole pixels
                // at 96 DPI, whatever visual is passed in. For example, 800.6 by 450.2 gives an
                // 800 by 450 image.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
                rtb.Render(control);
                PngBitmapEncoder pbe = new PngBitmapEncoder();
                pbe.Frames.Add(BitmapFrame.Create(rtb));
                pbe.Save(fs);
                fs.Close();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Forwards disposal to each child part that was found. The null-conditional calls skip
            // parts the template did not contain.
            mDayChart?.Dispose();
            mTrendChart?.Dispose();
            mSpread?.Dispose();
            mPART_Distribution?.Dispose();
            mSpreadsData?.Dispose();
        }

        #region 命令
        /// <summary>
        /// 检索按钮点击方法
        /// </summary>
        private void GetCompute()
        {
            // The first compute marks the view as started, so later template initializations no
            // longer draw on their own. The chart is then drawn on every call.
            if (isFirstIn == false)
            {
                isFirstIn = true;
            }
            CompareChartShow();
        }

        private void GetReload()
        {
            // The visible chart is refreshed first. Logging follows only when the parameter panel
            // and both its long and short contracts are present.
            ReLoadCompareChart();
            if (mSpread != null && mSpread.SpreadsCalculateManager != null && mSpread.SpreadsCalculateManager.LongStock != null && mSpread.SpreadsCalculateManager.ShortStock != null)
            {
                // For each two-way label, a value of 0 picks the first text and any other value
                // picks the second.
                string LongType = (mSpread.LongPriceType == 0 ? "买价" : "卖价");
                string Calculate = mSpread.CalculateType == 0 ? "方式一" : "方式二";
                string ShortType = (mSpread.ShortPriceType == 0 ? "买价" : "卖价");
                string TimeType = mSpread.DateTimeType == 0 ? "及时" : "盘后";
                string IsCCyRate = mSpread.IsCalculateExchangeRate ? "是" : "否";
                // Contracts are recorded as ProdCode.MarketCode. The keys for ratio, price choice
                // and offset appear twice, once for the long contract and once for the short one,
                // passed as separate pairs in that order.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差分析_待对比口径合约刷新",
                    new KeyValuePair<string, object>("待对比口径合约", $"{mSpread.SpreadsCalculateManager.LongStock.ProdCode}.{mSpread.SpreadsCalculateManager.LongStock.MarketCode}"),
                    new KeyValuePair<string, object>("比例", mSpread.LongRatio ?? ""),
                    new KeyValuePair<string, object>("价格选择", LongType ?? ""),
                    new KeyValuePair<string, object>("偏移系数", mSpread.LongOffsetValue ?? ""),
                    new KeyValuePair<string, object>("计算方式", Calculate ?? ""),
                    new KeyValuePair<string, object>("待计算口径合约", $"{mSpread.SpreadsCalculateManager.ShortStock.ProdCode}.{mSpread.SpreadsCalculateManager.ShortStock.MarketCode}"),
                    new KeyValuePair<string, object>("比例", mSpread.ShortRatio ?? ""),
                    new KeyValuePair<string, object>("价格选择", ShortType ?? ""),
                    new KeyValuePair<string, object>("偏移系数", mSpread.ShortOffsetValue ?? ""),
                    new KeyValuePair<string, object>("时间类型", TimeType ?? ""),
                    new KeyValuePair<string, object>("计算公式", IsCCyRate ?? ""));
            }
        }

        private void ChartClick()
        {
            // The logged value reflects the state before the toggle: "2" when the pack_up image is
            // showing and "1" otherwise. It must be read before PicSource changes below.
            string isClicked = PicSource == "/QUABERIX.Component.Quote;component/ButtonImages/pack_up.png" ? "2" : "1";
            // The check is an exact string comparison against the pack_up path, so any other
            // value, including the default, switches to the pack_up images.
            if (PicSource== "/QUABERIX.Component.Quote;component/ButtonImages/pack_up.png")
            {
                PicSource = "/QUABERIX.Component.Quote;component/ButtonImages/drop_down.png";
                PicHoverSource = "/QUABERIX.Component.Quote;component/ButtonImages/drop-down-hover.png ";
            }
            else
            {
                PicSource = "/QUABERIX.Component.Quote;component/ButtonImages/pack_up.png";
                PicHoverSource = "/QUABERIX.Component.Quote;component/ButtonImages/pack_up-hover.png";
            }
            // The image toggle above always happens; only the behavior record depends on both
            // contracts being set.
            if (mSpread != null && mSpread.SpreadsCalculateManager != null && mSpread.SpreadsCalculateManager.LongStock != null && mSpread.SpreadsCalculateManager.ShortStock != null)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差分析_折叠配置",
                    new KeyValuePair<string, object>("价差分析折叠配置", isClicked ?? ""),
                    new KeyValuePair<string, object>("待对比口径合约", $"{mSpread.SpreadsCalculateManager.LongStock.ProdCode}.{mSpread.SpreadsCalculateManager.LongStock.MarketCode}"),
                    new KeyValuePair<string, object>("待计算口径合约", $"{mSpread.SpreadsCalculateManager.ShortStock.ProdCode}.{mSpread.SpreadsCalculateManager.ShortStock.MarketCode}"));
            }
        }

        private void ExportImgClick()
        {
            // ExportImg returns nothing, so the behavior below is recorded whether or not the user
            // saved a file.
            ExportImg(this);
            if (mSpread != null && mSpread.SpreadsCalculateManager != null && mSpread.SpreadsCalculateManager.LongStock != null && mSpread.SpreadsCalculateManager.ShortStock != null)
            {
                // The chart type name comes from the parameter panel's ChartType, not from this
                // control's ChartType property.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("价差分析_下载图片", new KeyValuePair<string, object>("工具类别", "价差分析"), new KeyValuePair<string, object>("图表类型", TypeSelectorHelper.GetNameByStockChartType(mSpread.ChartType) ?? ""), new KeyValuePair<string, object>("待对比口径合约", $"{mSpread.SpreadsCalculateManager.LongStock.ProdCode}.{mSpread.SpreadsCalculateManager.LongStock.MarketCode}"), new KeyValuePair<string, object>("待计算口径合约", $"{mSpread.SpreadsCalculateManager.ShortStock.ProdCode}.{mSpread.SpreadsCalculateManager.ShortStock.MarketCode}"));
            }
        }

        /// <summary>
        /// 添加依赖属性
        /// </summary>
        public static readonly DependencyProperty ListBoxWidthProperty;

        /// <summary>
        /// 添加依赖属性
        /// </summary>
        public static readonly DependencyProperty RightPartWdithProperty;

        /// <summary>
        /// 添加依赖属性
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty;
        /// <summary>
        /// These two fields are assigned in the static constructor together with the other
        /// properties, and they back the fold button image paths.
        /// </summary>
        public static DependencyProperty PicSourceProperty;
        public static DependencyProperty PicHoverSourceProperty;

        /// <summary>
        /// 自动刷新指令
        /// </summary>
        public ICommand ComputeCommand { get; set; }

        /// <summary>
        /// 重新加载指令
        /// </summary>
        public ICommand ReloadCommand { get; set; }

        /// <summary>
        /// Click事件指令
        /// </summary>
        public ICommand ClickCommand { get; set; }

        /// <summary>
        /// 下载图片指令
        /// </summary>
        public ICommand ExportImgCommand { get; set; }

        /// <summary>
        /// Holds a pack URI string for the fold button image. ChartClick reads it to decide which
        /// image set to switch to.
        /// </summary>
        public string PicSource
        {
            get => (string)GetValue(PicSourceProperty);
            set => SetValue(PicSourceProperty, value);
        }

        /// <summary>
        /// Holds the hover image path and is always set together with PicSource in ChartClick, so
        /// the two stay a matching pair.
        /// </summary>
        public string PicHoverSource
        {
            get => (string)GetValue(PicHoverSourceProperty);
            set => SetValue(PicHoverSourceProperty, value);
        }
        #endregion
    }
}
