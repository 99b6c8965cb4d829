/*
 * A WPF user control that shows trade business query records in four grids, one visible at a time,
 * chosen by four radio buttons. The buttons can be checked by mouse, by global hot keys registered
 * through KeyManager, or through ExceteHotKey; the hot key paths only set IsChecked, and
 * ChangeViewState reads the checked button to swap grid visibility. Selecting a record in any grid
 * raises the bubbling BusinessInfoClick routed event carrying that record. Each grid can be
 * exported to CSV while holding the view model's data lock. The view model is the DataContext, and
 * UserChange forwards the current user to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using QUABERIX.Common.Keys;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryBusiness.xaml 的交互逻辑
    /// </summary>
    public partial class QryBusiness : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        /// <summary>
        /// Bubbles from this control up the element tree, so ancestors can react to a record
        /// selection without a reference to the control; the four SelectionChanged handlers raise
        /// it.
        /// </summary>
        public static readonly RoutedEvent BusinessInfoClickEvent = EventManager.RegisterRoutedEvent("BusinessInfoClick", RoutingStrategy.Bubble, typeof(EventHandler<RspBusinessEventArgs>), 
            typeof(QryBusiness));

        /// <summary>
        /// Created once in the constructor; it serves as the DataContext and supplies the lock that
        /// the CSV exports take.
        /// </summary>
        private SecuQryTradeVM ViewModel;

        /// <summary>
        /// CLR wrapper over the routed event; handlers attached here receive events raised by this
        /// control through AddHandler and RemoveHandler.
        /// </summary>
        public event RoutedEventHandler BusinessInfoClickHandler
        {
            add { AddHandler(BusinessInfoClickEvent, value); }
            remove { RemoveHandler(BusinessInfoClickEvent, value); }
        }

        public QryBusiness()
        {
            InitializeComponent();

            ViewModel = new SecuQryTradeVM();
            DataContext = ViewModel;

            // Starting state matches the "All" branch of ChangeViewState, so exactly one grid
            // shows before any radio button event runs.
            BusinessData.Visibility = Visibility.Visible;
            BusinessData1.Visibility = Visibility.Collapsed;
            BusinessData2.Visibility = Visibility.Collapsed;
            BusinessData3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Focusable also acts as the "tab active" flag checked by both hot key paths; this handler
        /// only ever sets it to true, never back to false.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, EventArgs e)
        {
            if (!Focusable)
            {
                Focusable = true;
            }
            
            //强制获取焦点，解决第一次界面打开时，鼠标在表格滚动状态按键盘上下键无效的问题
            if (!Focus())
            {
                System.Windows.Input.FocusManager.SetIsFocusScope(this, true);
                System.Windows.Input.FocusManager.SetFocusedElement(this, rbtnAll);
            }
        }

        #region 热键处理

        /// <summary>
        /// 插件热键
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }

        /// <summary>
        /// 获取插件主键
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            // Fixed key that identifies this plugin to the host.
            return EnumFunctionKey.F2_COMB_QUERY;
        }

        /// <summary>
        /// 注册插件热键及动作
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            // Kept for ExceteHotKey, which matches key presses against this list;
            // UnRegisterPluginHotKey does not clear it.
            this.ControlKeys = pluginKeys.ControlKeys;

            foreach (HotKey key in pluginKeys.ControlKeys)
            {
                // Every key is registered with a command wrapping ActiveControlKey, which casts
                // its argument to EnumFunctionKey, so the command is expected to be invoked with
                // the key's FunctionKey.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, key.Key, key.ModifierKey, key.FunctionKey);

                // Only these four function keys change a button label; keys with any other
                // function key are still registered globally, but their labels are left alone.
                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.F3_COMB_QUERY:
                        rbtnAll.Content = HotKey.AddToDisplay(key, rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.F4_COMB_QUERY:
                        rbtnContract.Content = HotKey.AddToDisplay(key, rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.F5_COMB_QUERY:
                        rbtnEntrust.Content = HotKey.AddToDisplay(key, rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.F6_COMB_QUERY:
                        rbtnPrice.Content = HotKey.AddToDisplay(key, rbtnPrice.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// 解除插件热键及动作
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }

            foreach (HotKey key in pluginKeys.ControlKeys)
            {
                // Keys are released by key and modifier only; the function key matters only for
                // restoring the label below.
                KeyManager.UnRegisterGlobalKey(this, key.Key, key.ModifierKey);

                switch (key.FunctionKey)
                {
                    case EnumFunctionKey.F3_COMB_QUERY:
                        rbtnAll.Content = HotKey.RemoveFromDisplay(rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.F4_COMB_QUERY:
                        rbtnContract.Content = HotKey.RemoveFromDisplay(rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.F5_COMB_QUERY:
                        rbtnEntrust.Content = HotKey.RemoveFromDisplay(rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.F6_COMB_QUERY:
                        rbtnPrice.Content = HotKey.RemoveFromDisplay(rbtnPrice.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// 处理插件热键
        /// </summary>
        /// <param name="key">热键</param>
        /// <param name="modifier">修饰热键</param>
        /// <returns>处理成功返回true,没有进行处理返回false</returns>
        public bool ExceteHotKey(System.Windows.Input.Key key, System.Windows.Input.ModifierKeys modifier = System.Windows.Input.ModifierKeys.None)
        {
            // Null until RegisterPluginHotKey has received a non-null list, so no key is handled
            // before then.
            if (ControlKeys == null)
            {
                return false;
            }

            foreach (HotKey hotKey in ControlKeys)
            {
                // The first entry matching both key and modifier decides the result. Because
                // modifier defaults to None, a call without it matches only entries registered
                // with no modifier.
                if (hotKey.Key.Equals(key) && hotKey.ModifierKey.Equals(modifier))
                {
                    // break leaves the loop and reaches the final return false. For example,
                    // Ctrl+F3 on an inactive tab reports "not handled" instead of checking
                    // rbtnAll.
                    if (!Focusable)//tab未激活不允许执行热键
                    {
                        break;
                    }

                    switch (hotKey.FunctionKey)
                    {
                        case EnumFunctionKey.F3_COMB_QUERY:
                            this.rbtnAll.IsChecked = true;
                            break;
                        case EnumFunctionKey.F4_COMB_QUERY:
                            this.rbtnContract.IsChecked = true;
                            break;
                        case EnumFunctionKey.F5_COMB_QUERY:
                            this.rbtnEntrust.IsChecked = true;
                            break;
                        case EnumFunctionKey.F6_COMB_QUERY:
                            this.rbtnPrice.IsChecked = true;
                            break;
                        // A matching entry bound to another function key returns false at once;
                        // later entries in the list are not tried.
                        default:
                            return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 控制快捷键命令
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // Each read builds a new command object, so every key registered in the loop above
                // gets its own instance.
                return new RegisterKeyCommand(ActiveControlKey, this, false);
            }
        }

        /// <summary>
        /// 激活热键
        /// </summary>
        private void ActiveControlKey(object element)
        {
            if (!Focusable)//tab未激活不允许执行热键
            {
                return;
            }

            // The argument must be a boxed EnumFunctionKey, or a value of its underlying integer
            // type, or the unboxing cast throws; values other than the four listed do nothing.
            switch ((EnumFunctionKey)element)
            {
                case EnumFunctionKey.F3_COMB_QUERY:
                    this.rbtnAll.IsChecked = true;
                    break;
                case EnumFunctionKey.F4_COMB_QUERY:
                    this.rbtnContract.IsChecked = true;
                    break;
                case EnumFunctionKey.F5_COMB_QUERY:
                    this.rbtnEntrust.IsChecked = true;
                    break;
                case EnumFunctionKey.F6_COMB_QUERY:
                    this.rbtnPrice.IsChecked = true;
                    break;
            }

        }
        #endregion
        /// <summary>
        /// Asks for a path, with "Business" plus the default .csv extension as the suggested name,
        /// and writes the currently bound rows of BusinessData. The next three handlers repeat
        /// these steps for BusinessData1, BusinessData2 and BusinessData3.
        /// </summary>
        private void BusinessListExp(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".csv", Filter = "Csv文件 (*.csv)|*.csv", FilterIndex = 1, FileName = "Business",
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string path = saveFileDialog.FileName;
                    string data = string.Empty;
                    // The grid text is built while holding the lock returned by the view model.
                    // The file write comes after the lock is released, so the lock is held only
                    // while the rows are read.
                    lock (ViewModel.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData);
                    }
                    // Replaces any existing file. Encoding.UTF8 writes a byte order mark before
                    // the text.
                    File.WriteAllText(path, data, Encoding.UTF8);
                }
                catch
                {
                    // Any exception, from reading the grid or from writing the file, shows the
                    // failure message; the return keeps the success message from following it.
                    HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4002));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4001));
            }
        }

        /// <summary>
        /// Same steps as BusinessListExp, but this handler reads BusinessData1.
        /// </summary>
        private void BusinessListExp1(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Csv文件 (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "Business",
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string path = saveFileDialog.FileName;
                    string data = string.Empty;
                    lock (ViewModel.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData1);
                    }
                    System.IO.File.WriteAllText(path, data, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4002));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4001));
            }  
        }

        /// <summary>
        /// Same steps as BusinessListExp, but this handler reads BusinessData2.
        /// </summary>
        private void BusinessListExp2(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Csv文件 (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "Business",
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string path = saveFileDialog.FileName;
                    string data = string.Empty;
                    lock (ViewModel.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData2);
                    }
                    System.IO.File.WriteAllText(path, data, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4002));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4001));
            }
        }

        /// <summary>
        /// Same steps as BusinessListExp, but this handler reads BusinessData3.
        /// </summary>
        private void BusinessListExp3(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Csv文件 (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "Business",
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string path = saveFileDialog.FileName;
                    string data = string.Empty;
                    lock (ViewModel.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData3);
                    }
                    System.IO.File.WriteAllText(path, data, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4002));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Languages.IDS_N4001));
            }      
        }

        private void ChangeViewState(object sender, RoutedEventArgs e)
        {
            // Named elements are assigned as InitializeComponent loads the XAML, so a handler
            // firing during that load can see some grids still null; it does nothing until all
            // four exist.
            if (BusinessData == null || BusinessData1 == null || BusinessData2 == null || BusinessData3 == null)
            {
                return;
            }

            // Exactly one grid is left visible, the one paired with the checked button. If no
            // button is checked, the current visibility stays as it is.
            if (this.rbtnAll.IsChecked == true)
            {
                BusinessData.Visibility = Visibility.Visible;
                BusinessData1.Visibility = Visibility.Collapsed;
                BusinessData2.Visibility = Visibility.Collapsed;
                BusinessData3.Visibility = Visibility.Collapsed;
            }
            else if (this.rbtnContract.IsChecked == true)
            {
                BusinessData.Visibility = Visibility.Collapsed;
                BusinessData1.Visibility = Visibility.Visible;
                BusinessData2.Visibility = Visibility.Collapsed;
                BusinessData3.Visibility = Visibility.Collapsed;
            }
            else if (this.rbtnEntrust.IsChecked == true)
            {
                BusinessData.Visibility = Visibility.Collapsed;
                BusinessData1.Visibility = Visibility.Collapsed;
                BusinessData2.Visibility = Visibility.Visible;
                BusinessData3.Visibility = Visibility.Collapsed;
            }
            else if (this.rbtnPrice.IsChecked == true)
            {
                BusinessData.Visibility = Visibility.Collapsed;
                BusinessData1.Visibility = Visibility.Collapsed;
                BusinessData2.Visibility = Visibility.Collapsed;
                BusinessData3.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only forwards the user to the view model; the control keeps no user state of its own.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            ViewModel.SetUserBase(userBase);
        }

        private void BusinessData_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The "as" cast yields null both when the selection is cleared and when the item is
            // not an RspQryBusiness, so neither case raises the event.
            RspQryBusiness item = BusinessData.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                // The grid is recorded as the event source, while RaiseEvent starts the bubble at
                // this control; listeners learn which grid the record came from.
                RspBusinessEventArgs args = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData);
                args.BusinessInfo = item;
                this.RaiseEvent(args);
            }
        }

        private void BusinessData1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same as BusinessData_SelectionChanged, with BusinessData1 as both the item source
            // and the event source.
            RspQryBusiness item = BusinessData1.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                RspBusinessEventArgs args = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData1);
                args.BusinessInfo = item;
                this.RaiseEvent(args);
            }
        }

        private void BusinessData2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as BusinessData_SelectionChanged, with BusinessData2 as both the item source
            // and the event source.
            RspQryBusiness item = BusinessData2.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                RspBusinessEventArgs args = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData2);
                args.BusinessInfo = item;
                this.RaiseEvent(args);
            }
        }

        private void BusinessData3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as BusinessData_SelectionChanged, with BusinessData3 as both the item source
            // and the event source.
            RspQryBusiness item = BusinessData3.SelectedItem as RspQryBusiness;
            if (item != null)
            {
                RspBusinessEventArgs args = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData3);
                args.BusinessInfo = item;
                this.RaiseEvent(args);
            }
        }
    }
}
