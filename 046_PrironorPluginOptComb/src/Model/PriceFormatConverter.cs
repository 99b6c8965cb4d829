/*
 * Formats a price or amount from a position record as display text. A multi-binding supplies the
 * raw value and an RspQryHold. The converter parameter picks the rule. The holding's entrust code
 * and exchange type look up the latest quote, and that quote's Digits set the decimal places. An
 * unset input, a value array that does not hold exactly two items, or an unknown parameter gives
 * an empty string.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.Core.UI;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Helpers;
using Prironor.Common;
using Prironor.DataModel.Rsponse;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Prironor.DataModel.Request;
using Prironor.DataModel.Hq.Request;

namespace Prironor.Plugin.OptComb.Model
{
    public class PriceFormatConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string re = "";
            if (value != null && value.Length == 2)
            {
                // WPF passes UnsetValue while a binding has not resolved yet, so no parse is tried
                // until both inputs are real.
                if (value.Contains(DependencyProperty.UnsetValue)) return re;
                if (parameter.ToString().Equals("StrikePrice"))//执行价格
                {
                    double tx;
                    // A value that does not parse leaves tx at 0, so "0" is shown instead of
                    // failing.
                    double.TryParse(value[0].ToString(), out tx);
                    re = tx.ToString();
                    var hold = value[1] as RspQryHold;
                    var exType = hold == null ? "" : hold.ExchangeType ?? "";
                    var sysyId = hold == null ? "" : hold.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(sysyId))
                    {
                        var hq = Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(sysyId, exType);
                        if (hq != null)
                        {
                            // Strike prices get one more decimal than the quote's Digits, and two
                            // at least when Digits is below 1. For example, Digits 3 gives "F4",
                            // so 2.5 shows as 2.5000.
                            var formattedData = "F" + (hq.Digits < 1 ? 2 : hq.Digits + 1);
                            re = tx.ToString(formattedData);
                        }
                        else
                        {
                            re = tx.ToString();
                        }
                    }
                }
                else if (parameter.ToString().Equals("SurplusAmount") || parameter.ToString().Equals("PositionAmount") || parameter.ToString().Equals("CostAmount"))//成本价 持仓价
                {
                    double tx;
                    double.TryParse(value[0].ToString(), out tx);
                    re = tx.ToString();
                    var hold = value[1] as RspQryHold;
                    var exType = hold == null ? "" : hold.ExchangeType ?? "";
                    var sysyId = hold == null ? "" : hold.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(sysyId))
                    {
                        var hq = Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(sysyId, exType);
                        if (hq == null)
                        {
                            // Without a quote, the unrounded default text is kept.
                            return re;
                        }
                        var digitts = 0;
                        if (hq != null) digitts = hq.Digits;
                        // Amounts are rounded to exactly Digits places. For example, Digits 2
                        // turns 1.23456 into 1.23 and formats it with "F2", while Digits 0 shows
                        // whole numbers.
                        tx = Math.Round(tx, digitts);
                        var formattedData = "F" + digitts;
                        re = tx.ToString(formattedData);
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// Formatting is one-way: this returns two null entries and parses nothing back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[2];
        }

        #endregion
    }
}
