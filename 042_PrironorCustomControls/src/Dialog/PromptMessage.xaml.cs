/*
 * Shows a buy or sell message in a window whose DataContext is a PromptViewModel. Closing only
 * hides the window, so the same instance can be shown again. ShowMsg chooses the title and message
 * by type, and does nothing while the view model's ShowAgain is true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// PromptMessage.xaml 的交互逻辑
    /// </summary>
    public partial class PromptMessage : HsWindow
    {
        PromptViewModels.PromptViewModel viewModel;
        public string StrTitlebd;
        public string StrTitleFok;
        public string PrimaryMessage;
        public string SecondaryMessage;
        public PromptMessage()
        {
            // These public fields supply the title and message passed to each notification, so
            // callers can replace them before calling ShowMsg.
            StrTitlebd = "InfoBuy";
            StrTitleFok = "InfoSell";
            PrimaryMessage = "MsgBdSuccess";
            SecondaryMessage = "MsgFokSuccess";
            InitializeComponent();
            viewModel = new PromptViewModels.PromptViewModel();
            this.DataContext = viewModel;
        }

        public void ShowMsg(string type,bool showNotTip=true)
        {
            if (!viewModel.ShowAgain)
            {
                // Any other value, including null or "buy" in lower case, takes the Sell branch.
                if (type=="Buy")
                {
                    viewModel.AddItem(new NotificationPrompt("Buy", StrTitlebd, PrimaryMessage,showNotTip));
                }
                else
                {
                    viewModel.AddItem(new NotificationPrompt("Sell",StrTitleFok,SecondaryMessage,showNotTip));
                }

                this.Show();
            }
        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and hiding keeps the window usable, because WPF throws if Show
            // is called on a window that has been closed.
            e.Cancel = true;
            this.Hide();
        }
    }
}
