/*
 * Wraps the all-quotes query control in a plugin and keeps it in step with the client's current
 * user. The constructor loads the control with the current user and then listens for user changes
 * on the client service. Closing the plugin stops listening and unloads the control. The tool
 * button launches an external option tool. Its command line carries the current user's account and
 * branch and the IP and license file of the trade server whose key matches the user's.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Plugin.Trade.View
{
    public partial class QueryQuotePluginAll : PluginBase
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public QueryQuotePluginAll()
        {
            this.InitializeComponent();
            OnInitialize();
        }

        private void OnInitialize()
        {
            queryQuoteAll.UserChanged(ClientService.GetInstance().CurUserBase);
            ClientService.GetInstance().UserChangeNotify -= UserChanged;
            // Unsubscribing first means a repeated call on this instance still leaves exactly one
            // handler attached.
            ClientService.GetInstance().UserChangeNotify += UserChanged;
        }

        private void btAllCacnel_Click(object sender, RoutedEventArgs e)
        {
            queryQuoteAll.CacnelAll();
        }

        private void UserChanged(UserBase u)
        {
            queryQuoteAll.UserChanged(u);
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            // The event source is a singleton, so the handler must be detached here or it would
            // outlive the closed plugin.
            ClientService.GetInstance().UserChangeNotify -= UserChanged;
            queryQuoteAll.UnLoading();
        }

        private void btOpttool_Click(object sender, RoutedEventArgs e)
        {
            StartOptToolExe();
        }

        /// <summary>
        ///  启动期权工具
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "CSOPT-6768 Disable tools no response when click toolButton.")]
        private void StartOptToolExe()
        {
            UserBase user = ClientService.GetInstance().CurUserBase;

            //获取该用户用户连接服务器的许可证ip和端口
            ServerConfig server = (from p in ConfigManager.GetInstance().ServerXmlConfig.TradeServer
                                   where p.ServerKey == user.ServerKey
                                   select p).FirstOrDefault();
            // No matching server entry means the launch is skipped silently.
            if (server == null)
            {
                return;
            }

            try
            {
                // For account 2001 and branch 3 the arguments read "client 2001 3 " followed by
                // the server IP and license file, separated by single spaces.
                Process.Start(
                    @"PluginTrade\NorteTro\NorteTro.exe",
                    string.Format(
                        @"client {0} {1} {2} {3}",
                        user.AccountID,
                        user.BranchNo,
                        server.IP,
                        server.LicenseFile));
            }
            catch (Exception ex)
            {
                // A failed launch is logged twice, once with its message as a business error and
                // once with the full exception as a system error.
                NLogger.LogBusiError("期权工具启动失败\r\n" + ex.Message, string.Empty);
                NLogger.LogSysError(ex, "期权工具启动失败");
            }
        }
    }
}
