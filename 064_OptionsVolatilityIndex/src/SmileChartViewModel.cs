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
    /// 波动率微笑: the implied volatilities over the strikes of one expiry of an underlying, for the
    /// calls or puts alone (last, buy one, sell one) and for both together. Redrawn every 3 seconds.
    /// </summary>
    public class SmileChartViewModel : ViewModelBase
    {
        public RefreshDataDelegate RefreshData;

        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// The side the single smile shows: 1 认购, 2 认沽.
        /// </summary>
        public int callPutType = 1;

        /// <summary>
        /// Page id of the quote subscription.
        /// </summary>
        protected virtual string PageId
        {
            get { return "SmileChartViewModel"; }
        }

        /// <summary>
        /// Smile of one side: series 0 the last prices' volatility, 1 buy one, 2 sell one.
        /// </summary>
        public PlotModel PayOffChart
        {
            get { return GetValue(() => PayOffChart); }
            private set { SetValue(() => PayOffChart, value); }
        }

        /// <summary>
        /// Smile of both sides: series 0 the out-of-the-money side of each strike, 1 认购, 2 their
        /// mean, 3 认沽.
        /// </summary>
        public PlotModel PayOffChartAll
        {
            get { return GetValue(() => PayOffChartAll); }
            private set { SetValue(() => PayOffChartAll, value); }
        }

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

        /// <summary>
        /// The expiries of the selected underlying.
        /// </summary>
        public ObservableCollection<OptionNumModel> OptionNums
        {
            get { return GetValue(() => OptionNums); }
            set { SetValue(() => OptionNums, value); }
        }

        public OptionNumModel SelectedOptionNum
        {
            get { return GetValue(() => SelectedOptionNum); }
            set { SetValue(() => SelectedOptionNum, value); }
        }

        public SmileChartViewModel()
        {
            PayOffChart = VolatilityData.NewChart();
            PayOffChartAll = VolatilityData.NewChart();
            SmileDataValueModelFlat = new SmileDataValueModel();
            OptionModels = VolatilityData.LoadOptionModels();
            SelectedOptionModel = OptionModels.FirstOrDefault() ?? VolatilityData.NoOption();
            dispatcherTimer.Interval = TimeSpan.FromSeconds(3);
            dispatcherTimer.Tick += (sender, e) => Refresh();
            dispatcherTimer.Start();
        }

        /// <summary>
        /// A new underlying brings its expiries, the nearest selected, and its quotes; a new expiry
        /// redraws.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedOptionModel) && SelectedOptionModel != null)
            {
                Dictionary<string, List<CommonOptionInfo>> options = VolatilityData.Options(SelectedOptionModel.OptionSimpleName);
                if (options.Count > 0)
                {
                    VolatilityData.Subscribe(PageId, options);
                }
                OptionNums = new ObservableCollection<OptionNumModel>(VolatilityData.Expiries(options).Select(d => new OptionNumModel { OptionNumName = d }));
                SelectedOptionNum = OptionNums.FirstOrDefault() ?? new OptionNumModel { OptionNumName = "" };
            }
            else if (propertyName == nameof(SelectedOptionNum) && SelectedOptionNum != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Redraws both smiles of the selection.
        /// </summary>
        protected virtual void Refresh()
        {
            if (SelectedOptionModel == null || SelectedOptionNum == null)
            {
                return;
            }
            TimeInitDataGridTAll(SelectedOptionModel.OptionSimpleName, SelectedOptionNum.OptionNumName);
            TimeInitDataGridT(SelectedOptionModel.OptionSimpleName, SelectedOptionNum.OptionNumName);
        }

        /// <summary>
        /// Draws the smile of the side callPutType names for the underlying's expiry.
        /// </summary>
        public void TimeInitDataGridT(string underlying, string expiry)
        {
            bool call = callPutType == 1;
            List<StrikeRow> rows = VolatilityData.StrikeRows(VolatilityData.Options(underlying), expiry, TradeUtility.getInstance().GetMarketData());
            double price = VolatilityData.UnderlyingPrice(underlying);
            double years = VolatilityData.Years(expiry);
            double atm = VolatilityData.AtmStrike(rows.Select(r => r.Strike), price);
            string side = call ? "认购" : "认沽";
            var last = Line(side + "波动率", "#FFD700");
            var buy = Line("买一波动率", "#FF4500");
            var sale = Line("卖一波动率", "#1E90FF");
            foreach (StrikeRow row in rows)
            {
                CommonMarketInfo quote = call ? row.Call : row.Put;
                if (quote == null)
                {
                    continue;
                }
                double iv = VolatilityData.Iv(quote);
                double buyIv = VolatilityData.ImpliedVol(call, price, row.Strike, years, quote.BuyPrice1);
                double saleIv = VolatilityData.ImpliedVol(call, price, row.Strike, years, quote.SalePrice1);
                last.Points.Add(new DataPoint(row.Strike, iv));
                buy.Points.Add(new DataPoint(row.Strike, buyIv));
                sale.Points.Add(new DataPoint(row.Strike, saleIv));
                if (row.Strike == atm)
                {
                    SmileDataValueModelFlat.FlatValue = atm;
                    if (call)
                    {
                        SmileDataValueModelFlat.FlatValueCall = iv;
                        SmileDataValueModelFlat.FlatValueBuyOneCall = buyIv;
                        SmileDataValueModelFlat.FlatValueSaleOneCall = saleIv;
                    }
                    else
                    {
                        SmileDataValueModelFlat.FlatValuePut = iv;
                        SmileDataValueModelFlat.FlatValueBuyOnePut = buyIv;
                        SmileDataValueModelFlat.FlatValueSaleOnePut = saleIv;
                    }
                }
            }
            VolatilityData.Replace(PayOffChart, Axes(), new Series[] { last, buy, sale });
            RefreshData?.Invoke(call ? (int)TabType.SmileInitRealData : (int)TabType.SmileInitRealDataPut);
        }

        /// <summary>
        /// Draws the calls' and puts' smiles of the underlying's expiry together; the first curve
        /// takes each strike's out-of-the-money side (the call above the at-the-money strike, else
        /// the put).
        /// </summary>
        public void TimeInitDataGridTAll(string underlying, string expiry)
        {
            List<StrikeRow> rows = VolatilityData.StrikeRows(VolatilityData.Options(underlying), expiry, TradeUtility.getInstance().GetMarketData());
            double price = VolatilityData.UnderlyingPrice(underlying);
            double atm = VolatilityData.AtmStrike(rows.Select(r => r.Strike), price);
            var otm = Line("虚值波动率", "#FFFFFF");
            var calls = Line("认购波动率", "#FF4500");
            var mean = Line("平均波动率", "#FFD700");
            var puts = Line("认沽波动率", "#32CD32");
            foreach (StrikeRow row in rows.Where(r => r.Call != null && r.Put != null))
            {
                double callIv = VolatilityData.Iv(row.Call);
                double putIv = VolatilityData.Iv(row.Put);
                otm.Points.Add(new DataPoint(row.Strike, row.Strike > atm ? callIv : putIv));
                calls.Points.Add(new DataPoint(row.Strike, callIv));
                mean.Points.Add(new DataPoint(row.Strike, (callIv + putIv) / 2));
                puts.Points.Add(new DataPoint(row.Strike, putIv));
                if (row.Strike == atm)
                {
                    SmileDataValueModelFlat.FlatValue = atm;
                    SmileDataValueModelFlat.FlatValueCall = callIv;
                    SmileDataValueModelFlat.FlatValuePut = putIv;
                }
            }
            VolatilityData.Replace(PayOffChartAll, Axes(), new Series[] { otm, calls, mean, puts });
            RefreshData?.Invoke((int)TabType.SmileAllInitRealData);
        }

        private static LineSeries Line(string title, string color)
        {
            return new LineSeries
            {
                Title = title,
                Color = OxyColor.Parse(color),
                MarkerType = MarkerType.Circle,
                MarkerSize = 2,
                TrackerFormatString = title + "\n行权价: {2:0.000}\n{4:0.0000}"
            };
        }

        private static Axis[] Axes()
        {
            return new Axis[]
            {
                new LinearAxis { Position = AxisPosition.Bottom, Title = "行权价", StringFormat = "0.000" },
                new LinearAxis { Position = AxisPosition.Left, Title = "隐含波动率", StringFormat = "0.00" }
            };
        }
    }
}
