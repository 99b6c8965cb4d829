/*
 * Runs a modal dialog in which the user builds two ordered lists of quote codes, a row list and a
 * column list. Items come from candidates loaded for the selected market tree node, from the
 * keyboard search box, or from the initial tuple. The rbRow radio button decides which list the
 * selected-list control shows and which list every add, delete, move and search acts on. Each list
 * is paired with a key set built by CreateCacheKey, which blocks repeat entries and hides
 * candidates already present in the active list. UpdateButtonEnable is rerun after most edits to
 * keep the buttons in step with the counts, and the caller reads both lists through
 * GetSelectedItems once the dialog closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Controls.DragDropControl;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// VarietySelectorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VarietySelectorWindow : HsWindow
    {
        /// <summary>
        /// Backing list for the row selection, kept in step with _rSelectedKey by every add and
        /// delete path. The setter only swaps the reference: it neither rebinds
        /// varietySelectorSelectedList nor rebuilds the key set.
        /// </summary>
        private ObservableCollection<VarietySelectorItem> _rowSelectedSource = new ObservableCollection<VarietySelectorItem>();
        /// <summary>
        /// 行证券代码源
        /// </summary>
        public ObservableCollection<VarietySelectorItem> RowSelectedSource
        {
            get { return _rowSelectedSource; }
            set { _rowSelectedSource = value; }
        }

        /// <summary>
        /// Backing list for the column selection, paired with _cSelectedKey. It is shown in
        /// varietySelectorSelectedList only while rbRow is unchecked.
        /// </summary>
        private ObservableCollection<VarietySelectorItem> _columnSelectedSource = new ObservableCollection<VarietySelectorItem>();
        /// <summary>
        /// 列证券代码源
        /// </summary>
        public ObservableCollection<VarietySelectorItem> ColumnSelectedSource
        {
            get { return _columnSelectedSource; }
            set { _columnSelectedSource = value; }
        }

        /// <summary>
        /// Candidates for the current market tree node. Items already in the active list are hidden
        /// through IsVisible rather than removed, so the same objects can reappear after a delete
        /// or a row/column switch.
        /// </summary>
        private ObservableCollection<VarietySelectorItem> _selectingSource = new ObservableCollection<VarietySelectorItem>();
        /// <summary>
        /// 待选证券代码源
        /// </summary>
        public ObservableCollection<VarietySelectorItem> SelectingSource
        {
            get { return _selectingSource; }
            set { _selectingSource = value; }
        }

        /// <summary>
        /// Upper bound applied to the row and column lists separately. AddBtn_Click, the keyboard
        /// wizard handler and UpdateButtonEnable all compare against it; as a public field it can
        /// be changed before the dialog is shown.
        /// </summary>
        public int MaxCount = 50;

        /// <summary>
        /// 行选择区域中存在的行情Key
        /// </summary>
        private HashSet<string> _rSelectedKey = new HashSet<string>();

        /// <summary>
        /// 列选择区域中存在的行情Key
        /// </summary>
        private HashSet<string> _cSelectedKey = new HashSet<string>();

        /// <summary>
        /// Base constructor that the other constructors chain to, so the bindings, the drag/drop
        /// handlers and the Loaded hook exist before FillTuple starts writing into the lists.
        /// </summary>
        public VarietySelectorWindow()
        {
            InitializeComponent();
            varietySelectorSelectingList.ItemsSource = SelectingSource;
            // The row list is bound first; rbRow_Checked and rbColumn_Checked swap this
            // ItemsSource later.
            varietySelectorSelectedList.ItemsSource = RowSelectedSource;

            // Both handlers get this window, so a drop can call MoveData to reorder whichever list
            // is active.
            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDragHandler(varietySelectorSelectedList, new VarietySelectorDragHandler(this));
            QUABERIX.Common.Controls.DragDropControl.DragDrop.SetDropHandler(varietySelectorSelectedList, new VarietySelectorDropHandler(this));

            this.Loaded += delegate
            {
                // The search box tooltip is enabled only while the box holds text, so an empty box
                // shows none. The same test is rerun on every text change.
                if (keyBoardWizard.searchText != null)
                {
                    //初始时应设置提示框是否启动
                    ToolTipService.SetIsEnabled(keyBoardWizard.searchText, !string.IsNullOrEmpty(keyBoardWizard.searchText.Text));
                    keyBoardWizard.searchText.TextChanged += (s, arg) =>
                    {
                        if (keyBoardWizard.searchText != null)
                        {
                            ToolTipService.SetIsEnabled(keyBoardWizard.searchText, !string.IsNullOrEmpty(keyBoardWizard.searchText.Text));
                        }

                    };
                }

                //将输入焦点转为键盘精灵
                keyBoardWizard.Focus();

            };
        }

        /// <summary>
        /// FillTuple is started without being awaited, so the tree loads from the file while
        /// snapshots are fetched, and the lists fill in after the constructor has returned.
        /// </summary>
        public VarietySelectorWindow(string filePath, Tuple<List<QuoteCode>, List<QuoteCode>> tuple) : this()
        {
            _ = FillTuple(tuple);

            quaberixQuoteTree.InitMarketTree(filePath);
        }

        /// <summary>
        /// Same as the file-path constructor, except that the market tree is built from menu items
        /// already in memory.
        /// </summary>
        public VarietySelectorWindow(List<MarketMenuItem> marketMenuItems, Tuple<List<QuoteCode>, List<QuoteCode>> tuple) : this()
        {
            _ = FillTuple(tuple);

            quaberixQuoteTree.InitMarketTree(marketMenuItems);
        }

        /// <summary>
        /// Turns the two code lists into display items: Item1 feeds the row list and Item2 the
        /// column list. Snapshots are fetched off the UI thread, and the items are added after each
        /// await. Exceptions are logged and not rethrown.
        /// </summary>
        private async Task FillTuple(Tuple<List<QuoteCode>, List<QuoteCode>> tuple)
        {
            try
            {
                // Confirm is disabled first so the dialog cannot return lists that are still being
                // filled. A null tuple has nothing to fill, so confirm is enabled again before returning.
                sureBtn.IsEnabled = false;
                if (tuple == null)
                {
                    sureBtn.IsEnabled = true;
                    return;
                }

                if (tuple.Item1 != null)
                {
                    // Task.Run keeps the snapshot call off the UI thread. The await resumes on the
                    // WPF dispatcher context, so the bound ObservableCollection is changed on the
                    // UI thread.
                    List<QuoteSnapshot> list = await Task.Run(() => QUABERIX.Core.QuaberixContext.QuoteAdapter.GetSnapshot(tuple.Item1, null, null).ToList());
                    foreach (QuoteSnapshot item in list)
                    {
                        // Mic is the part of MarketCode before its first '.', so "AB.CD" gives
                        // "AB". It is empty when MarketCode is null or empty.
                        VarietySelectorItem vsitem = new VarietySelectorItem()
                        {
                            Name = item.Name,
                            ProdCode = item.ProdCode,
                            MarketCode = item.MarketCode,
                            Mic = string.IsNullOrEmpty(item.MarketCode)? string.Empty: item.MarketCode.Split('.')[0]
                        };

                        // Keys take the form prodcode_mic. The set records each key once, while
                        // the list entry below is appended whatever the check finds.
                        string key = CreateCacheKey(item.ProdCode, item.Mic);
                        if (!_rSelectedKey.Contains(key))
                        {
                            _rSelectedKey.Add(key);
                        }
                        
                        RowSelectedSource.Add(vsitem);
                    }
                }

                if (tuple.Item2 != null)
                {
                    List<QuoteSnapshot> list = await Task.Run(() => QUABERIX.Core.QuaberixContext.QuoteAdapter.GetSnapshot(tuple.Item2, null, null).ToList());
                    foreach (QuoteSnapshot item in list)
                    {
                        VarietySelectorItem vsitem = new VarietySelectorItem()
                        {
                            Name = item.Name,
                            ProdCode = item.ProdCode,
                            MarketCode = item.MarketCode,
                            Mic = string.IsNullOrEmpty(item.MarketCode) ? string.Empty : item.MarketCode.Split('.')[0]
                        };

                        string key = CreateCacheKey(item.ProdCode, item.Mic);
                        if (!_cSelectedKey.Contains(key))
                        {
                            _cSelectedKey.Add(key);
                        }

                        ColumnSelectedSource.Add(vsitem);
                    }
                }

                // Button states are refreshed for the newly filled lists before confirm is allowed
                // again.
                UpdateButtonEnable();
                sureBtn.IsEnabled = true;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(VarietySelectorWindow)}");
            }
        }

        /// <summary>
        /// A tree item's MarketCode may hold several codes separated by commas; "A,B" becomes two
        /// QuoteCodes with an empty product code, and these are passed to GetProductList.
        /// </summary>
        private void QuaberixQuoteTree_SelectionChanged(object sender, RoutedEventArgs e)
        {
            QuoteTreeSelectionChangedEventArgs qe = e as QuoteTreeSelectionChangedEventArgs;
            if (qe != null)
            {
                QuoteTreeItem item = qe.SelectedItem;
                if (item != null)
                {
                    string[] temp = item.MarketCode.Split(',');
                    if (temp.Count() > 0)
                    {
                        List<QuoteCode> codes = temp.Select(p => new QuoteCode(string.Empty, p)).ToList();

                        // Fire-and-forget: the load reports its own errors through the logger
                        // inside LoadSelectingSource.
                        _ = LoadSelectingSource(codes);
                    }
                }
            }
        }

        /// <summary>
        /// 加载待选区域数据
        /// </summary>
        /// <param name="quoteCodes">市场代码</param>
        private async Task LoadSelectingSource(List<QuoteCode> quoteCodes)
        {
            try
            {
                // The product list is fetched on the thread pool; the code after the await runs
                // back on the UI thread.
                List<QuoteSnapshot> list = await Task.Run(() => QuaberixContext.QuoteAdapter.GetProductList(quoteCodes).ToList());

                // An empty result leaves the previous candidates on screen; the list is cleared
                // only when new data has arrived.
                if (list.Count > 0)
                {
                    SelectingSource.Clear();

                    VarietySelectorItem vsitem;
                    foreach (var item1 in list)
                    {
                        vsitem = new VarietySelectorItem
                        {
                            Name = item1.Name,
                            ProdCode = item1.ProdCode,
                            MarketCode = item1.MarketCode,
                            Mic = string.IsNullOrEmpty(item1.MarketCode) ? string.Empty : item1.MarketCode.Split('.')[0]
                        };

                        string key = CreateCacheKey(item1.ProdCode, item1.Mic);
                        // Visibility is judged against the key set of the list currently shown, so
                        // products already chosen there start hidden.
                        if (rbRow.IsChecked == true)
                        {
                            vsitem.IsVisible = !_rSelectedKey.Contains(key);
                        }
                        else
                        {
                            vsitem.IsVisible = !_cSelectedKey.Contains(key);
                        }

                        SelectingSource.Add(vsitem);
                    }

                    // The count of visible candidates has changed, so the add button state is
                    // recomputed.
                    UpdateButtonEnable();
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(VarietySelectorWindow)}");
            }
        }

        #region 数据选择范围内数据块切换
        /// <summary>
        /// 列按钮点击逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbColumn_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while InitializeComponent is still building the window, before this
            // field is assigned; the guard skips that pass.
            if (varietySelectorSelectedList != null)
            {
                // Check marks on the list about to be shown are cleared, so delete or move never
                // acts on a selection left over from before the switch.
                foreach (VarietySelectorItem item in ColumnSelectedSource)
                {
                    item.IsChecked = false;
                }

                varietySelectorSelectedList.ItemsSource = ColumnSelectedSource;

                // Candidate visibility is recomputed against the column key set: a product that is
                // in the row list but not in the column list becomes visible again.
                foreach (VarietySelectorItem item in SelectingSource)
                {
                    string key = CreateCacheKey(item.ProdCode, item.Mic);
                    item.IsVisible = !_cSelectedKey.Contains(key);
                }

                UpdateButtonEnable();

                // Drops the candidate list's own selection, so that selection does not carry over
                // into the newly shown list.
                varietySelectorSelectingList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 行按钮点击逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbRow_Checked(object sender, RoutedEventArgs e)
        {
            if (varietySelectorSelectedList != null)
            {
                // Mirror of rbColumn_Checked for the row list: check marks are cleared, the row
                // list is rebound, and candidate visibility is recomputed against _rSelectedKey.
                foreach (VarietySelectorItem item in RowSelectedSource)
                {
                    item.IsChecked = false;
                }

                varietySelectorSelectedList.ItemsSource = RowSelectedSource;

                foreach (VarietySelectorItem item in SelectingSource)
                {
                    string key = CreateCacheKey(item.ProdCode, item.Mic);
                    item.IsVisible = !_rSelectedKey.Contains(key);
                }

                UpdateButtonEnable();

                varietySelectorSelectingList.SelectedIndex = -1;
            }
        }

        #endregion

        #region 编辑按钮方法
        /// <summary>
        /// 按待选列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // Adds every checked and visible candidate to the active list, up to MaxCount.
            if (rbRow.IsChecked == true)//行
            {
                // When the list is already full, the limit message is shown in a modal prompt and
                // nothing is added.
                if (RowSelectedSource.Count >= MaxCount)
                {
                    Prompt(string.Format(Common.TipStrings.GetString($"{nameof(MaxCount)}"), MaxCount));
                    UpdateButtonEnable();
                    return;
                }
                // This is a deferred query. Count() and the foreach below each walk
                // SelectingSource again, and hiding items during the loop does not change which
                // items were already taken.
                IEnumerable<VarietySelectorItem> items = SelectingSource.Where(p => p.IsChecked && p.IsVisible);
                if (items != null)
                {
                    //如果余下未添加的证券数量比最大值还多和添加一组数据后比最大值多,就添加到最大数量
                    if (items.Count() + RowSelectedSource.Count > MaxCount)
                    {
                        items = items.Take(MaxCount - RowSelectedSource.Count);
                    }
                    // In Tail mode items are appended. Otherwise each item is inserted at index 0,
                    // so a batch A, B, C ends up as C, B, A at the top.
                    if (UserContext.IndividualManager.IndividualAddMode == IndividualAddMode.Tail)
                    {
                        foreach (VarietySelectorItem item in items)
                        {
                            string key = CreateCacheKey(item.ProdCode, item.Mic);
                            if (!_rSelectedKey.Contains(key))
                            {
                                _rSelectedKey.Add(key);
                                // A copy is stored so the selected entry's check state is separate
                                // from the candidate's.
                                RowSelectedSource.Add(Copy(item));
                            }
                            // The candidate is hidden even when its key was already present, so it
                            // leaves the candidate view either way.
                            item.IsVisible = false;
                        }
                    }
                    else
                    {
                        foreach (VarietySelectorItem item in items)
                        {
                            string key = CreateCacheKey(item.ProdCode, item.Mic);
                            if (!_rSelectedKey.Contains(key))
                            {
                                _rSelectedKey.Add(key);
                                RowSelectedSource.Insert(0, Copy(item));
                            }
                            item.IsVisible = false;
                        }
                    }
                }
            }
            else//列
            {
                // Column branch, with the same limit, truncation and insert-mode rules applied to
                // ColumnSelectedSource and _cSelectedKey.
                if (ColumnSelectedSource.Count >= MaxCount)
                {
                    Prompt(string.Format(Common.TipStrings.GetString($"{nameof(MaxCount)}"), MaxCount));
                    return;
                }
                IEnumerable<VarietySelectorItem> items = SelectingSource.Where(p => p.IsChecked && p.IsVisible);
                if (items != null)
                {
                    //如果余下未添加的证券数量比最大值还多和添加一组数据后比最大值多,就添加到最大数量
                    if (items.Count() + ColumnSelectedSource.Count > MaxCount)
                    {
                        items = items.Take(MaxCount - ColumnSelectedSource.Count);
                    }
                    if (UserContext.IndividualManager.IndividualAddMode == IndividualAddMode.Tail)
                    {
                        foreach (VarietySelectorItem item in items)
                        {
                            string key = CreateCacheKey(item.ProdCode, item.Mic);
                            if (!_cSelectedKey.Contains(key))
                            {
                                _cSelectedKey.Add(key);
                                ColumnSelectedSource.Add(Copy(item));
                            }
                            item.IsVisible = false;
                        }
                    }
                    else
                    {
                        foreach (VarietySelectorItem item in items)
                        {
                            string key = CreateCacheKey(item.ProdCode, item.Mic);
                            if (!_cSelectedKey.Contains(key))
                            {
                                _cSelectedKey.Add(key);
                                ColumnSelectedSource.Insert(0, Copy(item));
                            }
                            item.IsVisible = false;
                        }
                    }
                }
            }

            UpdateButtonEnable();
        }
        /// <summary>
        /// 移除指定列表的项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            //还原可选数据的显示
            List<VarietySelectorItem> resetItems = new List<VarietySelectorItem>();
            // Removes the checked entries of the active list and re-shows the matching candidates.
            if (rbRow.IsChecked == true)//行
            {
                // ToList takes a snapshot, so removing from RowSelectedSource inside the loop does
                // not disturb the enumeration.
                List<VarietySelectorItem> rSelectedItems = RowSelectedSource.Where(p => p.IsChecked).ToList();
                if (rSelectedItems != null)
                {
                    for (int i = 0; i < rSelectedItems.Count; i++)
                    {
                        string key = CreateCacheKey(rSelectedItems[i].ProdCode, rSelectedItems[i].Mic);
                        if (_rSelectedKey.Contains(key))
                        { _rSelectedKey.Remove(key); }
                        RowSelectedSource.Remove(rSelectedItems[i]);//　删除条目

                        // AddRange enumerates the Where straight away, so the captured i still
                        // points at the current entry. Candidates are matched on MarketCode and
                        // ProdCode, not on the key.
                        resetItems.AddRange(SelectingSource.Where(p => (p.MarketCode == rSelectedItems[i].MarketCode && p.ProdCode == rSelectedItems[i].ProdCode)));
                    }
                }

                // Candidates are re-shown only after every removal is done; all matches are made
                // visible, including repeats.
                foreach (VarietySelectorItem it in resetItems)
                {
                    it.IsVisible = true;
                }
            }
            else//列
            {
                // Column branch, doing the same removal and re-show with ColumnSelectedSource and
                // _cSelectedKey.
                List<VarietySelectorItem> rSelectedItems = ColumnSelectedSource.Where(p => p.IsChecked).ToList();
                if (rSelectedItems != null)
                {
                    for (int i = 0; i < rSelectedItems.Count; i++)
                    {
                        string key = CreateCacheKey(rSelectedItems[i].ProdCode, rSelectedItems[i].Mic);
                        if (_cSelectedKey.Contains(key))
                        { _cSelectedKey.Remove(key); }
                        ColumnSelectedSource.Remove(rSelectedItems[i]);//　删除条目

                        resetItems.AddRange(SelectingSource.Where(p => (p.MarketCode == rSelectedItems[i].MarketCode && p.ProdCode == rSelectedItems[i].ProdCode)));
                    }
                }

                foreach (VarietySelectorItem it in resetItems)
                {
                    it.IsVisible = true;
                }
            }

            UpdateButtonEnable();
        }
        /// <summary>
        /// 置顶行项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetTopBtn_Click(object sender, RoutedEventArgs e)
        {
            if (rbRow.IsChecked == true)//行
            {
                // The checked rows are collected first; the predicate given to MoveSource picks
                // rows whose MarketCode and ProdCode match one of them, with target index 0.
                List<VarietySelectorItem> temp = RowSelectedSource.Where(p => p.IsChecked).ToList();
                if (temp != null)
                {
                    UserContext.IndividualManager.MoveSource(RowSelectedSource, 0, p => temp.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
                }
            }
            else
            {
                // Column version of the move to index 0.
                List<VarietySelectorItem> temp = ColumnSelectedSource.Where(p => p.IsChecked).ToList();
                if (temp != null)
                {
                    UserContext.IndividualManager.MoveSource(ColumnSelectedSource, 0, p => temp.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
                }
            }
        }
        /// <summary>
        /// 置底行项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetBottomBtn_Click(object sender, RoutedEventArgs e)
        {
            if (rbRow.IsChecked == true)//行
            {
                List<VarietySelectorItem> temp = RowSelectedSource.Where(p => p.IsChecked).ToList();
                if (temp != null)
                {
                    // The target index is Count, one past the last position.
                    UserContext.IndividualManager.MoveSource(RowSelectedSource, RowSelectedSource.Count, p => temp.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
                }
            }
            else
            {
                List<VarietySelectorItem> temp = ColumnSelectedSource.Where(p => p.IsChecked).ToList();
                if (temp != null)
                {
                    UserContext.IndividualManager.MoveSource(ColumnSelectedSource, ColumnSelectedSource.Count, p => temp.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
                }
            }
        }

        #endregion

        #region 关键词按钮事件
        /// <summary>
        /// An async void handler. Failures after the early checks are caught and logged inside,
        /// because an exception here would have no caller to receive it.
        /// </summary>
        private async void QuaberixQuoteKeyboardWizard_QuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            QuoteCode newStock = e?.Product;
            if (newStock == null)
                return;

            // The key is built from the search result's Mic, while list items derive Mic from
            // MarketCode.
            string key = CreateCacheKey(newStock.ProdCode, newStock.Mic);

            if (rbRow.IsChecked == true)
            {
                // A product already in the list, or a full list, is ignored and the search box is
                // reset.
                if (_rSelectedKey.Contains(key) || RowSelectedSource.Count >= MaxCount)
                {
                    keyBoardWizard.SelectedItem = null;
                    keyBoardWizard.Text = string.Empty;
                    return;
                }
            }
            else
            {
                if (_cSelectedKey.Contains(key) || ColumnSelectedSource.Count >= MaxCount)
                {
                    keyBoardWizard.SelectedItem = null;
                    keyBoardWizard.Text = string.Empty;
                    return;
                }
            }

            try
            {
                // The cached snapshot is tried first; a full snapshot request is made only when
                // the cache returns null.
                QuoteSnapshot snapshot = await Task.Run(() =>
                {
                    QuoteSnapshot data = QuaberixContext.QuoteAdapter.GetSnapshotByCache(newStock.ProdCode, newStock.MarketCode);
                    if (data == null)
                    {
                        data = QuaberixContext.QuoteAdapter.GetSnapshot(newStock.ProdCode, newStock.MarketCode, null, null);
                    }
                    return data;
                });

                // A null snapshot adds nothing and leaves the search text in place.
                if (snapshot != null)
                {
                    VarietySelectorItem vsitem = new VarietySelectorItem()
                    {
                        Name = snapshot.Name,
                        ProdCode = snapshot.ProdCode,
                        MarketCode = snapshot.MarketCode,
                        Mic = string.IsNullOrEmpty(snapshot.MarketCode) ? string.Empty : snapshot.MarketCode.Split('.')[0]
                    };

                    if (rbRow.IsChecked == true)
                    {
                        _rSelectedKey.Add(key);
                        RowSelectedSource.Add(vsitem);
                    }
                    else
                    {
                        _cSelectedKey.Add(key);
                        ColumnSelectedSource.Add(vsitem);
                    }

                    // The matching candidate, if the current tree node lists it, is hidden so it
                    // cannot be added a second time.
                    VarietySelectorItem exist = SelectingSource.FirstOrDefault(p => p.MarketCode == vsitem.MarketCode && p.ProdCode == vsitem.ProdCode);
                    if (exist != null)
                    {
                        exist.IsVisible = false;
                    }

                    keyBoardWizard.Text = string.Empty;

                    UpdateButtonEnable();
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(VarietySelectorWindow)}");
            }
        }

        #endregion

        #region 状态切换处理

        /// <summary>
        /// Derives the button and search-box states from the candidate visibility and the size of
        /// the active list.
        /// </summary>
        private void UpdateButtonEnable()
        {
            addBtn.IsEnabled = SelectingSource.Where(p => p.IsVisible).Count() > 0;

            //更新按钮状态
            if (rbRow.IsChecked == true)
            {
                // Delete, top and bottom need at least one entry in the active list.
                deleteBtn.IsEnabled = setTopBtn.IsEnabled = setBottomBtn.IsEnabled = RowSelectedSource.Count > 0;
                // At MaxCount, adding is blocked both by button and by keyboard search, and the
                // tooltip shows the limit message; below the limit both are enabled again.
                if (RowSelectedSource.Count >= MaxCount)
                {
                    addBtn.IsEnabled = false;
                    addToolTip.Content = string.Format(Common.TipStrings.GetString(nameof(MaxCount)), MaxCount);

                    keyBoardWizard.IsEnabled = false;
                }
                else
                {
                    addBtn.IsEnabled = true;
                    addToolTip.Content = (Common.TipStrings.GetString("Add"));

                    keyBoardWizard.IsEnabled = true;
                }
            }
            else
            {
                // Column version of the same rules.
                deleteBtn.IsEnabled = setTopBtn.IsEnabled = setBottomBtn.IsEnabled = ColumnSelectedSource.Count > 0;
                if (ColumnSelectedSource.Count >= MaxCount)
                {
                    addBtn.IsEnabled = false;
                    addBtn.ToolTip = string.Format(Common.TipStrings.GetString(nameof(MaxCount)), MaxCount);

                    keyBoardWizard.IsEnabled = false;
                }
                else
                {
                    addBtn.IsEnabled = true;
                    addBtn.ToolTip = Common.TipStrings.GetString("Add");

                    keyBoardWizard.IsEnabled = true;
                }
            }
        }
        #endregion

        #region 点击事件
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult closes a window shown with ShowDialog. On a window not
                // shown as a dialog it throws InvalidOperationException, which the catch logs.
                DialogResult = false;
                this.Close();

            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(VarietySelectorWindow)}");
            }
        }
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // After a true result the caller is expected to read the lists through
                // GetSelectedItems.
                DialogResult = true;
                this.Close();

            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(VarietySelectorWindow)}");
            }
        }

        #endregion

        #region 选中Item改变选中状态
        /// <summary>
        /// 待选区域 选择项改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void varietySelectorSelectingList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting several candidates checks all of them without unchecking others. Selecting
            // exactly one makes it the only checked candidate, matched by ProdCode and MarketCode.
            if (varietySelectorSelectingList.SelectedItems != null)
            {
                if (varietySelectorSelectingList.SelectedItems.Count > 1)
                {
                    foreach (var temp in varietySelectorSelectingList.SelectedItems)
                    {
                        ((VarietySelectorItem)temp).IsChecked = true;
                    }
                }
                else if (varietySelectorSelectingList.SelectedItems.Count == 1)
                {
                    VarietySelectorItem selectedItem = varietySelectorSelectingList.SelectedItems[0] as VarietySelectorItem;
                    if (selectedItem != null)
                        foreach (var item in SelectingSource)
                        {
                            // Comparing codes instead of references also checks any repeated entry
                            // for the same product.
                            item.IsChecked = selectedItem.ProdCode == item.ProdCode && selectedItem.MarketCode == item.MarketCode;
                        }
                }
            }
        }
        /// <summary>
        /// 被选区域 选择项改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void varietySelectorSelectedList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only multi-selection marks entries here; single rows are toggled by
            // SelectedItemGrid_MouseLeftButtonDown.
            if (varietySelectorSelectedList.SelectedItems != null)
            {
                if (varietySelectorSelectedList.SelectedItems.Count > 1)
                {
                    foreach (var temp in varietySelectorSelectedList.SelectedItems)
                    {
                        ((VarietySelectorItem)temp).IsChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// 待选区域当行的整行响应选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedItemGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is the row Grid, whose DataContext is the bound item; a click toggles its
            // check mark.
            Grid grid = sender as Grid;
            if (grid != null)
            {
                VarietySelectorItem item = grid.DataContext as VarietySelectorItem;

                if (item != null)
                {
                    item.IsChecked = !item.IsChecked;
                }
            }
        }
        #endregion

        #region 移动数据
        /// <summary>
        /// 将拖拽的数据插入到指定位置
        /// </summary>
        /// <param name="source">操作数据源</param>
        /// <param name="targetIndex">操作目标位置</param>
        internal void MoveData(List<VarietySelectorItem> source, int targetIndex)
        {
            // Called by the drop handler with the dragged entries; targetIndex is a position in
            // whichever list is active.
            if (rbRow.IsChecked == true)//行
            {
                UserContext.IndividualManager.MoveSource(RowSelectedSource, targetIndex, p => source.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
            }
            else
            {
                UserContext.IndividualManager.MoveSource(ColumnSelectedSource, targetIndex, p => source.Exists(i => i.MarketCode == p.MarketCode && i.ProdCode == p.ProdCode));
            }
        }
        #endregion

        #region 上限提示
        /// <summary>
        /// Shows a modal message owned by this window. It returns true only when the prompt closes
        /// with a true result; the callers here ignore the value.
        /// </summary>
        private bool Prompt(string message)
        {
            Window window = new Prompt(message, false);
            window.Owner = this;
            bool? result = window.ShowDialog();
            if (result == null || result == false)
                return false;

            return true;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 获取返回结果
        /// </summary>
        /// <returns></returns>
        public Tuple<List<QuoteCode>,List<QuoteCode>> GetSelectedItems()
        {
            // Builds new QuoteCodes in the current list order, so top, bottom and drag moves are
            // reflected. Nothing here checks DialogResult.
            List<QuoteCode> rSelects = RowSelectedSource.Select(p => new QuoteCode(p.ProdCode, p.MarketCode))?.ToList();
            List<QuoteCode> cSelects = ColumnSelectedSource.Select(p => new QuoteCode(p.ProdCode, p.MarketCode))?.ToList();
            
            return new Tuple<List<QuoteCode>, List<QuoteCode>>(rSelects, cSelects);
        }
        #endregion

        /// <summary>
        /// Example: "P1" and "M1" give "P1_M1". A null mic gives "P1_", because string
        /// concatenation treats null as empty.
        /// </summary>
        private string CreateCacheKey(string prodcode, string mic)
        {
            return prodcode + "_" + mic;
        }
        /// <summary>
        /// Makes a fresh item with only the name and codes, so flags such as IsChecked and
        /// IsVisible are not carried over. Mic is recomputed from MarketCode rather than copied.
        /// </summary>
        private VarietySelectorItem Copy(VarietySelectorItem source)
        {
            VarietySelectorItem temp = new VarietySelectorItem();
            temp.Name = source.Name;
            temp.ProdCode = source.ProdCode;
            temp.MarketCode = source.MarketCode;
            temp.Mic = string.IsNullOrEmpty(source.MarketCode) ? string.Empty : source.MarketCode.Split('.')[0];
            return temp;
        }
    }
}
