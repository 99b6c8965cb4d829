/*
 * A WPF plugin view that shows trade query results from a QryTradeVM2 in four grids and lets the
 * user choose which grid is visible with three radio buttons (rbtnAll, rbtnContract, rbtnEntrust).
 * Hotkeys passed in through RegisterPluginHotKey are bound globally, and the F1 to F3 function
 * keys check those radio buttons, either through ControlKeyCommand or through ExceteHotKey.
 * Context-menu handlers export a grid to a CSV file while holding the view model's data lock.
 * Selected rows of the main grid feed running statistics in the view model and can be merged by
 * contract into a single reusable summary window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using QUABERIX.Common.Keys;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Public;
using Prironor.CustomControls;
using Microsoft.Win32;
using System.IO;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryBusiness.xaml 的交互逻辑
    /// </summary>
    public partial class QryBusiness : PluginBase, Prironor.DataModel.Interface.IPluginHotKey
    {
        /// <summary>
        /// Created in the constructor and used as the DataContext. The export handlers use it for
        /// its data lock, and the selection handler uses it to push statistics.
        /// </summary>
        QryTradeVM2 vm;
        /// <summary>
        /// Stays null until RegisterPluginHotKey stores a list, and ExceteHotKey returns false
        /// while it is null.
        /// </summary>
        private List<HotKey> _hotKeys;

        /// <summary>
        /// Created on the first summary click and reused afterwards, so only one summary window is
        /// opened by this view.
        /// </summary>
        BusinessSummaryView businessSummaryView;

        public QryBusiness()
            : base()
        {
            this.InitializeComponent();

            // The view model is assigned to DataContext right after InitializeComponent, so the
            // XAML bindings resolve against this instance.
            vm = new QryTradeVM2();
            this.DataContext = vm;

            //监听激活事件
            base.PluginActived += (c, e) =>
            {
                // Focus() can only succeed on a focusable element, so the flag is forced on before
                // focus is requested on activation.
                if (!this.Focusable)
                {
                    this.Focusable = true;
                }
                // If keyboard focus cannot be taken, the control is made a focus scope and rbtnAll
                // becomes its logically focused element.
                if (!this.Focus())
                {
                    FocusManager.SetIsFocusScope(this, true);
                    FocusManager.SetFocusedElement(this, rbtnAll);
                }
            };
        }

        #region 实现快捷键框架

        /// <summary>
        /// 注册的快捷键集合
        /// </summary>
        public List<HotKey> ControlKeys
        {
            get { return _hotKeys; }
            set { _hotKeys = value; }
        }

        /// <summary>
        /// 获取插件的功能键，可用于菜单
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            // A fixed key: this plugin always reports F7, whatever hotkeys were registered.
            return EnumFunctionKey.F7;
        }

        /// <summary>
        /// 用于外部在跳出时注册快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            //此时插件要立即注册快捷键，并更改界面显示
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                // A null argument or a null key list leaves the current registrations and button
                // labels unchanged.
                return;
            }
            // The list is stored before the loop, so ExceteHotKey matches against the same keys
            // that are registered globally here.
            this.ControlKeys = pluginKeys.ControlKeys;
            foreach (HotKey item in pluginKeys.ControlKeys)
            {
                // ControlKeyCommand builds a new RegisterKeyCommand on every read, so each
                // registered key gets its own command instance.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, item.Key, item.ModifierKey, item.FunctionKey);
                // Only F1, F2 and F3 change a label. The key text is added to the button's current
                // content string, so other function keys are registered but not shown.
                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.F1:
                        this.rbtnAll.Content = HotKey.AddToDisplay(item, this.rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.F2:
                        this.rbtnContract.Content = HotKey.AddToDisplay(item, this.rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.F3:
                        this.rbtnEntrust.Content = HotKey.AddToDisplay(item, this.rbtnEntrust.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// 反注册插件上的快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // Mirrors RegisterPluginHotKey: a null argument or a null list does nothing.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (HotKey item in pluginKeys.ControlKeys)
            {
                // Keys are unregistered by key and modifier only. The label text is then reduced
                // with RemoveFromDisplay for the same three function keys.
                KeyManager.UnRegisterGlobalKey(this, item.Key, item.ModifierKey);
                switch (item.FunctionKey)
                {
                    case EnumFunctionKey.F1:
                        this.rbtnAll.Content = HotKey.RemoveFromDisplay(this.rbtnAll.Content.ToString());
                        break;
                    case EnumFunctionKey.F2:
                        this.rbtnContract.Content = HotKey.RemoveFromDisplay(this.rbtnContract.Content.ToString());
                        break;
                    case EnumFunctionKey.F3:
                        this.rbtnEntrust.Content = HotKey.RemoveFromDisplay(this.rbtnEntrust.Content.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// 检查是否需要执行快捷键
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // Returns false when no hotkeys have been registered.
            if (ControlKeys == null)
            {
                return false;
            }
            foreach (var item in ControlKeys)
            {
                // The first entry whose key and modifier both match decides the result. Later
                // entries with the same combination are never looked at.
                if (item.Key.Equals(key) && item.ModifierKey.Equals(modifier))
                {
                    // When the plugin is not active, the loop ends at the first match, so the
                    // method returns false without checking any other entry.
                    if (!this.IsActivated)
                    {
                        break;
                    }
                    // A match on F1, F2 or F3 checks the matching radio button, and the Checked
                    // handler then switches the visible grid.
                    switch (item.FunctionKey)
                    {
                        case EnumFunctionKey.F1:
                            this.rbtnAll.IsChecked = true;
                            return true;
                        case EnumFunctionKey.F2:
                            this.rbtnContract.IsChecked = true;
                            return true;
                        case EnumFunctionKey.F3:
                            this.rbtnEntrust.IsChecked = true;
                            return true;
                        // A matching key bound to any other function key is reported as not
                        // handled.
                        default:
                            return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 快捷键命令
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            // The command wraps ControlKeyExecute for this plugin.
            get { return new RegisterKeyCommand(ControlKeyExecute, this, false); }
        }

        /// <summary>
        /// 快捷键命令执行函数
        /// </summary>
        /// <param name="parameter"></param>
        private void ControlKeyExecute(object parameter)
        {
            // Keys are ignored while the plugin is not active, which is the same check that
            // ExceteHotKey makes.
            if (this.IsActivated)
            {
                // The parameter is unboxed straight to EnumFunctionKey, so it must be such a
                // value; a null parameter or one of another type throws.
                switch ((EnumFunctionKey)parameter)
                {
                    case EnumFunctionKey.F1:
                        this.rbtnAll.IsChecked = true;
                        break;
                    case EnumFunctionKey.F2:
                        this.rbtnContract.IsChecked = true;
                        break;
                    case EnumFunctionKey.F3:
                        this.rbtnEntrust.IsChecked = true;
                        break;
                }
            }
        }
        #endregion

        #region 右键导出
        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // The default file name is the current time as year, month, day, hour, minute, second
            // and four fractional-second digits, which gives an 18-digit name with a .csv
            // extension.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff")
            };

            // ShowDialog returns a nullable bool, and only an explicit true goes on; a cancelled
            // dialog writes nothing and shows no message.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string filePath = saveFileDialog.FileName;
                    string data = string.Empty;

                    // The lock is held only while the CSV text is built from the grid. The file is
                    // written after the lock is released, so disk I/O does not hold the view
                    // model's lock.
                    lock (vm.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData);
                    }
                    // Any exception from building or writing falls into the catch. The success
                    // message is reached only after WriteAllText has finished.
                    File.WriteAllText(filePath, data, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveFailed"));
                    return;
                }

                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveSuccess"));
            }
        }

        /// <summary>
        /// Same export flow as MenuItem_Click_1, but it reads BusinessData1, the grid shown when
        /// rbtnContract is checked.
        /// </summary>
        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff")
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string filePath = saveFileDialog.FileName;
                    string data = string.Empty;

                    lock (vm.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData1);
                    }
                    File.WriteAllText(filePath, data, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveFailed"));
                    return;
                }

                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveSuccess"));
            }
        }

        /// <summary>
        /// Same export flow, reading BusinessData2, the grid shown when rbtnEntrust is checked.
        /// </summary>
        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff")
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string filePath = saveFileDialog.FileName;
                    string data = string.Empty;

                    lock (vm.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData2);
                    }
                    File.WriteAllText(filePath, data, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveFailed"));
                    return;
                }

                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveSuccess"));
            }
        }

        /// <summary>
        /// Same export flow, reading BusinessData3.
        /// </summary>
        private void MenuItem_Click_4(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*",
                FilterIndex = 1,
                FileName = DateTime.Now.ToString("yyyyMMddHHmmssffff")
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string filePath = saveFileDialog.FileName;
                    string data = string.Empty;

                    lock (vm.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(BusinessData3);
                    }
                    File.WriteAllText(filePath, data, System.Text.Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveFailed"));
                    return;
                }

                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("RS_SaveSuccess"));
            }
        }
        #endregion

        #region 切换显示数据类型

        /// <summary>
        /// The buttons are tested in a fixed order: All, then Contract, then Entrust. The first
        /// checked one decides which single grid is visible, and if none is checked the
        /// visibilities stay as they were.
        /// </summary>
        private void rbtnCheck_Checked(object sender, RoutedEventArgs e)
        {
            if (rbtnAll.IsChecked.HasValue && rbtnAll.IsChecked.Value)
            {
                BusinessData.Visibility = System.Windows.Visibility.Visible;
                BusinessData1.Visibility = System.Windows.Visibility.Collapsed;
                BusinessData2.Visibility = System.Windows.Visibility.Collapsed;
                BusinessData3.Visibility = System.Windows.Visibility.Collapsed;
                // The summary button is shown only with BusinessData, because btSummary_Click
                // reads that grid's selection.
                btSummary.Visibility = System.Windows.Visibility.Visible;
            }
            else
                if (rbtnContract.IsChecked.HasValue && rbtnContract.IsChecked.Value)
                {
                    BusinessData.Visibility = System.Windows.Visibility.Collapsed;
                    BusinessData1.Visibility = System.Windows.Visibility.Visible;
                    BusinessData2.Visibility = System.Windows.Visibility.Collapsed;
                    BusinessData3.Visibility = System.Windows.Visibility.Collapsed;
                    btSummary.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                    if (rbtnEntrust.IsChecked.HasValue && rbtnEntrust.IsChecked.Value)
                    {
                        BusinessData.Visibility = System.Windows.Visibility.Collapsed;
                        BusinessData1.Visibility = System.Windows.Visibility.Collapsed;
                        BusinessData2.Visibility = System.Windows.Visibility.Visible;
                        BusinessData3.Visibility = System.Windows.Visibility.Collapsed;
                        btSummary.Visibility = System.Windows.Visibility.Collapsed;
                    }
        }
        #endregion

        #region 按报单统计合约

        private void btSummary_Click(object sender, RoutedEventArgs e)
        {
            // An empty selection shows a no-information prompt instead of opening or refreshing
            // the summary.
            if (BusinessData.SelectedItems != null && BusinessData.SelectedItems.Count > 0)
            {
                List<RspQryBusiness> items = new List<RspQryBusiness>();
                foreach (var item in BusinessData.SelectedItems)
                {
                    // Selected items that are not RspQryBusiness are skipped. If all of them are
                    // skipped, the summary still opens or refreshes, with an empty list.
                    if (item is RspQryBusiness)
                    {
                        items.Add((RspQryBusiness)item);
                    }
                }

                // LINQ grouping keeps the order in which keys first appear, so sorting first makes
                // the summary rows come out ordered by EntrustCode.
                items = items.OrderBy(x => x.EntrustCode).ToList();
                // Rows are merged when exchange, contract code, open/close flag, buy/sell flag and
                // hedge type all match. A buy and a sell of the same contract therefore stay as
                // separate rows.
                var grouped = from x in items
                              group x by new
                              {
                                  x.ExchangeType,
                                  x.EntrustCode,
                                  x.EntrustKp,
                                  x.EntrustBs,
                                  x.HedgeType
                              } into g
                              select new
                              {
                                  // CodeName comes from the first row of each group. The price is
                                  // weighted by amount, and fare, amount and both profit figures
                                  // are summed; for example, 2 at 10 and 1 at 13 give amount 3 and
                                  // price (20+13)/3 = 11.
                                  g.Key.EntrustCode,
                                  g.Key.EntrustKp,
                                  g.Key.EntrustBs,
                                  g.Key.HedgeType,
                                  g.Key.ExchangeType,
                                  CodeName = g.FirstOrDefault().CodeName,
                                  BusinessPrice = g.Sum(y => y.BusinessPrice * y.BusinessAmount) / g.Sum(y => y.BusinessAmount),
                                  BusinessFare = g.Sum(y => y.BusinessFare),
                                  BusinessAmount = g.Sum(y => y.BusinessAmount),
                                  CloseProfit = g.Sum(y => y.CloseProfit),
                                  CloseProfitByDate = g.Sum(y => y.CloseProfitByDate)
                              };

                // The anonymous results are copied into new RspQryBusiness objects so that the
                // summary window receives the same row type as the grid. Fields outside the
                // grouping and the sums are left at their defaults.
                var newItems = new List<RspQryBusiness>();
                foreach (var item in grouped)
                {
                    newItems.Add(new RspQryBusiness()
                    {
                        CodeName = item.CodeName,
                        BusinessAmount = item.BusinessAmount,
                        BusinessPrice = item.BusinessPrice,
                        BusinessFare = item.BusinessFare,

                        EntrustBs = item.EntrustBs,
                        ExchangeType = item.ExchangeType,
                        EntrustCode = item.EntrustCode,
                        EntrustKp = item.EntrustKp,
                        HedgeType = item.HedgeType,
                        CloseProfit = item.CloseProfit,
                        CloseProfitByDate = item.CloseProfitByDate
                    });
                }

                //满足条件合约，能够显示统计
                if (businessSummaryView == null)
                {
                    // On first use the window is owned by the main window and centred on it.
                    businessSummaryView = new BusinessSummaryView(newItems);
                    businessSummaryView.Owner = PBoxContext.MainWindow;
                    businessSummaryView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    businessSummaryView.Show();
                }
                else
                {
                    // Later clicks reuse the window: RefreshDatas is called with the new rows, and
                    // the window is made visible again if it was hidden.
                    businessSummaryView.RefreshDatas(newItems);
                    if (businessSummaryView.Visibility == Visibility.Hidden)
                    {
                        businessSummaryView.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // The prompt uses the system prompt string as its caption and has only an OK
                // button.
                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("G_NoInfo"), ResourceUtility.LoadString("G_SysPrompt"), MessageBoxButton.OK);
            }
        }
        #endregion

        /// <summary>
        /// 选择行发生改动时刷新统计信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BusinessData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Recomputes the statistics from the whole current selection each time, rather than
            // adjusting them from the added or removed rows in the event args.
            if (BusinessData.SelectedItems != null && BusinessData.SelectedItems.Count > 0)
            {
                double totalAmount = 0;
                double totalTrans = 0;
                double averPrice = 0;

                // Only RspQryBusiness rows add to the totals, but the count passed on below is
                // SelectedItems.Count, which includes every selected item.
                foreach (var item in BusinessData.SelectedItems)
                {
                    if (item is RspQryBusiness)
                    {
                        var entity = (RspQryBusiness)item;
                        totalAmount += entity.BusinessAmount;
                        totalTrans += entity.BusinessPrice * entity.BusinessAmount;
                    }
                }
                // When the total amount is zero, the average stays 0 instead of being divided by
                // zero.
                if (totalAmount != 0)
                {
                    averPrice = totalTrans / totalAmount;
                }

                // The average is prefixed with "@"; for example, 2 at 10 and 1 at 13 give total
                // amount 3 and "@11".
                var formatAver = string.Format("@{0}", averPrice);
                vm.RefreshStatisticsInfo(BusinessData.SelectedItems.Count, totalAmount, formatAver);
            }
            else
            {
                // An empty selection resets the statistics to zero.
                vm.RefreshStatisticsInfo(0, 0, string.Format("@{0}", 0d));
            }
                
        }
    }
}
