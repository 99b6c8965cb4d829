/*
 * Lets the user choose and order chart indicators in a two-list dialog. The right list holds the
 * chosen indicators as IndicatorModel entries, and the left list holds the remaining visible
 * formula indexes as IndexItem entries. Buttons and double-clicks move items between the two
 * lists, and after a removal the left list is rebuilt from the formula index so it keeps the
 * index's order. Up and down buttons reorder the chosen list, and OK writes that list through
 * StockChartHelper.SaveIndicatorFile before closing with a true dialog result. Every handler
 * shares both collections, which are filled by the two-argument constructor.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Engine.QFormula;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// IndicatorSetWindow.xaml 的交互逻辑
    /// </summary>
    public partial class IndicatorSetWindow : HsWindow
    {
        #region Property

        /// <summary>
        /// 指标集合
        /// </summary>
        private ObservableCollection<IndicatorModel> IndicatorList;

        /// <summary>
        /// 左侧指标集合
        /// </summary>
        private ObservableCollection<IndexItem> LeftIndicatorList;

        /// <summary>
        /// Source of every indicator that can be offered; the left list is recomputed from its
        /// Index.Items, keeping only items whose names are not already chosen.
        /// </summary>
        private FormulaIndexRoot _formulaIndex;


        #endregion

        #region Constructure

        /// <summary>
        /// 构造函数
        /// </summary>
        public IndicatorSetWindow()
        {
            // Only builds the XAML; IndicatorList, LeftIndicatorList and _formulaIndex stay unset,
            // so the handlers depend on the two-argument constructor.
            InitializeComponent();
        }

        public IndicatorSetWindow(FormulaIndexRoot formulaIndex, List<IndicatorModel> commonIndexList)
        {
            InitializeComponent();

            IndicatorList = new ObservableCollection<IndicatorModel>();
            _formulaIndex = formulaIndex;
            // Copies commonIndexList into an observable collection so later adds, removes and
            // moves refresh the bound list box; later edits do not add to or remove from the
            // caller's list.
            foreach (var item in commonIndexList)
            {
                IndicatorList.Add(item);
            }
            ListBox_SelectedIndicator.ItemsSource = IndicatorList;

            LeftIndicatorList = new ObservableCollection<IndexItem>();

            // Offers only items with IsShow set whose Name matches no chosen IndicatorName; with
            // MACD already chosen, a visible MACD entry is left out.
            var indexList = formulaIndex.Index.Items.Where(i => !IndicatorList.Any(c => c.IndicatorName == i.Name) && i.IsShow).ToList();
            foreach (var item in indexList)
            {
                LeftIndicatorList.Add(item);
            }
            ListBox_AllIndicator.ItemsSource = LeftIndicatorList;

            // 设置状态
            btn_RightAdd.IsEnabled = LeftIndicatorList.Count == 0 ? false : true;
            btn_LeftAdd.IsEnabled = IndicatorList.Count == 0 ? false : true;
        }


        #endregion

        #region Content_Event

        /// <summary>
        /// 点击确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // Saves the chosen list in its current order, including any reordering by the up and
            // down buttons; in WPF, setting DialogResult on a window opened with ShowDialog also
            // closes it.
            StockChartHelper.SaveIndicatorFile(IndicatorList.ToList());
            DialogResult = true;
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving, so changes made to the two lists are dropped with the window.
            this.Close();
        }

        /// <summary>
        /// 添加选中的一个或多个指标到右侧
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_RightAdd_Click(object sender, RoutedEventArgs e)
        {
            if (ListBox_AllIndicator.SelectedItems == null || ListBox_AllIndicator.SelectedItems.Count == 0)
            {
                return;
            }

            // The selection is copied first because removing items from LeftIndicatorList also
            // drops them from the list box's SelectedItems, which must not change while it is
            // being enumerated.
            List<IndexItem> selectedList = new List<IndexItem>();
            int SeleteTop = LeftIndicatorList.Count; // 记录选中的最顶端位置
            foreach (IndexItem selectedItem in ListBox_AllIndicator.SelectedItems)
            {
                selectedList.Add(selectedItem);

                // Looks up each item's position by name; SeleteTop starts at Count, so it ends as
                // the smallest selected index.
                int sel_top = LeftIndicatorList.IndexOf(LeftIndicatorList.FirstOrDefault(i => i.Name == selectedItem.Name));
                if (sel_top < SeleteTop)
                    SeleteTop = sel_top;
            }

            foreach (IndexItem selectedItem in selectedList)
            {
                if (null != selectedItem)
                {
                    // Items added with this button always go to the lower panel, unlike a
                    // double-click, which uses the item's PanelLocation.
                    IndicatorList.Add(new IndicatorModel()
                    {
                        IndicatorName = selectedItem.Name,
                        Description = selectedItem.Description,
                        IsTopPanel = false,
                    });
                    LeftIndicatorList.Remove(selectedItem);
                }
            }

            // Selects the item that slid into the topmost removed slot, or the last item if that
            // slot is past the end; five items with indices 1 and 3 removed leave three items and
            // select index 1, and an empty list gives -1, which clears the selection.
            ListBox_AllIndicator.SelectedIndex = Math.Min(LeftIndicatorList.Count - 1, SeleteTop);

            if (!btn_LeftAdd.IsEnabled)
            {
                btn_LeftAdd.IsEnabled = true;
            }

            if (LeftIndicatorList.Count == 0)
            {
                btn_RightAdd.IsEnabled = false;
            }
        }

        /// <summary>
        /// 从右侧删除单个或多个指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_LeftAdd_Click(object sender, RoutedEventArgs e)
        {
            var selectItemList = ListBox_SelectedIndicator.SelectedItems;
            int SeleteTop = IndicatorList.Count; // 记录选中的最顶端位置
            if (selectItemList == null || selectItemList.Count <= 0)
            {
                return;
            }

            // A single selection takes its index straight from SelectedIndex instead of searching
            // by name.
            if (1 == selectItemList.Count)
            {
                SeleteTop = ListBox_SelectedIndicator.SelectedIndex;

                var item = selectItemList[0] as IndicatorModel;
                IndicatorList.Remove(item);
            }
            else
            {
                List<IndicatorModel> selectList = new List<IndicatorModel>();
                foreach (IndicatorModel item in selectItemList)
                {
                    selectList.Add(item);

                    int sel_top = IndicatorList.IndexOf(IndicatorList.FirstOrDefault(i => i.IndicatorName == item.IndicatorName));
                    if (sel_top < SeleteTop)
                        SeleteTop = sel_top;
                }

                // Walks backwards so each RemoveAt leaves the indices still to be checked
                // unchanged; matching is by IndicatorName, so every entry sharing a selected name
                // is removed.
                for (int i = IndicatorList.Count - 1; i >= 0; i--)
                {
                    if (selectList.Exists(a => a.IndicatorName == IndicatorList[i].IndicatorName))
                    {
                        IndicatorList.RemoveAt(i);
                    }
                }
            }

            // Rebuilds the left list from the formula index rather than appending the removed
            // items, so they return in the index's order and hidden items stay out.
            LeftIndicatorList.Clear();
            var indexList = _formulaIndex.Index.Items.Where(i => !IndicatorList.Any(c => c.IndicatorName == i.Name) && i.IsShow).ToList();
            foreach (var item in indexList)
            {
                LeftIndicatorList.Add(item);
            }

            // Keeps the selection at the topmost removed position, clamped to the new last index,
            // or -1 when nothing is left.
            ListBox_SelectedIndicator.SelectedIndex = Math.Min(SeleteTop, IndicatorList.Count - 1);

            if (!btn_RightAdd.IsEnabled)
            {
                btn_RightAdd.IsEnabled = true;
            }

            if (IndicatorList.Count == 0)
            {
                btn_LeftAdd.IsEnabled = false;
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Up_Click(object sender, RoutedEventArgs e)
        {
            if (ListBox_SelectedIndicator.SelectedItems == null || ListBox_SelectedIndicator.SelectedItems.Count == 0)
            {
                return;
            }

            //对选中元素进行排序
            List<IndicatorModel> SelectItems = ListBox_SelectedIndicator.SelectedItems?.Cast<IndicatorModel>()?.ToList();
            if (SelectItems == null || SelectItems.Count() == 0)
            {
                return;
            }

            int top = 100;//101为数量上限
            List<int> selectIndexList = new List<int>();
            foreach (IndicatorModel item in SelectItems)
            {
                int index = IndicatorList.IndexOf(item);
                selectIndexList.Add(index);
                top = Math.Min(top, index);
            }
            // Sorting lets the loop below place the selected items in their existing relative
            // order.
            selectIndexList.Sort();
            int count = 0;
            // The topmost selected item moves up one place unless it is already first, and the
            // others are packed directly below it: selections at 2, 4 and 5 move 2 to 1, 4 to 2
            // and 5 to 3, while selections at 0 and 3 end at 0 and 1.
            if (top > 0)
            {
                count = top - 1;
                IndicatorList.Move(top, count);
            }

            for (int i = 1; i < selectIndexList.Count; i++)
            {
                count++;
                // Moving an item upward only shifts the entries between its target and its source,
                // so the larger indices still waiting stay valid.
                if (selectIndexList[i] != count)
                {
                    IndicatorList.Move(selectIndexList[i], count);
                }
            }
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Down_Click(object sender, RoutedEventArgs e)
        {
            if (ListBox_SelectedIndicator.SelectedItems == null || ListBox_SelectedIndicator.SelectedItems.Count == 0)
            {
                return;
            }

            List<IndicatorModel> SelectItems = ListBox_SelectedIndicator.SelectedItems?.Cast<IndicatorModel>()?.ToList();


            int bottom = 0;
            List<int> selectIndexList = new List<int>();
            foreach (IndicatorModel item in SelectItems)
            {
                int index = IndicatorList.IndexOf(item);
                selectIndexList.Add(index);
                bottom = Math.Max(bottom, index);
            }
            selectIndexList.Sort();
            // The bottommost selected item moves down one place unless it is already last, and the
            // others are packed directly above it: in six items, selections 0, 2 and 3 move 3 to
            // 4, 2 to 3 and 0 to 2, leaving a block at 2 to 4.
            int count = bottom;
            if (bottom != -1 && bottom < IndicatorList.Count - 1)
            {
                count += 1;
                IndicatorList.Move(bottom, count);
            }

            // Walks from the second-largest index downward; moving an item down only shifts the
            // entries between its source and its target, so the smaller indices still waiting keep
            // their positions.
            for (int i = selectIndexList.Count - 2; i >= 0; i--)
            {
                count--;
                if (selectIndexList[i] != count)
                {
                    IndicatorList.Move(selectIndexList[i], count);
                }
            }
        }

        // 清空另一侧的选择
        private void ListBox_AllIndicator_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event runs before the list box handles the click, so pressing one list
            // clears the other's selection and only one side shows selected items.
            ListBox_SelectedIndicator.SelectedIndex = -1;
        }
        private void ListBox_SelectedIndicator_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ListBox_AllIndicator.SelectedIndex = -1;
        }

        /// <summary>
        /// 添加单个指标到右侧
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_AllIndicator_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IndexItem selectItem = ListBox_AllIndicator.SelectedItem as IndexItem;
            int selectIndex = ListBox_AllIndicator.SelectedIndex;
            if (null == selectItem)
            {
                return;
            }

            // PanelLocation 0 maps to the top panel; any other value adds the indicator to the
            // lower panel.
            bool isTopPanel = selectItem.PanelLocation == 0 ? true : false;
            // A name already chosen for the same panel is not added twice, and in that case the
            // left item also stays where it is.
            if (IndicatorList.ToList().Exists(c => c.IndicatorName == selectItem.Name && c.IsTopPanel == isTopPanel))
            {
                return;
            }
            IndicatorList.Add(new IndicatorModel()
            {
                IndicatorName = selectItem.Name,
                Description = selectItem.Description,
                IsTopPanel = isTopPanel,
            });
            LeftIndicatorList.Remove(selectItem);

            // Uses the same clamping as the add button: the item that took the removed slot is
            // selected, or -1 once the list is empty.
            ListBox_AllIndicator.SelectedIndex = Math.Min(LeftIndicatorList.Count - 1, selectIndex);

            btn_LeftAdd.IsEnabled = true;
            btn_RightAdd.IsEnabled = LeftIndicatorList.Count != 0;
        }

        /// <summary>
        /// 删除单个指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_SelectedIndicator_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IndicatorModel selectItem = ListBox_SelectedIndicator.SelectedItem as IndicatorModel;
            int selectIndex = ListBox_SelectedIndicator.SelectedIndex;
            if (selectItem == null)
            {
                return;
            }
            IndicatorList.Remove(selectItem);

            LeftIndicatorList.Clear();
            // Unlike the constructor and btn_LeftAdd_Click, this rebuild leaves out the names
            // VOLUME and Candlestick and does not check IsShow.
            var indexList = _formulaIndex.Index.Items.Where(i => !IndicatorList.Any(c => c.IndicatorName == i.Name) && i.Name != "VOLUME" && i.Name != "Candlestick").ToList();
            foreach (var item in indexList)
            {
                LeftIndicatorList.Add(item);
            }
            // Selects the entry that moved into the removed slot, or the new last entry, or -1 if
            // the chosen list is now empty.
            ListBox_SelectedIndicator.SelectedIndex = Math.Min(selectIndex, IndicatorList.Count - 1);

            btn_RightAdd.IsEnabled = LeftIndicatorList.Count != 0;
            btn_LeftAdd.IsEnabled = IndicatorList.Count != 0;
        }
        #endregion
    }
}
