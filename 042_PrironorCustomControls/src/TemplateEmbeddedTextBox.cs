/*
 * Once loaded, this numeric text box focuses itself with the caret at the end, and it adds a
 * NumericTextBoxValidationRule to its Text binding. The rule checks the box's current Text against
 * the same flags the key filter uses, so text that got past the filter, for example by Ctrl+V, is
 * still rejected.
 */
using System.Windows.Controls;
using System.Windows.Data;
using TextBoxValidation;

namespace Prironor.CustomControls
{
    public class TemplateEmbeddedTextBox : NumericTextBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Loaded += HsTemplateEmbeddedTextBox_Loaded;
            // Without a Text binding no rule is added, and the box relies on key filtering alone.
            BindingExpression bindingExpression = this.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.ParentBinding.ValidationRules.Add(new NumericTextBoxValidationRule(this));
            }
        }

        void HsTemplateEmbeddedTextBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            textBox.Focus();
            // Selecting zero characters at Text.Length places the caret after the existing text.
            textBox.Select(textBox.Text.Length, 0);
        }
    }
}
namespace TextBoxValidation
{
    using System.Globalization;
    using System.Linq;
    using System.Windows.Controls;
    using Prironor.Common.Public;
    using Prironor.CustomControls;

    internal class NumericTextBoxValidationRule : ValidationRule
    {
        private TemplateEmbeddedTextBox _textBox;
        public NumericTextBoxValidationRule(TemplateEmbeddedTextBox tb)
        {
            _textBox = tb;
        }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // A rule added by another box sharing the same binding leaves this box's value alone.
            if (owner != null && owner.Target != _textBox)
            {
                return new ValidationResult(true, null);
            }
            // The base overload forwards to the two-argument Validate below.
            return base.Validate(value, cultureInfo, owner);
        }
        /// <summary>
        /// Determines whether the specified value is valid.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (_textBox == null)
            {
                return new ValidationResult(true, null);
            }

            // The incoming value is not used; the check reads the box's Text directly.
            string sValue = _textBox.Text;
            if (_textBox.OnlyIntegerSurpported == true)
            {
                int d = 0;
                // TryParse fails on empty text, on "1.5" and on values beyond int range such as
                // "3000000000", so all of these are rejected, just as "-3" is.
                if (!int.TryParse(sValue, out d) || d < 0)
                {
                    return new ValidationResult(false, "请输入大于等于0的正整数数字！");
                }
            }
            else if (_textBox.PositiveValueSurpported == true)
            {
                double d = 0;
                // Parsing uses the current culture, so "1.5" passes only where the decimal
                // separator is a point.
                if (!double.TryParse(sValue, out d) || d < 0)
                {
                    return new ValidationResult(false, "请输入大于等于0的数字！");
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
