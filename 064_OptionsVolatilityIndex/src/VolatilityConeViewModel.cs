using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 波动率锥: for each window length, the lowest, highest and quartile annualised historical
    /// volatilities of the underlying's daily closes over the last year. Redrawn every minute.
    /// </summary>
    public class VolatilityConeViewModel : ViewModelBase
    {
        /// <summary>
        /// Window lengths in trading days.
        /// </summary>
        public static readonly int[] Windows = { 5, 10, 20, 30, 60, 90, 120 };

        /// <summary>
        /// Daily closes read: a year of trading days.
        /// </summary>
        public const int CloseCount = 250;

        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Series 0 the lowest, 1 the highest, 2 to 4 the first quartile, the median and the third
        /// quartile.
        /// </summary>
        public PlotModel PayOffChartAll
        {
            get { return GetValue(() => PayOffChartAll); }
            private set { SetValue(() => PayOffChartAll, value); }
        }

        public ObservableCollection<OptionModel> OptionModels
        {
            get { return GetValue(() => OptionModels); }
            set { SetValue(() => OptionModels, value); }
        }

        public OptionModel SelectedOptionModel
        {
            get { return GetValue(() => SelectedOptionModel); }
            set { SetValue(() => SelectedOptionModel, value); }
        }

        public VolatilityConeViewModel()
        {
            PayOffChartAll = VolatilityData.NewChart();
            OptionModels = VolatilityData.LoadOptionModels();
            SelectedOptionModel = OptionModels.FirstOrDefault() ?? VolatilityData.NoOption();
            dispatcherTimer.Interval = TimeSpan.FromMinutes(1);
            dispatcherTimer.Tick += (sender, e) => TimeInitDataGridTAll(SelectedOptionModel.StockCode);
            dispatcherTimer.Start();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedOptionModel) && SelectedOptionModel != null)
            {
                TimeInitDataGridTAll(SelectedOptionModel.StockCode);
            }
        }

        /// <summary>
        /// Draws the cone of the underlying.
        /// </summary>
        public void TimeInitDataGridTAll(string stockCode)
        {
            var names = new[] { "最小值", "最大值", "25%分位", "中位数", "75%分位" };
            var colors = new[] { "#1E90FF", "#FF4500", "#32CD32", "#FFD700", "#DA70D6" };
            var lines = names.Select((name, i) => new LineSeries
            {
                Title = name,
                Color = OxyColor.Parse(colors[i]),
                MarkerType = MarkerType.Circle,
                TrackerFormatString = name + " {2}日: {4:0.0000}"
            }).ToList();
            if (!string.IsNullOrEmpty(stockCode))
            {
                CommonSecMarketInfo sec;
                TradeUtility.getInstance().GetMarketSecData().TryGetValue(stockCode, out sec);
                List<double> closes = TradeUtility.getInstance().GetStockCloseList(stockCode, sec?.exchange_type ?? "", CloseCount, 1)
                    .Select(c => (double)c.close_price).Where(p => p > 0).ToList();
                foreach (int window in Windows)
                {
                    double[] cone = Cone(closes, window);
                    if (cone == null)
                    {
                        continue;
                    }
                    for (int i = 0; i < lines.Count; i++)
                    {
                        lines[i].Points.Add(new DataPoint(window, cone[i]));
                    }
                }
            }
            VolatilityData.Replace(PayOffChartAll, new Axis[]
            {
                new LinearAxis { Position = AxisPosition.Bottom, Title = "窗口(日)", Minimum = 0 },
                new LinearAxis { Position = AxisPosition.Left, Title = "历史波动率", StringFormat = "0.00" }
            }, lines);
        }

        /// <summary>
        /// The lowest, highest, first quartile, median and third quartile of the annualised
        /// volatilities (sample deviation of the daily log returns times the root of 252) of every
        /// run of that many returns in the closes; null with fewer returns than that, or fewer than 2.
        /// </summary>
        public static double[] Cone(IList<double> closes, int window)
        {
            if (window < 2 || closes.Count - 1 < window)
            {
                return null;
            }
            var returns = new List<double>();
            for (int i = 1; i < closes.Count; i++)
            {
                returns.Add(Math.Log(closes[i] / closes[i - 1]));
            }
            var vols = new List<double>();
            for (int end = window; end <= returns.Count; end++)
            {
                List<double> run = returns.GetRange(end - window, window);
                double mean = run.Average();
                vols.Add(Math.Sqrt(run.Sum(r => (r - mean) * (r - mean)) / (window - 1)) * Math.Sqrt(252));
            }
            vols.Sort();
            return new[] { vols[0], vols[vols.Count - 1], Quantile(vols, 0.25), Quantile(vols, 0.5), Quantile(vols, 0.75) };
        }

        /// <summary>
        /// The q quantile of sorted values, interpolated between the two nearest.
        /// </summary>
        private static double Quantile(List<double> sorted, double q)
        {
            double position = (sorted.Count - 1) * q;
            int lower = (int)Math.Floor(position);
            int upper = Math.Min(lower + 1, sorted.Count - 1);
            return sorted[lower] + (sorted[upper] - sorted[lower]) * (position - lower);
        }
    }
}
