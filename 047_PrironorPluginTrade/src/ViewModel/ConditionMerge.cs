/*
 * Builds display text for a condition order, with the converter parameter choosing the column:
 * CDCondition for the trigger, CDSL for stop-loss, or CDSP for take-profit. Each text joins
 * localized resource strings from ResourceUtility with prices and expressions taken from the
 * ConditionInfo. A missing item, a missing parameter or an unknown parameter gives null, so the
 * cell stays empty.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class ConditionMerge : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ConditionInfo item = value as ConditionInfo;
            string str = null;
            if ((item == null) || (parameter == null))
            {
                return str;
            }
            // A price trigger shows its label followed by the comparison expression and price. A
            // time trigger shows its label and the trigger time to the minute, in yyyy-MM-dd HH:mm
            // form. Manual and open orders show only their label.
            if (parameter.Equals("CDCondition"))
            {
                switch (item.CDType)
                {
                    case CoditionType.PriceEntrust:
                        str = ResourceUtility.LoadString("UCTS0165") + item.LastExpress + item.LastPriceEx;
                        break;
                    case CoditionType.TimeEntrust:
                        str = ResourceUtility.LoadString("UCTS0166") + item.TriggerTime.ToString("yyyy-MM-dd HH:mm");
                        break;
                    case CoditionType.ManualEntrust:
                        str = ResourceUtility.LoadString("UCTS0179");
                        break;
                    case CoditionType.OpenEntrust:
                        str = ResourceUtility.LoadString("UCTS0459");
                        break;
                }
                // An additional price condition is appended after " and " for every type except
                // OpenEntrust. If the type matched no case, str is still null, and C#
                // concatenation treats null as empty, so the text then begins with " and ".
                if (item.IsAdditional && item.CDType != CoditionType.OpenEntrust)
                {
                    str = str + " and " + item.AddPriceExpress + item.AddPriceEx;
                }
            }
            else if (parameter.Equals("CDSL"))
            {
                switch(item.SLType)
                {
                    case StopLossType.LimitProfitAndLoss:
                    case StopLossType.LimitLoss:
                        // The UCTS0167 resource, loaded with "{0}" as its argument, is used as the
                        // format template and filled with a unit label and LLossPrice. Both limit
                        // types use the UCTS0168 label, and both specified types use UCTS0169.
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}"}), ResourceUtility.LoadString("UCTS0168"), item.LLossPrice);
                        break;
                    case StopLossType.SpecifiedProfitAndLoss:
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}" }), ResourceUtility.LoadString("UCTS0169"), item.LLossPrice);
                        break;
                    case StopLossType.SpecifiedLoss:
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}" }), ResourceUtility.LoadString("UCTS0169"), item.LLossPrice);
                        break;
                    default:
                        str = null;
                        break;
                }
            }
            else if (parameter.Equals("CDSP"))
            {
                switch (item.SLType)
                {
                    case StopLossType.LimitProfitAndLoss:
                    case StopLossType.LimitProfit:
                        // This branch mirrors the stop-loss branch for profit: limit types take
                        // the UCTS0170 label and specified types take UCTS0171, each with
                        // LProfitPrice. Other types give null.
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}" }), ResourceUtility.LoadString("UCTS0170"), item.LProfitPrice);
                        break;
                    case StopLossType.SpecifiedProfitAndLoss:
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}" }), ResourceUtility.LoadString("UCTS0171"), item.LProfitPrice);
                        break;
                    case StopLossType.SpecifiedProfit:
                        str = string.Format(ResourceUtility.LoadString("UCTS0167", new string[] { "{0}" }), ResourceUtility.LoadString("UCTS0171"), item.LProfitPrice);
                        break;
                    default:
                        str = null;
                        break;
                }
            }
            return str;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
