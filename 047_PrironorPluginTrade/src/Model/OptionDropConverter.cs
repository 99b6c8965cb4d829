/*
 * Turns an option position into the text for a drop-down entry, using two format strings read from
 * resources once at construction.
 */
using System;
using System.Windows.Data;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 格式化输出数据类
    /// </summary>
    public class OptionDropConverter : IValueConverter
    {
        private string _enableCoveringFormat;
        private string _enableClosingFormat;

        public OptionDropConverter()
        {
            this._enableCoveringFormat = ResourceUtility.LoadString("TradeForm_Option_JsCorveringFormat");
            this._enableClosingFormat = ResourceUtility.LoadString("TradeForm_Text_EnableClosing");
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int inter = 1;
            // The binding parameter acts as a divisor; a missing or non-numeric parameter falls
            // back to 1.
            if (parameter == null || !int.TryParse(parameter.ToString(), out inter))
                inter = 1;
            OptionPositionInfo optionPosition = value as OptionPositionInfo;
            int enableAmount = optionPosition == null ? 0 : optionPosition.EnableAmount;
            // With no position or a zero enable amount, parameters 3 and 2 fill the covering
            // format with a key name and 1 gives the closing text. Any other parameter falls
            // through and returns the input unchanged.
            if (optionPosition == null || enableAmount == 0)
            {
                if (inter == 3)
                    return String.Format(_enableCoveringFormat, "Com_DetailTab_Text_Cover");
                else if (inter == 2)
                    return String.Format(_enableCoveringFormat, "Com_DetailTab_Text_Sell");
                //下拉框分组 ‘开平方向’  显示 有开平方向时 只显示一个汇总
                else if (inter == 1)
                    return _enableClosingFormat;
            }
            else
            {
                int qty = enableAmount;
                int result = qty / inter;
                // Integer division truncates, so a positive amount smaller than the divisor is
                // raised to 1: amount 1 with parameter 3 gives 0, then 1, and amount 5 with
                // parameter 2 gives 2.
                if (qty > 0 && result == 0)
                    result = 1;
                return String.Format(_enableCoveringFormat, result);
            }
            return value;
        }

        /// <summary>
        /// One-way only, because this throws: the binding must not write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
