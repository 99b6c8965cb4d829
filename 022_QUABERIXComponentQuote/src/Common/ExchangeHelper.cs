/*
 * Finds which configured currency a quote code trades in and turns a pair of currencies into an
 * exchange rate, either the latest snapshot price or a series of daily K-lines. Initialize loads
 * the currency list from component configuration; until it runs, every lookup yields the unknown
 * currency and the rate methods return 1 or null. Both rate methods build a ".FI" product from the
 * two abbreviations, pick the FRSH market when either side is CNY and FSRX otherwise, and query
 * the quote adapter on a worker thread. When that finds nothing, they retry with the pair reversed
 * and invert the prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote.Common
{
    public class ExchangeHelper
    {
        /// <summary>
        /// Sentinel returned when no configured currency matches; either rate method stops early
        /// when it sees it.
        /// </summary>
        public const string UnknowCurrency = "NONE";
        public const string CNYCurrency = "CNY";

        public const string FXCFES_FRSH = "FXCFES.FRSH";
        public const string FXCFES_FSRX = "FXCFES.FSRX";

        /// <summary>
        /// When a snapshot's last price equals this value, its business final price is used
        /// instead.
        /// </summary>
        public const int InvalidPriceValue = 2147479278;

        private List<Currency> currencies = new List<Currency>();

        public async void Initialize()
        {
            // A missing configuration entry leaves an empty list, so lookups return the unknown
            // currency rather than throwing.
            currencies = QuaberixContext.ConfigurationManager.GetConfigurationProvider<ComponentConfigurationType>().GetConfig<List<Currency>>("汇率") ?? new List<Currency>();
        }

        #region 商品汇率标识查询

        /// <summary>
        /// 获取商品交易的币种的简写
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public string GetCurrencyAbbr(QuoteCode product)
        {
            var prodCode = product.Mic;
            var marketCode = product.MarketCode;
            var abbr = UnknowCurrency;

            // A market-code match wins and stops the scan, while a Mic match only records the
            // abbreviation and keeps scanning. A later Mic match therefore overwrites it, and any
            // later market-code match replaces it. Example: if USD lists the Mic and HKD lists the
            // market code, the result is HKD.
            foreach (var currency in currencies)
            {
                if (currency.Contains(marketCode))
                {
                    abbr = currency.Abbr;
                    break;
                }
                else if (currency.Contains(prodCode))
                {
                    abbr = currency.Abbr;
                }
            }

            return abbr;
        }
        #endregion
        
        /// <summary>
        /// 获取product1到product2的当前汇率
        /// </summary>
        /// <param name="product1"></param>
        /// <param name="product2"></param>
        /// <returns></returns>
        public async Task<decimal> GetLastExchangeRate(QuoteCode product1, QuoteCode product2)
        {
            var currency1 = GetCurrencyAbbr(product1);
            var currency2 = GetCurrencyAbbr(product2);

            if (currency1 == UnknowCurrency || currency2 == UnknowCurrency)
            {
                return 1.0m;
            }

            string marketCode;
            if (currency1 == CNYCurrency || currency2 == CNYCurrency)
            {
                marketCode = FXCFES_FRSH;
            }
            else
            {
                marketCode = FXCFES_FSRX;
            }

            QuoteSnapshot q = null;
            var isInvert = false;
            try
            {
                var prodCode = $"{currency1}{currency2}.FI";
                var snapshot = await Task.Run(new Func<QuoteSnapshot>(() =>
                    QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode)));
                // A zero last price counts as no quote, so the reversed pair is tried, and
                // whatever that call returns is used.
                if (snapshot != null && snapshot.LastPrice != new decimal())
                {
                    q = snapshot;
                }
                else
                {
                    prodCode = $"{currency2}{currency1}.FI";
                    snapshot = await Task.Run(new Func<QuoteSnapshot>(() =>
                        QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode)));
                    q = snapshot;
                    isInvert = true;
                }
            }
            catch
            {
                // 这种情况比效罕见，因此服务器上可以考虑禁止引用QuoteAdapter.DLL
            }

            // An adapter failure leaves q null, so the method returns a neutral rate of 1.
            if (q == null)
            {
                return 1.0m;
            }
            else
            {
                decimal rate = q.LastPrice;
                if (rate == InvalidPriceValue) rate = q.BusinessFinalPrice;
                if (rate == new decimal())
                {
                    return 1;
                }
                else if (isInvert)
                {
                    // The reversed pair quotes currency2 in currency1, so the reciprocal restores
                    // the requested direction: a quoted 0.125 becomes 8.
                    rate = 1 / rate;
                }
                return rate;
            }

        }

        /// <summary>
        ///  获取product1到product2的日K线汇率
        /// </summary>
        /// <param name="product1"></param>
        /// <param name="product2"></param>
        /// <returns></returns>
        public async Task<List<KLineInfo>> GetExchangeRateByOffset(QuoteCode product1, QuoteCode product2,
            int date = 0,
            int count = 1000)
        {
            var currency1 = GetCurrencyAbbr(product1);
            var currency2 = GetCurrencyAbbr(product2);

            if (currency1 == UnknowCurrency || currency2 == UnknowCurrency)
            {
                return null;
            }

            string marketCode;
            if (currency1 == CNYCurrency || currency2 == CNYCurrency)
            {
                marketCode = FXCFES_FRSH;
            }
            else
            {
                marketCode = FXCFES_FSRX;
            }

            IList<KLineInfo> kLines = null;
            var isInvert = false;
            try
            {
                var prodCode = $"{currency1}{currency2}.FI";
                var k = await Task.Run(() => QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode,
                    KLinePeriod.Day, date, -1, count));
                kLines = k;
                // A null or empty series triggers the reversed pair; if that second call throws,
                // the first null or empty result is returned without inversion.
                if (kLines == null || kLines.Count == 0)
                {
                    prodCode = $"{currency2}{currency1}.FI";
                    k = await Task.Run(() => QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode,
                        KLinePeriod.Day, date, -1, count));
                    kLines = k;
                    isInvert = true;
                }
            }
            catch
            {
                // 这种情况比效罕见，因此服务器上可以考虑禁止引用QuoteAdapter.DLL
            }

            if (isInvert && kLines != null)
            {
                foreach (var e in kLines)
                {
                    e.PreClosePrice = e.PreClosePrice != 0 ? 1 / e.PreClosePrice : e.PreClosePrice;
                    var high = e.HighPrice;
                    // Reciprocals reverse order, so the new high comes from the old low and the
                    // new low from the old high: high 8 and low 4 become high 0.25 and low 0.125.
                    // Zero prices stay zero.
                    e.HighPrice = e.LowPrice != 0 ? 1 / e.LowPrice : e.LowPrice;
                    e.LowPrice = high != 0 ? 1 / high : high;
                    e.OpenPrice = e.OpenPrice != 0 ? 1 / e.OpenPrice : e.OpenPrice;
                    e.ClosePrice = e.ClosePrice != 0 ? 1 / e.ClosePrice : e.ClosePrice;
                    e.SettlePrice = e.SettlePrice != 0 ? 1 / e.SettlePrice : e.SettlePrice;
                }
            }

            // Returns a new list over the same entries, inverted in place when needed, or null
            // when nothing was fetched.
            return kLines?.ToList();
        }
    }
}
