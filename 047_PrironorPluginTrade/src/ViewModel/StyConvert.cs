/*
 * Drives the stop-loss and take-profit parts of a form from a StopLossType value. The parameter
 * chooses whether to return a Visibility, a localized unit label or a numeric value. A
 * non-StopLossType value, a null parameter or an unmatched case gives Binding.DoNothing, which
 * leaves the target unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class StyConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Prironor.DataModel.Common.StopLossType))
            {
                return Binding.DoNothing;
            }
            StopLossType typeSL = (StopLossType)value;
            if (parameter == null)
            {
                return Binding.DoNothing;
            }
            switch (parameter.ToString())
            {
                // The loss price is hidden for None, LimitProfit and SpecifiedProfit and shown for
                // every other type.
                case "SLVisiable":
                    if (typeSL == StopLossType.LimitProfit || typeSL == StopLossType.SpecifiedProfit || typeSL == StopLossType.None)
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                case "SLUnit":
                    // Both specified types use the UCTS0169 unit and all other types use UCTS0168,
                    // which matches the labels ConditionMerge uses in its stop-loss text.
                    if (typeSL == StopLossType.SpecifiedProfitAndLoss || typeSL == StopLossType.SpecifiedLoss)
                    {
                        return ResourceUtility.LoadString("UCTS0169");
                    }
                    else
                    {
                        return ResourceUtility.LoadString("UCTS0168");

                    }
                case "SLPriceValue":
                    // The profit price is hidden for None, LimitLoss and SpecifiedLoss and shown
                    // otherwise.
                    if (typeSL == StopLossType.None || typeSL == StopLossType.LimitLoss || typeSL == StopLossType.SpecifiedLoss )
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                case "SPUnit":
                    // The profit unit follows the same split: UCTS0171 for the specified types and
                    // UCTS0170 for the rest, matching ConditionMerge's take-profit labels.
                    if (typeSL == StopLossType.SpecifiedProfitAndLoss || typeSL == StopLossType.SpecifiedProfit)
                    {
                        return ResourceUtility.LoadString("UCTS0171");
                    }
                    else
                    {
                        return ResourceUtility.LoadString("UCTS0170");
                    }
                case "SPValue":
                    if (value is char)
                    {
                        if ((char)value == '1')
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    break;
                case "LLThreshold":
                    if (value is StopLossType)
                    {
                        StopLossType sl = (StopLossType)value;
                        // The three specified types return double.MinValue and every other type
                        // returns the int 0; for example, LimitLoss gives 0 and SpecifiedLoss
                        // gives double.MinValue.
                        if (sl == StopLossType.SpecifiedProfitAndLoss || sl == StopLossType.SpecifiedProfit ||sl == StopLossType.SpecifiedLoss)
                        {
                            return double.MinValue;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    break;
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
