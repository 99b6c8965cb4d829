using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.PBox
{
    /// <summary>
    /// 登录窗口: trade server, account and password; DialogResult is true once logged in.
    /// </summary>
    public partial class LoginWindow : HsWindow
    {
        public LoginWindow(IEnumerable<ServerConfig> servers)
        {
            InitializeComponent();
            cbServer.ItemsSource = servers;
            cbServer.SelectedIndex = 0;
            txtAccount.Focus();
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            Login(txtAccount.Text.Trim(), txtPassword.Password, cbServer.SelectedValue as string);
        }

        /// <summary>
        /// The one place that logs in: ClientService.GetInstance().Login(new ReqLoginField { AccountContent,
        /// Password, ServerKey, AppVersion = PBoxContext.AppVersion }) goes here when Prironor.Business.Core
        /// joins the start; until then an account and a password are enough to go on.
        /// </summary>
        private void Login(string account, string password, string serverKey)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                HsMessageBox.Show(this, ResourceUtility.LoadString("账号或密码不能为空"), ResourceUtility.LoadString("提示"));
                return;
            }
            DialogResult = true;
        }
    }
}
