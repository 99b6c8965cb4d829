/*
 * WPF validation rule that accepts input only when its text parses as a 24-hour "HH:mm:ss" time;
 * the parsed value is thrown away, and only whether parsing succeeds matters.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Prironor.AlgoOrder.Official;
using System.Windows;
using System.Windows.Media.Animation;
using Prironor.DataModel;
using System.Runtime.CompilerServices;

namespace Prironor.AlgoOrder.Official.Twap
{
    public class TimeValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                // "13:00:00" passes and "25:00:00" throws. A null value also throws here and falls
                // into the catch, so it fails too.
                DateTime.ParseExact(value.ToString(), "HH:mm:ss", CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                // Any parse failure returns invalid with a user-facing message that shows a sample
                // valid time.
                return new ValidationResult(false, "请输入正确的时间格式如:13:00:00");
            }
            return new ValidationResult(true, null);
        }
    }
}
