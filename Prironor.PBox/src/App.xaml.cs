using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Command;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.DataModel.Common;

namespace Prironor.PBox
{
    /// <summary>
    /// 程序入口: reads the settings, shows the login window and, once logged in, the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The option strategies' store (GALRONOR.DBAccess, connection DefaultDB): its tables are created when missing.
        /// </summary>
        private static void CreateStrategyDb()
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALRONOR.DBAccess.sql"));
            using (var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["DefaultDB"].ConnectionString))
            using (var command = new SQLiteCommand(schema, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ConfigManager config = ConfigManager.GetInstance();
            BusinessContext.GetInstance().InitBusinessContext();
            CreateStrategyDb();
            ComMain.GetCommand();

            // PBoxContext.MainWindow stays null while logging in: the login's first start-up runs only then.
            var login = new LoginWindow(config.ServerXmlConfig.TradeServer);
            if (login.ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            // The panels (holds, orders, funds...) and instructions work on the current user.
            ClientService.GetInstance().SetCurUserBase(login.User);
            // The day's data is in: the instruction executor loads its instructions, the command lists their orders.
            UcfContext.EventAggregator.Publish(new DataInitFinish { IsLoginFinsh = true }, false);
            CMDCoreDataService.GetInstance().Init();
            // The conditional orders are watched from the login on.
            Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance();

            var main = new MainWindow(MenuList.Load(config.GetConfigFilePath(MenuList.FileName)), login.User);
            PBoxContext.MainWindow = main;
            MainWindow = main;
            QuaberixStart.Init(main);
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            main.Show();
        }
    }
}
