/*
 * Builds and draws a histogram of log close-to-close returns for one underlying stock, with a
 * fitted normal density curve and summary moments. The page's loaded command runs a one-time
 * setup: it fills the underlying and method lists from TradeUtility, selects the first underlying,
 * styles the OxyPlot model and computes a first distribution. A one-second timer then repeats that
 * computation once the chart has a nonzero width, and stops. Selection changes recompute through
 * TimeInitDataGridTAll, which fetches closes, derives returns and hands them to UpdatePayoffAll
 * for statistics, binning and plotting. FuncModel and DataModel are the bindable rows for the
 * method list and the histogram bars.
 */
using OptionsCommonLibs;
using CommonDataInterfaceCenter;
using LiveCharts;
using LiveCharts.Wpf;
using Newtonsoft.Json;
using OptionsVolatilityIndex.Models;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using HSUCF.WPF.Core;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// View model for the distribution page; every bindable property is stored through
    /// ViewModelBase's GetValue/SetValue, keyed by the property expression.
    /// </summary>
    public class StockYieldDistributionViewModel :ViewModelBase
    {
        /// <summary>
        /// Look-back window selector read by TimeInitDataGridTAll: 0 to 5 map to 7, 30, 90, 120,
        /// 180 and 360 days, and any other value falls back to 7. As a plain field it raises no
        /// change notice, so a new value only takes effect on the next recomputation.
        /// </summary>
        public int DateType=0;
        #region DependencyProperty
        /// <summary>
        /// Yield distribution chart model
        /// </summary>
        public PlotModel PayOffChartAll
        {
            get { return GetValue(() => PayOffChartAll); }
            // Assigned only in InitPage; later updates clear and refill this same model rather
            // than assigning a new one.
            private set { SetValue(() => PayOffChartAll, value); }
        }

        #region 列表原型数据,一个选项代表一个列表
        /// <summary>
        /// 品种选项
        /// </summary>
        public ObservableCollection<OptionModel> OptionModels
        {
            get { return GetValue(() => OptionModels); }
            set { SetValue(() => OptionModels, value); }
        }
        #endregion

        #region 选项下拉框选择项
        /// <summary>
        /// 选项下拉框选择项
        /// </summary>
        public OptionModel SelectedOptionModel
        {
            get { return GetValue(() => SelectedOptionModel); }
            set { SetValue(() => SelectedOptionModel, value); }
        }
        #endregion

        #region 方法集合
        /// <summary>
        /// 方法选择下拉框选项集
        /// </summary>
        public ObservableCollection<FuncModel> FuncModels
        {
            get { return GetValue(() => FuncModels); }
            set { SetValue(() => FuncModels, value); }
        }
        #endregion
        #region 方法选择
        /// <summary>
        /// 方法选择下拉框选择项
        /// </summary>
        public FuncModel SelectedFunc
        {
            get { return GetValue(() => SelectedFunc); }
            set { SetValue(() => SelectedFunc, value); }
        }
        #endregion

        /// <summary>
        /// Date span of the plotted returns as start~end in yyyy/MM/dd; InitPage sets it to "--",
        /// and it is only overwritten when a fetch returns at least two closes.
        /// </summary>
        public string DateAroundStr
        {
            get { return GetValue(() => DateAroundStr); }
            set { SetValue(() => DateAroundStr, value); }
        }
        /// <summary>
        /// Mean of the returns kept after the three-sigma filter, rounded to 4 decimals; it is also
        /// the centre of the normal curve and the x position of the mean line.
        /// </summary>
        public double NumU
        {
            get { return GetValue(() => NumU);}
            set { SetValue(() => NumU, value); }
        }
        /// <summary>
        /// Sample standard deviation of the same filtered returns, rounded to 4 decimals; it scales
        /// the normal curve, its right axis and the moment formulas. It starts at 1 so the defaults
        /// describe a standard normal.
        /// </summary>
        public double NumQ
        {
            get { return GetValue(() => NumQ); }
            set { SetValue(() => NumQ, value); }
        }
        /// <summary>
        /// Third standardised moment of the filtered returns, rounded to 2 decimals; it starts at
        /// 0.
        /// </summary>
        public double Skewness
        {
            get { return GetValue(() => Skewness); }
            set { SetValue(() => Skewness, value); }
        }
        /// <summary>
        /// Fourth standardised moment, not excess kurtosis, so it starts at 3, the value for a
        /// normal distribution.
        /// </summary>
        public double Kurtosis
        {
            get { return GetValue(() => Kurtosis); }
            set { SetValue(() => Kurtosis, value); }
        }


        #endregion

        #region Command
        /// <summary>
        /// 页面加载完成
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                // A new RelayCommand is built on every read of this property; InitPage's flag
                // keeps repeated loads from initialising twice.
                return new RelayCommand(() =>
                {
                    InitPage();
                });
            }
        }
        /// <summary>
        /// 页面初始化标志
        /// </summary>
        int initPageFlag = 1;

        /// <summary>
        /// A DispatcherTimer ticks on the UI dispatcher, so its handler can touch the bound
        /// properties and the plot model directly.
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer ();
        /// <summary>
        /// 初始化页面
        /// </summary>
        void InitPage()
        {
            // Only the first load runs this body, because the flag moves to 2 at the end; this
            // also keeps SetTimer from attaching a second Tick handler.
            if (initPageFlag == 1)
            {
                DateAroundStr = "--";
                NumQ = 1;
                NumU = 0;
                Skewness = 0;
                Kurtosis = 3;
                // The model must exist before CreateCharts styles it and before any recomputation
                // clears its axes and series.
                PayOffChartAll = new PlotModel();
                // Order matters: the option list must be filled before the first entry can be
                // selected, and a selection is needed before returns can be fetched.
                InitOptionModels();
                InitSelectedOptionModel();
                CreateCharts();
                
                //开启定时器,获取结果，防止未加载成功
                if (etfTypes != null && etfTypes.Length != 0)
                {
                    // This first pass can run before the view has measured the chart; with Width
                    // still 0, bar widths and centre offsets come out as zero, so the timer
                    // repeats the pass later.
                    TimeInitDataGridTAll(SelectedOptionModel);    
                }
                SetTimer();
                initPageFlag = 2;
            }

        }
        private void SetTimer()
        {
            //定时器
            dispatcherTimer.Tick += new EventHandler(UpdateDataGridDataColletcion);
            // Checks once a second until the chart has a width.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }
        private void UpdateDataGridDataColletcion(object sender, EventArgs e)
        {
            // Width stays 0 until the view has rendered the model. The distribution is redrawn
            // once a real width exists, and the timer is then stopped; nothing here starts it
            // again.
            if (PayOffChartAll.Width != 0)
            {
                if (etfTypes != null && etfTypes.Length != 0)
                {
                    TimeInitDataGridTAll(SelectedOptionModel);
                }
                dispatcherTimer.Stop();
            }
        }
        /// <summary>
        /// 选项改变
        /// </summary>
        public ICommand OptionModelSelectionChanged
        {
            get
            {
                // The view passes the selected index; -1, meaning no selection, is ignored.
                return new RelayCommand<int>((index) =>
                {
                    if (index > -1)
                    {
                        SelectedOptionModel = OptionModels[index];
                        TimeInitDataGridTAll(SelectedOptionModel);
                    }
                });
            }
        }
        /// <summary>
        /// 方法改变
        /// </summary>
        public ICommand FuncSelectionChanged
        {
            get
            {
                return new RelayCommand<int>((index) =>
                {
                    if (index > -1)
                    {
                        SelectedFunc = FuncModels[index];
                        // Changing the method recomputes the whole chart for the current
                        // underlying, since the method only decides whether the normal curve is
                        // drawn.
                        TimeInitDataGridTAll(SelectedOptionModel);
                    }
                });
            }
        }
        #endregion
        /// <summary>
        /// 初始化时间段数据
        /// </summary>
        public void TimeInitDataGridTAll(OptionModel selectedOptionModel)
        {
            // Looks up the underlying's exchange type, which the close-price query needs together
            // with the stock code.
            var comStock = TradeUtility.getInstance().GetSingleSecMarketInfo(selectedOptionModel.StockCode);
            int days = 0;
            switch (DateType)
            {
                case 0:
                    days = 7;
                    break;
                case 1:
                    days = 30;
                    break;
                case 2:
                    days = 90;
                    break;
                case 3:
                    days = 120;
                    break;
                case 4:
                    days = 180;
                    break;
                case 5:
                    days = 360;
                    break;
                default:
                    days = 7;
                    break;
            }
            // DateDataType is passed through unchanged to the close-price query.
            var openOrCloseItems = TradeUtility.getInstance().GetStockCloseList(selectedOptionModel.StockCode, comStock.exchange_type, days, DateDataType);
            // Cleared before filling, so a fetch with fewer than two closes leaves the list empty.
            PayoffPointsDictionary.Clear();
            if (openOrCloseItems.Count > 1)
            {
                // The first close only serves as the base of the first return, so the shown range
                // starts at the second item's date.
                DateAroundStr = openOrCloseItems[1].DateTime.ToString("yyyy/MM/dd") + "~" + openOrCloseItems.Last ().DateTime.ToString("yyyy/MM/dd");
                for (int index = 0; index < openOrCloseItems.Count - 1; index++)
                {
                    // Each return is ln(close[i+1]) - ln(close[i]), the log return between
                    // consecutive closes; a zero close gives an infinite logarithm. Example:
                    // closes 10.00 then 10.50 give ln 10.5 - ln 10 = 0.04879.
                    double nowPrice = Math.Log( double.Parse(openOrCloseItems[index + 1].close_price.ToString ()));
                    double perPrice = Math.Log(double.Parse(openOrCloseItems[index].close_price.ToString()));

                    openOrCloseItems[index + 1].Index = index + 1;
                    // The return is rounded to 4 decimals through a string round trip, so 0.04879
                    // is stored as 0.0488; Index numbers the returns from 1.
                    openOrCloseItems[index + 1].FrequencyValue = double.Parse((nowPrice - perPrice).ToString("0.0000"));
                    PayoffPointsDictionary.Add(openOrCloseItems[index + 1]);
                }
            }
            // The list stays locked while it is binned and plotted.
            lock (PayoffPointsDictionary)
            {
                UpdatePayoffAll(PayoffPointsDictionary);
            }
        }
        #region 初始化options
        /// <summary>
        /// 初始化options
        /// </summary>
        void InitOptionModels()
        {
            //获取品种代码,创建OptionModel对象
            etfTypes = TradeUtility.getInstance().GetOptionType().ToArray();
            // With no option types, neither the private collection nor OptionModels is assigned,
            // and the rest of InitPage skips the computation.
            if (etfTypes.Length != 0)
            {
                var secStockList = TradeUtility.getInstance().GetMarketSecData();
                for (int i = 0; i < etfTypes.Length; i++)
                {
                    // Each option type is the key for its security record, whose name and code
                    // make the display text "name(code)".
                    var secStock = secStockList[etfTypes[i]];
                    OptionModel optionModel = new OptionModel();
                    // Ids run 10001, 10002 and so on, in the order the types were returned.
                    optionModel.OptionId = (10000 + i + 1).ToString();
                    optionModel.OptionName = secStock.stock_name + "(" + secStock.stock_code + ")";
                    optionModel.OptionSimpleName = etfTypes[i];
                    optionModel.StockCode = secStock.stock_code;
                    // Entries go into the private collection, which is then assigned to
                    // OptionModels, so both refer to the same collection.
                    optionModels.Add(optionModel);
                }
                OptionModels = optionModels;
            }

            #region 方法选择地方
            // Only one method is offered, with FuncIndex 1; UpdatePayoffAll draws the normal curve
            // only for that index.
            FuncModels = new ObservableCollection<FuncModel>();
            FuncModel method = new FuncModel()
            {
                FuncIndex = 1,
                FuncName = "正态分布密度函数"
            };
            FuncModels.Add(method);
            SelectedFunc = FuncModels[0];
            #endregion
        }
        /// <summary>
        /// 初始化选项下拉框选项
        /// </summary>
        void InitSelectedOptionModel()
        {
            // With no options the selection stays null; InitPage then skips the first computation,
            // because etfTypes is empty.
            if (OptionModels != null && OptionModels.Count > 0)
            {
                SelectedOptionModel = OptionModels[0];
            }
        }
        #endregion

        #region 绘制的方法
        /// <summary>
        /// 设置图表样式
        /// </summary>
        public void CreateCharts()
        {
            // Only the colours and frame of the shared model are set here. Axes and series are
            // rebuilt on each UpdatePayoffAll and keep this styling.
            PayOffChartAll.IsLegendVisible = false;
            PayOffChartAll.PlotAreaBackground = OxyColor.Parse("#10161F");
            PayOffChartAll.PlotAreaBorderThickness = new OxyThickness(0, 0, 0, 0);
            PayOffChartAll.TextColor = OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
            PayOffChartAll.Background = OxyColor.Parse("#10161F");
            PayOffChartAll.TitleColor = OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
            PayOffChartAll.SubtitleColor = OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
        }
        /// <summary>
        /// 计算收益率分布并绘图
        /// </summary>
        private void UpdatePayoffAll(List<StockClosePriceInfo> PayoffPointsDictionary)
        {
            try
            {
                if (PayoffPointsDictionary != null)
                {
                    // SyncRoot is the lock OxyPlot's renderer also takes, so the old annotations,
                    // axes and series are removed while no render is reading them.
                    lock (PayOffChartAll.SyncRoot)
                    {
                        PayOffChartAll.Annotations.Clear();
                        PayOffChartAll.Axes.Clear();
                        PayOffChartAll.Series.Clear();
                    }
                    List<double> payOffValues = new List<double>();
                    List<double> allPayOffValues = new List<double>();
                    // The payOffX bins are split evenly around zero: with 50 bins, 25 cover
                    // negative returns and 25 cover positive ones.
                    int payOffCount = payOffX / 2;
                    double maxValue = 0;
                    foreach (var row in PayoffPointsDictionary)
                    {
                        allPayOffValues.Add(row.FrequencyValue);
                    }
                    // Outlier cutoff: returns whose magnitude exceeds three sample standard
                    // deviations of all returns are left out of the statistics and of maxValue.
                    double stdevD = stdev(allPayOffValues)*3;
                    foreach (var row in PayoffPointsDictionary)
                    {
                        if (!(Math.Abs(row.FrequencyValue) > stdevD))
                        {
                            payOffValues.Add(row.FrequencyValue);
                            // maxValue becomes the largest kept magnitude and sets the symmetric
                            // range, -maxValue to maxValue, for the bins, the curve and the x
                            // axis.
                            if (Math.Abs(row.FrequencyValue) > maxValue)
                            {
                                maxValue = Math.Abs(row.FrequencyValue);
                            }
                        }
                    }
                    // The moments use the filtered list, and NumQ and NumU must be set before the
                    // third and fourth moments are computed from them.
                    NumU = average(payOffValues);
                    NumQ = stdev(payOffValues);
                    Kurtosis = stKurtosis(payOffValues,NumQ,NumU);
                    Skewness = (stSkewness(payOffValues,NumQ,NumU));
                    #region 转换数据
                    var payOffs = new List<DataModel>();
                    indexDateDic.Clear();
                    double maxRate = 0;
                    // When the chart has a width this reduces to maxValue / payOffX, half of a
                    // bin's width of maxValue / payOffCount, so adding it to a bin start gives the
                    // bin centre. Before the first render it is 0, and bars sit at bin starts.
                    // Example: maxValue 0.05 gives bins 0.002 wide and an offset of 0.001.
                    double payOffPersent0 = PayOffChartAll.Width == 0 ? 0 : (PayOffChartAll.Width / payOffX)/ PayOffChartAll.Width * maxValue;
                    #region 创建负数数据
                    // Negative bins run from -maxValue up to 0. With maxValue 0.05 and 25 bins,
                    // hIndex -25 gives [-0.05, -0.048) and hIndex -1 gives [-0.002, 0).
                    for (int hIndex = -payOffCount; hIndex < 0; hIndex++)
                    {

                        int payOffNum=0;
                        double midStartValue = Math.Round(-(maxValue - maxValue / payOffCount * (payOffCount + hIndex)), 8);
                        double midEndValue = Math.Round(-(maxValue - maxValue / payOffCount * (payOffCount + hIndex + 1)), 8); ;
                        // Counts come from all returns, not only the filtered ones, so a return
                        // outside ±maxValue falls in no bin but still counts in the divisor of
                        // Rate.
                        foreach (var row in PayoffPointsDictionary)
                        {
                            if (row.FrequencyValue >= midStartValue && row.FrequencyValue < midEndValue)
                            {
                                payOffNum++;
                            }
                        }
                        #region 保存数据
                        // Rate is the bin's share of all returns, rounded to 4 decimals; Name
                        // shows the half-open range, and Index is the bar's x position.
                        DataModel payOff = new DataModel()
                        {
                            Index = Math.Round(midStartValue + payOffPersent0, 8),
                            Name = "[" + midStartValue.ToString("0.0000") + "~" + midEndValue.ToString("0.0000")+")",
                            Num = payOffNum,
                            Rate = Math.Round(1.0 * payOffNum / PayoffPointsDictionary.Count, 4),
                        };
                        if (maxRate < payOff.Rate)
                        {
                            maxRate = payOff.Rate;
                        }
                        payOffs.Add(payOff);
                        // Only the first bin for a given x position is kept in the lookup; a
                        // repeated key is skipped, not overwritten.
                        if (!indexDateDic.ContainsKey(payOff.Index))
                        {
                            indexDateDic.Add(payOff.Index, payOff);
                        }
                        #endregion
                    }
                    #endregion
                   
                    #region 创建正数数据
                    for (int hIndex = 0; hIndex < payOffCount; hIndex++)
                    {
                        int payOffNum = 0;
                        // Positive bins start at 0: with maxValue 0.05, hIndex 0 gives [0, 0.002)
                        // and hIndex 24 gives [0.048, 0.05).
                        double midStartValue = Math.Round(maxValue / payOffCount * hIndex, 8);
                        double midEndValue = Math.Round(maxValue / payOffCount * (hIndex + 1),8);
                        if (hIndex == payOffCount-1)
                        {
                            // The last bin's end is raised by 1e-8, so a return equal to maxValue,
                            // which the half-open test would exclude, is counted in it.
                            midEndValue = midEndValue + 0.00000001;
                        }
                        foreach (var row in PayoffPointsDictionary)
                        {
                            if (row.FrequencyValue >= midStartValue && row.FrequencyValue < midEndValue)
                            {
                                payOffNum++;
                            }
                        }
                        #region 保存数据
                        DataModel payOff = new DataModel()
                        {
                            Index = Math.Round(midStartValue + payOffPersent0, 8),
                            Name = "[" + midStartValue.ToString("0.0000") + "~" + midEndValue.ToString("0.0000") + ")",
                            Num = payOffNum,
                            Rate = Math.Round(1.0 * payOffNum / PayoffPointsDictionary.Count, 4),
                        };
                        if (maxRate < payOff.Rate)
                        {
                            maxRate = payOff.Rate;
                        }
                        payOffs.Add(payOff);
                        if (!indexDateDic.ContainsKey(payOff.Index))
                        {
                            indexDateDic.Add(payOff.Index, payOff);
                        }
                        #endregion
                    }
                    #endregion
                    #endregion

                    #region 添加坐标轴
                    // 创建横坐标轴
                    var categoryAxis1 = new CategoryAxis
                    {
                        Position = AxisPosition.Bottom,
                        PositionAtZeroCrossing = false,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None,
                        AxislineStyle = LineStyle.Solid,
                        AxislineColor = OxyColor.Parse("#262E3D"),
                        AxislineThickness = 1d,
                        Key = "categoryAxis"
                    };

                    // A second bottom axis carries the text labels, while the first, keyed for the
                    // series and annotations, is given the numeric range.
                    var categoryAxis2 = new CategoryAxis
                    {
                        Position = AxisPosition.Bottom,
                        PositionAtZeroCrossing = false,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None,
                        AxislineStyle = LineStyle.Solid,
                        AxislineColor = OxyColors.White,
                        AxislineThickness = 1d,
                        Key = "categoryAxis2"
                    };
                    // The frequency axis leaves a quarter of headroom above the tallest bar: a top
                    // rate of 0.2 gives a maximum of 0.25.
                    var valueAxis1 = new LinearAxis
                    {
                        Position = AxisPosition.Left,
                        PositionAtZeroCrossing = false,
                        Minimum=0,
                        Title = "频率", TitlePosition = 0.9,
                        Maximum = maxRate*1.25,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None,
                        AxislineStyle = LineStyle.Solid,
                        AxislineColor = OxyColor.Parse("#262E3D"),
                        AxislineThickness = 1d,
                        StringFormat="0.00",
                        Key = "valueAxis"
                    };
                    //正态分布函数
                    if (SelectedFunc.FuncIndex == 1)
                    {
                        // A normal density peaks at 1/(σ√(2π)), so a maximum of 1.2 times that
                        // puts the curve's top at about 83% of the right axis. Example: σ 0.02
                        // gives a peak near 19.95 and a maximum near 23.94.
                        var valueAxis2 = new LinearAxis
                        {
                            Position = AxisPosition.Right,
                            PositionAtZeroCrossing = false,
                            Minimum = 0,
                            Maximum = 1.2/(NumQ*Math.Sqrt(2*Math.PI)),
                            IsZoomEnabled = false,
                            IsPanEnabled = false,
                            TickStyle = TickStyle.None,
                            AxislineStyle = LineStyle.Solid,
                            AxislineColor = OxyColor.Parse("#262E3D"),
                            AxislineThickness = 1d,
                            Key = "funcSerialAxis"
                        };
                        #region 法函数
                        // Samples the normal density with mean NumU and deviation NumQ every
                        // 0.0001 from -maxValue to maxValue, so maxValue 0.05 gives about 1000
                        // points. It shares the bars' x axis and uses the right-hand y axis.
                        var functSeries = new FunctionSeries(
                            (double x) => (1 / (NumQ * Math.Sqrt(2 * Math.PI))) * Math.Pow(Math.E, -Math.Pow((x - NumU), 2) / (2 * Math.Pow(NumQ, 2))),
                            -maxValue, maxValue, 0.0001, "标准正太分布密度函数")
                        { YAxisKey = "funcSerialAxis", XAxisKey = "categoryAxis" };
                        PayOffChartAll.Series.Add(functSeries);
                        PayOffChartAll.Axes.Add(valueAxis2);
                        #region 添加均值线
                        // Vertical line at the mean, labelled with μ and its value.
                        PayOffChartAll.Annotations.Add(new LineAnnotation()
                        {
                            Type = LineAnnotationType.Vertical,
                            Color = OxyColors.YellowGreen,
                            StrokeThickness = 0.5,
                            Text = "  μ=" + NumU,
                            X = NumU,
                             FontSize = 16,
                            TextHorizontalAlignment = OxyPlot.HorizontalAlignment.Left,
                            TextVerticalAlignment = OxyPlot.VerticalAlignment.Middle,
                            TextOrientation = AnnotationTextOrientation.Horizontal,
                            TextColor = OxyColors.YellowGreen,
                            XAxisKey = "categoryAxis",
                        });
                        #endregion
                        #endregion
                    }


                    // 创建频率柱状图
                    var avgSeries1 = new LinearBarSeries
                    {
                        RenderInLegend = false,
                        ItemsSource = payOffs,
                        DataFieldX = "Index",
                        DataFieldY = "Rate",
                        FillColor = OxyColor.Parse("#FFD700"),
                        StrokeColor = OxyColor.Parse("#10161F"),
                        StrokeThickness = 0.5,
                         BarWidth = PayOffChartAll.Width/ payOffX,
                        YAxisKey = "valueAxis",
                        XAxisKey = "categoryAxis"
                    };

                    #region 添加零值垂直线
                    // White vertical line at a return of 0 on the bars' x axis.
                    PayOffChartAll.Annotations.Add(new LineAnnotation()
                    {
                        Type = LineAnnotationType.Vertical,
                        Color = OxyColors.White,
                        StrokeThickness = 0.5,
                        X = 0,
                         FontSize = 16,
                        LineStyle = LineStyle.Solid,
                        TextVerticalAlignment = OxyPlot.VerticalAlignment.Middle,
                        TextOrientation = AnnotationTextOrientation.Horizontal,
                        TextColor = OxyColors.White,
                        XAxisKey = "categoryAxis",
                    });
                    #endregion

                    // X轴显示的数据
                    for (int i = 0; i < payOffs.Count; i++)
                    {
                        // Labels go on the first bar, every fifth bar and the last bar: with 50
                        // bars that is indexes 0, 5, …, 45 and 49, eleven labels. The centre
                        // offset is subtracted so each label shows its bin's start.
                        if (i == 0 || i == payOffs.Count - 1 || i % (5) == 0)
                        {
                            categoryAxis2.Labels.Add((Math.Round(payOffs[i].Index - payOffPersent0, 4)).ToString("0.0000"));                            
                        }
                    }
                    // The series axis gets the same symmetric range as the bins and the curve.
                    categoryAxis1.Maximum = maxValue;
                    categoryAxis1.Minimum = -maxValue;

                    PayOffChartAll.Axes.Add(valueAxis1);

                    PayOffChartAll.Axes.Add(categoryAxis1);
                    PayOffChartAll.Axes.Add(categoryAxis2);

                    // Applies the same grid style to every axis added above, including the right
                    // axis when the curve is drawn.
                    foreach (var item in PayOffChartAll.Axes)
                    {
                        item.IsAxisVisible = true;
                        item.MajorGridlineStyle = LineStyle.Solid;
                        item.MajorGridlineColor = OxyColor.Parse("#262E3D");
                        item.MajorGridlineThickness = 0.5;
                    }

                    PayOffChartAll.Series.Add(avgSeries1);

                    // Passing true makes OxyPlot reread the data from ItemsSource before
                    // redrawing.
                    PayOffChartAll.InvalidatePlot(true);
                    #endregion
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 计算器
        /// <summary>
        /// 求均值
        /// </summary>
        public static double average(List<double> Valist)
        {
            // Arithmetic mean rounded to 4 decimals; an empty list gives 0/0, which is NaN for
            // doubles.
            double result = 0.0;
            foreach (double val in Valist)
            {
                result = result + val;
            }
            return Math.Round(result / Valist.Count, 4);
        }
        /// <summary>
        /// 求标准差
        /// </summary>
        public static double stdev(List<double> ValList)
        {
            // Sample standard deviation, dividing by n - 1 and rounded to 4 decimals, built on the
            // already rounded mean. Example: 0.01 and 0.03 have mean 0.02 and squared deviations
            // summing to 0.0002, giving √0.0002 = 0.0141. A single value divides 0 by 0.
            double avg = average(ValList);
            double sumstdev = 0.0;
            ValList.ForEach(x =>
            {
                sumstdev = sumstdev + Math.Pow((x - avg), 2);
            });
            return Math.Round(Math.Sqrt(sumstdev / (ValList.Count - 1)), 4);
        }
        /// <summary>
        /// 偏度系数；负偏态系数绝对值越大，亏损分布区间的面积越大于盈利分布面积
        /// </summary>
        public static double stSkewness(List<double> ValList, double numQ, double numU)
        {
            // Sums cubed standardised deviations, divides by n - 1 rather than n, and rounds to 2
            // decimals; the caller supplies the mean and deviation. A deviation of 0 makes the
            // terms infinite or NaN.
            double sumstdev = 0.0;
            ValList.ForEach(x =>
            {
                sumstdev = sumstdev + Math.Pow((x - numU) / numQ, 3);
            });
            return Math.Round(sumstdev / (ValList.Count - 1), 2);

        }
        /// <summary>
        /// 峰度用来衡量亏损和盈利的集中程度,呈正态分布状态，峰度值接近于3，过大为尖峰，过小为扁平峰
        /// </summary>
        public static double stKurtosis(List<double> ValList, double numQ, double numU)
        {
            // Same sum as the skewness with fourth powers, so every term is non-negative; values
            // near 3 match a normal shape.
            double sumstdev = 0.0;
            ValList.ForEach(x =>
            {
                sumstdev = sumstdev + Math.Pow((x - numU) / numQ, 4);
            });
            return Math.Round(sumstdev / (ValList.Count - 1), 2);
        }
        #endregion


        #region 交易工具类

        /// <summary>
        /// Maps each bar's x position to its bin; it is rebuilt on every UpdatePayoffAll.
        /// </summary>
        public Dictionary<double, DataModel> indexDateDic = new Dictionary<double, DataModel>();
        /// <summary>
        /// Returns for the current underlying, refilled by TimeInitDataGridTAll and then passed to
        /// UpdatePayoffAll.
        /// </summary>
        List<StockClosePriceInfo> PayoffPointsDictionary = new List<StockClosePriceInfo>();
        /// <summary>
        /// Passed unchanged to GetStockCloseList as its last argument.
        /// </summary>
        public int DateDataType =1;
        /// <summary>
        /// Set in InitOptionModels; while it is null or empty, neither InitPage nor the timer
        /// computes a distribution.
        /// </summary>
        string[] etfTypes;//进行计算的品种
        /// <summary>
        /// 品种集合
        /// </summary>
        ObservableCollection<OptionModel> optionModels = new ObservableCollection<OptionModel>();
        /// <summary>
        /// x数据分成个数
        /// </summary>
        int payOffX = 50;
        #endregion
    }
    /// <summary>
    /// 功能模型
    /// </summary>
    public class FuncModel : ViewModelBase
    {
        /// <summary>
        /// Method id; UpdatePayoffAll compares it with 1 to decide whether to draw the normal
        /// curve.
        /// </summary>
        public int FuncIndex
        {
            get { return GetValue(() => FuncIndex); }
            set { SetValue(() => FuncIndex, value); }
        }
        public string FuncName
        {
            get { return GetValue(() => FuncName); }
            set { SetValue(() => FuncName, value); }
        }
    }
    /// <summary>
    /// 显示数据类,用于收益率分布柱状图的数据显示
    /// </summary>
    public class DataModel : ViewModelBase
    {
        /// <summary>
        /// 柱状图对应的Index
        /// </summary>
        public double Index
        {
            // Once the chart has a width, this is the bin start plus half a bin width.
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }
        /// <summary>
        /// Half-open range text such as [0.0000~0.0020).
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
        /// <summary>
        /// Count of returns that fall in the bin.
        /// </summary>
        public int Num
        {
            get { return GetValue(() => Num); }
            set { SetValue(() => Num, value); }
        }
        /// <summary>
        /// Num divided by the total number of returns, rounded to 4 decimals; plotted as the bar
        /// height.
        /// </summary>
        public double Rate
        {
            get { return GetValue(() => Rate); }
            set { SetValue(() => Rate, value); }
        }


    }
}
