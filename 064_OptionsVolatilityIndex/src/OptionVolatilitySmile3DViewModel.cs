using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// 波动率曲面 of the page: loads the underlyings, their expiries and the call and put of every
    /// strike, which the enlarged window shares, and redraws the live surface at the chosen interval.
    /// </summary>
    public class OptionVolatilitySmile3DViewModel : OptionVolatilitySmile3DMaxViewModel
    {
        private const string PageId = "OptionVolatilitySmile3DViewModel";

        public OptionVolatilitySmile3DViewModel() : base(Load())
        {
            SelectedOptionModel = OptionModels.FirstOrDefault() ?? VolatilityData.NoOption();
            SelectedTime = TimeModels[0];
            TradeUtility.getInstance().GetAllOptionMarketByFilter(new CommonOptionMarketFilter
            {
                Id = PageId,
                Optionlist = allOptionCodeDictionary.Values.SelectMany(codes => codes).ToList()
            });
            dispatcherTimer.Elapsed += DispatcherTimer_Tick;
            dispatcherTimer.Interval = SelectedTime.Time * 1000;
            dispatcherTimer.Start();
        }

        /// <summary>
        /// A new interval applies to the timer; a new underlying redraws.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedTime) && SelectedTime != null)
            {
                dispatcherTimer.Interval = SelectedTime.Time * 1000;
            }
            else if (propertyName == nameof(SelectedOptionModel) && SelectedOptionModel != null && TimeModels != null)
            {
                if (chartType == 1)
                {
                    OnCallIndexChanged();
                }
                else
                {
                    OnCallIndexChangedDelta();
                }
            }
        }

        /// <summary>
        /// The collections the surfaces are drawn from, under the keys the enlarged window's view
        /// model reads: per underlying code its expiries (those with strikes quoted on both sides),
        /// strikes and contract codes, and per "code_expiry" its strikes with their call and put.
        /// With no underlying, empty entries under "" stand for the empty selection.
        /// </summary>
        private static Dictionary<string, object> Load()
        {
            var timeModels = new ObservableCollection<TimeModel>(new[] { 3, 5, 10, 30, 60 }.Select(s => new TimeModel { Time = s, TimeName = s + "秒" }));
            ObservableCollection<OptionModel> optionModels = VolatilityData.LoadOptionModels();
            var optionDateDictionary = new Dictionary<string, List<string>>();
            var allOptionDictionary = new Dictionary<string, List<SmileModel>>();
            var allStrikePriceDic = new Dictionary<string, List<double>>();
            var allOptionCodeDictionary = new Dictionary<string, List<string>>();
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            foreach (string underlying in optionModels.Select(m => m.StockCode).Concat(optionModels.Count == 0 ? new[] { "" } : new string[0]))
            {
                Dictionary<string, List<CommonOptionInfo>> options = VolatilityData.Options(underlying);
                var dates = new List<string>();
                var strikes = new List<double>();
                foreach (string expiry in VolatilityData.Expiries(options))
                {
                    List<SmileModel> smiles = VolatilityData.StrikeRows(options, expiry, market)
                        .Where(r => r.Call != null && r.Put != null)
                        .Select(r => new SmileModel { StrikePrice = r.Strike.ToString(CultureInfo.InvariantCulture), CallOptionCode = r.Call.OptionCode, PutOptionCode = r.Put.OptionCode })
                        .ToList();
                    if (smiles.Count == 0)
                    {
                        continue;
                    }
                    dates.Add(expiry);
                    allOptionDictionary[underlying + "_" + expiry] = smiles;
                    foreach (double strike in smiles.Select(s => HSWinnerUtils.StringToDouble(s.StrikePrice)))
                    {
                        if (!strikes.Contains(strike))
                        {
                            strikes.Add(strike);
                        }
                    }
                }
                strikes.Sort();
                optionDateDictionary[underlying] = dates;
                allStrikePriceDic[underlying] = strikes;
                allOptionCodeDictionary[underlying] = options.Values.SelectMany(list => list.Select(o => o.option_code)).ToList();
            }
            return new Dictionary<string, object>
            {
                { "TimeModels", timeModels },
                { "OptionModels", optionModels },
                { "optionDateDictionary", optionDateDictionary },
                { "allOptionDictionary", allOptionDictionary },
                { "allStrikePriceDic", allStrikePriceDic },
                { "allOptionCodeDictionary", allOptionCodeDictionary }
            };
        }
    }
}
