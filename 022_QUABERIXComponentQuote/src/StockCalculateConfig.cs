/*
 * Configures one leg of a spread: a quote code, a ratio, an offset value and the price type to
 * use. Properties are stored through ViewModelBase GetValue and SetValue, and equality compares
 * all four.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;

namespace QUABERIX.Component.Quote
{
    [Serializable]
    public class StockCalculateConfig:ViewModelBase
    {
        public StockCalculateConfig()
        {
            // Defaults are ratio 1, offset 0 and last price; StockCodeKey stays null until
            // assigned.
            Ratio = 1; OffsetValue = 0;PriceType = PriceType.LastPrice;
        }

        public QuoteCode StockCodeKey
        {
            get { return GetValue(() => StockCodeKey); }
            set { SetValue(() => StockCodeKey, value); }
        }
        public decimal Ratio
        {
            get { return GetValue(() => Ratio); }
            set { SetValue(() => Ratio, value); }
        }
        public decimal OffsetValue
        {
            get { return GetValue(() => OffsetValue); }
            set { SetValue(() => OffsetValue, value); }
        }
        public PriceType PriceType
        {
            get { return GetValue(() => PriceType); }
            set { SetValue(() => PriceType, value); }
        }
        public override bool Equals(object obj)
        {
            if (obj != null && obj is StockCalculateConfig)
            {
                var slp = obj as StockCalculateConfig;
                // An argument without a StockCodeKey never matches, so such a config is unequal
                // even to itself.
                if (slp.StockCodeKey == null)
                {
                    return false;
                }
                // Decimals compare by value, so a ratio of 1.0 equals 1.00.
                return (slp.StockCodeKey.Equals(this.StockCodeKey)
                    && this.Ratio == slp.Ratio
                    && this.OffsetValue == slp.OffsetValue
                    && this.PriceType == slp.PriceType);
            }
            return false;
        }


    }
}
