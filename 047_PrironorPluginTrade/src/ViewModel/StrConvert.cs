/*
 * Converts single-character order codes to localized labels and back, with the parameter EntrustOC
 * or EntrustBS choosing the code set. Convert and ConvertBack use the same resource keys, so a
 * label shown in a list converts back to the code it came from.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class StrConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = "";
            if ((value == null) || (parameter == null))
            {
                return str;
            }
            char tmp;
            // TryParse succeeds only for a one-character string. For any other text tmp stays
            // '\0', no branch matches, and an empty string is returned.
            char.TryParse(value.ToString(), out tmp);
            // Under EntrustOC, '1', '2' and '4' map to UCTS0131, UCTS0132 and UCTS0111. Under
            // EntrustBS, '1' and '2' map to UCTS0129 and UCTS0130.
            if (parameter.ToString() == "EntrustOC")
            {
                if (tmp == '1')
                {
                    str = ResourceUtility.LoadString("UCTS0131");
                }
                else if (tmp == '2')
                {
                    str = ResourceUtility.LoadString("UCTS0132");
                }
                else if (tmp == '4')
                {
                    str = ResourceUtility.LoadString("UCTS0111");
                }
            }
            else if (parameter.ToString() == "EntrustBS")
            {
                if (tmp == '1')
                {
                    str = ResourceUtility.LoadString("UCTS0129");
                }
                else if (tmp == '2')
                {
                    str = ResourceUtility.LoadString("UCTS0130");
                }
            }
            return str;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // '0' is returned for null input, an unknown parameter, or text that matches no label.
            char str = '0';
            if ((value == null) || (parameter == null))
            {
                return str;
            }
            string tmp = value.ToString();
            // For a ComboBoxItem, its Content is compared rather than the item's own ToString
            // text, so a selected item bound directly still matches the labels.
            if (value is ComboBoxItem)
            {
                tmp = ((ComboBoxItem)value).Content.ToString();
            }
            if (parameter.ToString() == "EntrustOC")
            {
                if (tmp == ResourceUtility.LoadString("UCTS0131"))
                {
                    str = '1';
                }
                else if (tmp == ResourceUtility.LoadString("UCTS0132"))
                {
                    str = '2';
                }
                else if (tmp == ResourceUtility.LoadString("UCTS0111"))
                {
                    str = '4';
                }
            }
            else if (parameter.ToString() == "EntrustBS")
            {
                if (tmp == ResourceUtility.LoadString("UCTS0129"))
                {
                    str = '1';
                }
                else if (tmp == ResourceUtility.LoadString("UCTS0130"))
                {
                    str = '2';
                }
            }
            return str;
        }

        #endregion
    }
}
