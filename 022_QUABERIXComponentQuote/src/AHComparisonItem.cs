/*
 * Holds the data for one row that compares an A-share listing with its H-share counterpart. The
 * row shares an index, a name and a premium rate. Each side then has its own product code, market
 * code, individual-stock flag, price, change percent, balance, volume ratio and two RiseDirection
 * states. Every property except AMarketCode and HMarketCode stores its value through the
 * ViewModelBase GetValue/SetValue pair, keyed by an expression that names the property. The two
 * market codes are plain auto-properties, so they live in their own backing fields and not in that
 * shared storage.
 */
using System;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteAHComparison adds blank instances of this row to ProductDetail when the
    /// viewport grows and removes them from the end when it shrinks, so a row object can be reused
    /// for different products.
    /// </summary>
    public class AHComparisonItem : ViewModelBase
    {
        /// <summary>
        /// Index is kept as a string, not a number, so the bound display shows whatever text the
        /// caller sets.
        /// </summary>
        public string Index
        {
            get { return GetValue<string>(() => Index); }
            set { SetValue(() => Index, value); }
        }

        public string ProdName
        {
            get { return GetValue<string>(() => ProdName); }
            set { SetValue(() => ProdName, value); }
        }

        /// <summary>
        /// PremiumRate is the row-level figure and is separate from the per-side ABalance and
        /// HBalance values.
        /// </summary>
        public string PremiumRate
        {
            get { return GetValue<string>(() => PremiumRate); }
            set { SetValue(() => PremiumRate, value); }
        }

        #region A股

        /// <summary>
        /// A品种代码
        /// </summary>
        public string AProdCode
        {
            // AProdCode and AMarketCode are the pair copied into a QuoteCode when the A-side
            // subscriptions are rebuilt, so both must identify the product the row currently
            // shows.
            get { return GetValue<string>(() => AProdCode); }
            set { SetValue(() => AProdCode, value); }
        }

        /// <summary>
        /// A市场代码
        /// </summary>
        public string AMarketCode { get; set; }

        /// <summary>
        /// A是否是个股
        /// </summary>
        public bool AIsIndividualStock
        {
            // Flags whether the A-side product is an individual stock. It goes through SetValue
            // like the displayed values, unlike AMarketCode.
            get { return GetValue<bool>(() => AIsIndividualStock); }
            set { SetValue(() => AIsIndividualStock, value); }
        }
        
        /// <summary>
        /// A股 现价
        /// </summary>
        public string APrice
        {
            // Prices, percentages and ratios are stored as already formatted strings, so the row
            // does no numeric formatting or parsing itself.
            get { return GetValue<string>(() => APrice); }
            set { SetValue(() => APrice, value); }
        }

        /// <summary>
        /// A股 涨跌幅
        /// </summary>
        public string AChangePct 
        {
            get { return GetValue<string>(() => AChangePct); }
            set { SetValue(() => AChangePct, value); }
        }

        /// <summary>
        /// A股 溢价率
        /// </summary>
        public string ABalance
        {
            get { return GetValue<string>(() => ABalance); }
            set { SetValue(() => ABalance, value); }
        }

        /// <summary>
        /// A股 量比
        /// </summary>
        public string AVolRatio
        {
            get { return GetValue<string>(() => AVolRatio); }
            set { SetValue(() => AVolRatio, value); }
        }

        /// <summary>
        /// A股 价格升跌变化
        /// </summary>
        public RiseDirection AState
        {
            // AState and AVolRatioState record the RiseDirection of the A-side price and volume
            // ratio separately, so each can show its own rise or fall.
            get { return GetValue<RiseDirection>(() => AState); }
            set { SetValue(() => AState, value); }
        }

        /// <summary>
        /// A股 量比升跌变化
        /// </summary>
        public RiseDirection AVolRatioState
        {
            get { return GetValue<RiseDirection>(() => AVolRatioState); }
            set { SetValue(() => AVolRatioState, value); }
        }
        #endregion


        #region H股

        /// <summary>
        /// H品种代码
        /// </summary>
        public string HProdCode
        {
            // HProdCode pairs with HMarketCode to form the H-side QuoteCode used when the H-side
            // subscriptions are rebuilt.
            get { return GetValue<string>(() => HProdCode); }
            set { SetValue(() => HProdCode, value); }
        }
        /// <summary>
        /// H市场代码
        /// </summary>
        public string HMarketCode { get; set; }

        /// <summary>
        /// H是否是个股
        /// </summary>
        public bool HIsIndividualStock
        {
            get { return GetValue<bool>(() => HIsIndividualStock); }
            set { SetValue(() => HIsIndividualStock, value); }
        }

        /// <summary>
        /// H股 现价
        /// </summary>
        public string HPrice
        {
            get { return GetValue<string>(() => HPrice); }
            set { SetValue(() => HPrice, value); }
        }

        /// <summary>
        /// H股 涨跌幅
        /// </summary>
        public string HChangePct
        {
            get { return GetValue<string>(() => HChangePct); }
            set { SetValue(() => HChangePct, value); }
        }

        /// <summary>
        /// H股 溢价率
        /// </summary>
        public string HBalance
        {
            get { return GetValue<string>(() => HBalance); }
            set { SetValue(() => HBalance, value); }
        }

        /// <summary>
        /// H股 量比
        /// </summary>
        public string HVolRatio
        {
            get { return GetValue<string>(() => HVolRatio); }
            set { SetValue(() => HVolRatio, value); }
        }
        /// <summary>
        /// H股 价格升跌变化
        /// </summary>
        public RiseDirection HState
        {
            // HState and HVolRatioState mirror the A-side direction properties for the H listing.
            get { return GetValue<RiseDirection>(() => HState); }
            set { SetValue(() => HState, value); }
        }

        /// <summary>
        /// H股 量比升跌变化
        /// </summary>
        public RiseDirection HVolRatioState
        {
            get { return GetValue<RiseDirection>(() => HVolRatioState); }
            set { SetValue(() => HVolRatioState, value); }
        }
        #endregion
    }
}
