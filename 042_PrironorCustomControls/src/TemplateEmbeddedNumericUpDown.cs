/*
 * Extends the numeric up-down so that, once loaded, it focuses its inner text box and puts the
 * caret after the last character. OnApplyTemplate subscribes to Loaded, and the Loaded handler
 * finds the template part named PART_TextBox.
 */
using System.Linq;
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.CustomControls
{
    public class TemplateEmbeddedNumericUpDown : HsNumericUpDown
    {
        /// <summary>
        /// 当应用模板时
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Loaded += new RoutedEventHandler(TemplateEmbeddedNumericUpDown_Loaded);
        }

        /// <summary>
        /// 当控件载入时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TemplateEmbeddedNumericUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox textbox = TreeHelper.FindChild<TextBox>(sender as HsNumericUpDown, "PART_TextBox");
            if (textbox != null)
            {
                textbox.Focus();
                // A zero-length selection at Text.Length places the caret at the end instead of
                // selecting the text.
                textbox.Select(textbox.Text.Length, 0);
            }
        }
    }
}
