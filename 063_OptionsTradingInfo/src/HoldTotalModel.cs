/*
 * Holds one aggregated position row covering market, contract, side, quantities, prices, margin,
 * Greeks, exercise date and days remaining. Every field except ExchangeType goes through the
 * inherited GetValue and SetValue helpers with a lambda naming its own property. Most values are
 * strings stored as given; only ExerciseDateInt and RemainDate are ints. Some pairs hold the same
 * fact in two forms or close meanings, such as ExerciseDate and ExerciseDateInt, or EnableAmount
 * and AvailableAmount. Nothing here keeps them in step, so whoever fills a row must set both.
 */
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace OptionsTradingInfo
{
    public class HoldTotalModel : ViewModelBase
    {
        /// <summary>
        /// ExchangeType is an auto-property beside the displayed MarketName. Assigning it bypasses
        /// SetValue, so it is best set before the row is used.
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 市场
        /// </summary>
        public string MarketName
        {
            get { return GetValue<string>(() => MarketName); }
            set { SetValue<string>(() => MarketName, value); }
        }
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get { return GetValue<string>(() => OptionCode); }
            set { SetValue<string>(() => OptionCode, value); }
        }
        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName
        {
            get { return GetValue<string>(() => OptionName); }
            set { SetValue<string>(() => OptionName, value); }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string OptionType
        {
            get { return GetValue<string>(() => OptionType); }
            set { SetValue<string>(() => OptionType, value); }
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public string BuyOrSale
        {
            get { return GetValue<string>(() => BuyOrSale); }
            set { SetValue<string>(() => BuyOrSale, value); }
        }

        /// <summary>
        /// 备兑开仓标记
        /// </summary>
        public string CoveredProperty
        {
            get { return GetValue<string>(() => CoveredProperty); }
            set { SetValue<string>(() => CoveredProperty, value); }
        }
        /// <summary>
        /// 今仓
        /// </summary>
        public string HoldAmount
        {
            // HoldAmount, EnableAmount and AvailableAmount are three independent strings, and none
            // is derived from another here.
            get { return GetValue<string>(() => HoldAmount); }
            set { SetValue<string>(() => HoldAmount, value); }
        }
        /// <summary>
        /// 可用
        /// </summary>
        public string EnableAmount
        {
            get { return GetValue<string>(() => EnableAmount); }
            set { SetValue<string>(() => EnableAmount, value); }
        }
        public string AvailableAmount
        {
            get { return GetValue<string>(() => AvailableAmount); }
            set { SetValue<string>(() => AvailableAmount, value); }
        }
        /// <summary>
        /// 开仓均价
        /// </summary>
        public string OpenAveragePrice
        {
            get { return GetValue<string>(() => OpenAveragePrice); }
            set { SetValue<string>(() => OpenAveragePrice, value); }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public string LastPrice
        {
            get { return GetValue<string>(() => LastPrice); }
            set { SetValue<string>(() => LastPrice, value); }
        }
        /// <summary>
        /// 市值
        /// </summary>
        public string MarketValue
        {
            // MarketValue and EstimateFloatingProfitAndLoss are stored as assigned, not worked out
            // from LastPrice and OpenAveragePrice. After a price update the caller has to set them
            // again.
            get { return GetValue<string>(() => MarketValue); }
            set { SetValue<string>(() => MarketValue, value); }
        }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public string EstimateFloatingProfitAndLoss
        {
            get { return GetValue<string>(() => EstimateFloatingProfitAndLoss); }
            set { SetValue<string>(() => EstimateFloatingProfitAndLoss, value); }
        }
        /// <summary>
        /// 保证金
        /// </summary>
        public string Margin
        {
            get { return GetValue<string>(() => Margin); }
            set { SetValue<string>(() => Margin, value); }
        }
        /// <summary>
        /// 投保标记
        /// </summary>
        public string HoldType
        {
            get { return GetValue<string>(() => HoldType); }
            set { SetValue<string>(() => HoldType, value); }
        }
        /// <summary>
        /// delta
        /// </summary>
        public string Delta
        {
            // The Greeks from here on are kept as text, so sorting or summing them across rows
            // needs parsing first. As a string sort, "10" comes before "9".
            get { return GetValue<string>(() => Delta); }
            set { SetValue<string>(() => Delta, value); }

        }
        /// <summary>
        /// 伽马
        /// </summary>
        public string Gamma
        {
            get { return GetValue<string>(() => Gamma); }
            set { SetValue<string>(() => Gamma, value); }

        }
        /// <summary>
        /// 利率
        /// </summary>
        public string Rho
        {
            get { return GetValue<string>(() => Rho); }
            set { SetValue<string>(() => Rho, value); }

        }
        /// <summary>
        /// 时间价值
        /// </summary>
        public string Theta
        {
            get { return GetValue<string>(() => Theta); }
            set { SetValue<string>(() => Theta, value); }

        }
        /// <summary>
        /// 波动
        /// </summary>
        public string Vega
        {
            get { return GetValue<string>(() => Vega); }
            set { SetValue<string>(() => Vega, value); }

        }

        /// <summary>
        ///  权利金
        /// </summary>
        public string TimeValue
        {
            // TimeValue is stored independently of the other price fields and is not calculated
            // here.
            get { return GetValue<string>(() => TimeValue); }
            set { SetValue<string>(() => TimeValue, value); }

        }
        /// <summary>
        /// 行权日
        /// </summary>
        public string ExerciseDate
        {
            get { return GetValue<string>(() => ExerciseDate); }
            set { SetValue<string>(() => ExerciseDate, value); }

        }
        /// <summary>
        /// 行权日 - int
        /// </summary>
        public int ExerciseDateInt
        {
            // ExerciseDateInt is the int counterpart of ExerciseDate. The class does not parse one
            // from the other, so both must be assigned.
            get { return GetValue<int>(() => ExerciseDateInt); }
            set { SetValue<int>(() => ExerciseDateInt, value); }

        }
        /// <summary>
        /// 剩余天数
        /// </summary>
        public int RemainDate
        {
            // RemainDate is not derived from ExerciseDateInt. It keeps whatever count was last
            // set, so it does not change as days pass unless a caller updates it.
            get { return GetValue<int>(() => RemainDate); }
            set { SetValue<int>(() => RemainDate, value); }

        }
        /// <summary>
        /// 行权价
        /// </summary>
        public string ExerciseValue
        {
            get { return GetValue<string>(() => ExerciseValue); }
            set { SetValue<string>(() => ExerciseValue, value); }

        }
        /// <summary>
        /// 层息
        /// </summary>
        public string NewPrice
        {
            // NewPrice is a separate field from LastPrice, and setting one leaves the other
            // unchanged.
            get { return GetValue<string>(() => NewPrice); }
            set { SetValue<string>(() => NewPrice, value); }

        }

        public string StockCode
        {
            // StockCode sits beside OptionCode as a separate string and is not derived from the
            // contract here.
            get { return GetValue<string>(() => StockCode); }
            set { SetValue<string>(() => StockCode, value); }
        }
    }
}
