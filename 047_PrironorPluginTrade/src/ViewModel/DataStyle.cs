/*
 * Shows a contract code together with its name. Convert looks the code up through
 * PublicDataService's last quote and appends "---" plus CodeName when a name is found. ConvertBack
 * returns the text unchanged, and null gives an empty string in both directions.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class DataStyle : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            string tmp = value.ToString();
            // 填充 名字
            try
            {
                var modelTmp = PublicDataService.GetInstance().GetLastHQ(tmp, "");
                if (modelTmp != null && !string.IsNullOrEmpty(modelTmp.CodeName))
                {
                    // If the quote carries a name, the result is code---name; with no quote or an
                    // empty name, it is just the code.
                    tmp = tmp + "---" + modelTmp.CodeName;
                }
                return tmp;
            }
            catch
            {
                // Any exception from the lookup falls back to the bare code, so a lookup failure
                // does not break the binding.
                return tmp;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            int count = value.ToString().IndexOf("-");
            return value.ToString();

        }

        #endregion
    }
}
