/*
 * Drives a three-grid option chain view. Rows in the left grid publish call contracts, rows in the
 * right grid publish put contracts, and both go to an order-entry component and a quote list,
 * while the middle grid links the three by row index. The constructor subscribes to the event
 * aggregator and hands the view model two callbacks, InitMonthSimple and InitTradeGrid, which
 * relabel the month buttons and host an order panel. Selection is tracked in three index lists
 * that each row mouse-up handler clears before recording a new index, and scroll handlers mirror
 * offsets across the grids. Tab and month buttons restyle themselves, spin briefly on a worker
 * task, and then post column-visibility changes or data reloads back to the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using CommonDataInterfaceCenter;
using CommonDataInterfaceCenter.Model;
using CommonDataInterfaceCenter.Utility;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using OptionsCommonLibs;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Threading.Tasks;
using OptionInfo = OptionsCommonLibs.OptionInfo;

namespace OptionTradeAndHold
{
    /// <summary>
    /// TPriceOptionTrade.xaml 的交互逻辑
    /// </summary>
    public partial class TPriceOptionTrade : IHandle<OptionsCommonLibs.OptionInfo>
    {
        /// <summary>
        /// Used both to subscribe this view to the event aggregator and as the source id on
        /// everything it publishes, so receivers can tell which view a message came from.
        /// </summary>
        private static readonly string currentHandleId = "TPriceOptionTrade";
        /// <summary>
        /// Cleared the first time DataGridHs_OnHsDataGridScrollChanged jumps a grid to its right
        /// end, so that jump happens once per view instance rather than on every scroll that
        /// reports offset 0.
        /// </summary>
        private bool _isFristLoad = true;

        /// <summary>
        /// Created in the constructor and set as DataContext. The month buttons and column switches
        /// read its SelectedOptionModel, ButtonDictionary and dataGridDataColletcion.
        /// </summary>
        public TPriceOptionTradeViewModel tPriceOptionTradeViewModel;

        /// <summary>
        /// 用来标记选中的某行数据
        /// </summary>
        ObservableCollection<int> leftIndexCollection = new ObservableCollection<int>();

        /// <summary>
        /// Row indices recorded by DataGridHsRight_MouseUp1. Both clearRightIndexCollection and
        /// clearIndexCollection deselect these rows before emptying the list.
        /// </summary>
        ObservableCollection<int> rightIndexCollection = new ObservableCollection<int>();

        /// <summary>
        /// Row indices recorded by the middle grid's mouse-up handler. When the list is cleared,
        /// each index is deselected in all three grids, because one middle row stands for the same
        /// row index on both sides.
        /// </summary>
        ObservableCollection<int> indexCollection = new ObservableCollection<int>();

        /// <summary>
        /// Set from outside this code. DataGridHsRight_HsDataGridScrollChanged copies sv3's
        /// vertical offset to sv1 and sv2, and does nothing while any of the three is null.
        /// </summary>
        public ScrollViewer sv1;
        public ScrollViewer sv2;
        public ScrollViewer sv3;
        /// <summary>
        /// Last middle horizontal offset handled by the proportional branch of
        /// Scroll_ScrollChanged; resetScrollViewer puts it back to 0.
        /// </summary>
        private double preOffset = 0;

        public TPriceOptionTrade()
        {
            // Must run before anything below touches named controls such as root, the grids or the
            // month buttons.
            InitializeComponent();
            //订阅消息
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);

            // The view model must exist before the two callbacks below are assigned to it. They
            // let it relabel the month buttons and host an order panel without holding references
            // to these controls.
            tPriceOptionTradeViewModel = new TPriceOptionTradeViewModel();
            DataContext = tPriceOptionTradeViewModel;
            // Recomputes the width of the horizontally scrolled content whenever the view is
            // resized.
            this.SizeChanged += TradingView_SizeChanged;
            tPriceOptionTradeViewModel.InitMonthSimple = InitMonthSimple;
            tPriceOptionTradeViewModel.InitTradeGrid = InitTradeGrid;
        }

        /// <summary>
        /// Callback for the view model. A null plugin empties the host by setting its content to an
        /// empty string; otherwise the plugin's tab close box is hidden and the plugin replaces
        /// whatever the host showed.
        /// </summary>
        private void InitTradeGrid(PluginBase pluginBase)
        {
            if (pluginBase == null)
            {
                tradeGrid.Content = "";
                return;
            }
            pluginBase.ShowTabCloseBox = false;
            this.tradeGrid.Content = pluginBase;
        }
        /// <summary>
        ///  初始化月份简称
        /// </summary>
        private void InitMonthSimple(int index)
        {
            // The value 999 is handled apart from the month indices 0 to 3. It skips relabelling
            // and only reapplies column set 1, the same set MarketButton_Click uses, after the
            // same short delay.
            if (index == 999)
            {
                int startTimestamp = Environment.TickCount;
                // The worker task spins until at least 50 ms of Environment.TickCount have passed,
                // so the caller returns at once. The column update is then posted to the
                // dispatcher because grid columns may only be touched on the UI thread.
                Task.Factory.StartNew(() =>
                {
                    do
                    {

                    } while (Environment.TickCount - startTimestamp < 50);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UpdateDatagridHidden(1);
                    }));
                });
                return;
            }
            // Up to four month buttons take their labels from OptionNums in order. With fewer than
            // four entries the remaining buttons keep their current label; for example, two
            // entries relabel FirstMonth and SecondMonth only.
            if (tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums.Count > 0)
            {
                FirstMonth.Content = tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[0].OptionNumSimpleName;
            }
            if (tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums.Count > 1)
            {
                SecondMonth.Content = tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[1].OptionNumSimpleName;
            }
            if (tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums.Count > 2)
            {
                ThirdMonth.Content = tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[2].OptionNumSimpleName;
            }
            if (tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums.Count > 3)
            {
                FourMonth.Content = tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[3].OptionNumSimpleName;
            }

            // The button at the given index gets #4C525E and the others get #171E29, the same
            // colours the month click handlers set. An index outside 0 to 3 leaves every
            // background unchanged.
            if (index == 0)
            {
                FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
                SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            }
            else if (index == 1)
            {
                FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
                ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            }
            else if (index == 2)
            {
                FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
                FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            }
            else if (index == 3)
            {
                FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
                FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            }
        }

        /// <summary>
        /// Sizes the middle scroller's content from the first root column width and the total width
        /// of the visible left-grid columns: content = (2 * width + 100) * visible / width. For
        /// example, width 500 and visible columns totalling 750 give 1100 * 1.5 = 1650.
        /// UpdateDatagridHidden calls it with null arguments, which works because neither argument
        /// is read.
        /// </summary>
        private void TradingView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double width = this.root.ColumnDefinitions[0].ActualWidth;



            double actualWidth = 0;
            foreach (var column in DataGridHsLeft.Columns)
            {
                if (column.Visibility==Visibility.Visible)
                {
                    actualWidth += column.ActualWidth;
                }
            }

            // The same 2 * width + 100 term is the divisor in Scroll_ScrollChanged, which keeps
            // the middle offset and the side-grid offsets in proportion.
            double contentWidth = width * 2 + 100;
            content.Width = contentWidth * (actualWidth / width);
        }
        public void InitScrollViewer()
        {
        }

        /// <summary>
        /// sv3 leads and sv1 and sv2 follow; scrolling the grids behind sv1 or sv2 does not drive
        /// this path.
        /// </summary>
        private void DataGridHsRight_HsDataGridScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (sv1 == null || sv2 == null || sv3 == null) return;

            sv1.ScrollToVerticalOffset(sv3.VerticalOffset);
            sv2.ScrollToVerticalOffset(sv3.VerticalOffset);
        }
        /// <summary>
        /// Replaces any earlier ordering on the middle grid's default collection view with one sort
        /// on the clicked column's SortMemberPath, then refreshes the view. Every click sorts
        /// ascending.
        /// </summary>
        private void DataGridHsMiddle_Sorting(object sender, DataGridSortingEventArgs e)
        {
            var a = e.Column.SortMemberPath.ToString();
            var b = CollectionViewSource.GetDefaultView(((DataGrid)this.DataGridHsMiddle).ItemsSource);
            // Clearing first means at most one sort key is ever applied, whichever columns were
            // clicked before.
            b.SortDescriptions.Clear();
            b.SortDescriptions.Add(new SortDescription(a, ListSortDirection.Ascending));
            b.Refresh();
        }

        /// <summary>
        /// Handles a mouse-up on the call grid. It clears earlier call and middle selections and
        /// records the clicked index. If the row counts as newly selected, it selects the row and
        /// publishes its call contract to the order component.
        /// </summary>
        private void DataGridHsLeft_MouseUp1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //点击table, 什么也没有选中
            if (((DataGrid)DataGridHsLeft).SelectedIndex == -1)
            {
                return;
            }
            //确保当前拥有该点击的行
            bool exised = leftIndexCollection.Contains(((DataGrid)DataGridHsLeft).SelectedIndex);

            //存在 代表撤销;
            DataGridRow row = (DataGridRow)((DataGrid)DataGridHsLeft).ItemContainerGenerator.ContainerFromIndex(((DataGrid)DataGridHsLeft).SelectedIndex);
            // ContainerFromIndex returns null for a row whose container has not been generated,
            // for example one scrolled out of a virtualized view. The click is then ignored before
            // any stored selection is cleared.
            if (row == null)
            {
                return;
            }
            //已经选择过
            Color color = (Color)ColorConverter.ConvertFromString("#0A0F1A");
            // The row background must be a SolidColorBrush, or this cast throws. Its colour is
            // read before the clears below run.
            Color colorIndexSelected = ((SolidColorBrush)row.Background).Color;
            Color colorRow = (Color)ColorConverter.ConvertFromString("#4C525E");
            // Empties the call list and the middle list and deselects their rows, so a call-side
            // click replaces any selection made from the middle grid. The put list is left alone.
            clearLeftIndexCollection(color);
            clearMiddleIndexCollection(color);
            //点击空白处  把选择去掉
            if (((DataGrid)DataGridHsLeft).SelectedIndex == -1)
            {
                // Deselecting stored rows can clear the grid's selection. For example, clicking
                // row 3 again while 3 is stored deselects it in clearLeftIndexCollection,
                // SelectedIndex drops to -1, and the click ends here as a toggle-off.
                return;
            }
            // The index is recorded whichever branch follows, so the next click on the same row
            // finds it already stored.
            leftIndexCollection.Add(((DataGrid)DataGridHsLeft).SelectedIndex);
            // A row is selected when its background was #0A0F1A at click time or its index was not
            // stored; otherwise it is deselected. Only the selecting branch publishes, and it
            // passes CallOptionType so PublishToPlaceOrderComponent takes the call fields.
            if (colorIndexSelected == color || !exised)
            {
                row.IsSelected = true;
                TModel dataModel = ((TModel)((DataGrid)DataGridHsLeft).SelectedItem);
                if (dataModel != null)
                {
                    PublishToPlaceOrderComponent(dataModel, dataModel.CallOptionType);
                }

            }
            else
            {
                row.IsSelected = false;
            }
        }
        /// <summary>
        /// Keeps the three grids in step: one middle index selects or deselects the row at that
        /// same index in the call, middle and put grids together.
        /// </summary>
        private void DataGridHsMiddle_DataGridRow_MouseUp1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //点击table, 什么也没有选中
            if (((DataGrid)DataGridHsMiddle).SelectedIndex == -1)
            {
                return;
            }
            //确保当前拥有该点击的行
            bool exised = indexCollection.Contains(((DataGrid)DataGridHsMiddle).SelectedIndex);

            //存在 代表撤销;
            DataGridRow row = (DataGridRow)((DataGrid)DataGridHsMiddle).ItemContainerGenerator.ContainerFromIndex(((DataGrid)DataGridHsMiddle).SelectedIndex);
            DataGridRow rowLeft = (DataGridRow)((DataGrid)DataGridHsLeft).ItemContainerGenerator.ContainerFromIndex(((DataGrid)DataGridHsMiddle).SelectedIndex);
            DataGridRow rowRight = (DataGridRow)((DataGrid)DataGridHsRight).ItemContainerGenerator.ContainerFromIndex(((DataGrid)DataGridHsMiddle).SelectedIndex);
            // All three containers must be generated. If any is missing, the click is ignored and
            // the stored selections stay as they were.
            if (row == null || rowLeft == null || rowRight == null)
            {
                return;
            }
            //已经选择过
            Color color = (Color)ColorConverter.ConvertFromString("#171E29");
            Color colorMiddle = (Color)ColorConverter.ConvertFromString("#0A0F1A");
            Color colorIndexSelected = ((SolidColorBrush)row.Background).Color;
            Color colorRow = (Color)ColorConverter.ConvertFromString("#4C525E");
            // Captured before clearIndexCollection runs, because deselecting stored rows can reset
            // the grid's SelectedIndex.
            int selectedIndex = ((DataGrid)DataGridHsMiddle).SelectedIndex;

            // Empties all three lists and deselects their rows in every grid. The clearing goes by
            // stored index only; the colour arguments do not affect which rows are touched.
            clearIndexCollection(color, colorMiddle);
            // The test colour here is #171E29, not the side grids' #0A0F1A. The index is recorded
            // only when the row is selected, so after a deselect a later click on the same row
            // counts as new.
            if (colorIndexSelected == color || !exised)
            {
                indexCollection.Add(selectedIndex);
                // Selecting the same index in all three grids makes the whole row read as one
                // across the layout.
                row.IsSelected = true;
                rowLeft.IsSelected = true;
                rowRight.IsSelected = true;
            }
            else
            {
                row.IsSelected = false;
                rowLeft.IsSelected = false;
                rowRight.IsSelected = false;
            }
        }
        /// <summary>
        /// Put-grid counterpart of DataGridHsLeft_MouseUp1, with the same clearing, toggle and
        /// recording steps. It clears the put and middle lists instead, and publishes with
        /// PutOptionType.
        /// </summary>
        private void DataGridHsRight_MouseUp1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //点击table, 什么也没有选中
            if (((DataGrid)DataGridHsRight).SelectedIndex == -1)
            {
                return;
            }
            //确保当前拥有该点击的行
            bool exised = rightIndexCollection.Contains(((DataGrid)DataGridHsRight).SelectedIndex);

            //存在 代表撤销;
            DataGridRow row = (DataGridRow)((DataGrid)DataGridHsRight).ItemContainerGenerator.ContainerFromIndex(((DataGrid)DataGridHsRight).SelectedIndex);
            // A row with no generated container ends the click before anything is cleared.
            if (row == null)
            {
                return;
            }
            //已经选择过
            Color color = (Color)ColorConverter.ConvertFromString("#0A0F1A");
            Color colorIndexSelected = ((SolidColorBrush)row.Background).Color;
            Color colorRow = (Color)ColorConverter.ConvertFromString("#4C525E");
            clearRightIndexCollection(color);
            clearMiddleIndexCollection(color);
            //点击空白处  把选择去掉
            if (((DataGrid)DataGridHsRight).SelectedIndex == -1)
            {
                // As on the call side, clicking a stored row deselects it during the clears above,
                // and the click ends here with no selection.
                return;
            }
            rightIndexCollection.Add(((DataGrid)DataGridHsRight).SelectedIndex);
            // Only the selecting branch publishes the put contract; the index was already recorded
            // just above for both branches.
            if (colorIndexSelected == color || !exised)
            {
                row.IsSelected = true;
                TModel dataModel = ((TModel)((DataGrid)DataGridHsRight).SelectedItem);
                if (dataModel != null)
                {
                    PublishToPlaceOrderComponent(dataModel, dataModel.PutOptionType);
                }


            }
            else
            {
                row.IsSelected = false;
            }
        }
        /// <summary>
        /// 点击排序过后，一排一排对应
        /// </summary>
        private void clearIndexCollection(Color middleColor, Color color)
        {

            // Each stored index is looked up in all three grids, not only in the grid that
            // recorded it, so the row ends up deselected on every side. Indices with no generated
            // container are skipped.
            if (indexCollection.Count > 0)
            {
                foreach (var item in indexCollection)
                {
                    DataGridRow rowMiddle = (DataGridRow)DataGridHsMiddle.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowLeft = (DataGridRow)DataGridHsLeft.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowRight = (DataGridRow)DataGridHsRight.ItemContainerGenerator.ContainerFromIndex(item);
                    if (rowMiddle != null)
                    {
                        rowMiddle.IsSelected = false;
                    }
                    if (rowLeft != null)
                    {
                        rowLeft.IsSelected = false;
                    }

                    if (rowRight != null)
                    {
                        rowRight.IsSelected = false;
                    }

                }
            }
            // Emptied after the loop rather than inside it, so the foreach never sees the
            // collection change.
            indexCollection.Clear();
            #region 根据左右两边清除
            // Rows taken from the call grid's list are deselected with null checks, like the
            // other two lists.
            if (leftIndexCollection.Count > 0)
            {
                foreach (var item in leftIndexCollection)
                {
                    DataGridRow rowMiddle = (DataGridRow)DataGridHsMiddle.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowLeft = (DataGridRow)DataGridHsLeft.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowRight = (DataGridRow)DataGridHsRight.ItemContainerGenerator.ContainerFromIndex(item);
                    if (rowMiddle != null)
                    {
                        rowMiddle.IsSelected = false;
                    }
                    if (rowLeft != null)
                    {
                        rowLeft.IsSelected = false;
                    }
                    if (rowRight != null)
                    {
                        rowRight.IsSelected = false;
                    }

                }
            }
            // Cleared regardless of whether any of its rows were realized, so stale indices never
            // carry over to the next click.
            leftIndexCollection.Clear();
            if (rightIndexCollection.Count > 0)
            {
                foreach (var item in rightIndexCollection)
                {
                    DataGridRow rowMiddle = (DataGridRow)DataGridHsMiddle.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowLeft = (DataGridRow)DataGridHsLeft.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowRight = (DataGridRow)DataGridHsRight.ItemContainerGenerator.ContainerFromIndex(item);
                    if (rowMiddle != null)
                    {
                        rowMiddle.IsSelected = false;
                    }
                    if (rowLeft != null)
                    {
                        rowLeft.IsSelected = false;
                    }

                    if (rowRight != null)
                    {
                        rowRight.IsSelected = false;
                    }

                }
            }
            rightIndexCollection.Clear();
            #endregion
        }
        /// <summary>
        /// Deselects stored call-grid rows in the call grid only, skipping negative indices and
        /// rows with no generated container, then empties the list.
        /// </summary>
        private void clearLeftIndexCollection(Color color)
        {
            if (leftIndexCollection.Count > 0)
            {
                foreach (var item in leftIndexCollection)
                {
                    if (item > -1)
                    {
                        DataGridRow rowLeft = (DataGridRow)DataGridHsLeft.ItemContainerGenerator.ContainerFromIndex(item);
                        if (rowLeft != null)
                        {
                            rowLeft.IsSelected = false;
                        }
                    }

                }
            }
            leftIndexCollection.Clear();
        }
        /// <summary>
        /// Same three-grid deselection as the first block of clearIndexCollection, but for the
        /// middle list alone. The side-grid handlers call it so that a side click also drops a
        /// middle selection.
        /// </summary>
        private void clearMiddleIndexCollection(Color color)
        {
            if (indexCollection.Count > 0)
            {
                foreach (var item in indexCollection)
                {
                    DataGridRow rowMiddle = (DataGridRow)DataGridHsMiddle.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowLeft = (DataGridRow)DataGridHsLeft.ItemContainerGenerator.ContainerFromIndex(item);
                    DataGridRow rowRight = (DataGridRow)DataGridHsRight.ItemContainerGenerator.ContainerFromIndex(item);
                    if (rowMiddle != null)
                    {
                        rowMiddle.IsSelected = false;
                    }
                    if (rowLeft != null)
                    {
                        rowLeft.IsSelected = false;
                    }

                    if (rowRight != null)
                    {
                        rowRight.IsSelected = false;
                    }

                }
            }
            indexCollection.Clear();
        }
        /// <summary>
        /// Deselects stored put-grid rows in the put grid only, skipping rows with no generated
        /// container, then empties the list.
        /// </summary>
        private void clearRightIndexCollection(Color color)
        {
            if (rightIndexCollection.Count > 0)
            {
                foreach (var item in rightIndexCollection)
                {
                    DataGridRow rowRight = (DataGridRow)DataGridHsRight.ItemContainerGenerator.ContainerFromIndex(item);
                    if (rowRight != null)
                    {
                        rowRight.IsSelected = false;
                    }
                }
            }
            rightIndexCollection.Clear();
        }

        /// <summary>
        /// Refreshes the underlying chart for the new selection only when that chart already exists
        /// and is shown; otherwise no window is opened.
        /// </summary>
        private void selectETF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (etfKLineFromQUABERIX != null && etfKLineFromQUABERIX.Visibility == Visibility.Visible && etfKLineFromQUABERIX.IsVisible)
            {
                updateEtfKLineFromQUABERIX();
            }
        }




        /// <summary>
        /// The middle scroller drives the two side grids in opposite directions. At offset 0 the
        /// call grid goes to its right end and the put grid to its left end, and at the far end the
        /// reverse happens. In between, the put grid follows in proportion and the call grid
        /// mirrors it.
        /// </summary>
        private void Scroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer leftScroll = DataGridHsLeft.GetScrollViewer();
            ScrollViewer rightScroll = DataGridHsRight.GetScrollViewer();

            if (e.HorizontalOffset == 0)
            {
                leftScroll.ScrollToRightEnd();
                rightScroll.ScrollToLeftEnd();
            }
            else if (ScrollMidden.ScrollableWidth == e.HorizontalOffset)
            {
                leftScroll.ScrollToLeftEnd();
                rightScroll.ScrollToRightEnd();
            }
            else
            {

                var actualWidth = this.root.ColumnDefinitions[0].ActualWidth;

                // Example: a column width of 500 and a middle offset of 550 give 550 * 500 / 1100
                // + 0.5 = 250.5 for the put grid. With a put-grid ScrollableWidth of 400, the call
                // grid goes to 400 - 250.5 = 149.5.
                var rightOffset = e.HorizontalOffset * actualWidth / (2 * actualWidth + 100) + 0.5;
                rightScroll.ScrollToHorizontalOffset(rightOffset);
                leftScroll.ScrollToHorizontalOffset(rightScroll.ScrollableWidth - rightOffset);
                preOffset = e.HorizontalOffset;
            }
        }

        /// <summary>
        /// 右侧双击办理认沽
        /// </summary>
        private void DataGridHsRight_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The grid comes from sender, and a null selected item does nothing. Otherwise the put
            // contract goes to the order component and the option chart switches to the put code,
            // using type 2.
            var dataModel = (TModel)((DataGrid)sender).SelectedItem;
            if (dataModel != null)
            {
                PublishToPlaceOrderComponent(dataModel, dataModel.PutOptionType);
                updateKLineFromQUABERIX(dataModel, 2);
            }
        }

        /// <summary>
        /// Publishes the chosen contract to the order component. "C" picks the call month, code and
        /// name, and any other type picks the put fields. The contract must be found in
        /// TradeUtility's option data for the row's category, under its month, with matching type
        /// and code. An empty dictionary, a missing month or no match returns without publishing.
        /// </summary>
        private void PublishToPlaceOrderComponent(TModel tModel, string optionType)
        {
            //发布到下单组件。
            var commonOptionInfoDic = TradeUtility.getInstance().GetOption(tModel.CategoryCode);
            var optionMonth = optionType == "C" ? tModel.CallOptionMonth : tModel.PutOptionMonth;
            string optionCode = optionType == "C" ? tModel.CallOptionCode : tModel.PutOptionCode;
            string displayPath = optionType == "C" ? tModel.CallOptionName : tModel.PutOptionName;
            if (commonOptionInfoDic.Count > 0)
            {
                if (commonOptionInfoDic.ContainsKey(optionMonth))
                {
                    // FirstOrDefault takes the first entry matching both option_type and
                    // option_code, and yields null when none does, which ends the call.
                    var commonOptionInfo = commonOptionInfoDic[optionMonth].Where(item => optionType.Equals(item.option_type) && optionCode.Equals(item.option_code)).FirstOrDefault();
                    if (commonOptionInfo == null)
                    {
                        return;
                    }
                    // The price limits become four-decimal strings; for example, an opt_up_price
                    // of "0.15" becomes "0.1500", and a null limit gives an empty string. The
                    // price step is converted to a double.
                    var optionInfo = new OptionInfo
                    {
                        OptionlLevel = 3,
                        PrimaryCode = optionCode,
                        DisplayPath = displayPath,
                        ParentPrimaryCode = tModel.CategoryCode,
                        AmountPerHand = commonOptionInfo.amount_per_hand,
                        OptPriceStep = HSWinnerUtils.StringToDouble(commonOptionInfo.opt_price_step),
                        OptUpPrice = commonOptionInfo.opt_up_price != null ? HSWinnerUtils.StringToDouble(commonOptionInfo.opt_up_price).ToString("0.0000").PadRight(6, '0') : "",
                        OptDownPrice = commonOptionInfo.opt_down_price != null ? HSWinnerUtils.StringToDouble(commonOptionInfo.opt_down_price).ToString("0.0000").PadRight(6, '0') : ""
                    };
                    // Addressed to "PlaceOrderLightlyComponentViewModel" with this view's id as
                    // source. MsgHandle treats messages coming back from that component specially.
                    UcfContext.EventAggregator.Publish(optionInfo, false, currentHandleId, "PlaceOrderLightlyComponentViewModel");
                }
            }
        }

        /// <summary>
        /// Option chart, opened on first use and then reused by updateKLineFromQUABERIX.
        /// </summary>
        KLineFromQUABERIX kLineFromQUABERIX;
        /// <summary>
        /// Underlying chart, opened with plugin ID 1132 and shared by updateEtfKLineFromQUABERIX
        /// and the XSHG/XSHE branch of MsgHandle.
        /// </summary>
        KLineFromQUABERIX etfKLineFromQUABERIX = null;
        /// <summary>
        /// Shows the selected option model's StockCode on the underlying chart. The first call
        /// opens and sizes the window; later calls only make it visible. Every call sets the code.
        /// </summary>
        private void updateEtfKLineFromQUABERIX()
        {
            QuoteCode quoteCode = new QuoteCode();
            quoteCode.ProdCode = tPriceOptionTradeViewModel.SelectedOptionModel.StockCode;
            var secMarketInfo = TradeUtility.getInstance().GetSingleSecMarketInfo(quoteCode.ProdCode);
            // An exchange_type of "1" gives XSHG and anything else gives XSHE. secMarketInfo is
            // read without a null check, so the lookup must find the code.
            quoteCode.MarketCode = "1".Equals(secMarketInfo.exchange_type) ? "XSHG" : "XSHE";

            if (etfKLineFromQUABERIX == null)
            {
                etfKLineFromQUABERIX = null;
                etfKLineFromQUABERIX = (KLineFromQUABERIX)UcfContext.PluginOper.OpenPlugin(new PluginOpenParam
                {
                    DllName = "OptionTradeAndHold.dll",
                    ClassFullName = "OptionTradeAndHold.KLineFromQUABERIX",
                    PluginID = "1132",
                    InnerParams = null,
                    IsFloat = true,
                });
                // Title and size are set only when the window is first opened; reused windows keep
                // them.
                etfKLineFromQUABERIX.PluginTitle = "标的K线图";
                etfKLineFromQUABERIX.ShowInTaskbar = false;
                etfKLineFromQUABERIX.FloatWindowWidth = 1200;
                etfKLineFromQUABERIX.FloatWindowHeight = 600;
            }
            else
            {
                etfKLineFromQUABERIX.IsVisible = true;
            }
            // Runs on both paths, so a reused window always switches to the current code.
            etfKLineFromQUABERIX.SetCodeKey(quoteCode);
        }

        /// <summary>
        /// Points the option chart at the row's call code for type 1 and at its put code for any
        /// other type. An ExchangeType of "10" gives XSHO and any other value gives XSZO.
        /// ExchangeType must not be null, because Equals is called on it.
        /// </summary>
        private void updateKLineFromQUABERIX(TModel tModel, int type)
        {
            QuoteCode quoteCode = new QuoteCode();
            //type = 1 call  type = 2 put
            if (type == 1)
            {
                quoteCode.ProdCode = tModel.CallOptionCode;
            }
            else
            {
                quoteCode.ProdCode = tModel.PutOptionCode;
            }

            if (tModel.ExchangeType.Equals("10"))
            {
                quoteCode.MarketCode = "XSHO";
            }
            else
            {
                quoteCode.MarketCode = "XSZO";
            }

            // The first call opens plugin 1131 at 1200 by 600; later calls reuse the window and
            // only make it visible. MsgHandle may replace this field with a newly opened window.
            if (kLineFromQUABERIX == null)
            {
                kLineFromQUABERIX = (KLineFromQUABERIX)UcfContext.PluginOper.OpenPlugin(new PluginOpenParam
                {
                    DllName = "OptionTradeAndHold.dll",
                    ClassFullName = "OptionTradeAndHold.KLineFromQUABERIX",
                    PluginID = "1131",
                    InnerParams = null,
                    IsFloat = true,
                });
                kLineFromQUABERIX.ShowInTaskbar = false;
                kLineFromQUABERIX.FloatWindowWidth = 1200;
                kLineFromQUABERIX.FloatWindowHeight = 600;
            }
            else
            {
                kLineFromQUABERIX.IsVisible = true;
            }
            kLineFromQUABERIX.SetCodeKey(quoteCode);
        }
        /// <summary>
        /// 左侧双击办理认购
        /// </summary>
        private void DataGridHsLeft_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Call-side counterpart of the put double-click. It publishes the call contract and
            // shows its code on the option chart, using type 1.
            var dataModel = (TModel)((DataGrid)sender).SelectedItem;
            if (dataModel != null)
            {
                PublishToPlaceOrderComponent(dataModel, dataModel.CallOptionType);
                updateKLineFromQUABERIX(dataModel, 1);
            }
        }
        /// <summary>
        /// Runs on scroll for each grid it is attached to. The first time a grid reports horizontal
        /// offset 0 with horizontal room, it is moved to its right end once. Then, if that grid can
        /// scroll vertically, all three grids take its vertical offset so their rows line up.
        /// </summary>
        private void DataGridHs_OnHsDataGridScrollChanged(object sender, RoutedEventArgs e)
        {

            // The sender must be an HsDataGrid, since GetScrollViewer is called on the cast
            // result.
            var dataGrid = (sender) as HsDataGrid;

            ScrollViewer main = dataGrid.GetScrollViewer();

            if (main.HorizontalOffset == 0 && _isFristLoad && main != null && main.ScrollableWidth > 0)
            {
                main.ScrollToRightEnd();
                _isFristLoad = false;
            }

            if (main != null && main.ScrollableHeight > 0)
            {
                //获取三个grid的滚动条控件

                ScrollViewer leftScretch = DataGridHsLeft.GetScrollViewer();
                ScrollViewer midScretch = DataGridHsMiddle.GetScrollViewer();
                ScrollViewer rightScretch = DataGridHsRight.GetScrollViewer();
                // Setting the sender's own offset to its current value changes nothing; the other
                // two grids are the ones that move.
                leftScretch.ScrollToVerticalOffset(main.VerticalOffset);
                midScretch.ScrollToVerticalOffset(main.VerticalOffset);
                rightScretch.ScrollToVerticalOffset(main.VerticalOffset);
            }

        }

        /// <summary>
        /// Double-clicking the underlying area opens or refreshes the underlying chart.
        /// </summary>
        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            updateEtfKLineFromQUABERIX();

        }

        /// <summary>
        /// Highlights the Market tab with a bold dark-red button and greys the other three. After
        /// the usual short delay it applies column set 1; Target, Risk and Message use sets 2, 3
        /// and 4.
        /// </summary>
        private void MarketButton_Click(object sender, RoutedEventArgs e)
        {
            MarketButton.FontWeight = FontWeights.Bold;
            MarketButton.Background = new SolidColorBrush(Colors.DarkRed);
            TargetButton.FontWeight = FontWeights.Normal;
            TargetButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            RiskButton.FontWeight = FontWeights.Normal;
            RiskButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            MessageButton.FontWeight = FontWeights.Normal;
            MessageButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");

            // The spin-then-dispatch pattern runs the column update on the UI thread about 50 ms
            // after the click has been handled.
            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDatagridHidden(1);
                }));
            });
        }

        /// <summary>
        /// Shows or hides column pairs according to the view model's ButtonDictionary for the given
        /// set. The put grid is walked in reverse, so with five columns, left column 0 pairs with
        /// right column 4. The right grid must have at least as many columns as the left.
        /// </summary>
        private void UpdateDatagridHidden(int index)
        {
            if (DataGridHsLeft.Columns.Count > 0)
            {

                int count = DataGridHsLeft.Columns.Count;
                for (int i = 0; i < count; i++)
                {
                    var columnLeft = DataGridHsLeft.Columns[i];
                    var columnRight = DataGridHsRight.Columns[count - i - 1];
                    var flag = true;
                    // Columns are matched by header text, and a header not listed keeps flag true
                    // and stays visible. The set index and each key used must be present in
                    // ButtonDictionary.
                    switch (columnLeft.Header.ToString())
                    {
                        case "预估保证金":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["OptionMarginFlag"];
                            break;
                        case "交易状态":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["OptexchStatusFlag"];
                            break;
                        case "持仓量":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["HoldAmountFlag"];
                            break;
                        case "成交量":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["DealAmountFlag"];
                            break;
                        case "卖价":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["SellOneHiddenFlag"];
                            break;
                        case "买价":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["BuyOneHiddenFlag"];
                            break;
                        case "Vega":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["VegaFlag"];
                            break;
                        case "Theta":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["ThetaFlag"];
                            break;
                        case "Rho":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["RhoFlag"];
                            break;
                        case "Gamma":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["GammaFlag"];
                            break;
                        case "Delta":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["DeltaFlag"];
                            break;
                        case "涨跌":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["RiseAndFallValueFlag"];
                            break;
                        case "时间价值":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["TimeValueFlag"];
                            break;
                        case "内在价值":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["InwardValueFlag"];
                            break;
                        case "隐波%":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["YinBoFlag"];
                            break;
                        case "真实杠杆":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["TrueLeverFlag"];
                            break;
                        case "杠杆":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["LeverFlag"];
                            break;
                        case "溢价%":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["OverflowPriceFlag"];
                            break;
                        case "行权价格":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["StrikePriceFlag"];
                            break;
                        case "合约单位":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["AmountPerHandFlag"];
                            break;
                        case "行权方式":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["OptionModeFlag"];
                            break;
                        case "行权终止日":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["ExeEndDateFlag"];
                            break;
                        case "期权到期日":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["EndDateFlag"];
                            break;
                        case "幅度%":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["RiseAndFallRangeFlag"];
                            break;
                        case "最新":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["NowPriceHiddenFlag"];
                            break;
                        case "代码":
                            flag = tPriceOptionTradeViewModel.ButtonDictionary[index]["OptionCodeFlag"];
                            break;

                    }
                    // Both columns of a pair get the same visibility, which keeps the two side
                    // grids mirror images.
                    if (flag)
                    {
                        columnLeft.Visibility = Visibility.Visible;
                        columnRight.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        columnLeft.Visibility = Visibility.Collapsed;
                        columnRight.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // After visibility changes, the content width is recomputed from the now-visible call
            // columns, and the scroll positions return to the starting layout.
            TradingView_SizeChanged(null, null);
            resetScrollViewer();
        }

        /// <summary>
        /// Restores the starting layout: call grid at its right end, put grid at the top and middle
        /// scroller at 0, which matches the offset-0 branch of Scroll_ScrollChanged. Nothing
        /// happens until the call grid has a scroll viewer, and any exception is logged as a
        /// warning instead of thrown.
        /// </summary>
        private void resetScrollViewer()
        {
            try
            {
                if (DataGridHsLeft.GetScrollViewer() == null)
                {
                    return;
                }
                DataGridHsLeft.GetScrollViewer().ScrollToRightEnd();
                DataGridHsRight.GetScrollViewer().ScrollToVerticalOffset(0);
                ScrollMidden.ScrollToHorizontalOffset(0);
                preOffset = 0;
            }
            catch (Exception ex)
            {
                ToolUtility.getToolInstance().LogSysWarn(ex, "OptionTradeAndHold.TPriceOptionTrade.resetScrollViewer");
            }

        }

        /// <summary>
        /// Target tab: same restyling as MarketButton_Click with this button highlighted, then
        /// column set 2 after the delay.
        /// </summary>
        private void TargetButton_Click(object sender, RoutedEventArgs e)
        {
            MarketButton.FontWeight = FontWeights.Normal;
            MarketButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            TargetButton.FontWeight = FontWeights.Bold;
            TargetButton.Background = new SolidColorBrush(Colors.DarkRed);
            RiskButton.FontWeight = FontWeights.Normal;
            RiskButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            MessageButton.FontWeight = FontWeights.Normal;
            MessageButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDatagridHidden(2);
                }));
            });
        }

        /// <summary>
        /// Risk tab: same restyling with this button highlighted, then column set 3 after the
        /// delay.
        /// </summary>
        private void RiskButton_Click(object sender, RoutedEventArgs e)
        {
            MarketButton.FontWeight = FontWeights.Normal;
            MarketButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            TargetButton.FontWeight = FontWeights.Normal;
            TargetButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            RiskButton.FontWeight = FontWeights.Bold;
            RiskButton.Background = new SolidColorBrush(Colors.DarkRed);
            MessageButton.FontWeight = FontWeights.Normal;
            MessageButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDatagridHidden(3);
                }));
            });
        }

        /// <summary>
        /// Message tab: same restyling with this button highlighted, then column set 4 after the
        /// delay.
        /// </summary>
        private void MessageButton_Click(object sender, RoutedEventArgs e)
        {
            MarketButton.FontWeight = FontWeights.Normal;
            MarketButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            TargetButton.FontWeight = FontWeights.Normal;
            TargetButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            RiskButton.FontWeight = FontWeights.Normal;
            RiskButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            MessageButton.FontWeight = FontWeights.Bold;
            MessageButton.Background = new SolidColorBrush(Colors.DarkRed);

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDatagridHidden(4);
                }));
            });
        }
        /// <summary>
        /// Highlights the first month button. After the short delay, on the UI thread, it selects
        /// month 0, reloads the grid for that month and publishes the first row's call contract.
        /// </summary>
        private void FirstMonth_Click(object sender, RoutedEventArgs e)
        {
            FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The selection change comes first so that the reload and the publish see the
                    // new month. OptionNums must hold the index, and dataGridDataColletcion must
                    // have at least one row after the reload.
                    tPriceOptionTradeViewModel.ChangeOptionNumSelection(0);
                    tPriceOptionTradeViewModel.TimeInitDataGridT(tPriceOptionTradeViewModel.SelectedOptionModel.OptionSimpleName, tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[0].OptionNumName);
                    PublishToPlaceOrderComponent(tPriceOptionTradeViewModel.dataGridDataColletcion[0], tPriceOptionTradeViewModel.dataGridDataColletcion[0].CallOptionType);
                }));
            });
        }
        /// <summary>
        /// Second month: the same steps with index 1.
        /// </summary>
        private void SecondMonth_Click(object sender, RoutedEventArgs e)
        {
            FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tPriceOptionTradeViewModel.ChangeOptionNumSelection(1);
                    tPriceOptionTradeViewModel.TimeInitDataGridT(tPriceOptionTradeViewModel.SelectedOptionModel.OptionSimpleName, tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[1].OptionNumName);
                    PublishToPlaceOrderComponent(tPriceOptionTradeViewModel.dataGridDataColletcion[0], tPriceOptionTradeViewModel.dataGridDataColletcion[0].CallOptionType);
                }));
            });

        }
        /// <summary>
        /// Third month: the same steps with index 2.
        /// </summary>
        private void ThirdMonth_Click(object sender, RoutedEventArgs e)
        {
            FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");

            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tPriceOptionTradeViewModel.ChangeOptionNumSelection(2);
                    tPriceOptionTradeViewModel.TimeInitDataGridT(tPriceOptionTradeViewModel.SelectedOptionModel.OptionSimpleName, tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[2].OptionNumName);
                    PublishToPlaceOrderComponent(tPriceOptionTradeViewModel.dataGridDataColletcion[0], tPriceOptionTradeViewModel.dataGridDataColletcion[0].CallOptionType);
                }));
            });
        }
        /// <summary>
        /// Fourth month: the same steps with index 3.
        /// </summary>
        private void FourMonth_Click(object sender, RoutedEventArgs e)
        {
            FirstMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            SecondMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            ThirdMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#171E29");
            FourMonth.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#4C525E");
            int startTimestamp = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - startTimestamp < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tPriceOptionTradeViewModel.ChangeOptionNumSelection(3);
                    tPriceOptionTradeViewModel.TimeInitDataGridT(tPriceOptionTradeViewModel.SelectedOptionModel.OptionSimpleName, tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[3].OptionNumName);
                    PublishToPlaceOrderComponent(tPriceOptionTradeViewModel.dataGridDataColletcion[0], tPriceOptionTradeViewModel.dataGridDataColletcion[0].CallOptionType);
                }));
            });
        }

        /// <summary>
        /// Above a width of 1366, each column in all three grids grows or shrinks by a 25th of the
        /// change, with any part below 1366 ignored. For example, 1200 to 1616 counts from 1366 and
        /// adds 10 to every column, while 1616 to 1000 counts down to 1366 and removes 10. Changes
        /// entirely below 1366 leave the columns alone.
        /// </summary>
        private void TradingViewPage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var OldSize = e.PreviousSize;
            var NowSize = e.NewSize;
            var oldWidth = OldSize.Width;
            var nowWidth = NowSize.Width;
            int targetWidth = 1366;
            if (nowWidth > targetWidth)
            {
                if (oldWidth < targetWidth)
                {
                    oldWidth = targetWidth;
                }

                var addedWIdth = (nowWidth - oldWidth) / 25;
                foreach (var item in DataGridHsLeft.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
                foreach (var item in DataGridHsMiddle.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
                foreach (var item in DataGridHsRight.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
            }
            else if (oldWidth > targetWidth)
            {
                nowWidth = targetWidth;
                var addedWIdth = (nowWidth - oldWidth) / 25;
                foreach (var item in DataGridHsLeft.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
                foreach (var item in DataGridHsMiddle.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
                foreach (var item in DataGridHsRight.Columns)
                {
                    item.Width = item.ActualWidth + addedWIdth;
                }
            }
        }

        /// <summary>
        /// On plugin close, passes the view model's name to TradeUtility.T2Uint.
        /// </summary>
        private void TradingViewPage_PluginClosed(object sender, System.EventArgs e)
        {
            TradeUtility.getInstance().T2Uint("TPriceOptionTradeViewModel");
        }

        private void TradingViewPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sends the selected underlying's StockCode to the stock order component only while
        /// CommonFields reports a current security trade login operator; otherwise the click does
        /// nothing.
        /// </summary>
        private void TextBlock_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var currSecTradeLoginOperator = CommonFields.currentSecTradeLoginOperator();
            if (currSecTradeLoginOperator != null)
            {
                UcfContext.EventAggregator.Publish(tPriceOptionTradeViewModel.SelectedOptionModel.StockCode,false, currentHandleId, "StockPlaceOrderComponentViewModel");
            }
        }

        private void testGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // FindResource throws if "WndBackgroundBrush" is missing from the application's
            // resources.
            var abc = Application.Current.FindResource("WndBackgroundBrush");
        }
        /// <summary>
        /// 发布到行情列表
        /// </summary>
        private void DataGridHsLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (((DataGrid)DataGridHsLeft).SelectedValue == null)
                {
                    return;
                }
                TModel datamodel = ((DataGrid)DataGridHsLeft).SelectedValue as TModel;
                QuoteEvents q = new QuoteEvents();
                q.CEvent = QEventType.PublishToQuotelist; ;
                q.Code = datamodel.CallOptionCode;
                q.ExchangeType = datamodel.ExchangeType;
                q.EntrustPrice = Convert.ToDouble("-".Equals(datamodel.CallNowPrice) ? "0" : datamodel.CallNowPrice);
                q.BuyPrice = Convert.ToDouble("-".Equals(datamodel.CallBuyOnePrice) ? "0" : datamodel.CallBuyOnePrice);
                q.SalePrice = Convert.ToDouble("-".Equals(datamodel.CallSellOnePrice) ? "0" : datamodel.CallSellOnePrice);
                // The null-conditional call skips publishing when no tool instance is available.
                ToolUtility.getToolInstance()?.PublishMessage(q);
            }
            catch (Exception ex)
            {
                ToolUtility.getToolInstance().LogSysError(ex, "TPriceOptionTrade.PutMouseLeftUpCommand");
            }
        }
        /// <summary>
        /// 发布到行情列表
        /// </summary>
        private void DataGridHsRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Put-side counterpart with the same conversion and logging, using the put code and
            // put prices.
            try
            {
                if (((DataGrid)DataGridHsRight).SelectedValue == null)
                {
                    return;
                }
                TModel datamodel = ((DataGrid)DataGridHsRight).SelectedValue as TModel;
                QuoteEvents q = new QuoteEvents();
                q.CEvent = QEventType.PublishToQuotelist; ;
                q.Code = datamodel.PutOptionCode;
                q.ExchangeType = datamodel.ExchangeType;
                q.EntrustPrice = Convert.ToDouble("-".Equals(datamodel.PutNowPrice) ? "0" : datamodel.PutNowPrice);
                q.BuyPrice = Convert.ToDouble("-".Equals(datamodel.PutBuyOnePrice) ? "0" : datamodel.PutBuyOnePrice);
                q.SalePrice = Convert.ToDouble("-".Equals(datamodel.PutSellOnePrice) ? "0" : datamodel.PutSellOnePrice);
                ToolUtility.getToolInstance()?.PublishMessage(q);
            }
            catch (Exception ex)
            {
                ToolUtility.getToolInstance().LogSysError(ex, "TPriceOptionTrade.PutMouseLeftUpCommand");
            }
        }
        /// <summary>
        /// Handles OptionInfo messages addressed to this view's id. A message from the order
        /// component retargets the option chart only when that chart is open, not closed and
        /// visible. Messages from other sources, or with no source, go straight on.
        /// </summary>
        public void MsgHandle(OptionsCommonLibs.OptionInfo value, string srcHandleID = null)
        {
            if (!string.IsNullOrEmpty(srcHandleID) && srcHandleID.Equals("PlaceOrderLightlyComponentViewModel"))
            {
                if (kLineFromQUABERIX == null || kLineFromQUABERIX.IsClosed || !kLineFromQUABERIX.IsVisible)
                {
                    return;
                }
            }
            // XSHG and XSHE codes are underlying securities and go to the underlying chart, which
            // is reused like in updateEtfKLineFromQUABERIX.
            if (value.ExchangeType == "XSHG" || value.ExchangeType == "XSHE")
            {
                // The code and exchange type are passed through exactly as received.
                QuoteCode quoteCode = new QuoteCode() { ProdCode = value.PrimaryCode, MarketCode = value.ExchangeType };
                if (etfKLineFromQUABERIX == null)
                {
                    etfKLineFromQUABERIX = null;
                    etfKLineFromQUABERIX = (KLineFromQUABERIX)UcfContext.PluginOper.OpenPlugin(new PluginOpenParam
                    {
                        DllName = "OptionTradeAndHold.dll",
                        ClassFullName = "OptionTradeAndHold.KLineFromQUABERIX",
                        PluginID = "1132",
                        InnerParams = null,
                        IsFloat = true,
                    });
                    etfKLineFromQUABERIX.PluginTitle = "标的K线图";
                    etfKLineFromQUABERIX.ShowInTaskbar = false;
                    etfKLineFromQUABERIX.FloatWindowWidth = 1200;
                    etfKLineFromQUABERIX.FloatWindowHeight = 600;
                }
                else
                {
                    etfKLineFromQUABERIX.IsVisible = true;
                }
                etfKLineFromQUABERIX.SetCodeKey(quoteCode);
            }
            else
            {
                // Any other exchange type is an option: "10" maps to XSHO, the rest to XSZO. This
                // branch opens the plugin again on every message and uses a smaller window than
                // updateKLineFromQUABERIX.
                QuoteCode quoteCode = new QuoteCode() { ProdCode = value.PrimaryCode, MarketCode = "10".Equals(value.ExchangeType) ? "XSHO" : "XSZO" };
                kLineFromQUABERIX = (KLineFromQUABERIX)UcfContext.PluginOper.OpenPlugin(new PluginOpenParam
                {
                    DllName = "OptionTradeAndHold.dll",
                    ClassFullName = "OptionTradeAndHold.KLineFromQUABERIX",
                    PluginID = "1131",
                    InnerParams = null,
                    IsFloat = true,
                });
                // Size is set on every call because this branch always works on a newly opened
                // window.
                kLineFromQUABERIX.FloatWindowWidth = 900;
                kLineFromQUABERIX.FloatWindowHeight = 500;
                kLineFromQUABERIX.SetCodeKey(quoteCode);
            }
        }

        /// <summary>
        /// When the plugin floats, FloatWindow's owner is cleared.
        /// </summary>
        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            FloatWindow.Owner = null;
        }
    }
}
