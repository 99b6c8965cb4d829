using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OptionsCommonLibs.Model;
using OptionsVolatilityIndex.Models;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 波动率期限结构: the at-the-money implied volatility of an underlying's calls and puts over its
    /// expiries. Redrawn every 3 seconds.
    /// </summary>
    public class VolatilityTermStructureViewModel : ViewModelBase
    {
        public RefreshDataDelegate RefreshData;

        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// 0 both sides, 1 认购, 2 认沽.
        /// </summary>
        public int callPutType = 0;

        /// <summary>
        /// Series 0 the calls (the puts when only they are shown), series 1 the puts.
        /// </summary>
        public PlotModel PayOffChartAll
        {
            get { return GetValue(() => PayOffChartAll); }
            private set { SetValue(() => PayOffChartAll, value); }
        }

        /// <summary>
        /// The at-the-money strike of the nearest expiry and its call's and put's volatility.
        /// </summary>
        public SmileDataValueModel SmileDataValueModelFlat
        {
            get { return GetValue(() => SmileDataValueModelFlat); }
            set { SetValue(() => SmileDataValueModelFlat, value); }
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

        public VolatilityTermStructureViewModel()
        {
            PayOffChartAll = VolatilityData.NewChart();
            SmileDataValueModelFlat = new SmileDataValueModel();
            OptionModels = VolatilityData.LoadOptionModels();
            SelectedOptionModel = OptionModels.FirstOrDefault() ?? VolatilityData.NoOption();
            dispatcherTimer.Interval = TimeSpan.FromSeconds(3);
            dispatcherTimer.Tick += (sender, e) => TimeInitDataGridTAll(SelectedOptionModel.OptionSimpleName);
            dispatcherTimer.Start();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedOptionModel) && SelectedOptionModel != null)
            {
                Dictionary<string, List<CommonOptionInfo>> options = VolatilityData.Options(SelectedOptionModel.OptionSimpleName);
                if (options.Count > 0)
                {
                    VolatilityData.Subscribe("volatilityTermStructureViewModel", options);
                }
                TimeInitDataGridTAll(SelectedOptionModel.OptionSimpleName);
            }
        }

        /// <summary>
        /// Draws the underlying's term structure for the sides callPutType names.
        /// </summary>
        public void TimeInitDataGridTAll(string underlying)
        {
            Dictionary<string, List<CommonOptionInfo>> options = VolatilityData.Options(underlying);
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            double price = VolatilityData.UnderlyingPrice(underlying);
            List<string> expiries = VolatilityData.Expiries(options);
            var axis = new CategoryAxis { Position = AxisPosition.Bottom, Title = "到期日" };
            axis.Labels.AddRange(expiries);
            var calls = new LineSeries { Title = "认购", Color = OxyColor.Parse("#FF4500"), MarkerType = MarkerType.Circle, TrackerFormatString = "认购 {2}: {4:0.0000}" };
            var puts = new LineSeries { Title = "认沽", Color = OxyColor.Parse("#32CD32"), MarkerType = MarkerType.Circle, TrackerFormatString = "认沽 {2}: {4:0.0000}" };
            for (int i = 0; i < expiries.Count; i++)
            {
                List<StrikeRow> rows = VolatilityData.StrikeRows(options, expiries[i], market);
                double atm = VolatilityData.AtmStrike(rows.Select(r => r.Strike), price);
                StrikeRow row = rows.FirstOrDefault(r => r.Strike == atm);
                double callIv = VolatilityData.Iv(row?.Call);
                double putIv = VolatilityData.Iv(row?.Put);
                calls.Points.Add(new DataPoint(i, callIv));
                puts.Points.Add(new DataPoint(i, putIv));
                if (i == 0)
                {
                    SmileDataValueModelFlat.FlatValue = atm;
                    SmileDataValueModelFlat.FlatValueCall = callIv;
                    SmileDataValueModelFlat.FlatValuePut = putIv;
                }
            }
            var series = new List<Series>();
            if (callPutType != 2)
            {
                series.Add(calls);
            }
            if (callPutType != 1)
            {
                series.Add(puts);
            }
            VolatilityData.Replace(PayOffChartAll, new Axis[] { axis, new LinearAxis { Position = AxisPosition.Left, Title = "隐含波动率", StringFormat = "0.00" } }, series);
            RefreshData?.Invoke((int)TabType.SmileAllInitRealData);
        }
    }
}
