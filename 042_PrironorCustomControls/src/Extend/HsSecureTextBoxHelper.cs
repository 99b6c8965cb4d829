/*
 * Declares a string attached property named Password, defaulting to null, with a setter that
 * writes it onto an HsSecureTextBox; no getter is defined here.
 */
using System.Windows;
using HSUCF.WPF.Controls;
using System.Windows.Controls;

namespace Prironor.CustomControls.Extend
{
    public static class HsSecureTextBoxHelper
    {
        public static readonly DependencyProperty PasswordProperty =
           DependencyProperty.RegisterAttached("Password", typeof(string), typeof(HsSecureTextBoxHelper), new PropertyMetadata(null));

        public static void SetPassword(HsSecureTextBox obj, string value)
        {
            obj.SetValue(PasswordProperty, value);
        }
    }
}
