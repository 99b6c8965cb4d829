/*
 * Three validation rules for input boxes: a minimum of 1, a price range between DownPrice and
 * UpPrice set on the rule, and non-blank text. Text that does not parse as a number passes both
 * numeric rules.
 */
using System.Windows.Controls;
namespace Prironor.Plugin.Trade.UcExtend
{
  /// <summary>
  /// 最小值验证类，输入值不能小于1
  /// </summary>
  public class MinnumValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
    {
      try
      {
        double num;
        if (double.TryParse(value.ToString(), out num))
        {
          // Values down to 0.999999 pass, so 0.9999995 is accepted while 0.5 and 0 fail.
          if (num < 0.999999)
          {
            return new ValidationResult(false, "");
          }
        }
      }
      catch
      {
        // A null value makes ToString throw, and this catch turns that into a failure.
        return new ValidationResult(false, "");
      }
      return new ValidationResult(true, null);
    }
  }
  /// <summary>
  /// 输入值不能为高于某一个区间内的值
  /// </summary>
  public class UpDownPriceValidationRule : ValidationRule
  {
    /// <summary>
    /// 最大值
    /// </summary>
    private double _upPrice;
    /// <summary>
    /// 最小值
    /// </summary>
    private double _downPrice;
    public double UpPrice
    {
      get { return _upPrice; }
      set { _upPrice = value; }
    }
    public double DownPrice
    {
      get { return _downPrice; }
      set { _downPrice = value; }
    }

    public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
    {
      double d;
      if (double.TryParse(value.ToString(), out d))
      {
        // Equal bounds, including both left at their default of 0, turn off the range check, so
        // any number passes.
        if ((DownPrice == UpPrice))
        {
          return new ValidationResult(true, "");
        }
        if (d < DownPrice || d > UpPrice)
        {
          // The format arguments are the input, the upper bound and then the lower bound, in that
          // order.
          return new ValidationResult(false, string.Format(Prironor.Common.Utilities.ResourceUtility.LoadString("ErrorPriceBetweenTwo"), d, UpPrice, DownPrice));
        }
      }
      return new ValidationResult(true, null);
    }
  }
  /// <summary>
  /// 输入不能为空
  /// </summary>
  public class NotNullValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
    {
      // Non-string values, such as a boxed number, count as blank and fail.
      if (string.IsNullOrWhiteSpace(value as string))
      {
        return new ValidationResult(false, "");
      }
      return new ValidationResult(true, null);
    }
  }
}
