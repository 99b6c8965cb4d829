/*
 * Hosts the quote board: a data grid of quote rows, a horizontally scrolling strip of market-type
 * radio buttons with left and right page buttons, and a code-search popup. Double-clicking a code
 * or confirming one in the search publishes an EntrustHq through the event aggregator and then
 * runs FlashTheBoard. FlashTheBoard switches to the exchange group that holds the code, then
 * selects and scrolls to its row. Two aggregator messages, a checked code and an external quote
 * code, also land in FlashTheBoard on the UI dispatcher. Rows ask the view model to subscribe or
 * unsubscribe quotes as the grid loads and unloads them.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Layout;
using QUABERIX.Common.Models;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Persistence;
using Prironor.Plugin.HQ.CodeRouted;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// MtHQView.xaml 的交互逻辑
    /// </summary>
    public partial class MtHQView : PluginBase, IHandle<RspCheckCode>, IHandle<QuoteCode>
    {
        /// <summary>
        /// Created before InitializeComponent so the view model exists when DataContext is set and
        /// any binding is resolved.
        /// </summary>
        private MtHQVM _mtHQViewModel;
        /// <summary>
        /// The ScrollViewer inside the hqtypes strip; null until Hqtypes_Loaded finds it, and the
        /// page buttons do nothing until then.
        /// </summary>
        private ScrollViewer _unaleftscrollViewer;

        public MtHQView()
        {
            _mtHQViewModel = new MtHQVM();
            InitializeComponent();
            DataContext = _mtHQViewModel;
            // Subscribing registers this view for the RspCheckCode and QuoteCode messages handled
            // by the two MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this, null);
        }

        private void CodeDClickedHandler(object sender, CodeDClickedEventArgs args)
        {
            // The snapshot carries the prices copied into the order request below; a null code is
            // ignored.
            RspQryHQSnapshot hq = args.Code;
            if (hq != null)
            {
                EntrustHq entrustHq = new EntrustHq();
                entrustHq.Type = EntrustHqType.DblClickQuote;
                entrustHq.ExchangeType = hq.ExchangeType;
                entrustHq.LastPx = hq.LastPx;
                entrustHq.Code = hq.Code;
                entrustHq.SalePx = hq.SalePx;
                entrustHq.BuyPx = hq.BuyPx;
                // The default order quantity is the instrument's minimum limited amount.
                entrustHq.EntrustAmount = hq.MinLimitedAmount;
                UcfContext.EventAggregator.Publish(entrustHq);

                // After publishing, the board is moved to the code, the search popup is hidden,
                // and keyboard focus goes back to the grid.
                FlashTheBoard(hq.Code, hq.ExchangeType);
                codeSearch.Visibility = Visibility.Collapsed;
                this.Focus();
                Keyboard.Focus(MtHQDataGrid);
            }
        }

        /// <summary>
        /// Looks up the latest snapshot for code and exchange, and returns early when code is empty
        /// or no snapshot exists. It checks the exchange button whose Exchange equals the
        /// snapshot's HQ group and executes its command, so the grid shows that group. Only the
        /// first match is used. It then selects the DisplayHqCode produced by the snapshot's
        /// GetDisplayHQCode delegate; when that delegate is null or yields no DisplayHqCode, the
        /// exchange still switches but no row is selected.
        /// </summary>
        private void FlashTheBoard(string code, string exCode = "")
        {
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            RspQryHQSnapshot instrument = PublicDataService.GetInstance().GetLastHQ(code, exCode);
            if (instrument == null)
            {
                return;
            }
            string exchGroup = instrument.GetHQGroup();
            foreach (var exchange in exchanges.ItemsSource)
            {
                var hqExchange = exchange as HqExchangeOpr;
                if (hqExchange.Exchange.Equals(exchGroup))
                {
                    hqExchange.IsChecked = true;
                    var cmd = hqExchange.ExchangeCmd;
                    if (cmd != null)
                    {
                        cmd.Execute(hqExchange);
                    }
                    break;
                }

            }
            DisplayHqCode item = instrument.GetDisplayHQCode?.Invoke() as DisplayHqCode;
            if (item != null)
            {
                MtHQDataGrid.SelectedItem = item;
                // UpdateLayout runs before ScrollIntoView so the grid has laid out the newly
                // selected item first.
                MtHQDataGrid.UpdateLayout();
                MtHQDataGrid.ScrollIntoView(item);
                MtHQDataGrid.Focusable = true;
            }
        }
        /// <summary>
        /// 按键时打开代码搜索或确认所选代码
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void Search(object c, KeyEventArgs e)
        {
            // Only unmodified keys are handled, so shortcuts with Ctrl, Alt or Shift pass through
            // untouched.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if ((e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                {
                    // Letters and digits: search
                    codeSearch.Show();
                }
                else if (e.Key == Key.Enter)
                {
                    // Enter acts only while the popup is open with a current selection, and then
                    // repeats the double-click flow: it publishes the order request, moves the
                    // board and restores grid focus.
                    if (codeSearch.Visibility == Visibility.Visible)
                    {
                        var hq = codeSearch.CurSelectCode;
                        if (hq != null)
                        {
                            codeSearch.Visibility = Visibility.Collapsed;

                            EntrustHq entrustHq = new EntrustHq();
                            entrustHq.Type = EntrustHqType.DblClickQuote;
                            entrustHq.ExchangeType = hq.ExchangeType;
                            entrustHq.LastPx = hq.LastPx;
                            entrustHq.Code = hq.Code;
                            entrustHq.SalePx = hq.SalePx;
                            entrustHq.BuyPx = hq.BuyPx;
                            entrustHq.EntrustAmount = hq.MinLimitedAmount;
                            UcfContext.EventAggregator.Publish(entrustHq);

                            FlashTheBoard(hq.Code, hq.ExchangeType);
                            this.Focus();
                            Keyboard.Focus(MtHQDataGrid);
                        }
                    }
                }
                else if (e.Key == Key.Back)
                {
                    // With exactly one character left, the backspace empties the filter, so the
                    // popup is closed and focus returns to the grid instead of leaving an empty
                    // search open.
                    if (codeSearch.Visibility == Visibility.Visible && codeSearch.txtFilter.Text.Length == 1)
                    {
                        codeSearch.Visibility = Visibility.Collapsed;
                        this.Focus();
                        Keyboard.Focus(MtHQDataGrid);
                    }
                }
            }
        }


        private void DataGrid_KeyDown(object c, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case (Key.Up):
                    // Marking the key handled stops the grid's default arrow navigation; focus is
                    // moved from the selected row's container instead, and only when a row is
                    // selected and its container has been generated.
                    e.Handled = true;
                    
                    if(MtHQDataGrid.SelectedIndex >= 0)
                    {
                        DataGridRow row = ((DataGridRow)MtHQDataGrid.ItemContainerGenerator.ContainerFromIndex(MtHQDataGrid.SelectedIndex));
                        if (row != null)
                        {
                            row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    } 
                    break;
                case (Key.Down):
                    e.Handled = true;
                    if (MtHQDataGrid.SelectedIndex >= 0)
                    {
                        DataGridRow row = ((DataGridRow)MtHQDataGrid.ItemContainerGenerator.ContainerFromIndex(MtHQDataGrid.SelectedIndex));
                        if (row != null)
                        {
                            row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts rows until the first one that belongs to the checked market type, then uses that
        /// count as the vertical offset. A row matches on HqTypeCode, or, for an exchange
        /// combination code, on OriginalExchangeType or ExchangeType. Example: with types [A, A, B]
        /// and B checked, index is 2. With no match, index equals the row count.
        /// </summary>
        private void HqTypeRadio_Checked(object _, RoutedEventArgs args)
        {
            if (_ is RadioButton rdbtn)
            {
                if (rdbtn.DataContext is HqTypeInfo hqTypeInfo)
                {
                    if (_mtHQViewModel.AllCode is ObservableCollection<DisplayHqCode> AllCode)
                    {
                        int index = 0;
                        foreach (DisplayHqCode hq in AllCode)
                        {
                            if (hq.HqTypeCode == hqTypeInfo.HqType)
                            {
                                break;
                            }
                            else if(PublicDataService.GetInstance().IsExchCombCode(hq.Code))
                            {
                                if (hq.OriginalExchangeType == hqTypeInfo.HqType)
                                {
                                    break;
                                }
                                else if (hq.ExchangeType == hqTypeInfo.HqType)
                                {
                                    break;
                                }
                            }
                            index++;
                        }
                        // The index is used directly as the offset, which equals the row position
                        // when the grid scrolls by item.
                        MtHQDataGrid.GetScrollViewer().ScrollToVerticalOffset(index);

                    }
                }
            }
        }

        /// <summary>
        /// 当前窗口被选中时定位到校验的代码
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspCheckCode value, string srcHandleID = null)
        {
            // Runs on the UI dispatcher because FlashTheBoard changes grid selection and layout.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        // Only reacts when this view is hosted as a LayoutAnchorable that is
                        // currently selected, and skips GCLX codes.
                        if (LayoutContent is LayoutAnchorable)
                        {
                            if (value.ExchangeType == "GCLX")
                            {
                                return;
                            }
                            var anchorableWindow = LayoutContent as LayoutAnchorable;
                            if (anchorableWindow != null && anchorableWindow.IsSelected)
                            {
                                FlashTheBoard(value.EntrustCode, value.ExchangeType);
                            }
                        }
                    }));
        }

        /// <summary>
        /// 在行情中查找(加载指定的行情)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(QUABERIX.Common.Models.QuoteCode value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // The view is activated before the board is moved to the requested code.
                this.Activate();
                // The external product code is first mapped through QUABERIXCodeDic when a mapping
                // exists; otherwise it is used unchanged. The market code is converted to the
                // local exchange type.
                string code = (PublicDataService.GetInstance().QUABERIXCodeDic.ContainsKey(value.ProdCode)) ? PublicDataService.GetInstance().QUABERIXCodeDic[value.ProdCode] : value.ProdCode;
                string exchType = value.MarketCode.H5TypeToSelf();
                FlashTheBoard(code, exchType);
            }));
        }

        /// <summary>
        /// 行情列表滚动到顶部
        /// </summary>
        /// <param name="_"></param>
        /// <param name="args"></param>
        private void ToTopButton_Click(object _, RoutedEventArgs args)
        {
            MtHQDataGrid.GetScrollViewer().ScrollToVerticalOffset(0);
        }

        /// <summary>
        /// As the grid prepares and releases row containers, the view model subscribes and
        /// unsubscribes quotes for those rows.
        /// </summary>
        private void DataGridRow_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (this._mtHQViewModel != null && e != null)
            {
                this._mtHQViewModel.DataGridRowRequestSubHq(e.Row);
            }
        }

        private void DataGridRow_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            if (this._mtHQViewModel != null && e != null)
            {
                this._mtHQViewModel.DataGridRowRequestUnSubHq(e.Row);
            }
        }

        /// <summary>
        /// 向左滚动市场一定范围
        /// </summary>
        /// <param name="_"></param>
        /// <param name="args"></param>
        private void LeftBtn_Click(object _, RoutedEventArgs args)
        {
            // PageLeft and PageRight move the market strip by one viewport width.
            if (_unaleftscrollViewer != null)
            {
                _unaleftscrollViewer.PageLeft();
            }
        }
        /// <summary>
        /// 向右滚动市场一定范围
        /// </summary>
        /// <param name="_"></param>
        /// <param name="args"></param>
        private void RightBtn_Click(object _, RoutedEventArgs args)
        {
            if (_unaleftscrollViewer != null)
            {
                _unaleftscrollViewer.PageRight();
            }
        }
        /// <summary>
        /// 动态判断控制向左滚动和向右滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hqtypes_Loaded(object sender, RoutedEventArgs e)
        {
            // Called once with null arguments to set the initial button state; the handler does
            // not read its arguments, so this is valid. Later changes arrive through
            // ScrollChanged.
            _unaleftscrollViewer = VisualSearch.GetVisualChild<ScrollViewer>(hqtypes);
            if (_unaleftscrollViewer != null)
            {
                //第一次默认分两种情况，如果横向滚动条不能滚动---向左右两个方向的按钮不能显示
                _mtHQViewModel_ScrollChanged(null, null);
                 
                _unaleftscrollViewer.ScrollChanged += _mtHQViewModel_ScrollChanged;
            }
        }
        /// <summary>
        /// 由于你的滚动范围会发生变化因此需要重新监听
        /// </summary>
        /// <param name="_"></param>
        /// <param name="args"></param>
        private void _mtHQViewModel_ScrollChanged(object _, ScrollChangedEventArgs args)
        {
            // The buttons show when the strip is wider than its viewport or already scrolled away
            // from the left edge. Visibility is written only when the state changes.
            if (_unaleftscrollViewer.ScrollableWidth > 0 || _unaleftscrollViewer.HorizontalOffset > 0)
            {
                if (preBtn.Visibility != Visibility.Visible)
                {
                    preBtn.Visibility = Visibility.Visible;
                    nextBtn.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (preBtn.Visibility == Visibility.Visible)
                {
                    preBtn.Visibility = Visibility.Collapsed;
                    nextBtn.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
