/*
 * Converters and a helper that format trade prices and quantities using the latest quote and step
 * price from PublicDataService. OrderPriceOrAmountConvert reads an order's quote to expose its up
 * and down limit prices, step price or shares per hand as numbers. PriceFormatConverter and
 * PricePrecisionByTicksizeConverter turn raw prices into display strings. The EntrustPrice and
 * AvgPrice modes and the tick-size converter go through TradePriceUtility.FormatPriceStyle, which
 * picks decimals from the step price. The FloatingPL and Last modes use the quote's Digits
 * instead.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Utilities;
using Prironor.Common.Extend;
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 价格或者数量显示格式转换(显示最高市价或者数量)
    /// </summary>
    public class OrderPriceOrAmountConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Without an RspQryOrder, a quote or a recognised parameter, 0 is returned.
            double result = 0;
            var order = value as RspQryOrder;
            if (order != null)
            {
                var hq = PublicDataService.GetInstance().GetLastHQ(order.EntrustCode, order.ExchangeType);
                if (hq != null)
                {
                    var param = parameter.ToString();
                    switch(param)
                    {
                        case "Up":
                            // A zero up-limit is replaced by double.MaxValue so that it is not
                            // passed on as an upper value of 0.
                            result = hq.UpPx == 0 ? double.MaxValue : hq.UpPx;
                            break;
                        case "Down":                            
                            // Likewise a zero down-limit becomes double.MinValue, which is the
                            // most negative double, not the smallest positive one.
                            result = hq.DownPx == 0 ? double.MinValue : hq.DownPx;
                            break;
                        case "Step":
                            result = PublicDataService.GetInstance().GetStepPrice(hq.Code,hq.ExchangeType);
                            break;
                        case "SizeStep": 
                            // Returned directly, so SharesPerHand keeps its own type instead of
                            // being stored in the double result.
                            return hq.SharesPerHand;
                    }
                }
            }
            return result;
        }
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 订单委托的价格格式化器
    /// </summary>
    public class PriceFormatConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";
            if (null != value && value.Length == 2)
            {
                if (value.Contains(System.Windows.DependencyProperty.UnsetValue))
                {
                    return result;
                }
                // The parameter selects the mode. value[0] is the raw number, parsed with TryParse
                // so that unparsable text becomes 0, and value[1] is the context object that mode
                // expects.
                if (parameter.ToString().Equals("EntrustPrice"))
                {
                    double tmp = 0.0;
                    double.TryParse(value[0].ToString(), out tmp);
                    result = tmp.ToString();
                    RspQryHold rh = value[1] as RspQryHold;
                    OptionPositionInfo optionPos = value[1] as OptionPositionInfo;
                    // Exchange type and code come from an RspQryHold first, then from an
                    // OptionPositionInfo, and are otherwise empty.
                    string exchCode = rh?.ExchangeType ?? (optionPos?.ExchangeType ?? "");
                    string entrustCode = rh?.EntrustCode ?? (optionPos?.EntrustCode ?? "");
                    // Without a code, the parsed number's plain default ToString is kept.
                    if (!string.IsNullOrWhiteSpace(entrustCode))
                    {
                        result = TradePriceUtility.FormatPriceStyle(tmp, exchCode, entrustCode);
                    }
                }
                else if (parameter.ToString().Equals("FloatingPL"))
                {
                    double tmp = 0.0;
                    double.TryParse(value[0].ToString(), out tmp);
                    result = tmp.ToString();
                    RspQryHold rh = value[1] as RspQryHold;
                    OptionPositionInfo optionPos = value[1] as OptionPositionInfo;
                    string exchCode = rh?.ExchangeType ?? (optionPos?.ExchangeType ?? "");
                    string entrustCode = rh?.EntrustCode ?? (optionPos?.EntrustCode ?? "");
                    if (!string.IsNullOrWhiteSpace(entrustCode))
                    {
                        var hq = PublicDataService.GetInstance().GetLastHQ(entrustCode, exchCode);
                        if (null == hq)
                        {
                            // With no quote, the unrounded default string is returned.
                            return result;
                        }
                        int count = 0;
                        if (null != hq)
                        {
                            count = hq.Digits;
                        }
                        // Rounds to the quote's Digits and prints exactly that many decimals, so
                        // 3.14159 with Digits 2 gives "3.14".
                        tmp = Math.Round(tmp, count);
                        string format = string.Format("F{0}", count);
                        result = tmp.ToString(format);
                    }
                }
                else if (parameter.ToString().Equals("Last"))
                {
                    double tmp = 0.0;
                    double.TryParse(value[0].ToString(), out tmp);
                    var hq = value[1] as RspQryHQSnapshot;
                    // No snapshot means zero decimals, so 12.7 shows as "13".
                    var num = null == hq ? 0 : hq.Digits;
                    var fomat = string.Format("F{0}",num); 
                    result = tmp.ToString(fomat);
                }
                else if (parameter.ToString().Equals("AvgPrice"))
                {
                    double tmp = 0.0;
                    double.TryParse(value[0].ToString(), out tmp);
                    RspQryOrder order = value[1] as RspQryOrder;
                    // The average price is shown only for an order whose BusinessAmount is above
                    // 0; otherwise the result stays an empty string.
                    if (null != order && order.BusinessAmount > 0)
                    {
                        result = TradePriceUtility.FormatPriceStyle(tmp, order.ExchangeType, order.EntrustCode);
                    }
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            object[] result = new object[2];
            return result;
        }

        #endregion
    }

    /// <summary>
    /// 价格精度转换器（保留合约最小变动价位小数位数）
    /// </summary>
    public class PricePrecisionByTicksizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects price, exchange type and code in that order; fewer values or an unparsable
            // price give an empty string.
            if (values.Count() < 3) { return string.Empty; }

            double price;
            if (!double.TryParse(values[0].ToString(), out price)) { return string.Empty; }

            // The as casts yield null for non-string values, and those nulls are passed on to the
            // step price lookup.
            var exchCode = values[1] as string;
            var code = values[2] as string;

            return TradePriceUtility.FormatPriceStyle(price, exchCode, code);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 按合约最小变动价位格式化价格
    /// </summary>
    internal class TradePriceUtility
    {
        public static string FormatPriceStyle(double price, string exchCode, string code)
        {
            // 2 is both the default and the minimum. A step-price digit count of 1 or less keeps 2
            // decimals, while a count of 2 or more adds one, so 3 gives F4.
            int digits = 2;
            int stepDigits = Util.GetNumOfDigits(PublicDataService.GetInstance().GetStepPrice(code, exchCode));
            if (stepDigits > 0)
            {
                if (stepDigits < 2)
                {
                    digits = 2;
                }
                else
                {
                    digits = stepDigits + 1;
                }
            }
            return price.ToString(string.Format("F{0}", digits));
        }
    }
}
