/*
 * Turns one QuoteSnapshot into display strings on vm's properties, passing each value through
 * NullAndBlankDispose with its StringTokens key and a price precision chosen from market tests on
 * the product's Mic and MarketCode. Before anything is stored, it compares the new last price with
 * the one already held in vm to raise the price-change reminder and pick the rise direction, and
 * only then writes the new raw values. The rest of the path forks by market. Open funds get fund
 * return periods. Suspended or invalid quotes are blanked. Best-price markets read prices from
 * BestPriceDataGroup entries, and all others read snapshot fields directly, including five depth
 * levels per side. The only await is the market category lookup in the non-fund path, so every vm
 * write after it runs only once that lookup completes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Adapter.Information;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    #region 定时刷新

    public partial class QuaberixQuoteBoard : QUABERIX.Core.ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 填充快照数据到行情面板控件中
        /// </summary>
        /// <param name="product">快照</param>
        /// <returns>任务对象</returns>
        async Task FillQuoteData(QuoteSnapshot product)
        {
            // A null snapshot leaves every vm property exactly as it was; nothing is cleared.
            if (product != null)
            {
                // The reminder fires only when four things hold: it was not cancelled for this
                // call, vm already shows a non-dash last price, the stored numeric last price
                // differs from the new one, and the stored previous close is non-zero. vm still
                // holds the previous tick here, because SetLastPriceValue runs further down.
                if (vm.CancelRemind == false && !IsDashValue(vm.LastPrice) && vm.GetLastPriceValue() != product.LastPrice
                    && vm.GetPreCloseValue() != 0)
                {
                    // Setting false and then true makes IsWorthChanged pass through a
                    // false-to-true transition on every qualifying tick, even when it was already
                    // true, so anything reacting to that change sees each new tick.
                    vm.IsWorthChanged = false;
                    vm.IsWorthChanged = true;
                }
                // CancelRemind suppresses the reminder for a single call only; it is cleared after
                // the check, whether or not it was set.
                vm.CancelRemind = false;
                // 刷新最新价跳动
                if (product.LastPrice > vm.GetLastPriceValue())
                {
                    RefreshBackGroundByBankType(vm, RiseDirection.Up);
                }
                else if (product.LastPrice < vm.GetLastPriceValue())
                {
                    RefreshBackGroundByBankType(vm, RiseDirection.Down);
                }
                else
                {
                    RefreshBackGroundByBankType(vm, RiseDirection.Normal);
                }
                #region 公共部分

                // Precision starts at the market's PricePrecision, or 2 when MarketInfo is null.
                // The checks below then override it in order, so the last matching one wins. A
                // forward FX product with PricePrecision 2 and TickSize 4 ends with TickSize 4. An
                // open fund matched by Mic always ends at 4.
                var priceDecimal = product.MarketInfo == null ? 2 : product.MarketInfo.PricePrecision;

                // isFXCFES is true for bond, FX and money-market CFES Mic codes alike. Later code
                // uses it to keep zero prices visible as numbers instead of the placeholder.
                var isFXCFES = MarketCodeConstant.IsBONDCFES(product.Mic) || MarketCodeConstant.IsFXCFES(product.Mic) || MarketCodeConstant.IsMMCFES(product.Mic);
                if (isFXCFES)
                {
                    //外汇精度是4
                    priceDecimal = 4;
                }
                var isCJFX = MarketCodeConstant.IsCJFX(product.Mic);

                if (MarketCodeConstant.IsFwdForeignExchange(product.MarketCode))
                {
                    priceDecimal = product.TickSize;
                }

                if (MarketCodeConstant.IsOpenFund(product.Mic))
                {
                    priceDecimal = 4;
                }

                // Each text field goes through NullAndBlankDispose with its own token, the whole
                // snapshot and the precision chosen above, and the returned string is assigned to
                // vm.
                vm.MarketCode = NullAndBlankDispose(StringTokens.MARKET_CODE, product, (object)product.MarketCode, priceDecimal);

                vm.ProdCode = NullAndBlankDispose(StringTokens.PROD_CODE, product, (object)product.ProdCode, priceDecimal);

                // When DisplayProdCode is null or empty, the already formatted ProdCode is shown
                // in its place.
                if (!string.IsNullOrEmpty((product.DisplayProdCode)))
                {
                    vm.DisplayProdCode = NullAndBlankDispose(StringTokens.DISPLAY_PRODCODE, product, (object)product.DisplayProdCode, priceDecimal);
                }
                else
                {
                    vm.DisplayProdCode = vm.ProdCode;
                }

                // The lookup uses vm.ProdCode and vm.MarketCode, so it depends on those two being
                // assigned first, just above.
                vm.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(vm.ProdCode, vm.MarketCode, string.Empty);

                vm.Name = NullAndBlankDispose(StringTokens.NAME, product, (object)product.Name, priceDecimal);

                vm.PinYinSpelling = product.PinYinSpelling;

                // Only FX CFES (matched by Mic) takes its previous close from BusinessFinalPrice.
                // A missing DataTime, the value 2147479278 or zero all produce NullDisplayString,
                // and BusinessFinalPrice then mirrors the same string.
                if (MarketCodeConstant.IsFXCFES(product.Mic))
                {
                    vm.PreClose = (product.DataTime == DateTime.MinValue ||
                                      product.BusinessFinalPrice == 2147479278 ||
                                      product.BusinessFinalPrice == 0) ?
                                      NullDisplayString :
                                      NullAndBlankDispose(StringTokens.PRE_CLOSE, product, product.BusinessFinalPrice, priceDecimal);
                    vm.BusinessFinalPrice = vm.PreClose;
                    // SpecialClosePrice skips NullAndBlankDispose and is formatted directly with
                    // QuoteUtil.ToString. Zero and 2147479278 both produce the placeholder.
                    vm.SpecialClosePrice = decimal.Zero == product.SpecialClosePrice || 2147479278 == product.SpecialClosePrice ?
                                               NullDisplayString :
                                               QuoteUtil.ToString(product.SpecialClosePrice, priceDecimal);
                    // BusinessLastClosedate is treated as an eight-digit yyyyMMdd integer and
                    // split into its first four, next two and last two digits, joined by hyphens.
                    // When it is zero there is no else branch, so the previously shown date stays.
                    if (product.BusinessLastClosedate != 0)
                    {
                        var dataTime = product.BusinessLastClosedate.ToString();
                        vm.BusinessLastClosedate =
                            string.Format("{0}-{1}-{2}",
                                dataTime.Substring(0, 4),
                                dataTime.Substring(4, 2),
                                dataTime.Substring(6, 2));
                    }

                    // DataTime equal to DateTime.MinValue counts as no data and shows the
                    // placeholder instead of a timestamp.
                    vm.BusinessTime = product.DataTime == DateTime.MinValue
                        ? NullDisplayString
                        : product.DataTime.ToString("yyyy.MM.dd HH:mm:ss");
                }
                else
                {
                    // Bond and money-market CFES still reach this branch, which is why both isCJFX
                    // and isFXCFES are tested here. For those markets and for CJFX, a zero
                    // previous close is formatted as a number; for all other markets it becomes
                    // NullDisplayString.
                    vm.PreClose = (product.PreClose == 0) && !isCJFX && !isFXCFES ? NullDisplayString : NullAndBlankDispose(StringTokens.PRE_CLOSE, product, (object)product.PreClose, priceDecimal);
                }
                vm.SetLastPriceValue(product.LastPrice);
                vm.SetChangePctValue(product.ChangePct);



                if (MarketCodeConstant.IsOpenFund(product.MarketCode))
                {

                    if (product.FundData != null)
                    {
                        // A zero last price shows the placeholder; any other value is formatted
                        // with the fund precision.
                        var LastPriceSTR = product.LastPrice == 0 ?
                                      NullDisplayString :
                                      NullAndBlankDispose(StringTokens.LAST_PRICE, product, (object)product.LastPrice, priceDecimal);

                        // The change base is derived as last price minus the fund's Change. For
                        // example, 1.2345 minus 0.0100 gives 1.2245. When Change is null, the last
                        // price itself is used as the base.
                        vm.ChangeBasePrice = product.FundData.Change != null ? QuoteUtil.PriceToStr(product.LastPrice - (decimal)product.FundData.Change, priceDecimal) : QuoteUtil.PriceToStr(product.LastPrice, priceDecimal);
                        vm.LastPrice = LastPriceSTR;
                        vm.Change = product.FundData.Change != null
                        ? NullAndBlankDispose(StringTokens.CHG_VAL, product, (decimal)product.FundData.Change, priceDecimal)
                       : NullDisplayString;
                        // Each fund figure is nullable. A null shows NullDisplayString; otherwise
                        // the value is cast to decimal and formatted with its own token.
                        vm.ChangePct = product.FundData.ChangePct != null
                               ? NullAndBlankDispose(StringTokens.CHG_RANGE, product, (decimal)product.FundData.ChangePct, priceDecimal)
                               : NullDisplayString;

                        // The return periods (week, month, three and six months, year, three and
                        // five years, year to date, annualized, since inception) all follow the
                        // same rule: null gives the placeholder, and any other value is formatted
                        // with the shared precision.
                        vm.NearlyAWeek = product.FundData.LastOneWeek != null
                                             ? NullAndBlankDispose(StringTokens.LAST_WEEK,
                                                                   product,
                                                                   (decimal)product.FundData.LastOneWeek,
                                                                   priceDecimal)
                                             : NullDisplayString;
                        vm.NearlyAMonth = product.FundData.LastOneMonth != null
                                              ? NullAndBlankDispose(StringTokens.LAST_MONTH,
                                                                    product,
                                                                    (decimal)product.FundData.LastOneMonth,
                                                                    priceDecimal)
                                              : NullDisplayString;
                        vm.NearlyThreeMonth = product.FundData.LastThreeMonth != null
                                                  ? NullAndBlankDispose(StringTokens.LAST_THREE_MONTH,
                                                                        product,
                                                                        (decimal)product.FundData.LastThreeMonth,
                                                                        priceDecimal)
                                                  : NullDisplayString;
                        vm.NearlySixMonth = product.FundData.LastSixMonth != null
                                                ? NullAndBlankDispose(StringTokens.LAST_SIX_MONTH,
                                                                      product,
                                                                      (decimal)product.FundData.LastSixMonth,
                                                                      priceDecimal)
                                                : NullDisplayString;
                        vm.NearlyAYear = product.FundData.LastOneYear != null
                                             ? NullAndBlankDispose(StringTokens.LAST_YEAR,
                                                                   product,
                                                                   (decimal)product.FundData.LastOneYear,
                                                                   priceDecimal)
                                             : NullDisplayString;

                        vm.NearlyThreeYear = product.FundData.LastThreeYear != null
                                                 ? NullAndBlankDispose(StringTokens.LAST_THREE_YEAR,
                                                                       product,
                                                                       (decimal)product.FundData.LastThreeYear,
                                                                       priceDecimal)
                                                 : NullDisplayString;
                        vm.NearlyFiveYear = product.FundData.LastFiveYear != null
                                                ? NullAndBlankDispose(StringTokens.LAST_FIVE_YEAR,
                                                                      product,
                                                                      (decimal)product.FundData.LastFiveYear,
                                                                      priceDecimal)
                                                : NullDisplayString;
                        vm.YearToDate = product.FundData.SinceThisYear != null
                                            ? NullAndBlankDispose(StringTokens.THIS_YEAR,
                                                                  product,
                                                                  (decimal)product.FundData.SinceThisYear,
                                                                  priceDecimal)
                                            : NullDisplayString;
                        vm.AnnualizedYield = product.FundData.AnnualizedReturn != null
                                                 ? NullAndBlankDispose(StringTokens.ANNUAL_INCOME_VAL,
                                                                       product,
                                                                       (decimal)product.FundData.AnnualizedReturn,
                                                                       priceDecimal)
                                                 : NullDisplayString;
                        vm.SinceEstablish = product.FundData.SinceInception != null
                                                ? NullAndBlankDispose(StringTokens.SINCE_YIELD,
                                                                      product,
                                                                      (decimal)product.FundData.SinceInception,
                                                                      priceDecimal)
                                                : NullDisplayString;
                        vm.PreClose = NullDisplayString;
                    }
                    else
                    {
                        SetLableNull(vm, NullDisplayString, false);
                    }
                }
                else
                {

                    // This await is the only point where the method yields. Every vm assignment in
                    // the non-fund path happens after the config lookup completes.
                    var isBid = await ComponentFieldsConfigOper.Instance.GetMarketCategory(product.ProdCode,
                            product.MarketCode) == MarketCategoryType.BID;

                    // Two separate blanking rules apply. Ordinary markets blank out when the trade
                    // status is Suspension, Market_Suspend or Unknown. CFES, bid-category and CJFX
                    // products ignore trade status and blank only when DataTime is missing or
                    // LastPrice equals 2147479278.
                    if ((!isFXCFES
                         && !isBid
                         && !isCJFX
                         && (product.TradeStatus == TradeStatus.Suspension || product.TradeStatus == TradeStatus.Market_Suspend || product.TradeStatus == TradeStatus.Unknown))
                        ||
                        ((isFXCFES || isBid || isCJFX) && (product.DataTime == DateTime.MinValue || product.LastPrice == 2147479278)))

                    {
                        // In the blanked path only the labels, the alert, the G tag and the ten
                        // depth levels are reset. PE, volumes and the other fields keep their
                        // earlier values unless SetLableNull changes them.
                        SetLableNull(vm, NullDisplayString, true);
                        SetProdAlert(product.SpecialMarker, vm);
                        // The G tag appears only for KSH markets while ShowGrowthSingal is on.
                        // Otherwise it is hidden and its name cleared, so a tag from an earlier
                        // snapshot does not stay visible.
                        if (MarketCodeConstant.IsKSH(product.MarketCode) && ShowGrowthSingal)
                        {
                            SetGTag(product.SpecialMarker, vm);
                        }
                        else
                        {
                            vm.ShowGTag = false;
                            vm.GTagName = string.Empty;
                        }
                        // All five bid and five ask levels, both price and amount, are set to the
                        // placeholder.
                        vm.Buy1Price = NullDisplayString;
                        vm.Buy1Amount = NullDisplayString;
                        vm.Buy2Price = NullDisplayString;
                        vm.Buy2Amount = NullDisplayString;
                        vm.Buy3Price = NullDisplayString;
                        vm.Buy3Amount = NullDisplayString;
                        vm.Buy4Price = NullDisplayString;
                        vm.Buy4Amount = NullDisplayString;
                        vm.Buy5Price = NullDisplayString;
                        vm.Buy5Amount = NullDisplayString;

                        vm.Sell1Price = NullDisplayString;
                        vm.Sell1Amount = NullDisplayString;
                        vm.Sell2Price = NullDisplayString;
                        vm.Sell2Amount = NullDisplayString;
                        vm.Sell3Price = NullDisplayString;
                        vm.Sell3Amount = NullDisplayString;
                        vm.Sell4Price = NullDisplayString;
                        vm.Sell4Amount = NullDisplayString;
                        vm.Sell5Price = NullDisplayString;
                        vm.Sell5Amount = NullDisplayString;
                    }
                    else
                    {
                        // Negative PE, TTM PE and PB are not formatted as numbers; each shows
                        // GlobalConstant.NEGATIVE_VAL instead.
                        if (product.PE < 0)
                        {
                            vm.PE = GlobalConstant.NEGATIVE_VAL;
                        }
                        else
                        {
                            vm.PE = NullAndBlankDispose(StringTokens.PE, product, (object)product.PE, priceDecimal);
                        }
                        if (product.TTMPE < 0)
                        {
                            vm.TTMPE = GlobalConstant.NEGATIVE_VAL;
                        }
                        else
                        {
                            vm.TTMPE = NullAndBlankDispose(StringTokens.PE_TTM, product, (object)product.TTMPE, priceDecimal);
                        }
                        if (product.PB < 0)
                        {
                            vm.PB = GlobalConstant.NEGATIVE_VAL;
                        }
                        else
                        {
                            vm.PB = NullAndBlankDispose(StringTokens.PB, product, (object)product.PB, priceDecimal);
                        }
                        vm.ChangeBasePrice = NullAndBlankDispose(StringTokens.CHG_BASE, product, (object)product.ChangeBasePrice, priceDecimal);
                        vm.MarketValue = NullAndBlankDispose(StringTokens.MARKET_VALUE, product, (object)product.MarketValue, priceDecimal);
                        vm.CirculationValue = NullAndBlankDispose(StringTokens.CIRCULATION_VALUE, product, (object)product.CirculationValue, priceDecimal);
                        vm.CirculationShares = NullAndBlankDispose(StringTokens.CIRCULATION_SHARES, product, (object)product.CirculationShares, priceDecimal);


                        if ((isCJFX || MarketCodeConstant.IsBONDCFES(product.MarketCode) || MarketCodeConstant.IsFwdForeignExchange(product.MarketCode) || MarketCodeConstant.IsMMCFESBuyBack(product.MarketCode)) && product.BestPriceDataGroup != null)
                        {
                            // Forward FX and money-market buyback read entries with BusinessType
                            // 1, and every other market in this branch reads type 2. For example,
                            // a bond CFES product uses type 2.
                            var businessType = ((MarketCodeConstant.IsFwdForeignExchange(product.MarketCode) ||
                                                 MarketCodeConstant.IsMMCFESBuyBack(product.MarketCode)) ?
                                                1 : 2);

                            // List.Find returns the first matching entry, or null when none
                            // matches, so a duplicated BusinessType uses only its first entry.
                            var item = product.BestPriceDataGroup.Find(p =>
                                p.BusinessType == businessType);
                            // An entry whose LastPrice is 2147479278 is treated like a missing
                            // entry, and all seven price fields below become NullDisplayString.
                            if (item != null && item.LastPrice != 2147479278)
                            {
                                vm.LastPrice = NullAndBlankDispose(StringTokens.LAST_PRICE, product, (object)item.LastPrice, priceDecimal);
                                vm.ChangePct = NullAndBlankDispose(StringTokens.CHG_RANGE, product, (object)item.ChangePct, priceDecimal);
                                vm.Change = NullAndBlankDispose(StringTokens.CHG_VAL, product, (object)item.PriceChange, priceDecimal);

                                vm.OpenPrice = NullAndBlankDispose(StringTokens.TODAY_OPEN_PRICE, product,
                                                                   (object)item.OpenPrice, priceDecimal);
                                vm.HighPrice = NullAndBlankDispose(StringTokens.TODAY_HIGH_PRICE, product,
                                                                   (object)item.HighPrice, priceDecimal);
                                vm.LowPrice = NullAndBlankDispose(StringTokens.TODAY_LOW_PRICE, product,
                                                                  (object)item.LowPrice, priceDecimal);
                                vm.PreClose = NullAndBlankDispose(StringTokens.PRE_CLOSE, product, (object)item.BusinessFinalPrice, priceDecimal);
                                vm.ChangeBasePrice = NullAndBlankDispose(StringTokens.CHG_BASE, product, (object)item.BusinessFinalPrice, priceDecimal);
                            }
                            else
                            {
                                vm.LastPrice = NullDisplayString;
                                vm.ChangePct = NullDisplayString;
                                vm.Change = NullDisplayString;
                                vm.OpenPrice = NullDisplayString;
                                vm.HighPrice = NullDisplayString;
                                vm.LowPrice = NullDisplayString;
                                vm.PreClose = NullDisplayString;
                            }

                            // The yield fields read the entry whose BusinessType equals
                            // FTSMARM.点击成交, using the same 2147479278 check as the price entry.
                            var yieldItem1 =
                                product.BestPriceDataGroup.Find(p => p.BusinessType == (int)FTSMARM.点击成交);
                            if (yieldItem1 != null && yieldItem1.LastPrice != 2147479278)
                            {
                                vm.LastYTM = NullAndBlankDispose(StringTokens.LAST_YIELD, product,
                                                                 (object)yieldItem1.LastPrice, priceDecimal);
                                vm.AvgYTM = NullAndBlankDispose(StringTokens.AVERAGE_YIELD, product,
                                                                 (object)yieldItem1.WavgPrice, priceDecimal);
                                // PriceChange is multiplied by 100 before formatting. For example,
                                // a PriceChange of 0.05 is passed on as 5.
                                vm.ChangeBP = NullAndBlankDispose(StringTokens.CHG_BASE_POINT, product,
                                                                  (object)(yieldItem1.PriceChange * 100), priceDecimal);
                                vm.OpenYTM = NullAndBlankDispose(StringTokens.TODAY_OPEN_YIELD, product,
                                                                 (object)yieldItem1.OpenPrice, priceDecimal);
                                vm.HighYTM = NullAndBlankDispose(StringTokens.TODAY_HIGH_YIELD, product,
                                                                 (object)yieldItem1.HighPrice, priceDecimal);
                                vm.LowYTM = NullAndBlankDispose(StringTokens.TODAY_LOW_YIELD, product,
                                                                (object)yieldItem1.LowPrice, priceDecimal);
                                // The previous-close yield comes from LastExtPrice, not from
                                // BusinessFinalPrice as in the price fields.
                                vm.PreCloseYTM = NullAndBlankDispose(StringTokens.PRE_CLOSE_YIELD, product,
                                                                     (object)yieldItem1.LastExtPrice, priceDecimal);
                            }
                            else
                            {
                                vm.LastYTM = NullDisplayString;
                                vm.AvgYTM = NullDisplayString;
                                vm.ChangeBP = NullDisplayString;
                                vm.OpenYTM = NullDisplayString;
                                vm.HighYTM = NullDisplayString;
                                vm.LowYTM = NullDisplayString;
                                vm.PreCloseYTM = NullDisplayString;
                            }
                            // This repeats the 点击成交 lookup without the 2147479278 check, so
                            // BuyYTM1 is formatted from any entry that exists, even when the yield
                            // fields above showed the placeholder.
                            var item1 = product.BestPriceDataGroup.Find(p => p.BusinessType == (int)FTSMARM.点击成交);
                            if (item1 != null)
                            {
                                vm.BuyYTM1 = NullAndBlankDispose(StringTokens.BUY_YIELD1, product,
                                                                 (object)item1.LastPrice, priceDecimal);
                            }
                            else
                            {
                                vm.BuyYTM1 = NullDisplayString;
                            }
                            // SellYTM1 comes from the 询价成交 entry, also without a value check; when
                            // that entry is absent, the placeholder is shown.
                            var item2 = product.BestPriceDataGroup.Find(p => p.BusinessType == (int)FTSMARM.询价成交);
                            if (item2 != null)
                            {
                                vm.SellYTM1 = NullAndBlankDispose(StringTokens.SEll_YIELD1, product,
                                                                  (object)item2.LastPrice, priceDecimal);
                            }
                            else
                            {
                                vm.SellYTM1 = NullDisplayString;
                            }


                            // For bond CFES and money-market buyback, TotalBalance comes from the
                            // price entry whenever one was found, even if its LastPrice was
                            // 2147479278. It is converted with ConvertToChineseUnitNumber rather
                            // than NullAndBlankDispose.
                            if ((MarketCodeConstant.IsBONDCFES(product.MarketCode) || MarketCodeConstant.IsMMCFESBuyBack(product.MarketCode)) && item != null)
                            {
                                vm.TotalBalance = item.TotalBalance == 2147479278 ? NullDisplayString : QUABERIX.Common.WPF.QuoteUtil.ConvertToChineseUnitNumber(item.TotalBalance);
                            }
                            else
                            {
                                vm.TotalBalance = NullAndBlankDispose(StringTokens.TOTAL_BALANCE, product, (object)product.TotalBalance, priceDecimal);
                            }
                            if (isCJFX)
                            {
                                vm.BuyPrice = vm.LastPrice;
                                var item3 = product.BestPriceDataGroup.Find(p => p.BusinessType == (int)FTSMARM.营业部买卖盘);
                                if (item3 != null && (item3.LastPrice != 2147479278))
                                {
                                    vm.SellPrice = NullAndBlankDispose(StringTokens.LAST_PRICE, product, (object)item3.LastPrice, priceDecimal);
                                }
                            }
                        }
                        else
                        {
                            vm.TotalBalance = NullAndBlankDispose(StringTokens.TOTAL_BALANCE, product, (object)product.TotalBalance, priceDecimal);
                            // Zero last, open, high and low prices show the placeholder, except
                            // for CJFX and CFES markets, where zero is formatted as a number.
                            vm.LastPrice = product.LastPrice == 0 && !isCJFX && !isFXCFES ? NullDisplayString : NullAndBlankDispose(StringTokens.LAST_PRICE, product, (object)product.LastPrice, priceDecimal);
                            vm.ChangePct = NullAndBlankDispose(StringTokens.CHG_RANGE, product, (object)product.ChangePct, priceDecimal);
                            vm.Change = NullAndBlankDispose(StringTokens.CHG_VAL, product, (object)product.Change, priceDecimal);

                            vm.OpenPrice = product.OpenPrice == 0 && !isCJFX && !isFXCFES ?
                                        NullDisplayString :
                                        NullAndBlankDispose(StringTokens.TODAY_OPEN_PRICE, product, (object)product.OpenPrice, priceDecimal);
                            vm.HighPrice = product.HighPrice == 0 && !isCJFX && !isFXCFES ?
                                        NullDisplayString :
                                        NullAndBlankDispose(StringTokens.TODAY_HIGH_PRICE, product, (object)product.HighPrice, priceDecimal);
                            vm.LowPrice = product.LowPrice == 0 && !isCJFX && !isFXCFES ?
                                        NullDisplayString :
                                        NullAndBlankDispose(StringTokens.TODAY_LOW_PRICE, product, (object)product.LowPrice, priceDecimal);
                        }
                        vm.Amplitude = NullAndBlankDispose(StringTokens.TODAY_AMPLITUDE_PCT, product, (object)product.Amplitude, priceDecimal);
                        // The five-minute change is always formatted with 2 decimals, whatever
                        // precision the market uses.
                        vm.ChangePctMin5 = NullAndBlankDispose(StringTokens.CHG_RANGE_5MIN, product, (object)product.ChangePctMin5, 2);

                        //外汇行情页面买卖价
                        if (!isCJFX)
                        {
                            // Zero bid or ask prices show the placeholder unless the market is
                            // CFES.
                            vm.BuyPrice = (product.BuyPrice == 0 && !isFXCFES) ? NullDisplayString :
                                NullAndBlankDispose(StringTokens.BUY_PRICE, product, (object)product.BuyPrice, priceDecimal);
                            vm.SellPrice = (product.SellPrice == 0 && !isFXCFES) ? NullDisplayString :
                                NullAndBlankDispose(StringTokens.SELL_PRICE, product, (object)product.SellPrice, priceDecimal);
                        }
                        vm.BuySize = NullAndBlankDispose(StringTokens.BUY_AMOUNT, product, (object)product.BuySize, priceDecimal);
                        vm.SellSize = NullAndBlankDispose(StringTokens.SELL_AMOUNT, product, (object)product.SellSize, priceDecimal);
                        vm.TotalAmount = NullAndBlankDispose(StringTokens.TOTAL_AMOUNT, product, (object)product.TotalAmount, priceDecimal);
                        vm.BusinessCount = NullAndBlankDispose(StringTokens.BUSINESS_COUNT, product, (object)product.BusinessCount, priceDecimal);
                        vm.TurnoverRatio = NullAndBlankDispose(StringTokens.TURNOVER_RATIO, product, (object)product.TurnoverRatio, priceDecimal);
                        vm.VolRatio = NullAndBlankDispose(StringTokens.VOLUME_RATIO, product, (object)product.VolRatio, priceDecimal);
                        vm.EntrustRate = NullAndBlankDispose(StringTokens.ENTRUST_RATIO, product, (object)product.EntrustRate, priceDecimal);
                        // Zero limit-up and limit-down prices show the placeholder in every
                        // market.
                        vm.UpPrice = product.UpPrice == 0 ?
                            NullDisplayString :
                            NullAndBlankDispose(StringTokens.UP_PRICE, product,
                                (object)product.UpPrice, priceDecimal);
                        vm.DownPrice = product.DownPrice == 0 ?
                            NullDisplayString :
                            NullAndBlankDispose(StringTokens.DOWN_PRICE, product,
                                (object)product.DownPrice, priceDecimal);
                        vm.EntrustDiff = NullAndBlankDispose(StringTokens.ENTRUST_DIFF, product, (object)product.EntrustDiff, priceDecimal);
                        vm.CurrentAmount = NullAndBlankDispose(StringTokens.CURRENT_AMOUNT, product, (object)product.CurrentAmount, priceDecimal);
                        vm.InAmount = NullAndBlankDispose(StringTokens.IN_AMOUNT, product, (object)product.InAmount, priceDecimal);
                        vm.OutAmount = NullAndBlankDispose(StringTokens.OUT_AMOUNT, product, (object)product.OutAmount, priceDecimal);

                        vm.BusinessAmountAfterMarket = NullAndBlankDispose(StringTokens.BUSINESS_AMOUNT_AFTER, product, (object)product.BusinessAmountAfterMarket, priceDecimal);
                        vm.BusinessBalanceAfterMarket = NullAndBlankDispose(StringTokens.BUSINESS_BALANCE_AFTER, product, (object)product.BusinessBalanceAfterMarket, priceDecimal);
                        // Rise and fall counts bypass NullAndBlankDispose and are shown as plain
                        // integers, so a zero count appears as "0".
                        vm.RiseCount = product.RiseCount.ToString();
                        vm.FallCount = product.FallCount.ToString();
                        vm.TotalShares = NullAndBlankDispose(StringTokens.TOTAL_SHARES, product, (object)product.TotalShares, priceDecimal);
                        vm.W52HighPrice = NullAndBlankDispose(StringTokens.WEEK_52_HIGH, product, (object)product.W52HighPrice, priceDecimal);
                        vm.W52LowPrice = NullAndBlankDispose(StringTokens.WEEK_52_LOW, product, (object)product.W52LowPrice, priceDecimal);
                        vm.WAvgPrice = product.WAvgPrice == 0 && !isCJFX && !isFXCFES ? NullDisplayString : NullAndBlankDispose(StringTokens.AVG_PRICE, product, (object)product.WAvgPrice, priceDecimal);
                        vm.EndTradeDate = NullAndBlankDispose(StringTokens.END_DATE, product, (object)product.EndTradeDate, priceDecimal);
                        // The alert and G tag are set with the same rules as in the blanked path,
                        // so both paths leave them consistent.
                        SetProdAlert(product.SpecialMarker, vm);
                        if (MarketCodeConstant.IsKSH(product.MarketCode) && ShowGrowthSingal)
                        {
                            SetGTag(product.SpecialMarker, vm);
                        }
                        else
                        {
                            vm.ShowGTag = false;
                            vm.GTagName = string.Empty;
                        }
                        vm.EPS = NullAndBlankDispose(StringTokens.EPS, product, (object)product.EPS, priceDecimal);
                        vm.BPS = NullAndBlankDispose(StringTokens.BPS, product, (object)product.BPS, priceDecimal);
                        vm.IOPV = NullAndBlankDispose(StringTokens.IOPV, product, (object)product.IOPV, priceDecimal);
                        // ETF products show their IOPV string in the national debt ratio field
                        // instead of NationDebetRatio.
                        vm.NationDebetRatio = MarketCodeConstant.IsETFData(product.MarketCode)
                               ? vm.IOPV
                               : NullAndBlankDispose(StringTokens.NATIONAL_DEBT_RATIO, product, (object)product.NationDebetRatio, priceDecimal);

                        if (product.BidInfos != null && product.BidInfos.Count > 0)
                        {
                            // Bids are sorted high to low so level 1 is the best bid. The lists
                            // are not truncated; with more than 5 entries only the first five
                            // levels are shown.
                            var bidList = product.BidInfos.OrderByDescending(p => p.Price).ToList();
                            // Level k is filled only when at least k bids exist; otherwise it
                            // shows the placeholder. For example, with three bids, levels 4 and 5
                            // become NullDisplayString. When BidInfos is null or empty, this whole
                            // block is skipped and the bid levels keep their previous values.
                            if (bidList.Count >= 1)
                            {
                                vm.Buy1Price = NullAndBlankDispose(StringTokens.BUY1_PRICE, product, (object)bidList[0].Price, priceDecimal);
                                vm.Buy1Amount = NullAndBlankDispose(StringTokens.BUY1_AMOUNT, product, (object)bidList[0].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Buy1Price = NullDisplayString;
                                vm.Buy1Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 2)
                            {
                                vm.Buy2Price = NullAndBlankDispose(StringTokens.BUY2_PRICE, product, (object)bidList[1].Price, priceDecimal);
                                vm.Buy2Amount = NullAndBlankDispose(StringTokens.BUY2_AMOUNT, product, (object)bidList[1].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Buy2Price = NullDisplayString;
                                vm.Buy2Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 3)
                            {
                                vm.Buy3Price = NullAndBlankDispose(StringTokens.BUY3_PRICE, product, (object)bidList[2].Price, priceDecimal);
                                vm.Buy3Amount = NullAndBlankDispose(StringTokens.BUY3_AMOUNT, product, (object)bidList[2].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Buy3Price = NullDisplayString;
                                vm.Buy3Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 4)
                            {
                                vm.Buy4Price = NullAndBlankDispose(StringTokens.BUY4_PRICE, product, (object)bidList[3].Price, priceDecimal);
                                vm.Buy4Amount = NullAndBlankDispose(StringTokens.BUY4_AMOUNT, product, (object)bidList[3].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Buy4Price = NullDisplayString;
                                vm.Buy4Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 5)
                            {
                                vm.Buy5Price = NullAndBlankDispose(StringTokens.BUY5_PRICE, product, (object)bidList[4].Price, priceDecimal);
                                vm.Buy5Amount = NullAndBlankDispose(StringTokens.BUY5_AMOUNT, product, (object)bidList[4].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Buy5Price = NullDisplayString;
                                vm.Buy5Amount = NullDisplayString;
                            }
                        }

                        if (product.OfferInfos != null && product.OfferInfos.Count > 0)
                        {
                            // Offers are sorted ascending, so level 1 is the lowest ask. For
                            // example, asks of 10.03, 10.01 and 10.02 put 10.01 at Sell1. A null
                            // or empty OfferInfos leaves the ask levels unchanged.
                            var bidList = product.OfferInfos.OrderBy(p => p.Price).ToList();
                            if (bidList.Count >= 1)
                            {
                                vm.Sell1Price = NullAndBlankDispose(StringTokens.SELL1_PRICE, product, (object)bidList[0].Price, priceDecimal);
                                vm.Sell1Amount = NullAndBlankDispose(StringTokens.SELL1_AMOUNT, product, (object)bidList[0].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Sell1Price = NullDisplayString;
                                vm.Sell1Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 2)
                            {
                                vm.Sell2Price = NullAndBlankDispose(StringTokens.SELL2_PRICE, product, (object)bidList[1].Price, priceDecimal);
                                vm.Sell2Amount = NullAndBlankDispose(StringTokens.SELL2_AMOUNT, product, (object)bidList[1].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Sell2Price = NullDisplayString;
                                vm.Sell2Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 3)
                            {
                                vm.Sell3Price = NullAndBlankDispose(StringTokens.SELL3_PRICE, product, (object)bidList[2].Price, priceDecimal);
                                vm.Sell3Amount = NullAndBlankDispose(StringTokens.SELL3_AMOUNT, product, (object)bidList[2].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Sell3Price = NullDisplayString;
                                vm.Sell3Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 4)
                            {
                                vm.Sell4Price = NullAndBlankDispose(StringTokens.SELL4_PRICE, product, (object)bidList[3].Price, priceDecimal);
                                vm.Sell4Amount = NullAndBlankDispose(StringTokens.SELL4_AMOUNT, product, (object)bidList[3].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Sell4Price = NullDisplayString;
                                vm.Sell4Amount = NullDisplayString;
                            }
                            if (bidList.Count >= 5)
                            {
                                vm.Sell5Price = NullAndBlankDispose(StringTokens.SELL5_PRICE, product, (object)bidList[4].Price, priceDecimal);
                                vm.Sell5Amount = NullAndBlankDispose(StringTokens.SELL5_AMOUNT, product, (object)bidList[4].Amount, priceDecimal);
                            }
                            else
                            {
                                vm.Sell5Price = NullDisplayString;
                                vm.Sell5Amount = NullDisplayString;
                            }
                        }
                        // Only the first rise leader is shown. An empty list sets the name, code
                        // and market code to the placeholder.
                        var riseStock = product.RiseFallLeaders.RiseLeaders.FirstOrDefault();
                        if (riseStock != null)
                        {
                            vm.RiseFirstName = riseStock.Name;
                            vm.RiseFirstProdCode = riseStock.ProdCode;
                            vm.RiseFirstMarketCode = riseStock.MarketCode;
                        }
                        else
                        {
                            vm.RiseFirstName = NullDisplayString;
                            vm.RiseFirstProdCode = NullDisplayString;
                            vm.RiseFirstMarketCode = NullDisplayString;
                        }
                        #region 股指期货
                        // Zero settlement and pre-settlement prices show the placeholder instead
                        // of a formatted zero.
                        vm.SettlementPrice = product.SettlementPrice == 0 ? NullDisplayString : NullAndBlankDispose(StringTokens.SETTLEMENT_PRICE, product, (object)product.SettlementPrice, priceDecimal);
                        vm.PreSettlementPrice = product.PreSettlementPrice == 0 ? NullDisplayString : NullAndBlankDispose(StringTokens.PRE_SETTLEMENT_PRICE, product, (object)product.PreSettlementPrice, priceDecimal);
                        vm.CurrentAmount = NullAndBlankDispose(StringTokens.CURRENT_AMOUNT, product, (object)product.CurrentAmount, priceDecimal);
                        vm.Position = NullAndBlankDispose(StringTokens.POSITION, product, (object)product.Position, priceDecimal);
                        // AmountDelta is formatted with 0 decimals, independent of the price
                        // precision.
                        vm.AmountDelta = NullAndBlankDispose(StringTokens.AMOUNT_DELTA, product, (object)product.AmountDelta, 0);
                        // Speculation is TotalAmount divided by Position, formatted with 2
                        // decimals. For example, 6000 over 1500 gives 4. A zero Position skips the
                        // division, and the previous Speculation value stays.
                        if (product.Position != 0)
                        {
                            vm.Speculation = NullAndBlankDispose(StringTokens.SPECULATION, product, (object)(product.TotalAmount / product.Position), 2);
                        }
                        if (product.MarketDate != 0)
                        {
                            DateTime tempTime;
                            // MarketDate is parsed as yyyyMMdd with the current culture and
                            // redisplayed as yyyy.MM.dd. A zero or unparsable value leaves
                            // vm.MarketDate unchanged.
                            if (DateTime.TryParseExact(product.MarketDate.ToString(),
                                                      "yyyyMMdd",
                                                      null,
                                                      System.Globalization.DateTimeStyles.None,
                                                      out tempTime))
                            {
                                vm.MarketDate = tempTime.ToString("yyyy.MM.dd");
                            }

                        }
                        // A zero year-start close shows the placeholder, while the year change
                        // percentage is always formatted.
                        vm.YearPreClosePrice = product.YearPreClosePrice == 0 ? NullDisplayString : NullAndBlankDispose(StringTokens.YEAR_PRE_CLOSE_PRICE, product, (object)product.YearPreClosePrice, priceDecimal);
                        vm.YearChangePct = NullAndBlankDispose(StringTokens.YEAR_CHANGE_PCT, product, (object)product.YearChangePct, priceDecimal);

                        #endregion

                    }
                }

                #endregion

            }
        }
    }

    #endregion
}
