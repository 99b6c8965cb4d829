/*
 * Modal confirmation window that shows a title, a message and an optional warning, and reports
 * whether OK was pressed and whether the user ticked the box to stop further prompts. A caller
 * builds it, calls ShowModal, and then reads promptAgain once it returns. Both buttons record the
 * checkbox state and close the window.
 */
using HSUCF.WPF.Controls;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using System.Windows;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// MTOrderConfirmDialog.xaml 的交互逻辑
    /// </summary>
    public partial class MTOrderConfirmDialog : HsWindow
    {
        /// <summary>
        /// Read after the window closes; it is false only when the no-prompt box was ticked before
        /// either button was pressed.
        /// </summary>
        public bool promptAgain;
        public bool okClick;
        private UserParam _userParam;

        /// <summary>
        /// A null or empty warning collapses the warning label so it takes no layout space.
        /// </summary>
        public MTOrderConfirmDialog(string title, string content, string warning = "")
        {
            InitializeComponent();
            this._userParam = null;
            this.Owner = PBoxContext.MainWindow;
            this.okBtn.Focus();
            this.Title = title;

            this.contextInfo.Content = content;
            if (string.IsNullOrEmpty(warning))
            {
                this.warnInfo.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.warnInfo.Visibility = Visibility.Visible;
                this.warnInfo.Content = warning;
            }

            promptAgain = true;
            okClick = false;
        }

        public void SetValue(string paramName, string paramVal)
        {
            if (this._userParam != null)
            {
                this.tbUserParam.Text = paramVal;
            }
        }

        /// <summary>
        /// Blocks until the window closes; closing it without either button leaves okClick at the
        /// false set in the constructor.
        /// </summary>
        public bool ShowModal()
        {
            this.ShowDialog();
            return this.okClick;
        }

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            this.okClick = true;
            if (this.noPromptAgain.IsChecked == true)
            {
                this.promptAgain = false;
            }
            else
            {
                this.promptAgain = true;
            }

            // Copies the edited text back only when a parameter object is attached.
            if (this._userParam != null)
            {
                this._userParam.ParamValue = this.tbUserParam.Text;
            }

            this.Close();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.okClick = false;
            if (this.noPromptAgain.IsChecked == true)
            {
                this.promptAgain = false;
            }
            else
            {
                this.promptAgain = true;
            }

            this.Close();
        }
    }
}
