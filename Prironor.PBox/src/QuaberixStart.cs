using System;
using System.Configuration;
using System.IO;
using System.Windows;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Config.Implement;
using QUABERIX.Core;
using QUABERIX.Core.Common;

namespace Prironor.PBox
{
    /// <summary>
    /// 启动QUABERIX: its settings stores, main window, message box, Python home and web browser.
    /// </summary>
    internal static class QuaberixStart
    {
        public static void Init(Window main)
        {
            string configDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
            string componentDir = Directory.CreateDirectory(Path.Combine(configDir, "Component")).FullName;
            var configuration = QuaberixContext.ConfigurationManager;
            configuration.RegisterConfigurationProvider<UserConfigurationType>(new XmlFileConfigurationProvider { FilePath = Path.Combine(configDir, "User.xml") }, true);
            configuration.RegisterConfigurationProvider<ComponentConfigurationType>(new ComponentFileConfigurationProvider(componentDir));
            configuration.RegisterConfigurationProvider<PluginConfigurationType>(new PluginConfigurationProvider());

            AppSet.Init();
            // QuaberixContext.GetConfig reads the application's settings (e.g. AvailableStrategyEngines).
            foreach (string key in ConfigurationManager.AppSettings)
                QuaberixContext.SetConfig(key, ConfigurationManager.AppSettings[key]);
            QuaberixContext.SetMainWindow(main);
            QuaberixContext.SetMessageBox(new QuaberixMessageBox());
            string pythonHome = ConfigurationManager.AppSettings["PythonHome"];
            if (!string.IsNullOrEmpty(pythonHome))
                QuaberixContext.SetPythonHome(pythonHome);
            QuaberixContext.InitWebBrowser();
            main.Closed += (s, e) => QuaberixContext.ShutdownWebBrowser();
        }

        private class QuaberixMessageBox : IQuaberixMessageBox
        {
            public void Show(string info) => HsMessageBox.Show(QuaberixContext.MainWidow, info);

            public void Show(string message, Exception exception) => HsMessageBox.ShowException(QuaberixContext.MainWidow, message, exception?.ToString());
        }
    }
}
