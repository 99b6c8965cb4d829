/*
 * Passes an input only if its text parses as a double within the inclusive Min to Max range. Null
 * input fails, and no result carries an error message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace QUABERIX.Tool.QFormulaTool
{
    public class ParamRangeValidationRule : ValidationRule
    {
        public double Min { get; set; }

        public double Max { get; set; }

        public ParamRangeValidationRule(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double result = default(double);
            if (value == null)
            {
                return new ValidationResult(false, null);
            }
            // Parsing uses the current thread culture, not cultureInfo. With Min 0 and Max 10,
            // "10" passes and "10.5" fails.
            if (double.TryParse(value.ToString(), out result) && result >= Min && result <= Max)
            {
                return new ValidationResult(true, null);
            }
            return new ValidationResult(false, null);
        }
    }
}
