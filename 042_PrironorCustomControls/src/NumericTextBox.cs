/*
 * Drops keystrokes that cannot form a non-negative number, depending on two flags. OnApplyTemplate
 * attaches a PreviewKeyDown filter, and a key marked Handled never reaches the text.
 * OnlyIntegerSurpported allows digits only and wins when both flags are set.
 * PositiveValueSurpported also allows one decimal point. With neither flag every key passes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Common.Public;
using HSUCF.WPF.Controls;
namespace Prironor.CustomControls
{
    public class NumericTextBox : HsTextBox
    {
        public NumericTextBox()
        {

        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.PreviewKeyDown += NumericTextBox_PreviewKeyDown;
        }

        void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            var key = e.Key;
            // While an IME handles input the event reports ImeProcessed, so the real key is read
            // from ImeProcessedKey.
            if (key == Key.ImeProcessed)
            {
                key = e.ImeProcessedKey;
            }

            if (OnlyIntegerSurpported)
            {
                // Allowed keys are digit keys unless Shift is the only modifier, the arrows (Left
                // through Down are adjacent in the Key enum), Backspace, Tab, and any key with
                // Control as the only modifier, such as Ctrl+V. Delete, minus and period are
                // blocked.
                if ((key >= Key.D0 && key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    || (key >= Key.NumPad0 && key <= Key.NumPad9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    || (key >= Key.Left && key <= Key.Down)
                    || key == Key.Back || key == Key.Tab || e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (PositiveValueSurpported)
            {
                if (key == Key.OemPeriod || key == Key.Decimal)
                {
                    // A point needs at least one character before it and none already in the text:
                    // "12" accepts it, while "" and "1.5" do not. A rejected point then falls
                    // through to the general check below and is blocked there.
                    if (this.Text.Length > 0 && !this.Text.Contains("."))
                    {
                        e.Handled = false;
                        return;
                    }
                }

                if ((key >= Key.D0 && key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                || (key >= Key.NumPad0 && key <= Key.NumPad9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                || (key >= Key.Left && key <= Key.Down)
                || key == Key.Back || key == Key.Tab || e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

        }

        public bool OnlyIntegerSurpported
        {
            get
            {
                return (bool)GetValue(OnlySurpportNumProperty);
            }
            set
            {
                SetValue(OnlySurpportNumProperty, value);
            }
        }

        public bool PositiveValueSurpported
        {
            get
            {
                return (bool)GetValue(PositiveValueSurpportedProperty);
            }

            set
            {
                SetValue(PositiveValueSurpportedProperty, value);
            }
        }

        public static readonly DependencyProperty OnlySurpportNumProperty;
        public static readonly DependencyProperty PositiveValueSurpportedProperty;


        static NumericTextBox()
        {
            OnlySurpportNumProperty = DependencyProperty.Register("OnlyIntegerSurpported",
               typeof(bool),
               typeof(NumericTextBox),
               new PropertyMetadata(false));
            PositiveValueSurpportedProperty = DependencyProperty.Register("PositiveValueSurpported", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(false));
        }


    }
}
