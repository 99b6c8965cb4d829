/*
 * Hosts the strategy holdings query as a plugin. The view builds its view model and binds it to
 * itself, the strategy combo and the refresh button. It re-runs the refresh command each time the
 * plugin is activated. A menu action writes the holdings grid to a CSV or text file. Hot keys
 * arrive through RegisterPluginHotKey, which records them and registers each one globally against
 * this view, and UnRegisterPluginHotKey removes them by key and modifier.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Core;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Common;
using QUABERIX.Common.Keys;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryStrategyHoldView.xaml 的交互逻辑
    /// </summary>
    public partial class QryStrategyHoldView : PluginBase,IPluginHotKey
    {
        public QryStrategyHoldView()
        {
            // The view model is created first but attached only after InitializeComponent, because
            // cbStrategy and refreshButton are null until the XAML is loaded; all three share this
            // one instance.
            QryStrategyHoldVM vm = new QryStrategyHoldVM();
            InitializeComponent();
            this.DataContext = vm;
            this.cbStrategy.DataContext = vm;
            this.refreshButton.DataContext = vm;
        }

        protected override void OnPluginActived(RoutedEventArgs e)
        {
            if (refreshButton != null)
            {
                // Running the button's bound command reloads the holdings on every activation, the
                // same as a click.
                refreshButton.Command.Execute(null);
            }
            base.OnPluginActived(e);
            if (!this.Focusable)
            {
                this.Focusable = true;
            }
            // When Focus() fails, the view becomes a focus scope with refreshButton as its logical
            // focused element, so focus inside the scope lands on the button.
            if (!this.Focus())
            {
                System.Windows.Input.FocusManager.SetIsFocusScope(this, true);
                System.Windows.Input.FocusManager.SetFocusedElement(this, refreshButton);
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // FilterIndex is 1-based, so 1 preselects the csv filter.
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "csv类型(.csv)|*.csv|文本类型（.txt）|*.txt",
                FilterIndex = 1,
                FileName = "TradeStrategy.csv",
            };

            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                try
                {
                    string filePath = dlg.FileName;
                    // DataGridPlus turns the grid rows into CSV text, which is written as UTF-8
                    // and replaces any existing file at the chosen path.
                    string dataCsv = CustomControls.DataGridPlus.GetCsvData(this.StrategyHoldInfo);

                    System.IO.File.WriteAllText(filePath, dataCsv, Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("EXPORT_FAILED"));
                    // Returning here keeps the success message from showing after a failed
                    // conversion or write.
                    return;
                }
                HSUCF.WPF.Controls.HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("EXPORT_SUCCESS"));
            }
        }

        List<HotKey> _ControlKeys;
        public List<HotKey> ControlKeys
        {
            get
            {
                return _ControlKeys;
            }
            set
            {
                _ControlKeys = value;
            }
        }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.StrategyHold;
        }

        /// <summary>
        /// 注册快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            // The list is kept so ControlKeys reflects what was registered, and each entry is
            // bound to ControlKeyCommand together with its function key.
            this.ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey hk in pluginKeys.ControlKeys)
            {
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand,
                    hk.Key, hk.ModifierKey, hk.FunctionKey);
            }
        }
        /// <summary>
        /// 取消快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
                return;
            foreach (HotKey hk in pluginKeys.ControlKeys)
            {
                // Removal matches on key and modifier only, so passing the same list used at
                // registration undoes it.
                KeyManager.UnRegisterGlobalKey(this, hk.Key,
                    hk.ModifierKey);
            }
        }

        
        /// <summary>
        /// 执行快捷键
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // Always reports the key as not handled.
            return false;
        }

        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // A new command whose action does nothing is built on each read of this property.
                return new RegisterKeyCommand((para) =>
                {

                }, this, false);
            }
        }
    }
}
