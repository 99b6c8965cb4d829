/*
 * Holds one display row of quote data for a security; StockOptionViewModel.InitStockOptionModels
 * creates each row and UpdateSecTickData refreshes it on each tick. Prices are kept as display
 * strings: three decimals, or "--" when the source value formats to zero. Beside them are double
 * differences from the previous close and bool flags that mark which prices changed on the latest
 * tick. Most properties go through the base class's SetValue and GetValue. StockCode, StockName,
 * OpeningPrice, ClosePrice and ExchangeType are plain auto-properties.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using QUABERIX.Component.Quote;
using System.Windows.Threading;

namespace StockAssociated
{
    /// <summary>
    /// One instance per entry of the market snapshot dictionary; ticks change its properties in
    /// place rather than replacing the row.
    /// </summary>
    public class StockOptionModel : ViewModelBase
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { set; get; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { set; get; }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public string LastPriceRange
        {
            // Formatted to two decimals from riseAndFallRange, unlike the three-decimal prices;
            // becomes "--" whenever LastPrice is "--".
            set { SetValue(() => LastPriceRange, value); }
            get { return GetValue(() => LastPriceRange); }
        }
        /// <summary>
        /// 最新价
        /// </summary>
        public string LastPrice
        {
            // UpdateSecTickData compares this stored text with the newly formatted price to decide
            // whether the price changed. A stored "--" never equals the incoming "0.000", so while
            // the price stays at zero that branch runs again on every tick and rewrites "--".
            set { SetValue(() => LastPrice, value); }
            get { return GetValue(() => LastPrice); }
        }
        /// <summary>
        /// 涨跌额
        /// </summary>
        public string LastPriceRisingValue
        {
            // Three decimals from riseAndFallValue, or "--" together with LastPrice.
            set { SetValue(() => LastPriceRisingValue, value); }
            get { return GetValue(() => LastPriceRisingValue); }
        }
        /// <summary>
        /// 买一价
        /// </summary>
        public string BuyPrice
        {
            // Taken from buy_price1, the first buy level; "--" when it formats to "0.000".
            set { SetValue(() => BuyPrice, value); }
            get { return GetValue(() => BuyPrice); }
        }
        /// <summary>
        /// 卖一价
        /// </summary>
        public string SalePrice
        {
            // Taken from sale_price1, the first sell level; "--" when it formats to "0.000".
            set { SetValue(() => SalePrice, value); }
            get { return GetValue(() => SalePrice); }
        }
        /// <summary>
        /// 成交量(手)
        /// </summary>
        public int BusinessAmount
        {
            // Filled with int.Parse of business_amount on creation and on every tick, whether or
            // not any price changed.
            set { SetValue(() => BusinessAmount, value); }
            get { return GetValue(() => BusinessAmount); }
        }
        /// <summary>
        /// 现量
        /// </summary>
        public int CurrentBusinessAmount
        {
            // InitStockOptionModels sets this to 0, and UpdateSecTickData does not assign it.
            set { SetValue(() => CurrentBusinessAmount, value); }
            get { return GetValue(() => CurrentBusinessAmount); }
        }
        /// <summary>
        /// 涨速
        /// </summary>
        public string RisingSpeed
        {
            // RisingSpeed and the other columns set to "" on creation (PerChangedHands, PERatios,
            // Amplitudes, VolumeRatios, MainInflow, CapitalFlow, AppointRatios, InsideDish,
            // OutsideDish, InternalAndExternalRatios) have no assignment in UpdateSecTickData.
            set { SetValue(() => RisingSpeed, value); }
            get { return GetValue(() => RisingSpeed); }
        }
        /// <summary>
        /// 换手
        /// </summary>
        public string PerChangedHands
        {
            set { SetValue(() => PerChangedHands, value); }
            get { return GetValue(() => PerChangedHands); }
        }
        /// <summary>
        /// 开盘价
        /// </summary>
        public string OpeningPrice { set; get; }
        /// <summary>
        /// 昨收价
        /// </summary>
        public string ClosePrice { set; get; }
        /// <summary>
        /// 最高价
        /// </summary>
        public string HighPrice
        {
            // Formatted like LastPrice from high_price. A change sets HighPriceFlag, even when the
            // new value is "--".
            set { SetValue(() => HighPrice, value); }
            get { return GetValue(() => HighPrice); }
        }
        /// <summary>
        /// 最低价
        /// </summary>
        public string LowPrice
        {
            // Formatted like LastPrice from low_price. A change sets LowPriceFlag, even when the
            // new value is "--".
            set { SetValue(() => LowPrice, value); }
            get { return GetValue(() => LowPrice); }
        }
        /// <summary>
        /// 市盈率
        /// </summary>
        public string PERatios
        {
            set { SetValue(() => PERatios, value); }
            get { return GetValue(() => PERatios); }
        }
        /// <summary>
        /// 成交额
        /// </summary>
        public string BusinessBalance
        {
            // Copied as-is from business_balance, with no number formatting.
            set { SetValue(() => BusinessBalance, value); }
            get { return GetValue(() => BusinessBalance); }
        }
        /// <summary>
        /// 振幅
        /// </summary>
        public string Amplitudes
        {
            set { SetValue(() => Amplitudes, value); }
            get { return GetValue(() => Amplitudes); }
        }
        /// <summary>
        /// 量比
        /// </summary>
        public string VolumeRatios
        {
            set { SetValue(() => VolumeRatios, value); }
            get { return GetValue(() => VolumeRatios); }
        }
        /// <summary>
        /// 主流入
        /// </summary>
        public string MainInflow
        {
            set { SetValue(() => MainInflow, value); }
            get { return GetValue(() => MainInflow); }
        }
        /// <summary>
        /// 资金流
        /// </summary>
        public string CapitalFlow
        {
            set { SetValue(() => CapitalFlow, value); }
            get { return GetValue(() => CapitalFlow); }
        }
        /// <summary>
        /// 委比
        /// </summary>
        public string AppointRatios
        {
            set { SetValue(() => AppointRatios, value); }
            get { return GetValue(() => AppointRatios); }
        }
        /// <summary>
        /// 内盘
        /// </summary>
        public string InsideDish
        {
            set { SetValue(() => InsideDish, value); }
            get { return GetValue(() => InsideDish); }
        }
        /// <summary>
        /// 外盘
        /// </summary>
        public string OutsideDish
        {
            set { SetValue(() => OutsideDish, value); }
            get { return GetValue(() => OutsideDish); }
        }
        /// <summary>
        /// 内外比
        /// </summary>
        public string InternalAndExternalRatios
        {
            set { SetValue(() => InternalAndExternalRatios, value); }
            get { return GetValue(() => InternalAndExternalRatios); }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNumber
        {
            // 1-based position of the row's key in the snapshot's key list. For example, the third
            // key gets 3.
            set { SetValue(() => SerialNumber, value); }
            get { return GetValue(() => SerialNumber); }
        }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { set; get; }

        /// <summary>
        /// 最新价和昨收价的差值
        /// </summary>
        public double LastPriceDiffWithClosePrice
        {
            // Raw double last_price minus close_price, not rounded. For example, 10.5 and 10.2
            // give about 0.3, and the sign shows rise or fall. It is 0 when the last price formats
            // to "0.000".
            set { SetValue(() => LastPriceDiffWithClosePrice, value); }
            get { return GetValue(() => LastPriceDiffWithClosePrice); }
        }
        /// <summary>
        /// 买价和昨收价的差值
        /// </summary>
        public double BuyPriceDiffWithClosePrice
        {
            // Same rule as LastPriceDiffWithClosePrice, using buy_price1; 0 when the buy price is
            // zero.
            set { SetValue(() => BuyPriceDiffWithClosePrice, value); }
            get { return GetValue(() => BuyPriceDiffWithClosePrice); }
        }
        /// <summary>
        /// 卖价和昨收价的差值
        /// </summary>
        public double SalePriceDiffWithClosePrice
        {
            // Same rule, using sale_price1; 0 when the sell price is zero.
            set { SetValue(() => SalePriceDiffWithClosePrice, value); }
            get { return GetValue(() => SalePriceDiffWithClosePrice); }
        }
        /// <summary>
        /// 最高价和昨收价的差值
        /// </summary>
        public double HighPriceDiffWithClosePrice
        {
            // Same rule, using high_price; 0 when the high price is zero.
            set { SetValue(() => HighPriceDiffWithClosePrice, value); }
            get { return GetValue(() => HighPriceDiffWithClosePrice); }
        }
        /// <summary>
        /// 最低价和昨收价的差值
        /// </summary>
        public double LowPriceDiffWithClosePrice
        {
            // Same rule, using low_price; 0 when the low price is zero.
            set { SetValue(() => LowPriceDiffWithClosePrice, value); }
            get { return GetValue(() => LowPriceDiffWithClosePrice); }
        }
        /// <summary>
        /// 最新价的涨跌状态
        /// </summary>
        public bool LastPriceFlag
        {
            // True only after a tick where the formatted last price changed to a non-zero value
            // and the current time falls inside a trading window. Any other tick resets it to
            // false, and new rows start false.
            set { SetValue(() => LastPriceFlag, value); }
            get { return GetValue(() => LastPriceFlag); }
        }
        /// <summary>
        /// 买价的涨跌状态
        /// </summary>
        public bool BuyPriceFlag
        {
            // Follows the same rule as LastPriceFlag, applied to the buy price.
            set { SetValue(() => BuyPriceFlag, value); }
            get { return GetValue(() => BuyPriceFlag); }
        }
        /// <summary>
        /// 卖价的涨跌状态
        /// </summary>
        public bool SalePriceFlag
        {
            // Follows the same rule as LastPriceFlag, applied to the sell price.
            set { SetValue(() => SalePriceFlag, value); }
            get { return GetValue(() => SalePriceFlag); }
        }
        /// <summary>
        /// 最高价的涨跌状态
        /// </summary>
        public bool HighPriceFlag
        {
            // True after any change of the formatted high price, including a change to "--". The
            // trading-window check does not clear it; only an unchanged tick resets it.
            set { SetValue(() => HighPriceFlag, value); }
            get { return GetValue(() => HighPriceFlag); }
        }
        /// <summary>
        /// 最低价的涨跌状态
        /// </summary>
        public bool LowPriceFlag
        {
            // Set the same way as HighPriceFlag, for the low price.
            set { SetValue(() => LowPriceFlag, value); }
            get { return GetValue(() => LowPriceFlag); }
        }
    }
}
