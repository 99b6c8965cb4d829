using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;
using OptionsVolatilityIndex.Models;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Prironor.Common.Config;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// The call and put of one strike of an expiry, with their quotes; a side without a quote is null.
    /// </summary>
    public class StrikeRow
    {
        public double Strike { get; set; }

        public CommonMarketInfo Call { get; set; }

        public CommonMarketInfo Put { get; set; }
    }

    /// <summary>
    /// The quotes the volatility charts draw, read through the trade interface, and the charts built
    /// from them.
    /// </summary>
    public static class VolatilityData
    {
        /// <summary>
        /// Titles of the four expiries of the premium charts.
        /// </summary>
        public static readonly string[] MonthNames = { "当月", "下月", "季月", "下季月" };

        /// <summary>
        /// The option underlyings, numbered from 10001 as the yield distribution numbers them.
        /// </summary>
        public static ObservableCollection<OptionModel> LoadOptionModels()
        {
            var models = new ObservableCollection<OptionModel>();
            List<string> types = TradeUtility.getInstance().GetOptionType();
            Dictionary<string, CommonSecMarketInfo> secs = TradeUtility.getInstance().GetMarketSecData();
            for (int i = 0; i < types.Count; i++)
            {
                CommonSecMarketInfo sec;
                if (!secs.TryGetValue(types[i], out sec))
                {
                    continue;
                }
                models.Add(new OptionModel
                {
                    OptionId = (10000 + i + 1).ToString(),
                    OptionName = sec.stock_name + "(" + sec.stock_code + ")",
                    OptionSimpleName = types[i],
                    StockCode = sec.stock_code
                });
            }
            return models;
        }

        /// <summary>
        /// The model that stands selected while no underlying is there, so the charts draw nothing.
        /// </summary>
        public static OptionModel NoOption()
        {
            return new OptionModel { OptionId = "", OptionName = "", OptionSimpleName = "", StockCode = "" };
        }

        /// <summary>
        /// The expiries (yyyyMMdd) of an underlying, nearest first.
        /// </summary>
        public static List<string> Expiries(Dictionary<string, List<CommonOptionInfo>> options)
        {
            return options.Keys.OrderBy(d => d, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// The contracts of an underlying by expiry; none for an empty code.
        /// </summary>
        public static Dictionary<string, List<CommonOptionInfo>> Options(string underlying)
        {
            if (string.IsNullOrEmpty(underlying))
            {
                return new Dictionary<string, List<CommonOptionInfo>>();
            }
            return TradeUtility.getInstance().GetOption(underlying);
        }

        /// <summary>
        /// Asks for the live quotes of all contracts of an underlying under the page id.
        /// </summary>
        public static void Subscribe(string pageId, Dictionary<string, List<CommonOptionInfo>> options)
        {
            TradeUtility.getInstance().GetAllOptionMarketByFilter(new CommonOptionMarketFilter
            {
                Id = pageId,
                Optionlist = options.Values.SelectMany(list => list.Select(o => o.option_code)).ToList()
            });
        }

        /// <summary>
        /// The underlying's last price; 0 while it has none.
        /// </summary>
        public static double UnderlyingPrice(string underlying)
        {
            CommonSecMarketInfo sec;
            if (string.IsNullOrEmpty(underlying) || !TradeUtility.getInstance().GetMarketSecData().TryGetValue(underlying, out sec))
            {
                return 0;
            }
            return HSWinnerUtils.StringToDouble(sec.last_price);
        }

        /// <summary>
        /// The strikes of one expiry, lowest first, each with the quotes of its call and put.
        /// </summary>
        public static List<StrikeRow> StrikeRows(Dictionary<string, List<CommonOptionInfo>> options, string expiry, Dictionary<string, CommonMarketInfo> market)
        {
            var rows = new Dictionary<double, StrikeRow>();
            List<CommonOptionInfo> contracts;
            if (expiry == null || !options.TryGetValue(expiry, out contracts))
            {
                return new List<StrikeRow>();
            }
            foreach (CommonOptionInfo contract in contracts)
            {
                double strike = HSWinnerUtils.StringToDouble(contract.exercise_price);
                StrikeRow row;
                if (!rows.TryGetValue(strike, out row))
                {
                    row = new StrikeRow { Strike = strike };
                    rows.Add(strike, row);
                }
                CommonMarketInfo quote;
                market.TryGetValue(contract.option_code, out quote);
                if (contract.option_type == "C")
                {
                    row.Call = quote;
                }
                else
                {
                    row.Put = quote;
                }
            }
            return rows.Values.OrderBy(r => r.Strike).ToList();
        }

        /// <summary>
        /// The strike nearest to the price, the lower one of two as near; 0 without strikes.
        /// </summary>
        public static double AtmStrike(IEnumerable<double> strikes, double price)
        {
            double atm = 0;
            double best = double.MaxValue;
            foreach (double strike in strikes.OrderBy(k => k))
            {
                double distance = Math.Abs(strike - price);
                if (distance < best)
                {
                    best = distance;
                    atm = strike;
                }
            }
            return atm;
        }

        /// <summary>
        /// Years from today to the expiry date (yyyyMMdd), at least one day.
        /// </summary>
        public static double Years(string expiry)
        {
            DateTime date;
            if (!DateTime.TryParseExact(expiry, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return 1 / 365.0;
            }
            return Math.Max(1, (date - DateTime.Today).TotalDays + 1) / 365.0;
        }

        /// <summary>
        /// The implied volatility of a quote; 0 without a quote.
        /// </summary>
        public static double Iv(CommonMarketInfo quote)
        {
            return quote == null ? 0 : HSWinnerUtils.StringToDouble(quote.yinBo);
        }

        /// <summary>
        /// The volatility at which the option is worth the price, with the rate, dividend and search
        /// bounds of the option index settings; 0 without a price.
        /// </summary>
        public static double ImpliedVol(bool call, double underlyingPrice, double strike, double years, double price)
        {
            if (underlyingPrice <= 0 || strike <= 0 || price <= 0)
            {
                return 0;
            }
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            return call
                ? BsModel.InverseVolCall(underlyingPrice, strike, config.RiskFreeRate, years, price, config.FloatTop, config.FloatFloor, config.Dividend)
                : BsModel.InverseVolPut(underlyingPrice, strike, config.RiskFreeRate, years, price, config.FloatTop, config.FloatFloor, config.Dividend);
        }

        /// <summary>
        /// 涨幅溢价: how far the underlying has to rise by expiry for a call bought at its last price
        /// to break even, (K + C) / S - 1; 0 without a price.
        /// </summary>
        public static double RisePremium(double underlyingPrice, double strike, CommonMarketInfo call)
        {
            if (underlyingPrice <= 0 || call == null || call.LastPrice <= 0)
            {
                return 0;
            }
            return (strike + call.LastPrice) / underlyingPrice - 1;
        }

        /// <summary>
        /// 跌幅溢价: how far the underlying has to fall by expiry for a put bought at its last price
        /// to break even, 1 - (K - P) / S; 0 without a price.
        /// </summary>
        public static double DownPremium(double underlyingPrice, double strike, CommonMarketInfo put)
        {
            if (underlyingPrice <= 0 || put == null || put.LastPrice <= 0)
            {
                return 0;
            }
            return 1 - (strike - put.LastPrice) / underlyingPrice;
        }

        /// <summary>
        /// A chart in the colours of the volatility screens.
        /// </summary>
        public static PlotModel NewChart()
        {
            return new PlotModel
            {
                PlotAreaBackground = OxyColor.Parse("#10161F"),
                Background = OxyColor.Parse("#10161F"),
                PlotAreaBorderThickness = new OxyThickness(0),
                TextColor = OxyColors.White,
                TitleColor = OxyColors.White,
                SubtitleColor = OxyColors.White,
                LegendTextColor = OxyColors.White
            };
        }

        /// <summary>
        /// Puts the axes and series in place of the chart's old ones and redraws it.
        /// </summary>
        public static void Replace(PlotModel chart, IEnumerable<Axis> axes, IEnumerable<Series> series)
        {
            lock (chart.SyncRoot)
            {
                chart.Axes.Clear();
                chart.Series.Clear();
                foreach (Axis axis in axes)
                {
                    axis.MajorGridlineStyle = LineStyle.Solid;
                    axis.MajorGridlineColor = OxyColor.Parse("#262E3D");
                    axis.AxislineColor = OxyColor.Parse("#262E3D");
                    axis.IsZoomEnabled = false;
                    axis.IsPanEnabled = false;
                    chart.Axes.Add(axis);
                }
                foreach (Series item in series)
                {
                    chart.Series.Add(item);
                }
            }
            chart.InvalidatePlot(true);
        }

        /// <summary>
        /// Draws the rise premiums of the underlying's calls and the fall premiums of its puts over
        /// the strikes of its first four expiries, one column series per expiry (empty where the
        /// expiry is missing), and fills the at-the-money values and the strike lists.
        /// </summary>
        public static void UpdatePremiums(string underlying, PlotModel riseChart, PlotModel downChart,
            StackPanelDataValueModel riseValues, StackPanelDataValueModel downValues, List<double> riseStrikes, List<double> downStrikes)
        {
            Dictionary<string, List<CommonOptionInfo>> options = Options(underlying);
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            List<List<StrikeRow>> months = Expiries(options).Take(MonthNames.Length).Select(e => StrikeRows(options, e, market)).ToList();
            List<double> strikes = months.SelectMany(m => m.Select(r => r.Strike)).Distinct().OrderBy(k => k).ToList();
            double price = UnderlyingPrice(underlying);
            double atm = AtmStrike(strikes, price);

            FillPremiums(riseChart, riseValues, strikes, months, atm, row => RisePremium(price, row.Strike, row.Call));
            FillPremiums(downChart, downValues, strikes, months, atm, row => DownPremium(price, row.Strike, row.Put));
            riseStrikes.Clear();
            riseStrikes.AddRange(strikes);
            downStrikes.Clear();
            downStrikes.AddRange(strikes);
        }

        private static void FillPremiums(PlotModel chart, StackPanelDataValueModel values, List<double> strikes, List<List<StrikeRow>> months, double atm, Func<StrikeRow, double> premium)
        {
            var axis = new CategoryAxis { Position = AxisPosition.Bottom, Key = "strike", GapWidth = 0.3 };
            axis.Labels.AddRange(strikes.Select(k => k.ToString("0.000")));
            var valueAxis = new LinearAxis { Position = AxisPosition.Left, StringFormat = "0.00" };
            OxyColor[] colors = { OxyColor.Parse("#FFD700"), OxyColor.Parse("#FF4500"), OxyColor.Parse("#1E90FF"), OxyColor.Parse("#32CD32") };
            var series = new List<Series>();
            var atmValues = new double[MonthNames.Length];
            for (int m = 0; m < MonthNames.Length; m++)
            {
                var column = new ColumnSeries { Title = MonthNames[m], FillColor = colors[m], TrackerFormatString = MonthNames[m] + " {1}: {2:0.0000}" };
                foreach (double strike in strikes)
                {
                    StrikeRow row = m < months.Count ? months[m].FirstOrDefault(r => r.Strike == strike) : null;
                    double value = row == null ? 0 : premium(row);
                    column.Items.Add(new ColumnItem(value));
                    if (strike == atm)
                    {
                        atmValues[m] = value;
                    }
                }
                series.Add(column);
            }
            values.FlatValue = atm;
            values.ValueFirst = atmValues[0];
            values.ValueSecond = atmValues[1];
            values.ValueThird = atmValues[2];
            values.ValueFour = atmValues[3];
            Replace(chart, new Axis[] { axis, valueAxis }, series);
        }
    }
}
