using System;
using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.PBox
{
    /// <summary>
    /// 登录窗口: trade server, account and password; DialogResult is true once logged in.
    /// </summary>
    public partial class LoginWindow : HsWindow, IHandle<UserBase>
    {
        public LoginWindow(IEnumerable<ServerConfig> servers)
        {
            InitializeComponent();
            cbServer.ItemsSource = servers;
            cbServer.SelectedIndex = 0;
            txtAccount.Focus();
            ClientService.GetInstance().RspLoginNotify += OnRspLogin;
            UcfContext.EventAggregator.Subscribe(this);
            Closed += (s, e) =>
            {
                ClientService.GetInstance().RspLoginNotify -= OnRspLogin;
                UcfContext.EventAggregator.Unsubscribe(this);
            };
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            Login(txtAccount.Text.Trim(), txtPassword.Password, cbServer.SelectedValue as string);
        }

        /// <summary>
        /// The one place that logs in: ClientService.GetInstance().Login with what was typed. A refused
        /// login (or a connector that cannot start) is shown and may be tried again; a login ends when
        /// its start-up data is loaded and UserLoginMgr publishes the user.
        /// </summary>
        private void Login(string account, string password, string serverKey)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                HsMessageBox.Show(this, ResourceUtility.LoadString("账号或密码不能为空"), ResourceUtility.LoadString("提示"));
                return;
            }
            IsEnabled = false;
            try
            {
                ClientService.GetInstance().Login(new ReqLoginField
                {
                    AccountContent = account,
                    Password = password,
                    ServerKey = serverKey,
                    AppVersion = PBoxContext.AppVersion,
                });
            }
            catch (Exception ex)
            {
                OnRspLogin(new RspLogin { ErrorNo = -1, ErrorInfo = ex.Message });
            }
        }

        /// <summary>
        /// A refused login takes back what it added (its account, connectors and start-up queries), so that
        /// the next login starts afresh.
        /// </summary>
        private void OnRspLogin(RspLogin rsp)
        {
            if (rsp.ErrorNo == 0)
            {
                return;
            }
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ClientService.GetInstance().RemoveLoginInfo();
                IsEnabled = true;
                HsMessageBox.Show(this, rsp.ErrorInfo, ResourceUtility.LoadString("提示"));
            }));
        }

        /// <summary>The user the login published.</summary>
        public UserBase User { get; private set; }

        public void MsgHandle(UserBase user, string srcHandleID = null)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsVisible)
                {
                    User = user;
                    DialogResult = true;
                }
            }));
        }
    }
}
