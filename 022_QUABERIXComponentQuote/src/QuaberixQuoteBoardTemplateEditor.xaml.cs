/*
 * Lets the user pick and order the columns of a quote board and set how many leading columns stay
 * frozen, then stores the result as a layout through ComponentFieldsConfigOper.Instance. The tree
 * on the left holds every catalog field. Selecting a field hides its tree item and appends it to
 * SelectedFields, the list on the right; removing it shows the item again, so AllColumnsCount and
 * SelectedCount move in step. Edits set _mIsFieldChanged, which OnClosing checks together with the
 * frozen-column value before offering to save, and a successful DoSave clears it. In individual
 * mode the same selection is saved once for each chosen group instead of once for Category.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using QUABERIX.Component.Quote.Common.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteBoardTemplateEditor.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteBoardTemplateEditor : HsWindow
    {
        #region 字段
        /// <summary>
        /// Fields the delete button never removes: DeleteBtnClickFunc filters them out, and the
        /// delete button stays disabled when only these are selected.
        /// </summary>
        private readonly string[] CannotRemoveFields = { "_SortIndex", "Code" };
        /// <summary>
        /// ID of a field that DoSave inserts at index 0 of every saved layout and that
        /// InitSelectedColumnList skips on load, so it never appears in SelectedFields.
        /// </summary>
        private const string FROZEN__COLUMN_ID = "_FrozenPlaceholder";

        /// <summary>
        /// Catalog of every field that can be shown; its count is the starting AllColumnsCount, and
        /// AddSelectedItem accepts only IDs found in it.
        /// </summary>
        private List<QuoteBoardField> _quoteBoardFields;

        private MarketCategoryType Category;
        private MarketCategoryType DefaultCategory;
        /// <summary>
        /// Layout last loaded or saved; OnClosing compares the frozen spinner against its
        /// FrozenColumnCount, and Cancel resets the spinner from it.
        /// </summary>
        private QuaberixQuoteBoardLayout _mPriceLayout;
        /// <summary>
        /// Default template: the restore button loads it, and DoSave takes existing field settings
        /// from it before building new ones.
        /// </summary>
        private QuaberixQuoteBoardLayout _mSelTemplate;
        /// <summary>
        /// Used only in DoSave, to supply CanSort for fields that are missing from _mSelTemplate.
        /// </summary>
        private QuaberixQuoteBoardLayout _mFutureLayout;
        /// <summary>
        /// Set by adds, deletes, moves and restores; cleared only by a successful DoSave or by
        /// Cancel.
        /// </summary>
        private bool _mIsFieldChanged = false;

        /// <summary>
        /// Bound as the ItemsSource of the right-hand list in InitSelectedColumnList; its order is
        /// the column order DoSave writes.
        /// </summary>
        private ObservableCollection<QuoteBoardSelectedField> _selectedFields = new ObservableCollection<QuoteBoardSelectedField>();

        public ObservableCollection<QuoteBoardSelectedField> SelectedFields
        {
            get { return _selectedFields; }
            set { _selectedFields = value; }
        }

        /// <summary>
        /// Filled only in individual mode by DrawnForIndividual; DoSave stores one layout for each
        /// entry whose IsSelected is true.
        /// </summary>
        private ObservableCollection<IndividualGroupSelector> _individualGroups;

        public ObservableCollection<IndividualGroupSelector> IndividualGroups
        {
            get { return _individualGroups; }
            set { _individualGroups = value; }
        }


        /// <summary>
        /// Number of catalog fields still visible in the tree, that is, not selected. Example: 50
        /// catalog fields and a layout of 12 fields that all match tree items gives 38.
        /// </summary>
        public int AllColumnsCount
        {
            get { return (int)GetValue(AllColumnsCountProperty); }

            set { SetValue(AllColumnsCountProperty, value); }
        }

        /// <summary>
        /// Kept equal to SelectedFields.Count after each change; ValidLocked reads it, so it must
        /// be updated before that call.
        /// </summary>
        public int SelectedCount
        {
            get { return (int)GetValue(SelectedCountProperty); }

            set { SetValue(SelectedCountProperty, value); }
        }
        public static readonly DependencyProperty AllColumnsCountProperty
            = DependencyProperty.Register("AllColumnsCount", typeof(int), typeof(QuaberixQuoteBoardTemplateEditor));

        public static readonly DependencyProperty SelectedCountProperty
          = DependencyProperty.Register("SelectedCount", typeof(int), typeof(QuaberixQuoteBoardTemplateEditor));
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="category">市场类别</param>
        /// <param name="defaultCategory">默认模板市场类别</param>
        /// <param name="isIndividual">是否显示个性化设置选项</param>
        public QuaberixQuoteBoardTemplateEditor(MarketCategoryType category, MarketCategoryType defaultCategory,
            bool isIndividual = false)
        {
            // InitAllColumnList must run before InitSelectedColumnList, which reads
            // _quoteBoardFields and the tree items that the first call builds.
            InitializeComponent();
            Category = category;
            DefaultCategory = defaultCategory;

            // In individual mode the default template is always the Option one, whatever
            // DefaultCategory is.
            _mSelTemplate = isIndividual ? ComponentFieldsConfigOper.Instance.GetDefaultQuoteBoardLayout(MarketCategoryType.Option) : ComponentFieldsConfigOper.Instance.GetDefaultQuoteBoardLayout(this.DefaultCategory);

            InitAllColumnList();//初始化所有列字段数据
            InitSelectedColumnList();  //初始化选择的列字段数据
            // Loaded after the column lists are built, because only DoSave reads it.
            _mFutureLayout = ComponentFieldsConfigOper.Instance.GetDefaultQuoteBoardLayout((MarketCategoryType)string.Format(EntityConst.QuoteBoardTempIDFormat, Category));

            if (isIndividual) DrawnForIndividual();
        }

        #endregion

        #region 初始化列表
        /// <summary>
        /// 初始化所有列字段数据
        /// </summary>
        private void InitAllColumnList()
        {
            _quoteBoardFields = ComponentFieldsConfigOper.Instance.QuoteBoardFields;
            quaberixQuoteTree.InitColumnsTree(_quoteBoardFields);
        }

        /// <summary>
        /// 初始化选择的列字段数据
        /// </summary>
        /// <param name="templateStatus">模板状态(false为保存的模板,true为恢复的模板)</param>
        private void InitSelectedColumnList(bool templateStatus = false)
        {
            // Starts from the full catalog count; each layout field matched in the tree below
            // subtracts one.
            AllColumnsCount = _quoteBoardFields.Count;
            SelectedFields.Clear();
            //恢复默认模板操作：先将全部列字段显示回去
            quaberixQuoteTree.SearchTreeItems.ForEach((item) => { item.Visibility = Visibility.Visible; });

            // Restore marks the editor as changed even when the default matches the current
            // columns, so closing will offer to save.
            if (templateStatus)
            {
                _mIsFieldChanged = true;
                _mPriceLayout = _mSelTemplate;
            }
            else
            {
                _mPriceLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(Category);
            }

            // A missing layout from either branch falls back to DefaultCategory's saved layout; if
            // that is missing too, the list stays empty and numFrozen keeps its current value.
            if (_mPriceLayout == null)
            {
                _mPriceLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(DefaultCategory);
            }

            if (_mPriceLayout != null)
            {
                numFrozen.Value = _mPriceLayout.FrozenColumnCount;
                foreach (var item in _mPriceLayout.Fields)
                {
                    //排除冻结列占位字段
                    if (item.ID == FROZEN__COLUMN_ID)
                    {
                        continue;
                    }
                    var field = new QuoteBoardSelectedField() { ID = item.ID, Name = item.Name };
                    SelectedFields.Add(field);

                    // Layout fields with no matching tree item are still listed on the right but
                    // do not lower AllColumnsCount.
                    var fieldItem = quaberixQuoteTree.SearchTreeItems.FirstOrDefault(t => t.MarketCode == item.ID);
                    //将已选择的列从所有列列表中移除
                    if (fieldItem != null)
                    {
                        fieldItem.Visibility = Visibility.Collapsed;
                        AllColumnsCount--;
                    }
                }
            }

            columnSelectorSelectedList.ItemsSource = SelectedFields;

            //滚动到指定选中项
            columnSelectorSelectedList.ScrollIntoView(SelectedFields.FirstOrDefault());
            // SelectedCount is set before ValidLocked, which caps the frozen spinner from it.
            SelectedCount = SelectedFields.Count;
            ValidLocked();
        }
        #endregion

        private void DrawnForIndividual()
        {
            // Widens the window to show gridIndividual, whose visibility DoSave later checks to
            // choose per-group saving.
            Width = 890;
            gridIndividual.Visibility = Visibility.Visible;
            IndividualGroups = new ObservableCollection<IndividualGroupSelector>();
            //添加个性化分组到个性化选择器
            foreach (var g in UserContext.IndividualManager.GetIndividualGroup())
            {
                // The group matching Category gets different constructor flags from the rest; the
                // check-all handlers change only groups whose IsEnable is true.
                if ((MarketCategoryType)g == Category)
                {
                    IndividualGroups.Add(new IndividualGroupSelector(g, false, true));
                }
                else
                {
                    IndividualGroups.Add(new IndividualGroupSelector(g, true, false));
                }
            }
        }

        #region 事件
        /// <summary>
        /// 双击左侧列表行快速添加列
        /// </summary>
        private void quaberixQuoteTree_ItemDoubleClick(object sender, RoutedEventArgs e)
        {
            // Event arguments of any other type give null and are ignored.
            QuoteTreeItem item = (e as QuoteTreeSelectionChangedEventArgs)?.SelectedItem;
            if (item != null)
            {
                AddSelectedItem(item);
            }
        }

        /// <summary>
        /// "添加"按钮事件
        /// </summary>
        private void AddBtnClickFunc(object sender, RoutedEventArgs e)
        {
            // AddSelectedItem skips fields already on the right, so re-adding a selected field has
            // no effect.
            if (quaberixQuoteTree.SelectedItems?.Count > 0)
            {
                foreach (var item in quaberixQuoteTree.SelectedItems)
                {
                    var quoteTreeItem = item as QuoteTreeItem;
                    if (quoteTreeItem != null)
                    {
                        AddSelectedItem(quoteTreeItem);
                    }
                }
            }
        }

        /// <summary>
        /// "删除"按钮事件
        /// </summary>
        private void DeleteBtnClickFunc(object sender, RoutedEventArgs e)
        {
            if (columnSelectorSelectedList.SelectedItems?.Count > 0)
            {
                // Removals are collected first and done after the loop, because removing items
                // from SelectedFields also removes them from the list's SelectedItems, the
                // collection being enumerated.
                List<QuoteBoardSelectedField> items = new List<QuoteBoardSelectedField>();
                foreach (var item in columnSelectorSelectedList.SelectedItems)
                {
                    var selectedField = item as QuoteBoardSelectedField;
                    if (selectedField != null)
                    {
                        if (!CannotRemoveFields.Contains(selectedField.ID))
                        {
                            items.Add(selectedField);
                        }
                    }
                }
                if (items.Count > 0)
                {
                    DeleteSelectedItems(items);
                }
            }
        }

        /// <summary>
        /// 个股选项  检查 事件
        /// </summary>
        private void CheckAllBtnCheckedFunc(object sender, RoutedEventArgs e)
        {
            // Each enabled group copies the check box state, with an indeterminate null treated as
            // unchecked.
            foreach (var group in this.IndividualGroups)
            {
                if (group.IsEnable)
                {
                    group.IsSelected = checkAll.IsChecked ?? false;
                }
            }
        }

        /// <summary>
        /// 个股选项  不检查 事件
        /// </summary>
        private void CheckAllBtnUncheckedFunc(object sender, RoutedEventArgs e)
        {
            // Same body as the Checked handler, so both events leave enabled groups matching the
            // check box.
            foreach (var group in this.IndividualGroups)
            {
                if (group.IsEnable)
                {
                    group.IsSelected = checkAll.IsChecked ?? false;
                }
            }
        }

        /// <summary>
        /// 恢复默认列字段布局
        /// </summary>
        private void RestoreBtnClickFunc(object sender, RoutedEventArgs e)
        {
            //恢复默认的列布局
            InitSelectedColumnList(true);
        }

        /// <summary>
        /// 关闭自选列与对话框之前
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            int frozen;
            var txt = numFrozen.Value;

            // An empty spinner gives a null string, TryParse fails, and the frozen count is not
            // compared.
            if (Int32.TryParse(txt.HasValue ? txt.Value.ToString() : null, out frozen))
            {
                // _mPriceLayout is null when neither Category nor DefaultCategory has a layout;
                // then the frozen value alone does not count as a change.
                _mIsFieldChanged = _mIsFieldChanged || (_mPriceLayout != null && frozen != _mPriceLayout.FrozenColumnCount);
            }
            // Answering anything but Yes does not cancel closing, so the window closes without
            // saving.
            if (_mIsFieldChanged)
            {
                if (QuaberixMessageBox.ShowDialog(this, "当前自选列已修改，点击确定按钮将保存修改，点击取消按钮将退出当前窗口，请确认！", Visibility.Visible) ==
                MessageResult.Yes)
                {
                    DoSave();
                    DialogResult = true;
                }
            }
        }

        /// <summary>
        /// 关闭自选列与对话框
        /// </summary>
        private void SureBtnClickFunc(object sender, RoutedEventArgs e)
        {
            // On success the flag is cleared and _mPriceLayout refreshed, so OnClosing does not
            // prompt. On failure the flag stays set, so the close triggered here prompts again.
            DialogResult = DoSave();
        }

        /// <summary>
        /// 退出窗口
        /// </summary>
        private void CancelBtnClickFunc(object sender, RoutedEventArgs e)
        {
            // Clearing the flag and putting the spinner back to the layout value make OnClosing
            // see no change, so Cancel closes without a prompt.
            _mIsFieldChanged = false;
            if (_mPriceLayout != null) numFrozen.Value = _mPriceLayout.FrozenColumnCount;
            Close();
        }

        /// <summary>
        /// 置底按钮点击事件
        /// </summary>
        private void SetBottomBtnClickFunc(object sender, RoutedEventArgs e)
        {
            // Moves act on the fields whose own IsSelected is true. MoveSource gets a target index
            // and a predicate that matches those fields by ID.
            var temps = SelectedFields.Where(s => s.IsSelected).ToList();
            if (temps.Count > 0)
            {
                if (!_mIsFieldChanged) _mIsFieldChanged = true;
                // Passing SelectedFields.Count as the target index moves the marked fields to the
                // end.
                UserContext.IndividualManager.MoveSource<QuoteBoardSelectedField>(SelectedFields, SelectedFields.Count, p => { return temps.Exists(i => i.ID == p.ID); });
                columnSelectorSelectedList.ScrollIntoView(temps.Last());
            }
        }

        /// <summary>
        /// 下移按钮点击事件
        /// </summary>
        private void SetDownBtnClickFunc(object sender, RoutedEventArgs e)
        {
            var temps = SelectedFields.Where(s => s.IsSelected).ToList();
            if (temps.Count > 0)
            {
                if (!_mIsFieldChanged) _mIsFieldChanged = true;
                var index = SelectedFields.IndexOf(temps.Last());
                // Target is two past the last marked field unless that field is already last.
                // Example: last marked at 3 of 10 gives 5; at 9 it stays 9.
                index = index == SelectedCount - 1 ? index : index + 2;
                UserContext.IndividualManager.MoveSource<QuoteBoardSelectedField>(SelectedFields, index, p => { return temps.Exists(i => i.ID == p.ID); });
                columnSelectorSelectedList.ScrollIntoView(temps.Last());
            }
        }

        /// <summary>
        /// 上移按钮点击事件
        /// </summary>
        private void SetUpBtnClickFunc(object sender, RoutedEventArgs e)
        {
            var temps = SelectedFields.Where(s => s.IsSelected).ToList();
            if (temps.Count > 0)
            {
                if (!_mIsFieldChanged) _mIsFieldChanged = true;
                var index = SelectedFields.IndexOf(temps.First());
                // Target is one before the first marked field, clamped at 0: first marked at 4
                // gives 3, at 0 stays 0.
                UserContext.IndividualManager.MoveSource<QuoteBoardSelectedField>(SelectedFields, index > 0 ? index - 1 : 0, p => { return temps.Exists(i => i.ID == p.ID); });
                columnSelectorSelectedList.ScrollIntoView(temps.First());
            }
        }

        /// <summary>
        /// 置顶按钮点击事件
        /// </summary>
        private void SetTopBtnClickFunc(object sender, RoutedEventArgs e)
        {
            var temps = SelectedFields.Where(s => s.IsSelected).ToList();
            if (temps.Count > 0)
            {
                if (!_mIsFieldChanged) _mIsFieldChanged = true;
                UserContext.IndividualManager.MoveSource<QuoteBoardSelectedField>(SelectedFields, 0, p => { return temps.Exists(i => i.ID == p.ID); });
                columnSelectorSelectedList.ScrollIntoView(temps.First());
            }
        }

        /// <summary>
        /// 自选列字段选择改变监听
        /// </summary>
        private void ColumnSelectorSelectedListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedFields = SelectedFields.Where(s => s.IsSelected).ToList();

            // Example: marking only Code and _SortIndex disables delete; marking any other field
            // as well enables it.
            if (selectedFields.Exists(p => !CannotRemoveFields.Contains(p.ID)))
            {
                deleteBtn.IsEnabled = true;
            }
            else
            {
                deleteBtn.IsEnabled = false;
            }
        }
        #endregion

        /// <summary>
        /// 添加选中
        /// </summary>
        /// <param name="item">树状节点</param>
        private void AddSelectedItem(QuoteTreeItem item)
        {
            // Adds only IDs that exist in the catalog and are not already on the right, so
            // double-clicking an added item changes nothing.
            if (_quoteBoardFields.FirstOrDefault(f => f.ID == item.MarketCode) != null &&
                SelectedFields.FirstOrDefault(f => f.ID == item.MarketCode) == null)
            {
                var field = new QuoteBoardSelectedField() { ID = item.MarketCode, Name = item.Name };
                SelectedFields.Add(field);
                item.Visibility = Visibility.Collapsed;
                // SelectedCount is updated before ValidLocked, which reads it to cap the frozen
                // spinner.
                SelectedCount = SelectedFields.Count;
                ValidLocked();
                columnSelectorSelectedList.ScrollIntoView(field);
                // Mirrors the decrement in InitSelectedColumnList and goes together with hiding
                // the tree item.
                AllColumnsCount--;
                if (!_mIsFieldChanged)
                {
                    _mIsFieldChanged = true;
                }
            }
        }

        /// <summary>
        /// 批量删除选中
        /// </summary>
        /// <param name="items">已选中的列</param>
        private void DeleteSelectedItems(List<QuoteBoardSelectedField> items)
        {
            var treeItems = new List<QuoteTreeItem>();
            foreach (var field in items)
            {
                // The tree item is shown and counted again only when found, matching the load
                // step, which subtracted only matched items.
                var fieldItem = quaberixQuoteTree.SearchTreeItems.FirstOrDefault(f => f.MarketCode == field.ID);
                //将删除的列恢复显示到所有列列表中
                if (fieldItem != null)
                {
                    fieldItem.Visibility = Visibility.Visible;
                    treeItems.Add(fieldItem);
                    AllColumnsCount++;
                }
                SelectedFields.Remove(field);
                SelectedCount = SelectedFields.Count;
                ValidLocked();
                if (!_mIsFieldChanged) _mIsFieldChanged = true;
            }
        }

        /// <summary>
        /// 自适应锁定列和使列数最大为10
        /// </summary>
        private void ValidLocked()
        {
            //冻结列默认最大仅支持10列，如果当前列数超过10列，则冻结列最大数设置为10，否则不超过当前已选列数目
            if (SelectedCount > 10)
            {
                // The frozen maximum is the smaller of SelectedCount and 10: 15 selected gives 10,
                // 4 gives 4, 0 gives 0.
                numFrozen.Maximum = 10;
                return;
            }
            numFrozen.Maximum = SelectedCount;
        }

        /// <summary>
        /// 保存自选列
        /// </summary>
        private bool DoSave()
        {
            try
            {
                // gridIndividual is visible only after DrawnForIndividual, so this branch saves
                // per group.
                if (gridIndividual.Visibility == Visibility.Visible)
                {
                    //保存个性化模板
                    foreach (var group in IndividualGroups)
                    {
                        // With no group selected nothing is stored, yet the method still returns
                        // true and clears the flag.
                        if (group.IsSelected)
                        {
                            var newLayout = new QuaberixQuoteBoardLayout();
                            newLayout.Category = (MarketCategoryType)group.Name;       //个性化模板的类别取分组名称
                            int frozen;
                            var txt = numFrozen.Value;

                            // An empty spinner falls back to 3 frozen columns, here and in the
                            // single-layout branch.
                            if (Int32.TryParse(txt.HasValue ? txt.Value.ToString() : null, out frozen))
                            {
                                newLayout.FrozenColumnCount = frozen;
                            }
                            else
                            {
                                newLayout.FrozenColumnCount = 3;
                            }

                            foreach (var newItem in SelectedFields)
                            {
                                //新增列配置
                                var newField = _mSelTemplate.Fields.FirstOrDefault(item => item.ID == newItem.ID);
                                // A field found in _mSelTemplate is used as returned. Otherwise a
                                // new one takes CanSort from _mFutureLayout, or false when that
                                // layout or field is absent.
                                if (newField == null)
                                {
                                    newField = new QuaberixQuoteBoardLayoutField
                                    {
                                        ID = newItem.ID,
                                        Name = newItem.Name,
                                        CanSort = _mFutureLayout?.Fields?.FirstOrDefault(item => item.ID == newItem.ID)?.CanSort ?? false,
                                    };
                                }

                                var quoteBoardField = _quoteBoardFields.FirstOrDefault(item => item.ID == newItem.ID);
                                if (quoteBoardField != null)
                                {
                                    newField.Category = quoteBoardField.Category;
                                    newField.Source = quoteBoardField.Source;
                                    // Only this per-group path also copies the catalog's CanSort
                                    // for GilData fields; the single-layout path keeps the value
                                    // chosen above.
                                    if (newField.Source == DataSourceEnum.GilData)
                                    {
                                        newField.CanSort = quoteBoardField.CanSort;
                                    }
                                }
                                newLayout.Fields.Add(newField);
                            }
                            // The placeholder goes first, ahead of all real fields, matching the
                            // skip in InitSelectedColumnList.
                            newLayout.Fields.Insert(0, new QuaberixQuoteBoardLayoutField() { ID = FROZEN__COLUMN_ID, CanSort = false });
                            ComponentFieldsConfigOper.Instance.SetQuoteBoardLayout(newLayout);
                            // After the loop _mPriceLayout holds the last group saved, and
                            // OnClosing compares against that one.
                            _mPriceLayout = newLayout;
                        }
                    }
                }
                else
                {
                    var newLayout = new QuaberixQuoteBoardLayout();
                    // When Category equals DefaultCategory, the new layout keeps the loaded
                    // layout's category. If _mPriceLayout is null here, the exception is caught
                    // and the method returns false.
                    newLayout.Category = Category == DefaultCategory ? _mPriceLayout.Category : Category;
                    int frozen;
                    var txt = numFrozen.Value;

                    if (Int32.TryParse(txt.HasValue ? txt.Value.ToString() : null, out frozen))
                    {
                        newLayout.FrozenColumnCount = frozen;
                    }
                    else
                    {
                        newLayout.FrozenColumnCount = 3;
                    }

                    foreach (var newItem in SelectedFields)
                    {
                        //新增列配置
                        var newField = _mSelTemplate.Fields.FirstOrDefault(item => item.ID == newItem.ID);
                        // Same reuse of _mSelTemplate fields, with the CanSort fallback from
                        // _mFutureLayout, as the per-group branch.
                        if (newField == null)
                        {
                            newField = new QuaberixQuoteBoardLayoutField
                            {
                                ID = newItem.ID,
                                Name = newItem.Name,
                                CanSort = _mFutureLayout?.Fields?.FirstOrDefault(item => item.ID == newItem.ID)?.CanSort ?? false,
                            };
                        }

                        var quoteBoardField = _quoteBoardFields.FirstOrDefault(item => item.ID == newItem.ID);
                        if (quoteBoardField != null)
                        {
                            newField.Category = quoteBoardField.Category;
                            // Category and Source come from the catalog whenever the ID is there;
                            // CanSort is not overridden on this path.
                            newField.Source = quoteBoardField.Source;
                        }
                        newLayout.Fields.Add(newField);
                    }
                    // Placeholder first, as in the per-group branch, so reloading skips it.
                    newLayout.Fields.Insert(0, new QuaberixQuoteBoardLayoutField() { ID = FROZEN__COLUMN_ID, CanSort = false });
                    ComponentFieldsConfigOper.Instance.SetQuoteBoardLayout(newLayout);
                    _mPriceLayout = newLayout;
                }
                // Reached only after every layout is stored, so a failure part-way leaves the flag
                // set.
                _mIsFieldChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false; the flag and _mPriceLayout keep the
                // values they had when the error occurred.
                Common.QuoteLogger.Logger.LogException(ex, "自选列保存失败");
                return false;
            }

        }

    }
}
