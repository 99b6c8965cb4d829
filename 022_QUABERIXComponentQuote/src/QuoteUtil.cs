/*
 * Static helpers for the quote component. They reduce raw market codes to a few groups ("HS",
 * "HK", "US", "RMB", "EU", "D") and map those groups to MarketType. They read a numeric marker
 * string as bit flags that drive the status signals and tooltip text. They forward subscribe and
 * unsubscribe requests for a FrameworkElement to QuaberixContext.QuoteAdapter, mostly on
 * thread-pool tasks, and format decimal, int and long values as price text or with Chinese unit
 * suffixes. The shared state is QuaberixContext.Config, whose feature flags change how codes are
 * reduced, and the adapter behind the subscription wrappers.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public static partial class QuoteUtil
    {
        /// <summary>
        /// This field is public and not readonly, so any caller can reassign it, and readers get
        /// whatever value was written last.
        /// </summary>
        public static string TRADE_SECTION_GRP = "tradeSectionGrp";

        /// <summary>
        /// Reduces a raw market code to one group code. The steps run in a fixed order:
        /// feature-flag substring checks, then cutting at the underscore, then an "HK" substring
        /// check, then the alias table, then the futures fallback. Any code the table does not list
        /// is returned unchanged after the underscore cut.
        /// </summary>
        public static string SimplifyHqTypeCode(string marketCode)
        {
            // A null or empty code is returned as it is, so callers get null back for null.
            if (string.IsNullOrEmpty(marketCode))
            {
                return marketCode;
            }

            // These substring tests look at the whole code, including any part after an
            // underscore, and they run before the cut. The "EU" test runs first. With SupportBonds
            // on, any code that contains a "D", such as "DL" or "DLE", becomes "D" instead of the
            // "HS" the table below would give.
            if (QuaberixContext.Config.SupportFund && marketCode.Contains("EU"))
            {
                return "EU";
            }
            if (QuaberixContext.Config.SupportBonds && marketCode.Contains("D"))
            {
                return "D";
            }

            // The cut happens only when the underscore is after the first character. For example,
            // "SH_1" becomes "SH", but "_SH" is kept whole.
            if (marketCode.IndexOf("_") > 0)
            {
                marketCode = marketCode.Substring(0, marketCode.IndexOf("_"));
            }

            // This test catches any code that still contains "HK" after the cut, such as "HKE",
            // before the switch runs.
            if (marketCode.Contains("HK"))
            {
                return "HK";
            }
            // Aliases are mapped to a group, for example "NAS" to "US" and "SZE" to "HS". Any
            // value that is not listed, such as "XYZ", leaves the switch unchanged.
            switch (marketCode)
            {
                case "SH":
                case "SSE":
                case "CFF":
                    marketCode = "HS";
                    break;
                case "SZ":
                case "SZE":
                    marketCode = "HS";
                    break;
                case "HK":
                case "HKE":
                case "YTS":
                    marketCode = "HK";
                    break;
                case "US":
                case "USE":
                case "NYSE":
                case "NYME":
                case "NAS":
                case "NSE":
                case "AMS":
                    marketCode = "US";
                    break;
                case "ZN":
                case "ZZE":
                    marketCode = "HS";
                    break;
                case "DL":
                case "DLE":
                    marketCode = "HS";
                    break;
                case "SQ":
                case "SQE":
                    marketCode = "HS";
                    break;
                case "PE":
                case "PBCE":
                case "HXE":
                case "CFE":
                    marketCode = "RMB";
                    break;
            }

            // With futures support off, the "RMB" group becomes "HS". For example, "CFE" goes to
            // "RMB" and then to "HS".
            if (!QuaberixContext.Config.SupportFutures && marketCode.Equals("RMB"))
            {
                return "HS";
            }

            return marketCode;
        }

        /// <summary>
        /// Reduces the key's MarketCode first, so the config flags apply. For example, "SZ_A"
        /// becomes "SZ", then "HS", then MarketType.HS.
        /// </summary>
        public static MarketType GetMarketType(this QuoteCode stockKey)
        {
            return GetMarketType(SimplifyHqTypeCode(stockKey.MarketCode));
        }

        /// <summary>
        /// Expects a code that has already been reduced. "SZ" is also accepted as HS, for callers
        /// that pass an unreduced Shenzhen code.
        /// </summary>
        public static MarketType GetMarketType(string simplifyMarketCode)
        {
            if (simplifyMarketCode.Equals("HS") || simplifyMarketCode.Equals("SZ"))
            {
                return MarketType.HS;
            }
            else if (simplifyMarketCode.Equals("HK"))
            {
                return MarketType.HK;
            }
            else if (simplifyMarketCode.Equals("US"))
            {
                return MarketType.US;
            }
            else if (simplifyMarketCode.Equals("RMB"))
            {
                return MarketType.QH;
            }
            else if (simplifyMarketCode.Equals("EU"))
            {
                return MarketType.EU;
            }
            else if (simplifyMarketCode.Equals("D"))
            {
                return MarketType.D;
            }

            // Any unmatched code maps to HS, so a code left unchanged by SimplifyHqTypeCode, such
            // as "XYZ", is treated as HS.
            return MarketType.HS;
        }

        /// <summary>
        /// The marker is a decimal integer read as bit flags. All outputs are reset first, so a
        /// null or non-numeric marker leaves both signals false and the tooltip empty.
        /// </summary>
        public static void SetRTMark(string specialMarker, out bool showRSignal, out bool showTSignal, out string TTagToolTip)
        {
            showTSignal = false;
            showRSignal = false;
            TTagToolTip = string.Empty;

            string separated = "\n";
            if (specialMarker == null)
            {
                return;
            }

            long key = 0;

            // If the parse fails, the defaults set above are kept.
            if (long.TryParse(specialMarker, out key))
            {
                // The R signal needs both bit values 4 and 8. For example, a key of 4 alone shows
                // nothing.
                if ((key & 4) != 0 && (key & 8) != 0)
                {
                    showRSignal = true;
                }
                if ((key & 16) != 0)
                {
                    showTSignal = true;
                    // The first two texts end with a newline, and the last two start with one. The
                    // Trim at the end removes the newlines at either end only.
                    TTagToolTip = TTagToolTip + "盘中临停\n";
                }
                if ((key & 16777216) != 0)
                {
                    showTSignal = true;
                    TTagToolTip = TTagToolTip + "停牌\n";
                }
                if ((key & 32) != 0 || (key & (1 << 20)) != 0)
                {
                    showTSignal = true;
                    TTagToolTip = TTagToolTip + separated + "全天停牌";
                }
                if ((key & (1 << 22)) != 0)
                {
                    showTSignal = true;
                    TTagToolTip = TTagToolTip + separated + "合约交易暂停";
                }

                // Worked case: key 44 (4 + 8 + 32) sets R and T, and the tooltip "\n" + "全天停牌" is
                // trimmed to "全天停牌".
                TTagToolTip = TTagToolTip.Trim(separated.ToCharArray());
            }
        }

        /// <summary>
        /// Reads the same kind of numeric marker as SetRTMark, but for the G signal. A null or
        /// unparseable marker leaves the signal false and the name empty.
        /// </summary>
        public static void SetGMark(string specialMarker, out bool showGSignal, out string showGSignalName)
        {
            showGSignal = false;
            showGSignalName = string.Empty;

            if (specialMarker == null)
            {
                return;
            }

            long key = 0;

            if (long.TryParse(specialMarker, out key))
            {
                if ((key & (1 << 18)) != 0)
                {
                    showGSignal = true;
                    showGSignalName = "融资融券标的";
                }
                // When bits 18 and 19 are both set, this assignment overwrites the name set above,
                // so the bit-19 name wins.
                if ((key & (1 << 19)) != 0)
                {
                    showGSignal = true;
                    showGSignalName = "港股通标的";
                }
            }
        }

        /// <summary>
        /// Returns true for any element, including null, and never reads its argument.
        /// </summary>
        private static Boolean CheckisMainGrid(FrameworkElement a)
        {
            return true;
        }

        #region 订阅行情扩展方法

        /// <summary>
        /// 订阅沪港深行情
        /// </summary>
        /// <param name="stockCode">股票代码，品种代码如"X_CWBI_I"或"X_CWBI_I"</param>
        /// <param name="marketCode">市场代码，HS、HK、US、QH、EU</param>
        public static void SubscribeQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            // Empty codes are ignored, and no adapter call is made.
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            // The subscription runs on a thread-pool task, and no task is returned, so the caller
            // cannot wait for the adapter call or see whether it failed. Passing
            // TaskScheduler.Default keeps the work off whatever scheduler is current, such as the
            // UI thread's.
            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.Subscribe(stockCode, marketCode, element, QUABERIX.Common.Models.SubscribeType.Add);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 订阅沪港深行情
        /// </summary>
        /// <param name="stockCode">股票代码，品种代码如"X_CWBI_I"或"X_CWBI_I"</param>
        /// <param name="marketCode">市场代码，HS、HK、US、QH、EU</param>
        public static void SyncSubscribeQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }
            // This runs on the caller's thread and returns only after the adapter returns. Use it
            // when later code depends on the subscription being in place.
            QuaberixContext.QuoteAdapter.Subscribe(stockCode, marketCode, element, QUABERIX.Common.Models.SubscribeType.Add);
        }

        /// <summary>
        /// 订阅期权现货行情
        /// </summary>
        /// <param name="stockCode">股票代码，品种代码如"X_CWBI_I"或"X_CWBI_I"</param>
        /// <param name="marketCode">市场代码，HS、HK、US、QH、EU</param>
        public static void SubscribeOptionIndexQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.SubscribeOptionIndex(stockCode, marketCode, element, QUABERIX.Common.Models.SubscribeType.Add);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 订阅沪港深行情
        /// </summary>
        /// <param name="proKeys">行情Key列表，包含股票代码、市场代码</param>
        public static void SubscribeQuote(this FrameworkElement element, IList<QuoteCode> proKeys)
        {
            // The list overloads do not check for null or empty lists. The list reference is
            // handed to the background task, so changing the list before the task runs may change
            // what gets subscribed.
            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.Subscribe(proKeys, element, QUABERIX.Common.Models.SubscribeType.Add);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 订阅组合行情，包括<i>确实生效的缓存Key</i>和<proKeys>预期会影响到的缓存Key</proKeys>
        /// </summary>
        /// <param name="element"></param>
        /// <param name="cacheKeys">确实生效的缓存Key</param>
        /// <param name="proKeys">预期会影响到的缓存Key</param>
        public static void SubscribeGroupQuote(this FrameworkElement element, IList<QuoteCode> cacheKeys, IList<QuoteCode> proKeys)
        {
            // Both key lists go to the adapter in a single SubscribeGroup call with
            // SubscribeType.Add.
            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.SubscribeGroup(cacheKeys, proKeys, element, QUABERIX.Common.Models.SubscribeType.Add);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 取消订阅沪港深行情
        /// </summary>
        /// <param name="stockCode">股票代码</param>
        /// <param name="marketCode">市场代码</param>
        public static System.Threading.Tasks.Task UnSubscribeQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            // For empty codes, an already completed task is returned, so callers can await either
            // way.
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode))
            {
                return Task.Delay(0);
            }

            // Subscribe and unsubscribe calls run as separate pool tasks, with no order between
            // them. Awaiting this task is the way to know the removal has finished before the
            // element subscribes again.
            return Task.Run(() =>
            {
                QuaberixContext.QuoteAdapter.Subscribe(stockCode, marketCode, element, QUABERIX.Common.Models.SubscribeType.Remove);
            });
        }

        /// <summary>
        /// 取消订阅期权现货行情
        /// </summary>
        /// <param name="stockCode">股票代码</param>
        /// <param name="marketCode">市场代码</param>
        public static void UnSubscribeOptionIndexQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.SubscribeOptionIndex(stockCode, marketCode, element, QUABERIX.Common.Models.SubscribeType.Remove);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 取消订阅沪港深行情
        /// </summary>
        /// <param name="proKeys">行情Key列表，包含股票代码、市场代码</param>
        public static Task UnSubscribeQuote(this FrameworkElement element, IList<QuoteCode> proKeys)
        {
            return Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.Subscribe(proKeys, element, QUABERIX.Common.Models.SubscribeType.Remove);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public static Task UnSubscribeQuoteAsync(this FrameworkElement element, IList<QuoteCode> proKeys)
        {
            // A null or empty list returns a completed task, and no adapter call is made.
            if (proKeys == null || proKeys.Count <= 0)
            {
                return Task.Delay(0);
            }
            return Task.Run(() =>
            {
                QuaberixContext.QuoteAdapter.Subscribe(proKeys, element, QUABERIX.Common.Models.SubscribeType.Remove);
            });
        }

        /// <summary>
        /// 取消订阅组合行情，包括<i>确实生效的缓存Key</i>和<proKeys>预期会影响到的缓存Key</proKeys>
        /// </summary>
        /// <param name="element"></param>
        /// <param name="cacheKeys">确实生效的缓存Key</param>
        /// <param name="proKeys">预期会影响到的缓存Key</param>
        public static void UnSubscribeGroupQuote(this FrameworkElement element, IList<QuoteCode> cacheKeys, IList<QuoteCode> proKeys)
        {
            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.SubscribeGroup(cacheKeys, proKeys, element, QUABERIX.Common.Models.SubscribeType.Remove);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }
        #endregion 订阅行情扩展方法

        /// <summary>
        /// 价格显示（根据价格精度设置自动保留小数，若数据不变，则返回原数据）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">价格精度</param>
        /// <returns></returns>
        public static string PriceToStr(this decimal data, int precision)
        {
            // -1 means no fixed precision. The decimal's own scale is kept, so 1.50m gives "1.50".
            // Otherwise a fixed-point format is used, so 3.14159m with precision 2 gives "3.14".
            if (precision == -1)
            {
                return data.ToString();
            }

            return data.ToString("f" + precision);
        }

        /// <summary>
        /// 价格显示（根据价格精度设置自动保留小数）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">价格精度</param>
        /// <returns></returns>
        public static string PriceToStrWithPrefix(this decimal data, int precision)
        {
            // Only values above zero get a "+". Negative values get "-" from the formatting, and
            // zero gets no sign. For example, 1.5m with precision 2 gives "+1.50".
            return (data > 0 ? "+" : "") + PriceToStr(data, precision);
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this decimal data)
        {
            // The tier is chosen by the absolute value, but the signed value is divided, so
            // negative values keep their "-". For example, -123456789m gives "-1.23亿".
            decimal absData = Math.Abs(data);

            // The top tier still divides by 10^8, so 10^12 gives "10000.00亿". The "00.00" format
            // in the next tier gives the same text as "f2", because the quotient there is always
            // at least 100.
            if (absData >= 1000m * 10000 * 10000)
            {
                return Math.Round(data / (10000 * 10000), 2, MidpointRounding.AwayFromZero).ToString("f2") + "亿";
            }
            if (absData >= 100m * 10000 * 10000)
            {
                return Math.Round(data / (10000 * 10000), 2, MidpointRounding.AwayFromZero).ToString("00.00") + "亿";
            }
            if (absData >= 10000 * 10000)
            {
                return Math.Round(data / (10000 * 10000), 2, MidpointRounding.AwayFromZero).ToString("f2") + "亿";
            }
            if (absData >= 1000 * 10000)
            {
                return Math.Round(data / (10000), 2, MidpointRounding.AwayFromZero).ToString("f2") + "万";
            }
            if (absData >= 100 * 10000)
            {
                return Math.Round(data / (10000), 2, MidpointRounding.AwayFromZero).ToString("00.00") + "万";
            }
            if (absData >= 10000)
            {
                return Math.Round(data / (10000), 2, MidpointRounding.AwayFromZero).ToString("f2") + "万";
            }

            // Below 10,000 the value is rounded to a whole number but printed with two decimals.
            // For example, 1234.5m gives "1235.00".
            return Math.Round(data, 0, MidpointRounding.AwayFromZero).ToString("f2");
        }

        /// <summary>
        /// 将数值转换成中文数值单位，小于1万显示整数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nullDisplay">为0时的显示数值</param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this decimal data, string nullDisplay)
        {
            // Only an exact zero is replaced by nullDisplay. Every other value goes through the
            // unit tiers above.
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ConvertToChineseUnitNumber();
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ConvertToChineseFixedUnitNumber(decimal data, int selfPrecision)
        {
            // The comparisons are strict and use the signed value, so exactly 10,000 and every
            // negative value fall through to the plain format. For example, 250000000m gives
            // "2.50亿", and -50000m with selfPrecision 2 gives "-50000.00".
            if (data > 10000m * 10000 * 10000)
            {
                return string.Format("{0:f2}{1}", data / (10000 * 10000) / 10000, "万亿");
            }
            if (data > 10000 * 10000)
            {
                return string.Format("{0:f2}{1}", data / (10000 * 10000), "亿");
            }
            if (data > 10000)
            {
                return string.Format("{0:f2}{1}", data / (10000), "万");
            }

            // Values up to 10,000 are shown with selfPrecision decimals and no unit.
            return data.ToString("f" + selfPrecision);
        }

        /// <summary>
        /// int为0时的指定显示数值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">显示精度(小数点后)</param>
        /// <param name="nullDisplay"></param>
        /// <returns></returns>
        public static string ToString(this int data, string precision, string nullDisplay)
        {
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ToString(precision);
        }

        /// <summary>
        /// int为0时的指定显示数值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">显示精度(小数点后)</param>
        /// <param name="nullDisplay"></param>
        /// <returns></returns>
        public static string ToString(this int data, int precision, string nullDisplay)
        {
            // data.ToString(precision) with an int argument binds to the ToString(this int, int)
            // extension below. That extension rounds and then uses fixed-point format, so 5 with
            // precision 2 gives "5.00".
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ToString(precision);
        }

        /// <summary>
        /// decimal为0时的指定显示数值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">显示精度(小数点后)</param>
        /// <param name="nullDisplay"></param>
        /// <returns></returns>
        public static string ToString(this decimal data, string precision, string nullDisplay)
        {
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ToString(precision);
        }

        /// <summary>
        /// decimal为0时的指定显示数值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">显示精度(小数点后)</param>
        /// <param name="nullDisplay"></param>
        /// <returns></returns>
        public static string ToString(this decimal data, int precision, string nullDisplay)
        {
            // This binds to the ToString(this decimal, int) extension below, which rounds
            // midpoints away from zero before formatting.
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ToString(precision);
        }

        /// <summary>
        /// 按照有效数字保留
        /// 1. 整数部分：已经带有validNum位（含）则忽略小数
        /// 2. 小数部分：整数位为0，多余的0部分不计算，其后有validNum位（缺位用0补充）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="validNum">有效数字</param>
        /// <returns></returns>
        public static string KeepToValidNumbers(this decimal data, int validNum, int precision = -1)
        {
            // For zero with a precision, the decimals are capped at validNum - 1. For example,
            // validNum 4 and precision 2 give "0.00".
            if (data == 0.0m)
            {
                if (precision != -1)
                {
                    return data.ToString("f" + Math.Min(validNum - 1, precision));
                }
                return data.ToString();
            }
            int validPosition = validNum;
            if ((data > 1m) || (data < -1m))
            {
                // For a magnitude above 1, this computes the decimals left after the integer
                // digits. For example, 123.456 with validNum 4 gives log10 ≈ 2.09, truncated to 2,
                // so 4 - 2 - 1 = 1.
                validPosition = validNum - (int)Math.Log10(Math.Abs(data.ToDouble())) - 1;
            }
            else
            {
                // For a magnitude up to 1, the leading zeros after the point are added. For
                // example, 0.00123 with validNum 3 gives 1/0.00123 ≈ 813, log10 ≈ 2.91, truncated
                // to 2, so 3 + 2 = 5 decimals.
                validPosition = validNum + (int)Math.Log10(1 / Math.Abs(data.ToDouble()));
            }

            // When the integer digits already use up validNum or more, the value is rounded to a
            // whole number. For example, 123456.7 with validNum 4 gives 4 - 5 - 1 = -2, so the
            // result is "123457".
            if (validPosition <= 0)
            {
                return Math.Round(data, 0).ToString();
            }
            // When a precision is given, the value is formatted to that precision first, and the
            // cut below is applied to that text. Math.Min keeps short texts such as "12" whole.
            string strDoubleNumber = precision == -1?data.ToString():data.ToString("f" + precision);
            // For a magnitude below 1, the cut covers the leading "0" and validPosition decimals,
            // so "0.00123" is kept at 7 characters. Otherwise it covers validNum digits. The +1 or
            // +2 below adds room for the point and the sign.
            int cutLength = (data > -1m && data < 1m) ? validPosition + 1 : validNum;

            if (data < 0)
            {
                // The result is cut from the text, not rounded. The allowance is validNum digits
                // (for a magnitude below 1, the leading "0" and validPosition decimals) plus one
                // for the point, plus one more for a negative value's "-". For example,
                // 123.456 with validNum 4 gives "123.4".
                return strDoubleNumber.Substring(0, Math.Min(strDoubleNumber.Length, cutLength + 2));
            }
            return strDoubleNumber.Substring(0, Math.Min(strDoubleNumber.Length, cutLength + 1));
        }

        public static string PriceToStrWithPrefix(this long data, int precision)
        {
            return (data > 0 ? "+" : "") + PriceToStr(data, precision);
        }

        public static string ConvertToChineseUnitNumber(this long data)
        {
            long absData = Math.Abs(data);
            // The first factor is cast to long before multiplying, so the product, such as 10^11,
            // is computed as a long and does not overflow an int.
            if (absData >= (long)(1000 * 10000) * (10000))
            {
                return String.Format("{0:00.00}", data / (decimal)(10000 * 10000)) + "亿";
            }
            if (absData >= (long)(100 * 10000) * (10000))
            {
                return String.Format("{0:00.00}", data / (decimal)(10000 * 10000)) + "亿";
            }
            if (absData >= (long)10000 * (10000))
            {
                return String.Format("{0:f2}", data / (decimal)(10000 * 10000)) + "亿";
            }
            if (absData >= (long)1000 * (10000))
            {
                return String.Format("{0:00.00}", data / (decimal)(10000)) + "万";
            }
            if (absData >= (long)100 * (10000))
            {
                return String.Format("{0:00.00}", data / (decimal)(10000)) + "万";
            }
            if (absData >= (long)10000)
            {
                return String.Format("{0:f2}", data / (decimal)(10000)) + "万";
            }

            // Below 10,000 the long is printed with two zero decimals. For example, 1234 gives
            // "1234.00". Each tier above divides as a decimal, so the "00.00" and "f2" formats
            // round the quotient.
            return data.ToString("f2");
        }

        /// <summary>
        /// 将数值转换成中文数值单位，小于1万显示整数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nullDisplay">为0时的显示数值</param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this long data, string nullDisplay)
        {
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ConvertToChineseUnitNumber();
        }

        /// <summary>
        /// 价格显示（根据价格精度设置自动保留小数，若数据不变，则返回原数据）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="precision">价格精度</param>
        /// <returns></returns>
        public static string PriceToStr(this long data, int precision)
        {
            if (precision == -1)
            {
                return data.ToString();
            }
            return data.ToString("f" + precision);
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this long data, int selfPrecision)
        {
            // The unit is chosen by the length of the whole-number text, and that text includes
            // any "-". For example, 100000 is "100000", length 6, so it is shown as "10.00万" at
            // selfPrecision 2.
            string strLong = data.ToString();
            // This builds a custom format string from zero, for example "0.00" for selfPrecision 2
            // or "0" for selfPrecision 0. The rounded values below then show exactly that many
            // decimals.
            string strFormat = string.Format("{0:f" + selfPrecision + "}", 0);
            if (strLong.Length > 12) // 万亿
            {
                // The first division is an integer division of the long, so anything below 10^8 is
                // dropped before the decimal division. For example, 1234567890123456 becomes
                // 12345678, then 1234.5678, shown as "1234.57万亿" at selfPrecision 2.
                return Math.Round(data / 100000000 / (decimal)10000, selfPrecision, MidpointRounding.AwayFromZero).ToString(strFormat) + "万亿";
            }
            if (strLong.Length > 8)
            {
                return Math.Round(data / (decimal)10000 / (decimal)10000, selfPrecision, MidpointRounding.AwayFromZero).ToString(strFormat) + "亿";
            }
            if (strLong.Length > 5)
            {
                return Math.Round(data / (decimal)10000, selfPrecision, MidpointRounding.AwayFromZero).ToString(strFormat) + "万";
            }

            return data.ToString("f2");
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="selfPrecision"></param>
        /// <param name="nullDisplay">为0时的指定显示数值</param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this long data, int selfPrecision, string nullDisplay)
        {
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ConvertToChineseUnitNumber(selfPrecision);
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="selfPrecision"></param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this decimal data, int selfPrecision)
        {
            // With -1, or with a magnitude of 10,000 or more, the call goes to the unit tiers,
            // which always use two decimals and ignore selfPrecision. Only smaller values use
            // selfPrecision, so 12.345m with selfPrecision 1 gives "12.3".
            if (selfPrecision == -1)
            {
                return data.ConvertToChineseUnitNumber();
            }

            if (Math.Abs(data) >= 10000)
            {
                return data.ConvertToChineseUnitNumber();
            }

            return data.ToString("f" + selfPrecision);
        }

        /// <summary>
        /// 将数值转换成中文数值单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="selfPrecision"></param>
        /// <param name="nullDisplay">为0时的指定显示数值</param>
        /// <returns></returns>
        public static string ConvertToChineseUnitNumber(this decimal data, int selfPrecision, string nullDisplay)
        {
            if (data == 0)
            {
                return nullDisplay;
            }

            return data.ConvertToChineseUnitNumber(selfPrecision);
        }

        public static string ToString(this decimal data, int selfPrecision)
        {
            // Rounding first fixes the midpoint rule before formatting. For example, 2.345m with
            // selfPrecision 2 rounds to 2.35 and gives "2.35".
            return Math.Round(data, selfPrecision, MidpointRounding.AwayFromZero).ToString("f" + selfPrecision);
        }

        public static string ToString(this int data, int selfPrecision)
        {
            return Math.Round((decimal)data, selfPrecision, MidpointRounding.AwayFromZero).ToString("f" + selfPrecision);
        }

        public static string ToString(this long data, int selfPrecision)
        {
            return Math.Round((decimal)data, selfPrecision, MidpointRounding.AwayFromZero).ToString("f" + selfPrecision);
        }

        /// <summary>
        /// Returns 0, 1 or 2 by comparing the trade price with the previous quotes first and then
        /// with the current quotes. For example, with a previous bid of 10.00 and offer of 10.02, a
        /// price of 10.01, and a current bid of 10.00 and offer of 10.03, the result is 2.
        /// </summary>
        public static int GetTurnoverDirection(decimal currPrice, decimal prevBidPrice, decimal prevOfferPrice, decimal currBidPrice, decimal currOfferPrice)
        {
            var updn = 0;
            // The previous quotes are used only when they differ. A price at or below the previous
            // bid gives 0, and a price at or above the previous offer gives 1.
            if (prevBidPrice != prevOfferPrice)
            {
                // A price strictly between the previous quotes falls through to the current
                // quotes. At or below the current bid it gives 0, below the current offer it gives
                // 2, and otherwise it gives 1.
                if (currPrice <= prevBidPrice)
                {
                    updn = 0;
                }
                else if (currPrice >= prevOfferPrice)
                {
                    updn = 1;
                }
                else if (currPrice <= currBidPrice)
                {
                    updn = 0;
                }
                else if (currPrice < currOfferPrice)
                {
                    updn = 2;
                }
                else
                {
                    updn = 1;
                }
            }
            else //如果昨买价与昨卖价一样
            {
                // When the previous bid and offer are equal, for example both zero, only the
                // current bid is checked, and 2 can never be returned.
                if (currPrice <= currBidPrice)
                {
                    updn = 0;
                }
                else
                {
                    updn = 1;
                }
            }
            return updn;
        }
    }
}
