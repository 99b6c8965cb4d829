using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Login of a trade account through the trade interface, on one of the trade servers of the
    /// settings: option servers only for CommonBaseTypes.LoginOptionType.Option_Only, else option
    /// and stock servers. The window closes when the login succeeds.
    /// </summary>
    public class LoginOption : HsWindow
    {
        private readonly ComboBox servers = new ComboBox { Margin = new Thickness(0, 2, 0, 2), DisplayMemberPath = "Name" };

        private readonly TextBox account = new TextBox { Margin = new Thickness(0, 2, 0, 2) };

        private readonly PasswordBox password = new PasswordBox { Margin = new Thickness(0, 2, 0, 2) };

        public LoginOption(int loginType)
        {
            Title = "账户登录";
            Width = 280;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            servers.ItemsSource = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Where(s =>
            {
                BusiType busiType = s.SysType.SystemType2BusiType();
                return busiType == BusiType.BusiSopt || (loginType != CommonBaseTypes.LoginOptionType.Option_Only && busiType == BusiType.BusiSecu);
            }).ToList();
            servers.SelectedIndex = 0;
            var login = new Button { Content = "登录", Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, Width = 80 };
            login.Click += (s, e) => Login();
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = "服务器" });
            panel.Children.Add(servers);
            panel.Children.Add(new TextBlock { Text = "账号" });
            panel.Children.Add(account);
            panel.Children.Add(new TextBlock { Text = "密码" });
            panel.Children.Add(password);
            panel.Children.Add(login);
            Content = panel;
        }

        private void Login()
        {
            ServerConfig server = servers.SelectedItem as ServerConfig;
            if (server == null || string.IsNullOrEmpty(account.Text))
            {
                HsMessageBox.Show(this, "请选择服务器并输入账号！");
                return;
            }
            ClientService.GetInstance().RspLoginNotify += OnRspLogin;
            CommonErrorInfo answer = TradeUtility.getInstance().Login(account.Text, password.Password, server.ServerKey);
            if (answer != null)
            {
                ClientService.GetInstance().RspLoginNotify -= OnRspLogin;
                Finish(answer.ErrorNo, answer.ErrorInfo);
            }
        }

        private void OnRspLogin(RspLogin rsp)
        {
            ClientService.GetInstance().RspLoginNotify -= OnRspLogin;
            Dispatcher.BeginInvoke(new Action(() => Finish(rsp.ErrorNo, rsp.ErrorInfo)));
        }

        private void Finish(int errorNo, string errorInfo)
        {
            if (errorNo != 0)
            {
                HsMessageBox.Show(this, "登录失败：" + errorInfo);
                return;
            }
            Close();
        }
    }
}
