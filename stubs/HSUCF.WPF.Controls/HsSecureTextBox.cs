// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): masked text entry.
using System;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public partial class HsSecureTextBox : UserControl
    {
        private readonly PasswordBox _box = new PasswordBox();

        public HsSecureTextBox()
        {
            Content = _box;
            _box.PasswordChanged += (s, e) => TextChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TextChanged;

        /// <summary>The text typed, unmasked.</summary>
        public string Value
        {
            get { return _box.Password; }
            set { _box.Password = value ?? string.Empty; }
        }
    }
}
