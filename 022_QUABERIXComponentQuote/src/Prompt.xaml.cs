/*
 * Shows a modal prompt window with a message and a confirm button, plus an optional cancel button.
 * Confirm sets DialogResult to true and cancel sets it to false, and both then close the window.
 */
#region using

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;

#endregion

namespace QUABERIX.Component.Quote
{
    public partial class Prompt : HsWindow
    {
        public string Text = string.Empty;

        public Prompt(string promptText)
        {
            InitializeComponent();
            PromptText.Text = promptText;
        }

        public Prompt(string promptText, bool showCancel)
        {
            InitializeComponent();
            PromptText.Text = promptText;
            // Collapsed rather than Hidden, so a prompt without cancel also gives up the button's
            // layout space.
            btnCancel.Visibility = (showCancel ? Visibility.Visible : Visibility.Collapsed);
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
