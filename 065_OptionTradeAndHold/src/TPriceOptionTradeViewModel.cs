using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionTradeAndHold
{
    /// <summary>
    /// T型报价: the underlyings with their expiries, and one row per strike of the chosen expiry
    /// holding its call and put, kept current from the quote pushes subscribed under
    /// currentHandleId. A stock code sent to currentHandleId selects that underlying.
    /// </summary>
    public class TPriceOptionTradeViewModel : ViewModelBase, IHandle<string>
    {
        public static readonly string currentHandleId = "TPriceOptionTradeViewModel";

        /// <summary>
        /// Lights the expiry tab of the index; 999 applies the first column group.
        /// </summary>
        public Action<int> InitMonthSimple;

        /// <summary>
        /// Hosts the trade panel under the board.
        /// </summary>
        public Action<PluginBase> InitTradeGrid;

        /// <summary>
        /// The column groups of the four buttons (1 行情, 2 指标, 3 风险, 4 信息): flag name to
        /// visible.
        /// </summary>
        public Dictionary<int, Dictionary<string, bool>> ButtonDictionary { get; } = BuildButtonDictionary();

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

        public OptionNum SelectedOptionNum
        {
            get { return GetValue(() => SelectedOptionNum); }
            set { SetValue(() => SelectedOptionNum, value); }
        }

        /// <summary>
        /// The rows of the board, lowest strike first.
        /// </summary>
        public ObservableCollection<TModel> dataGridDataColletcion
        {
            get { return GetValue(() => dataGridDataColletcion); }
            set { SetValue(() => dataGridDataColletcion, value); }
        }

        /// <summary>
        /// Set while a tab changes the expiry: the tab reloads the board itself.
        /// </summary>
        private bool changingByTab;

        private double underlyingPrice;

        public TPriceOptionTradeViewModel()
        {
            dataGridDataColletcion = new ObservableCollection<TModel>();
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            OptionModels = LoadOptionModels();
            SelectedOptionModel = OptionModels.FirstOrDefault();
            // The view hands its callbacks over after construction.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                InitMonthSimple?.Invoke(SelectedOptionNumIndex());
                InitMonthSimple?.Invoke(999);
                InitTradeGrid?.Invoke(new OptionsTradingInfo.OptionsTradingView());
            }));
        }

        /// <summary>
        /// A stock code selects its underlying.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            var model = OptionModels.FirstOrDefault(item => item.StockCode == value);
            if (model != null)
            {
                SelectedOptionModel = model;
            }
        }

        /// <summary>
        /// Selects the expiry of the tab index without loading the board.
        /// </summary>
        public void ChangeOptionNumSelection(int index)
        {
            if (SelectedOptionModel == null || index < 0 || index >= SelectedOptionModel.OptionNums.Count)
            {
                return;
            }
            changingByTab = true;
            SelectedOptionNum = SelectedOptionModel.OptionNums[index];
            changingByTab = false;
        }

        /// <summary>
        /// A new underlying selects its nearest expiry; a new expiry loads the board and lights its
        /// tab.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedOptionModel) && SelectedOptionModel != null)
            {
                SelectedOptionNum = SelectedOptionModel.OptionNums.FirstOrDefault();
            }
            else if (propertyName == nameof(SelectedOptionNum) && SelectedOptionNum != null && !changingByTab)
            {
                TimeInitDataGridT(SelectedOptionModel.OptionSimpleName, SelectedOptionNum.OptionNumName);
                InitMonthSimple?.Invoke(SelectedOptionNumIndex());
            }
        }

        private int SelectedOptionNumIndex()
        {
            return SelectedOptionModel == null ? 0 : SelectedOptionModel.OptionNums.IndexOf(SelectedOptionNum);
        }

        /// <summary>
        /// Fills the board with the underlying's contracts of the expiry (yyyyMMdd) and subscribes
        /// their quotes and the underlying's.
        /// </summary>
        public void TimeInitDataGridT(string underlying, string expiry)
        {
            List<CommonOptionInfo> contracts;
            if (string.IsNullOrEmpty(underlying) || !TradeUtility.getInstance().GetOption(underlying).TryGetValue(expiry ?? "", out contracts))
            {
                contracts = new List<CommonOptionInfo>();
            }
            CommonSecMarketInfo sec = TradeUtility.getInstance().GetSingleSecMarketInfo(underlying);
            underlyingPrice = sec == null ? 0 : HSWinnerUtils.StringToDouble(sec.last_price);
            var market = new Dictionary<string, CommonMarketInfo>();
            foreach (var contract in contracts)
            {
                market[contract.option_code] = TradeUtility.getInstance().GetSingleMarketInfo(contract.option_code);
            }
            dataGridDataColletcion = new ObservableCollection<TModel>(BuildRows(underlying, expiry, contracts, market, underlyingPrice));
            TradeUtility.getInstance().GetAllOptionMarketByFilter(new CommonOptionMarketFilter
            {
                Id = currentHandleId,
                Optionlist = contracts.Select(item => item.option_code).ToList(),
                EventName = UpdateOptionTick
            });
            TradeUtility.getInstance().GetAllSecMarket(new CommonSecOptionMarketFilter
            {
                Id = currentHandleId + "_Sec",
                EventName = UpdateSecTick
            });
        }

        /// <summary>
        /// A pushed quote of the board's underlying values every row again at its price.
        /// </summary>
        private void UpdateSecTick(CommonSecMarketInfo info)
        {
            var rows = dataGridDataColletcion;
            if (info.stock_code != rows.FirstOrDefault()?.StockCode)
            {
                return;
            }
            underlyingPrice = HSWinnerUtils.StringToDouble(info.last_price);
            foreach (var row in rows)
            {
                ApplyQuote(row, TradeUtility.getInstance().GetSingleMarketInfo(row.CallOptionCode), true, underlyingPrice);
                ApplyQuote(row, TradeUtility.getInstance().GetSingleMarketInfo(row.PutOptionCode), false, underlyingPrice);
            }
        }

        /// <summary>
        /// A pushed quote updates the side of the row that holds its contract.
        /// </summary>
        private void UpdateOptionTick(CommonMarketInfo info)
        {
            var rows = dataGridDataColletcion;
            foreach (var row in rows.Where(item => item.CallOptionCode == info.OptionCode || item.PutOptionCode == info.OptionCode))
            {
                ApplyQuote(row, info, row.CallOptionCode == info.OptionCode, underlyingPrice);
            }
        }

        /// <summary>
        /// One row per strike, lowest first: the call and put of the strike with their quotes
        /// (a contract without a quote shows "-").
        /// </summary>
        public static List<TModel> BuildRows(string underlying, string expiry, List<CommonOptionInfo> contracts,
            Dictionary<string, CommonMarketInfo> market, double underlyingPrice)
        {
            var rows = new List<TModel>();
            foreach (var strike in contracts.GroupBy(item => HSWinnerUtils.StringToDouble(item.exercise_price)).OrderBy(item => item.Key))
            {
                var row = new TModel
                {
                    Index = (rows.Count + 1).ToString(),
                    StrikePrice = strike.Key.ToString("0.000", CultureInfo.InvariantCulture),
                    CategoryCode = underlying,
                    StockCode = underlying,
                    CallOptionMonth = expiry,
                    PutOptionMonth = expiry,
                    CallOptionType = "C",
                    PutOptionType = "P"
                };
                foreach (var contract in strike)
                {
                    bool call = contract.option_type == "C";
                    row.CategoryName = contract.stock_name;
                    row.ExchangeType = contract.exchange_type;
                    if (call)
                    {
                        row.CallOptionCode = contract.option_code;
                        row.CallOptionName = contract.option_name;
                        row.CallAmountPerHand = contract.amount_per_hand;
                        row.CallEndDate = contract.end_date;
                    }
                    else
                    {
                        row.PutOptionCode = contract.option_code;
                        row.PutOptionName = contract.option_name;
                        row.PutAmountPerHand = contract.amount_per_hand;
                        row.PutEndDate = contract.end_date;
                    }
                    CommonMarketInfo quote;
                    market.TryGetValue(contract.option_code, out quote);
                    ApplyQuote(row, quote ?? new CommonMarketInfo { OptionCode = contract.option_code }, call, underlyingPrice);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Writes the quote into the call or put side of the row, with the values it gives at the
        /// underlying's price: 内在价值, 时间价值, 杠杆 (S / price), 真实杠杆 (delta × S / price) and
        /// 溢价% (how far the underlying must move for the contract to break even). A price flag is
        /// set when its price changed.
        /// </summary>
        public static void ApplyQuote(TModel row, CommonMarketInfo quote, bool call, double underlyingPrice)
        {
            double strike = HSWinnerUtils.StringToDouble(row.StrikePrice);
            double price = quote.LastPrice;
            double inward = Math.Max(call ? underlyingPrice - strike : strike - underlyingPrice, 0);
            double delta = HSWinnerUtils.StringToDouble(quote.delta);
            bool priced = price > 0 && underlyingPrice > 0;
            string nowPrice = Price(price);
            string buyOne = Price(quote.BuyPrice1);
            string sellOne = Price(quote.SalePrice1);
            string inwardValue = underlyingPrice > 0 ? inward.ToString("0.0000", CultureInfo.InvariantCulture) : "-";
            string timeValue = price > 0 && underlyingPrice > 0 ? (price - inward).ToString("0.0000", CultureInfo.InvariantCulture) : "-";
            string lever = priced ? (underlyingPrice / price).ToString("0.00", CultureInfo.InvariantCulture) : "-";
            string trueLever = priced ? Math.Abs(delta * underlyingPrice / price).ToString("0.00", CultureInfo.InvariantCulture) : "-";
            string overflow = priced ? ((call ? strike + price - underlyingPrice : underlyingPrice - strike + price) / underlyingPrice * 100).ToString("0.00", CultureInfo.InvariantCulture) : "-";
            string riseAndFallValue = price > 0 ? quote.RiseAndFallValue.ToString("0.0000", CultureInfo.InvariantCulture) : "-";
            string riseAndFallRange = price > 0 ? quote.RiseAndFallRange.ToString("0.00", CultureInfo.InvariantCulture) : "-";
            if (call)
            {
                row.CallNowPriceFlag = row.CallNowPrice != null && row.CallNowPrice != nowPrice;
                row.CallBuyOneFlag = row.CallBuyOnePrice != null && row.CallBuyOnePrice != buyOne;
                row.CallSellOneFlag = row.CallSellOnePrice != null && row.CallSellOnePrice != sellOne;
                row.CallNowPrice = nowPrice;
                row.CallBuyOnePrice = buyOne;
                row.CallSellOnePrice = sellOne;
                row.CallPreSquarePrice = Price(quote.PreSquarePrice);
                row.CallNowPriceDiffWithPreSquarePrice = Diff(price, quote.PreSquarePrice);
                row.CallBuyOneDiffWithPreSquarePrice = Diff(quote.BuyPrice1, quote.PreSquarePrice);
                row.CallSaleOneDiffWithPreSquarePrice = Diff(quote.SalePrice1, quote.PreSquarePrice);
                row.CallRiseAndFallValue = riseAndFallValue;
                row.CallRiseAndFallRange = riseAndFallRange;
                row.CallDelta = quote.delta;
                row.CallGamma = quote.gamma;
                row.CallTheta = quote.theta;
                row.CallVega = quote.vega;
                row.CallRho = quote.rho;
                row.CallYinBo = quote.yinBo;
                row.CallInwardValue = inwardValue;
                row.CallTimeValue = timeValue;
                row.CallLever = lever;
                row.CallTrueLever = trueLever;
                row.CallOverflowPrice = overflow;
            }
            else
            {
                row.PutNowPriceFlag = row.PutNowPrice != null && row.PutNowPrice != nowPrice;
                row.PutBuyOneFlag = row.PutBuyOnePrice != null && row.PutBuyOnePrice != buyOne;
                row.PutSellOneFlag = row.PutSellOnePrice != null && row.PutSellOnePrice != sellOne;
                row.PutNowPrice = nowPrice;
                row.PutBuyOnePrice = buyOne;
                row.PutSellOnePrice = sellOne;
                row.PutPreSquarePrice = Price(quote.PreSquarePrice);
                row.PutNowPriceDiffWithPreSquarePrice = Diff(price, quote.PreSquarePrice);
                row.PutBuyOneDiffWithPreSquarePrice = Diff(quote.BuyPrice1, quote.PreSquarePrice);
                row.PutSaleOneDiffWithPreSquarePrice = Diff(quote.SalePrice1, quote.PreSquarePrice);
                row.PutRiseAndFallValue = riseAndFallValue;
                row.PutRiseAndFallRange = riseAndFallRange;
                row.PutDelta = quote.delta;
                row.PutGamma = quote.gamma;
                row.PutTheta = quote.theta;
                row.PutVega = quote.vega;
                row.PutRho = quote.rho;
                row.PutYinBo = quote.yinBo;
                row.PutInwardValue = inwardValue;
                row.PutTimeValue = timeValue;
                row.PutLever = lever;
                row.PutTrueLever = trueLever;
                row.PutOverflowPrice = overflow;
            }
        }

        /// <summary>
        /// A price of 0 is no price: "-".
        /// </summary>
        private static string Price(double value)
        {
            return value > 0 ? value.ToString("0.0000", CultureInfo.InvariantCulture) : "-";
        }

        private static double Diff(double value, double preSquarePrice)
        {
            return value > 0 ? value - preSquarePrice : 0;
        }

        /// <summary>
        /// The underlyings of the options, each with its expiries nearest first (the tabs show the
        /// month, e.g. "6月").
        /// </summary>
        private static ObservableCollection<OptionModel> LoadOptionModels()
        {
            var models = new ObservableCollection<OptionModel>();
            List<string> types = TradeUtility.getInstance().GetOptionType();
            Dictionary<string, CommonSecMarketInfo> secs = TradeUtility.getInstance().GetMarketSecData();
            for (int i = 0; i < types.Count; i++)
            {
                CommonSecMarketInfo sec;
                secs.TryGetValue(types[i], out sec);
                var expiries = TradeUtility.getInstance().GetOption(types[i]).Keys.OrderBy(item => item, StringComparer.Ordinal);
                models.Add(new OptionModel
                {
                    OptionId = (10000 + i + 1).ToString(),
                    OptionName = sec == null ? types[i] : sec.stock_name + "(" + types[i] + ")",
                    OptionSimpleName = types[i],
                    StockCode = types[i],
                    OptionNewPrice = sec == null ? "-" : Price(HSWinnerUtils.StringToDouble(sec.last_price)),
                    OptionRiseAndFall = sec == null ? "-" : HSWinnerUtils.StringToDouble(sec.riseAndFallRange).ToString("0.00", CultureInfo.InvariantCulture),
                    OptionNums = new ObservableCollection<OptionNum>(expiries.Select(item => new OptionNum
                    {
                        OptionNumId = item,
                        OptionNumName = item,
                        OptionNumSimpleName = item.Length == 8 ? int.Parse(item.Substring(4, 2)) + "月" : item
                    }))
                });
            }
            return models;
        }

        private static Dictionary<int, Dictionary<string, bool>> BuildButtonDictionary()
        {
            string[] flags =
            {
                "NowPriceHiddenFlag", "RiseAndFallValueFlag", "RiseAndFallRangeFlag", "BuyOneHiddenFlag", "SellOneHiddenFlag",
                "DealAmountFlag", "HoldAmountFlag", "InwardValueFlag", "TimeValueFlag", "OverflowPriceFlag", "LeverFlag",
                "TrueLeverFlag", "YinBoFlag", "DeltaFlag", "GammaFlag", "ThetaFlag", "VegaFlag", "RhoFlag", "OptionCodeFlag",
                "StrikePriceFlag", "AmountPerHandFlag", "OptionModeFlag", "EndDateFlag", "ExeEndDateFlag", "OptexchStatusFlag",
                "OptionMarginFlag"
            };
            var groups = new Dictionary<int, string[]>
            {
                { 1, new[] { "NowPriceHiddenFlag", "RiseAndFallValueFlag", "RiseAndFallRangeFlag", "BuyOneHiddenFlag", "SellOneHiddenFlag", "DealAmountFlag", "HoldAmountFlag" } },
                { 2, new[] { "NowPriceHiddenFlag", "InwardValueFlag", "TimeValueFlag", "OverflowPriceFlag", "LeverFlag", "TrueLeverFlag", "YinBoFlag" } },
                { 3, new[] { "NowPriceHiddenFlag", "YinBoFlag", "DeltaFlag", "GammaFlag", "ThetaFlag", "VegaFlag", "RhoFlag" } },
                { 4, new[] { "OptionCodeFlag", "StrikePriceFlag", "AmountPerHandFlag", "OptionModeFlag", "EndDateFlag", "ExeEndDateFlag", "OptexchStatusFlag", "OptionMarginFlag" } }
            };
            return groups.ToDictionary(group => group.Key, group => flags.ToDictionary(flag => flag, flag => group.Value.Contains(flag)));
        }
    }
}
