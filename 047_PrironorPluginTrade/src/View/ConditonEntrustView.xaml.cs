/*
 * Shows the condition entrusts held by the shared ConditionModel singleton in a grid, filtered to
 * either single-condition or stop-loss entries by two radio buttons. The constructor subscribes to
 * the model's ConditionsChanged event, so the bound ObservableCollection takes additions, removals
 * and full reloads, each run on the UI dispatcher. Hot keys from the plugin host check the same
 * two radio buttons, through the registered global command or through ExceteHotKey, and only while
 * the plugin is activated. A right-click menu shows actions that depend on the selected row's
 * status and the active radio, and each action logs the request and hands it to the model
 * singleton.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Common;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// ConditonEntrustView.xaml 的交互逻辑
    /// </summary>
    public partial class ConditonEntrustView : PluginBase, IPluginHotKey
    {
        /// <summary>
        /// Singleton model shared with the rest of the plugin; it is also the DataContext of the
        /// import and export buttons, and it gets StopLossChecked whenever the radio filter
        /// switches.
        /// </summary>
        public ConditionModel vm;
        #region 构造
        public ConditonEntrustView()
        {
            vm = ConditionModel.GetInstance();
            // The collection must exist before RefreshList fills it and before the grid is bound
            // to it below.
            list = new ObservableCollection<ConditionInfo>();
            InitializeComponent();
            // Subscribed on the singleton, so the handler stays referenced until
            // PluginBase_PluginClosed removes it.
            vm.ConditionsChanged += Vm_ConditionsChanged;
            RefreshList();
            table.ItemsSource = list;
            table.RowStyle = (Style)this.FindResource("DataGridRowStyle");
            // Passes CDEntrustRad as sender to install the single-condition filter at start-up;
            // the null event args are never read by the handler.
            SelectRadio_PreviewMouseLeftButtonUp(CDEntrustRad, null);
            //激活此插件触发的事件
            PluginActived += ConditonEntrustView_PluginActived;
            btnImport.DataContext = vm;
            btnExport.DataContext = vm;
        }

        /// <summary>
        /// Makes the view focusable and tries to focus it; if that fails, the view becomes a focus
        /// scope and the single-condition radio is set as its logical focus.
        /// </summary>
        private void ConditonEntrustView_PluginActived(object sender, EventArgs e)
        {
            if (!this.Focusable)
            {
                this.Focusable = true; //激活插件之前先检查焦点是否可设置
            }
            if (!this.Focus())
            {
                System.Windows.Input.FocusManager.SetIsFocusScope(this, true);
                System.Windows.Input.FocusManager.SetFocusedElement(this, CDEntrustRad);//Radio
            }
        }

        /// <summary>
        /// Rebuilds the list from the model's full set: clear, then add each entry, skipping any
        /// the list already Contains (by ConditionInfo equality). A null or empty result leaves the
        /// list empty. The outer Invoke runs synchronously on the UI thread, and the inner Invoke
        /// calls then run at once on that same thread.
        /// </summary>
        private void RefreshList()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                list.Clear();
                List<ConditionInfo> all = ConditionModel.GetInstance().GetAllConditionEntrust();
                if (all != null && all.Count > 0)
                {
                    foreach (var info in all)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            if (!list.Contains(info))
                            {
                                list.Add(info);
                            }
                        }));
                    }
                }
            }));
        }

        /// <summary>
        /// Applies one incremental change from the model: add first, then remove; either argument
        /// may be null to skip that half. Add does not check for duplicates, and removing an entry
        /// that is absent changes nothing. Because Invoke is synchronous, the change is already in
        /// the list when isRefresh triggers a full reload.
        /// </summary>
        private void Vm_ConditionsChanged(ConditionInfo add, ConditionInfo del, bool isRefresh)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (add != null)
                {
                    list.Add(add);
                }
                if (del != null)
                {
                    list.Remove(del);
                }
            }));

            if (isRefresh)
            {
                RefreshList();
            }
        }
        /// <summary>
        /// Backing store for the collection the grid is bound to.
        /// </summary>
        private ObservableCollection<ConditionInfo> _list;
        public ObservableCollection<ConditionInfo> list
        {
            get { return _list; }
            set { _list = value; }
        }
        #endregion

        /// <summary>
        /// Unsubscribing releases this view from the singleton's event, so closed views stop
        /// receiving list updates.
        /// </summary>
        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().ConditionsChanged -= Vm_ConditionsChanged;
        }


        #region “单条件委托”和“止损委托”的切换
        /// <summary>
        /// Switches the grid between single-condition and stop-loss entries. The filter is set on
        /// the collection's default view, which the grid uses, so only rows of the chosen BookType
        /// remain visible. It also swaps which of the two type-specific columns shows and tells the
        /// model which mode is active. A null sender, or one that is neither radio, changes
        /// nothing.
        /// </summary>
        private void SelectRadio_PreviewMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            var view = CollectionViewSource.GetDefaultView(list);
            if (view == null)
            {
                return;
            }
            if (sender == this.CDEntrustRad)
            {//单条件委托
                view.Filter = info =>
                {
                    // Items come from the ConditionInfo collection, so the cast holds for each
                    // item.
                    if ((info as ConditionInfo).BookType == BooksType.condition)
                    {
                        return true;
                    }
                    return false;
                };

                this.stopLossColumn.Visibility = System.Windows.Visibility.Collapsed;
                this.conditionColumn.Visibility = System.Windows.Visibility.Visible;
                vm.StopLossChecked = false;
            }
            else if (sender == this.SLEntrustRad)
            {//止损条件委托
                view.Filter = info =>
                {
                    if ((info as ConditionInfo).BookType == BooksType.lossprofit)
                    {
                        return true;
                    }
                    return false;
                };
                this.stopLossColumn.Visibility = System.Windows.Visibility.Visible;
                this.conditionColumn.Visibility = System.Windows.Visibility.Collapsed;
                vm.StopLossChecked = true;
            }
        }
        #endregion


        #region 快捷键

        /// <summary>
        /// Hot keys given to RegisterPluginHotKey; ExceteHotKey reads them and returns false while
        /// this is still null.
        /// </summary>
        private List<HotKey> _controlKeys;
        public List<HotKey> ControlKeys
        {
            get { return _controlKeys; }
            set { _controlKeys = value; }
        }

        /// <summary>
        /// 返回插件的快捷键
        /// </summary>
        /// <returns></returns>
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.ConditionEntrust;
        }

        /// <summary>
        /// 将插件的快捷键进行注册为全局快捷键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null key set, or one with no ControlKeys, registers nothing and leaves ControlKeys
            // as it was.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            ControlKeys = pluginKeys.ControlKeys;

            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                // Each key and modifier pair is registered globally with a fresh
                // ControlKeyCommand, along with the function it stands for.
                KeyManager.RegisterGlobalKey(
                    this,
                    ControlKeyCommand,
                    hotKey.Key,
                    hotKey.ModifierKey,
                    hotKey.FunctionKey);

                // For the two radio functions, the key's text is added to the radio's label, so
                // the shortcut shows in the view; other function keys are registered but not
                // displayed.
                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.ConditionOrder:
                        this.CDEntrustRad.Content = HotKey.AddToDisplay(hotKey, this.CDEntrustRad.Content.ToString());
                        break;
                    case EnumFunctionKey.StopLossEntrust:
                        this.SLEntrustRad.Content = HotKey.AddToDisplay(hotKey, this.SLEntrustRad.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 将插件具有的快捷键进行反注册（一般在插件被禁用时调用）
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }

            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                // Unregistration goes by key and modifier only, and the matching label text is
                // stripped with RemoveFromDisplay.
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);

                switch (hotKey.FunctionKey)
                {
                    case EnumFunctionKey.ConditionOrder:
                        this.CDEntrustRad.Content = HotKey.RemoveFromDisplay(this.CDEntrustRad.Content.ToString());
                        break;
                    case EnumFunctionKey.StopLossEntrust:
                        this.SLEntrustRad.Content = HotKey.RemoveFromDisplay(this.SLEntrustRad.Content.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 判断快捷键是否被插件执行，如果执行了需要返回执行成功的结果
        /// </summary>
        /// <param name="key">按键</param>
        /// <param name="modifier">辅助键</param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // The first hot key whose key and modifier both match decides the result. If the
            // plugin is not activated, or the match is for a function other than the two radios,
            // the loop stops and false is returned. Example: with a ConditionOrder binding and a
            // matching key press while activated, CDEntrustRad is checked and true is returned.
            // Only the radio's check state changes here; the filter itself is set by
            // SelectRadio_PreviewMouseLeftButtonUp.
            if (this.ControlKeys == null)
                return false;

            foreach (HotKey hotKey in this.ControlKeys)
            {
                if (hotKey.Key.Equals(key))
                {
                    if (hotKey.ModifierKey.Equals(modifier))
                    {
                        if (!this.IsActivated)
                            break;

                        switch (hotKey.FunctionKey)
                        {
                            case EnumFunctionKey.ConditionOrder:
                                this.CDEntrustRad.IsChecked = true;
                                return true;
                            case EnumFunctionKey.StopLossEntrust:
                                this.SLEntrustRad.IsChecked = true;
                                return true;
                            default:
                                break;
                        }

                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A new command is built on each get. Its action casts its parameter to EnumFunctionKey
        /// and checks the matching radio, but only while the plugin is activated.
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                return new RegisterKeyCommand(new System.Action<object>((index) =>
                {
                    // 确认当前插件是否被激活
                    if (this.IsActivated == true)
                    {
                        switch ((EnumFunctionKey)index)
                        {
                            case EnumFunctionKey.ConditionOrder:
                                this.CDEntrustRad.IsChecked = true;
                                break;
                            case EnumFunctionKey.StopLossEntrust:
                                this.SLEntrustRad.IsChecked = true;
                                break;
                            default:
                                break;
                        }
                    }
                }), this, false);
            }
        }

        #endregion

        #region 右键菜单
        private void table_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Estimates whether the right-click landed on a row: rows below the scroll position
            // times row height give the filled height. Example: RowHeight 20, 10 visible items,
            // scroll value 4 gives 120, so a click at CursorTop 130 hides every item. A click over
            // a row with no selection does the same.
            if (table.RowHeight * (table.Items.Count - table.VerticalScrollBar.Value) >= e.CursorTop && table.SelectedItem != null)
            {
                ConditionInfo model = table.SelectedItem as ConditionInfo;
                if (model != null)
                {
                    // Menu by status: not started (Creat) offers stop, plus send outside stop-loss
                    // mode; running (run) offers start, plus send and modify outside stop-loss
                    // mode; cancelled (stop) offers restart only in stop-loss mode. Delete is
                    // offered for any selected entry.
                    switch (model.CDStatu)
                    {
                        case ConditionStatu.Creat://未启动
                            if (SLEntrustRad.IsChecked == true)
                            {
                                _miSend.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                _miSend.Visibility = System.Windows.Visibility.Visible;
                            }
                            _miStop.Visibility = System.Windows.Visibility.Visible;
                            _miStart.Visibility = System.Windows.Visibility.Collapsed;
                            _miModify.Visibility = System.Windows.Visibility.Collapsed;
                            _miReStart.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case ConditionStatu.run://正常启动
                            if (SLEntrustRad.IsChecked == true)
                            {
                                _miSend.Visibility = System.Windows.Visibility.Collapsed;
                                _miModify.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                _miSend.Visibility = System.Windows.Visibility.Visible;
                                _miModify.Visibility = System.Windows.Visibility.Visible;
                            }
                            _miStart.Visibility = System.Windows.Visibility.Visible;
                            _miStop.Visibility = System.Windows.Visibility.Collapsed;
                            _miReStart.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case ConditionStatu.stop://已被取消监控
                            if (SLEntrustRad.IsChecked == true)
                            {
                                _miReStart.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                _miReStart.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            _miSend.Visibility = System.Windows.Visibility.Collapsed;
                            _miStop.Visibility = System.Windows.Visibility.Collapsed;
                            _miStart.Visibility = System.Windows.Visibility.Collapsed;
                            _miModify.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                    }
                    _miDelete.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                _miReStart.Visibility = System.Windows.Visibility.Collapsed;
                _miSend.Visibility = System.Windows.Visibility.Collapsed;
                _miStop.Visibility = System.Windows.Visibility.Collapsed;
                _miStart.Visibility = System.Windows.Visibility.Collapsed;
                _miModify.Visibility = System.Windows.Visibility.Collapsed;
                _miDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void menu_monitor_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler acts only on the selected row; with no selection, or an item that
            // is not a ConditionInfo, it does nothing. The action is logged with the entry's id,
            // type and group code before it goes to the model.
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo info = table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行重启监控操作,委托编号:{0},{1},委托组号{2},", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
                    Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().ReStartConditions(info);
                }
            }
        }

        private void menu_run_Click(object sender, RoutedEventArgs e)
        {
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo info = table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行一键发送操作,委托编号:{0},委托类型{1},委托组号{2}", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
                    // Asks the model to move the entry to the running status.
                    Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().OperatorCondition(info, ConditionStatu.run);
                }
            }
        }

        private void menu_cancel_Click(object sender, RoutedEventArgs e)
        {
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo info = table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行取消监控操作,委托编号:{0},委托类型{1},委托组号{2}", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
                    // Asks the model to move the entry back to the not-started status, ending
                    // monitoring.
                    Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().OperatorCondition(info, ConditionStatu.Creat);
                }
            }
        }

        private void menu_modify_Click(object sender, RoutedEventArgs e)
        {
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo model = table.SelectedItem as ConditionInfo;
                if (model != null)
                {
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行修改操作,委托编号:{0},{1},委托组号{2},", model.ConditionID, model.CDType.ToString(), model.EntrustCode), "");
                    // The edit dialog is modal and owned by the main window, so the grid stays
                    // blocked until it closes.
                    ConditionView wid = new ConditionView(model);
                    wid.Owner = PBoxContext.MainWindow;
                    wid.ShowDialog();
                    // Redraws the rows so that edits made in place on the same ConditionInfo show
                    // up; the collection itself does not change.
                    this.table.Items.Refresh();
                }
            }
        }

        private void menu_restart_Click(object sender, RoutedEventArgs e)
        {
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo info = table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行重新发送操作,委托编号:{0},委托类型{1},委托组号{2}", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
                    Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().OperatorConditionRestart(info);
                }
            }
        }

        private void menu_refresh_Click(object sender, RoutedEventArgs e)
        {
            // Full reload from the model, discarding any incremental state in the list.
            RefreshList();
        }

        private void menu_delete_Click(object sender, RoutedEventArgs e)
        {
            if (table != null && table.SelectedItem != null)
            {
                ConditionInfo info = table.SelectedItem as ConditionInfo;
                if (info != null)
                {
                    // The view does not remove the row itself; the list changes only through
                    // ConditionsChanged or a refresh. Here the log line is written after the model
                    // call.
                    Prironor.Plugin.Trade.ViewModel.ConditionModel.GetInstance().RemoveForSingle(info);
                    NLogger.LogBusiBasic(String.Format("用户在条件下单界面进行删除操作,委托编号:{0},委托类型{1},委托组号{2}", info.ConditionID, info.CDType.ToString(), info.EntrustCode), "");
                }
            }
        }
        #endregion

        private void Mouse_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
