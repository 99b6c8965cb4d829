/*
 * WPF validation rule that rejects null input and any number below 0.999999, while letting text
 * that is not a number pass.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Twap
{
    /// <summary>
    /// 数量接近1的的特殊处理
    /// </summary>
    public class MinnumValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, "输入值不能为空");
            }
            double num;
            if (double.TryParse(value.ToString(), out num))
            {
                // The cutoff sits just under one, so 0.9999995 and 1 pass while 0.5, 0 and
                // negatives fail.
                if (num < 0.999999)
                    return new ValidationResult(false, "不允许将Diff设置为大于零的小数值");
                return new ValidationResult(true, null);
            }
            // Text that does not parse as a double is reported valid here.
            return new ValidationResult(true, null);
        }
    }
}
