/*
 * Shows option trade query results in four data grids (BusinessData, BusinessData1, BusinessData2,
 * BusinessData3) and lets the four radio buttons rbtnAll, rbtnContract, rbtnEntrust and rbtnPrice
 * choose which one is visible. Plugin hot keys are registered globally with a command that checks
 * one of those buttons, and ExceteHotKey offers the same switch for keys routed to it directly;
 * both are gated on Focusable, which the GotFocus handler turns on. Selecting a row raises the
 * bubbling BusinessInfoClickEvent carrying that row, and each export menu item writes one grid to
 * a CSV file while holding the view model's data lock. The view model created in the constructor
 * is the DataContext and also receives user changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Common;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System.IO;
using System.Text;
using Microsoft.Win32;
using QUABERIX.Common.Keys;
using Prironor.CustomControls;

namespace Prironor.Plugin.Trade.UCOptionView
{

    /// <summary>
    /// QryBusiness.xaml 的交互逻辑
    /// 成交查询
    /// </summary>
    public partial class QryBusiness : UserControl,IPluginHotKey,ZALMERELPlugin
    {        
        #region 字段

        /// <summary>
        /// Created once in the constructor and never replaced; it is the DataContext, supplies the
        /// lock object used by every export and receives the user from UserChange.
        /// </summary>
        private OptionQryTradeVM opqVM;

        #endregion

        #region 用户自定义路由事件
        //用户自定义路由事件  --声明
        public static readonly RoutedEvent BusinessInfoClickEvent = EventManager.RegisterRoutedEvent(
            "BusinessInfoClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<RspBusinessEventArgs>), typeof(QryBusiness));
        //用户自定义路由事件  包装器
        public event RoutedEventHandler BusinessInfoClickHandler
        {
            // Subscriptions go through AddHandler, so handlers attached here or on any ancestor
            // element receive the event raised by the selection-changed handlers as it bubbles up.
            add { this.AddHandler(BusinessInfoClickEvent, value); }
            remove { this.RemoveHandler(BusinessInfoClickEvent, value); }
        }
        #endregion

        #region 快捷键
        /// <summary>
        /// 控件快捷键List集合
        /// </summary>
        public List<HotKey> ControlKeys
        {
            // Stays null until RegisterPluginHotKey stores a list; while null, ExceteHotKey
            // returns false for every key.
            get;
            set;
        }

        /// <summary>
        /// 获取插件快捷键
        /// </summary>
        public EnumFunctionKey GetPluginKey()
        {
            // Fixed key that identifies this plugin to the hot key settings, separate from the
            // four per-view function keys handled below.
            return EnumFunctionKey.OptionBusiness;
        }

        /// <summary>
        /// 注册插件快捷键
        /// </summary>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null argument or list leaves everything unchanged, including any earlier
            // ControlKeys value.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            // Stored so ExceteHotKey can later match incoming keys against the same list.
            ControlKeys = pluginKeys.ControlKeys;

            // Each entry is registered globally with a ControlKeyCommand instance, and entries
            // whose function key matches one of the four views also get their key text added to
            // that radio button's label.
            foreach (HotKey k in pluginKeys.ControlKeys)
            {
                //注册热键
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, k.Key, k.ModifierKey, k.FunctionKey);

                //显示热键
                switch (k.FunctionKey)
                {
                    case EnumFunctionKey.OptionBusiness_AllBusiness:
                        // AddToDisplay takes the key and the button's current text, so the label
                        // shown depends on what the content already holds.
                        rbtnAll.Content = HotKey.AddToDisplay(k, rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_ContractBusiness:
                        rbtnContract.Content = HotKey.AddToDisplay(k, rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_EntrustBusiness:
                        rbtnEntrust.Content = HotKey.AddToDisplay(k, rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_PriceBusiness:
                        rbtnPrice.Content = HotKey.AddToDisplay(k, rbtnPrice.Content.ToString());
                        break;

                }
            }
        }

        /// <summary>
        ///           注销插件快捷键
        /// </summary>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // Only the global registrations and button labels are undone here; ControlKeys itself
            // is left as it is.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;

            foreach (HotKey k in pluginKeys.ControlKeys)
            {
                //注销热键
                KeyManager.UnRegisterGlobalKey(this, k.Key, k.ModifierKey);

                //取消显示热键
                switch (k.FunctionKey)
                {
                    case EnumFunctionKey.OptionBusiness_AllBusiness:
                        // RemoveFromDisplay works from the label text alone, not from the key
                        // being removed.
                        rbtnAll.Content = HotKey.RemoveFromDisplay(rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_ContractBusiness:
                        rbtnContract.Content = HotKey.RemoveFromDisplay(rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_EntrustBusiness:
                        rbtnEntrust.Content = HotKey.RemoveFromDisplay(rbtnEntrust.Content.ToString());
                        break;
                    case EnumFunctionKey.OptionBusiness_PriceBusiness:
                        rbtnPrice.Content = HotKey.RemoveFromDisplay(rbtnPrice.Content.ToString());
                        break;

                }

            }
        }

        /// <summary>
        /// 执行快捷键
        /// </summary>
        public bool ExceteHotKey(Key key, System.Windows.Input.ModifierKeys modifier = System.Windows.Input.ModifierKeys.None)
        {
            // Returns false until a key list has been registered.
            if (ControlKeys == null) return false;
            foreach (HotKey k in ControlKeys)
            {
                //判断功能键和按键
                if (k.Key.Equals(key) && k.ModifierKey.Equals(modifier))
                {
                    //如果当前插件可编辑则执行快捷键 否则不响应
                    if (!this.Focusable) break;
                    // Checking one radio button is how a view is chosen; the visibility switch
                    // itself happens in RadionButton_Checked_Thing when it handles that button's
                    // Checked event.
                    switch (k.FunctionKey)
                    {
                        case EnumFunctionKey.OptionBusiness_AllBusiness:
                            rbtnAll.IsChecked = true;
                            return true;
                        case EnumFunctionKey.OptionBusiness_ContractBusiness:
                            rbtnContract.IsChecked = true;
                            return true;
                        case EnumFunctionKey.OptionBusiness_EntrustBusiness:
                            rbtnEntrust.IsChecked = true;
                            return true;
                        case EnumFunctionKey.OptionBusiness_PriceBusiness:
                            rbtnPrice.IsChecked = true;
                            return true;
                        // A matching key bound to any other function key returns false at once,
                        // without looking at the rest of the list.
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 快捷键设置执行命令
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // Each read of this property builds a new command; the lambda receives the
                // function key as an object and casts it back to EnumFunctionKey.
                return new RegisterKeyCommand(
                    f =>
                    {
                        // Same gate as ExceteHotKey: global keys do nothing until the control has
                        // been made focusable, which QryBusiness_GotFocus does.
                        if (this.Focusable)
                        {
                            EnumFunctionKey fkey = (EnumFunctionKey)f;
                            switch (fkey)
                            {
                                case EnumFunctionKey.OptionBusiness_AllBusiness:
                                    rbtnAll.IsChecked = true;
                                    break;
                                case EnumFunctionKey.OptionBusiness_ContractBusiness:
                                    rbtnContract.IsChecked = true;
                                    break;
                                case EnumFunctionKey.OptionBusiness_EntrustBusiness:
                                    rbtnEntrust.IsChecked = true;
                                    break;
                                case EnumFunctionKey.OptionBusiness_PriceBusiness:
                                    rbtnPrice.IsChecked = true;
                                    break;
                            }
                        }
                    }, this, false);
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// The view model is created and set as DataContext before any grid is shown, and the
        /// starting visibility matches the rbtnAll view.
        /// </summary>
        public QryBusiness()
        {
            InitializeComponent();
            //绑定数据
            opqVM = new OptionQryTradeVM();
            //双向绑定界面
            this.DataContext = opqVM;

            this.BusinessData.Visibility = Visibility.Visible;
            this.BusinessData1.Visibility = Visibility.Collapsed;
            this.BusinessData2.Visibility = Visibility.Collapsed;
            this.BusinessData3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Makes the control focusable so the hot key paths above respond; if Focus() fails, the
        /// control becomes its own focus scope with rbtnAll as the focused element inside it.
        /// </summary>
        private void QryBusiness_GotFocus(object sender, EventArgs e)
        {
            if (!this.Focusable) this.Focusable = true;
            if (!this.Focus())
            {
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(this, this.rbtnAll);
            }
        }
        #endregion

        /// <summary>
        /// 点击导出
        /// SaveFileDialog
        /// </summary>
        private void MenuItem_Click_CVSAll(object sender, RoutedEventArgs e)
        {
            #region 保存文件代码

            // Every export menu item proposes the same default file name and CSV filter, whichever
            // grid it writes.
            var dlg = new SaveFileDialog
                   {
                       DefaultExt = ".csv",
                       Filter = "CSV files(*.csv)|*.csv|All files(*.*)|*.*",
                       FilterIndex = 1,
                       FileName = "成交查询"
                   };
            // Show save file dialog box
            var result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                // Any exception from building the CSV text or writing the file lands in the catch
                // below.
                try
                {
                    // Save document
                    string filename = dlg.FileName;
                    string csv = string.Empty;
                    // The grid is read while holding the view model's lock, so the read cannot
                    // overlap any other code that takes the same lock.
                    lock (opqVM.GetDataLock())
                    {
                        csv = DataGridPlus.GetCsvData(BusinessData);//绑定数据的名称 BusinessData
                    }
                    // File.WriteAllText with Encoding.UTF8 writes a byte order mark before the
                    // text and overwrites an existing file.
                    File.WriteAllText(filename, csv, Encoding.UTF8);
                }
                catch
                {
                    //"导出失败！"
                    HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportFail));
                    // Returning here keeps the success message from also being shown after a
                    // failure.
                    return;
                }
                //"导出成功!"
                HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportSucceed));

            }

            #endregion
        }

        /// <summary>
        /// 点击导出
        /// SaveFileDialog
        /// </summary>
        private void MenuItem_Click_CVSContract(object sender, RoutedEventArgs e)
        {
            #region 保存文件代码

            // Same export sequence as MenuItem_Click_CVSAll, applied to BusinessData1.
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV files(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = "成交查询"
            };
            // Show save file dialog box
            var result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    // Save document
                    string filename = dlg.FileName;
                    string csv = string.Empty;
                    // Same lock as the other exports, held only while the CSV text is built.
                    lock (opqVM.GetDataLock())
                    {
                        csv = DataGridPlus.GetCsvData(BusinessData1);//绑定数据的名称 BusinessData1
                    }
                    File.WriteAllText(filename, csv, Encoding.UTF8);
                }
                catch
                {
                    //"导出失败！"
                    HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportFail));
                    // Skips the success message after a failed export.
                    return;
                }
                //"导出成功!"
                HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportSucceed));

            }

            #endregion
        }

        /// <summary>
        /// 点击导出
        /// SaveFileDialog
        /// </summary>
        private void MenuItem_Click_CVSEntrust(object sender, RoutedEventArgs e)
        {
            #region 保存文件代码

            // Same export sequence, applied to BusinessData2.
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV files(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = "成交查询"
            };
            // Show save file dialog box
            var result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    // Save document
                    string filename = dlg.FileName;
                    string csv = string.Empty;
                    // Lock held only while the CSV text for BusinessData2 is built; the file write
                    // happens after it is released.
                    lock (opqVM.GetDataLock())
                    {
                        csv = DataGridPlus.GetCsvData(BusinessData2);//绑定数据的名称 BusinessData2
                    }
                    File.WriteAllText(filename, csv, Encoding.UTF8);
                }
                catch
                {
                    //"导出失败！"
                    HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportFail));
                    return;
                }
                //"导出成功!"
                HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportSucceed));

            }

            #endregion
        }

        /// <summary>
        /// 点击导出
        /// SaveFileDialog
        /// </summary>
        private void MenuItem_Click_CVSPrice(object sender, RoutedEventArgs e)
        {
            #region 保存文件代码

            // Same export sequence, applied to BusinessData3.
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV files(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = "成交查询"
            };
            // Show save file dialog box
            var result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    // Save document
                    string filename = dlg.FileName;
                    string csv = string.Empty;
                    // The lock is released before the file is written, so a slow disk does not
                    // hold up other users of the lock.
                    lock (opqVM.GetDataLock())
                    {
                        csv = DataGridPlus.GetCsvData(BusinessData3);//绑定数据的名称 BusinessData3
                    }
                    File.WriteAllText(filename, csv, Encoding.UTF8);
                }
                catch
                {
                    //"导出失败！"
                    HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportFail));
                    // Failure path ends here without the success message.
                    return;
                }
                //"导出成功!"
                HsMessageBox.Show(ResourceUtility.LoadString(StringResources.strExportSucceed));

            }

            #endregion
        }
    


        /// <summary>
        /// 单选按钮选择后事件
        /// </summary>
        private void RadionButton_Checked_Thing(object sender, RoutedEventArgs e)
        {
            // Returns while any grid field is still null, which can happen if a button's Checked
            // event fires before every named element has been assigned.
            if ((this.BusinessData == null) || (this.BusinessData1 == null) || (this.BusinessData2 == null) || (this.BusinessData3 == null))
            {
                return;
            }

            // Buttons are tested in a fixed order and the first one found checked decides the
            // view; if none is checked, visibility is left unchanged.
            if (this.rbtnAll.IsChecked != null)
            {
                if (this.rbtnAll.IsChecked.Value)
                {
                    // Exactly one grid is made visible and the other three are collapsed, so only
                    // that grid takes up space in the layout.
                    this.BusinessData.Visibility = Visibility.Visible;

                    this.BusinessData1.Visibility = Visibility.Collapsed;
                    this.BusinessData2.Visibility = Visibility.Collapsed;
                    this.BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            if (this.rbtnContract.IsChecked != null)
            {
                if (this.rbtnContract.IsChecked.Value)
                {
                    this.BusinessData1.Visibility = Visibility.Visible;

                    this.BusinessData.Visibility = Visibility.Collapsed;
                    this.BusinessData2.Visibility = Visibility.Collapsed;
                    this.BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            if (this.rbtnEntrust.IsChecked != null)
            {
                if (this.rbtnEntrust.IsChecked.Value)
                {
                    this.BusinessData2.Visibility = Visibility.Visible;

                    this.BusinessData.Visibility = Visibility.Collapsed;
                    this.BusinessData1.Visibility = Visibility.Collapsed;
                    this.BusinessData3.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            // Last case, so no return is needed after it; a null IsChecked here also leaves the
            // grids as they are.
            if (this.rbtnPrice.IsChecked != null)
            {
                if (this.rbtnPrice.IsChecked.Value)
                {
                    this.BusinessData3.Visibility = Visibility.Visible;

                    this.BusinessData.Visibility = Visibility.Collapsed;
                    this.BusinessData1.Visibility = Visibility.Collapsed;
                    this.BusinessData2.Visibility = Visibility.Collapsed;
                }
            }

        }

        /// <summary>
        /// 交易员切换
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            // Only forwards the user to the view model; this control keeps no user state of its
            // own.
            opqVM.SetUserBase(userBase);
        }

        /// <summary>
        /// 成交查询界面选择改变时触发
        /// </summary>
        private void DataGrid_BusinessData_Selection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads BusinessData's selection rather than the sender; when the selection is cleared
            // or the item is not a RspQryBusiness, no event is raised.
            var rspQryBusiness = BusinessData.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // The grid is passed as the event source and the selected row travels in
                // BusinessInfo, so handlers up the tree get the row without looking at the grid.
                var rhe = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData)
                {
                    BusinessInfo = rspQryBusiness
                };
                RaiseEvent(rhe);
            }
        }

        /// <summary>
        /// Same as the handler above, for BusinessData1.
        /// </summary>
        private void DataGrid_BusinessData_Selection_SelectionChanged1(object sender, SelectionChangedEventArgs e)
        {
            var rspQryBusiness = BusinessData1.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                var rhe = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData1)
                {
                    BusinessInfo = rspQryBusiness
                };
                RaiseEvent(rhe);
            }
        }

        /// <summary>
        /// Same as the handler above, for BusinessData2.
        /// </summary>
        private void DataGrid_BusinessData_Selection_SelectionChanged2(object sender, SelectionChangedEventArgs e)
        {
            var rspQryBusiness = BusinessData2.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                var rhe = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData2)
                {
                    BusinessInfo = rspQryBusiness
                };
                RaiseEvent(rhe);
            }
        }

        /// <summary>
        /// Same as the handler above, for BusinessData3.
        /// </summary>
        private void DataGrid_BusinessData_Selection_SelectionChanged3(object sender, SelectionChangedEventArgs e)
        {
            var rspQryBusiness = BusinessData3.SelectedItem as RspQryBusiness;
            if (rspQryBusiness != null)
            {
                // Handlers can tell which view raised the event from the source grid, since all
                // four use the same routed event.
                var rhe = new RspBusinessEventArgs(BusinessInfoClickEvent, BusinessData3)
                {
                    BusinessInfo = rspQryBusiness
                };
                RaiseEvent(rhe);
            }
        }
    }
}
