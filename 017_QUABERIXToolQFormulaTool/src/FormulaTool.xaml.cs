/*
 * Hosts an editor for the indicator formulas held by a QFormulaEngine. The left lists show system
 * (Type 0) and custom (Type 1) index items, and the function library supplies names to insert and
 * descriptions to read. DataSourceList_SelectionChanged opens or reuses a tab for a chosen
 * formula, and TabControl_SelectionChanged loads a DeepClone of it into CurrentFormula and the
 * editor fields. Edits in the code editor, description boxes, combos and parameter grid write into
 * CurrentFormula and call AppendProject, which keeps changed custom formulas in CustomIndexRoot
 * until they are saved or discarded. Saving goes through TmuSvaeCompile, which tests the formula,
 * writes it into the index, pushes the index to the engine, raises SaveFormulaEvent and rebinds
 * the lists. Closing a tab or the window asks about each pending change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.CodeEditor;
using System.Reflection;
using ICSharpCode.AvalonEdit;
using System.Windows.Controls.Primitives;
using System.IO;

namespace QUABERIX.Tool.QFormulaTool
{
    /// <summary>
    /// FormulaTool.xaml 的交互逻辑
    /// </summary>
    public partial class FormulaTool : HsWindow, IHandle<ThemeChangedMessage>
    {
        #region 私有变量 
        /// <summary>
        /// Custom formulas edited since they were last saved or discarded, matched to tabs by Name;
        /// an entry here is what makes CloseTab ask about saving.
        /// </summary>
        internal FormulaIndexRoot CustomIndexRoot;
        private QFormulaEngine engine;
        /// <summary>
        /// Set from DeepClone on every tab switch, and every edit handler writes into it, so the
        /// index lists only see its values when TmuSvaeCompile stores them.
        /// </summary>
        public IndexItem CurrentFormula;//当前选择的公式信息

        /// <summary>
        /// Results for the function search popup, refilled on every SearchBox change.
        /// </summary>
        private ObservableCollection<FormulaFunction> searchList;
        /// <summary>
        /// Results for the indicator search popup, refilled on every IndicatorSearchBox change.
        /// </summary>
        private ObservableCollection<IndexItem> IndicatorSearchList;

        private string[] keywords;

        //工作文本模型
        private FormulaIndexRoot curFromulaIndexRoot;    //当前的索引对象
        /// <summary>
        /// Function library grouped by FunctionTypes; this window only reads it.
        /// </summary>
        private FormulaFunctionRoot funcRoot;   //函数定义对象

        //用于快速定位
        private string curFormulaName;

        /// <summary>
        /// Delete command whose parameter is the indicator name to remove.
        /// </summary>
        public ICommand ClickCommand { get; set; }

        #endregion

        #region 构造函数
        public FormulaTool(QFormulaEngine engine)
        {
            InitializeComponent();
            //加载完成后自动加载公式索引以及公式函数定义

            this.engine = engine;

            // Either root may be null here; Window_Loaded checks for that and stops before binding
            // anything.
            curFromulaIndexRoot = engine.GetFormulaIndexRoot();
            funcRoot = engine.GetFormulaFunctionRoot();
            searchList = new ObservableCollection<FormulaFunction>();
            IndicatorSearchList = new ObservableCollection<IndexItem>();

            // Starts with an empty item list so AppendProject can add and remove entries without
            // null checks.
            CustomIndexRoot = new FormulaIndexRoot();
            CustomIndexRoot.Index = new Index();
            CustomIndexRoot.Index.Items = new List<IndexItem>();
            this.Loaded += Window_Loaded;
            // Both search popups close when the window moves or loses keyboard focus, so they
            // don't stay open away from their search boxes.
            this.LocationChanged += (s, e) =>
            {
                SearchPopup.IsOpen = false;
                IndicatorSearchPopup.IsOpen = false;
            };
            this.LostKeyboardFocus += (s, e) =>
            {
                SearchPopup.IsOpen = false;
                IndicatorSearchPopup.IsOpen = false;
            };

            // Subscribing lets the aggregator deliver ThemeChangedMessage to MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);

            //点击删除时执行，传递的Content值为指标名称
            this.ClickCommand = new RelayCommand<object>((e) =>
            {
                // A null parameter is ignored, and nothing is deleted unless the user answers Yes.
                if (e == null)
                    return;
                var indicatorName = e.ToString();
                if (HsMessageBox.Show(this, string.Format("确定要删除[{0}]公式吗？", indicatorName), "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;


                // An open tab for the formula is closed first with isDelete true, so any pending
                // edit is dropped without a save prompt.
                for (int i = 0; i < this.TabControl.Items.Count; i++)
                {
                    var tab = (TabItem)this.TabControl.Items[i];
                    if (tab.Header.ToString().Replace("[SF]", "") == indicatorName)
                    {
                        CloseTab(tab, true);
                        break;
                    }
                }
                // Only the first index item with that name is removed; if none exists nothing is
                // sent to the engine.
                var indexItem = curFromulaIndexRoot.Index.Items.FirstOrDefault(ii => ii.Name == indicatorName);
                if (indexItem == null)
                    return;
                curFromulaIndexRoot.Index.Items.Remove(indexItem);
                // The list box is rebound because a List gives no change notifications.
                this.SelfDefinedFormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll((fii) => { return fii.Type == 1; });
                // SaveFormulaEvent carries the removed item, then the engine receives the whole
                // index without it.
                SaveFormulaEvent?.Invoke(this, new SaveFormulaEventArgs(curFromulaIndexRoot, indexItem));
                engine.DeleteFormulaIndex(curFromulaIndexRoot);

                // With no tabs left, moving SelectedIndex through -1 forces a selection change
                // even if item 0 was already selected, so a tab for the first system formula opens
                // again.
                if (this.TabControl.Items.Count == 0)
                {
                    this.FormulaIndexList.SelectedIndex = -1;
                    this.FormulaIndexList.SelectedIndex = 0;
                }

                // Other subscribers learn of the deletion through a DeleteQFormulaMessage carrying
                // the name.
                var msg = new DeleteQFormulaMessage(indicatorName);
                UcfContext.EventAggregator.Publish(msg);
            });
        }

        /// <summary>
        /// The name is used in Window_Loaded to preselect that formula instead of the first system
        /// one.
        /// </summary>
        public FormulaTool(QFormulaEngine engine, string name)
            : this(engine)
        {
            this.curFormulaName = name;
        }
        #endregion


        #region 私有方法
        private void Window_Loaded(object e, RoutedEventArgs o)
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Without both roots the window shows an error and stays empty: no plugins, no editor
            // setup, no bindings.
            if (curFromulaIndexRoot == null || funcRoot == null)
            {
                HsMessageBox.Show(this, "1001 公式引擎尚未初始化");
                return;
            }
            // Only plugins whose supported language name contains "Rex" are registered, and all of
            // them before Initialize.
            foreach (var plugin in PluginManager.GetAllPlugins().Where(p => p.SupportLanguage.Language.Contains("Rex")))
            {
                this.CodeEditor.RegisterPlugin(PluginManager.PluginPath, plugin);
            }
            this.CodeEditor.Initialize("Rex Editor");
            // Editor handlers are attached only after initialization.
            this.CodeEditor.TextChanged += CodeEditor_TextChanged;
            this.CodeEditor.SaveAsEvent += SaveAsEvent;
            this.CodeEditor.SaveEvent += SaveEvent;
            //加载左右两侧内容
            this.FormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll((ii) => { return 0 == ii.Type && ii.IsShow; });
            this.SelfDefinedFormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll((ii) => { return 1 == ii.Type; });
            // Function groups with no functions are left out of the library list.
            this.FormulaFunctionList.ItemsSource = funcRoot.FunctionTypes.Where(fii => fii.Functions.Count() > 0);

            if (string.IsNullOrEmpty(curFormulaName))
                this.FormulaIndexList.SelectedIndex = 0;
            else
            {
                // The index is found in the same filtered sequence the list is bound to, so
                // positions match; if the name is the third visible system formula, SelectedIndex
                // becomes 2. An unknown name falls back to the first system formula.
                if (curFromulaIndexRoot.Index.Items.Exists((ii) => ii.Name == curFormulaName && ii.Type == 0 && ii.IsShow == true))
                    this.FormulaIndexList.SelectedIndex = curFromulaIndexRoot.Index.Items.Where(t => t.Type == 0 && t.IsShow).ToList().FindIndex((ii) => { return ii.Name == curFormulaName; });
                else if (curFromulaIndexRoot.Index.Items.Exists((ii) => ii.Name == curFormulaName && ii.Type == 1))
                    this.SelfDefinedFormulaIndexList.SelectedIndex = curFromulaIndexRoot.Index.Items.Where(t => t.Type == 1).ToList().FindIndex((ii) => { return ii.Name == curFormulaName; });
                else
                    this.FormulaIndexList.SelectedIndex = 0;
            }

            // Row headers count from 1: the row at index 0 shows 1.
            this.DgParamTable.LoadingRow += new EventHandler<DataGridRowEventArgs>((e1, o1) =>
            {
                o1.Row.Header = o1.Row.GetIndex() + 1;
            });
        }

        /// <summary>
        /// 保存公式，保存成功之后同步保存到公式池中
        /// </summary>
        private void SaveEvent(object sender, EventArgs e)
        {
            // System formulas (Type 0) are refused here; custom ones go through Tmu_Save.
            if (CurrentFormula.Type == 0)
            {
                HsMessageBox.Show("系统指标不允许保存", "提示", true);
                return;
            }
            Tmu_Save();
        }

        /// <summary>
        /// Asks for a new name, description, type and location, writes them into CurrentFormula,
        /// adds that same object to the index as a new entry and then compiles and saves it.
        /// </summary>
        private void SaveAsCommand()
        {
            // All existing names are handed to the dialog so it can refuse a duplicate.
            InputWindow saveDialog = new InputWindow(this.curFromulaIndexRoot.Index.Items.Select(info => info.Name).ToList());
            saveDialog.Owner = this;
            if (!saveDialog.ShowDialog().GetValueOrDefault(false))
                return;

            CurrentFormula.Name = saveDialog.Name;
            CurrentFormula.Description = saveDialog.Description == null ? string.Empty : saveDialog.Description;
            CurrentFormula.Type = saveDialog.Type;          //指标类型，0：默认指标（不允许修改），1：自定义指标（允许修改）
            CurrentFormula.PanelLocation = saveDialog.Location;
            // The entry is added before compiling so TmuSvaeCompile can find it by the new name
            // and replace it.
            curFromulaIndexRoot.Index.Items.Add(CurrentFormula);
            // Rebinds the list matching the chosen type and selects the new entry there.
            if (CurrentFormula.Type == 0)
            {
                this.FormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll(q => q.Type == 0);
                this.FormulaIndexList.SelectedItem = this.CurrentFormula;
            }
            else
            {
                this.SelfDefinedFormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll(q => q.Type == 1);
                this.SelfDefinedFormulaIndexList.SelectedItem = this.CurrentFormula;
            }
            // On failure the entry stays in the in-memory index but the engine is not updated; the
            // message points the user to the test compile.
            var res = TmuSvaeCompile();
            if (!res)
            {
                HsMessageBox.Show(this, "公式编译错误。对于本次改动\n请执行\"测试编译\"获取详细内容", "提示", MessageBoxButton.OK);
                return;
            }
        }

        #endregion

        private void SaveAsEvent(object sender, EventArgs e)
        {
            SaveAsCommand();
        }

        /// <summary>
        /// 代码文本变化后记录修改
        /// </summary>
        private void CodeEditor_TextChanged(object sender, EventArgs o)
        {
            // Every keystroke copies the whole editor text into CurrentFormula and records the
            // change.
            CurrentFormula.Content = CodeEditor.Text;
            AppendProject();

        }

        /// <summary>
        /// 记录自定义指标的修改
        /// </summary>
        private void AppendProject()
        {
            // System formulas are never tracked, so closing their tabs never prompts.
            if (CurrentFormula.Type == 0)
                return;
            // An existing tracked entry for the same name is replaced by the current object,
            // keeping one entry per name (the new one goes to the end).
            var updateItem = CustomIndexRoot.Index.Items.Where(ii => ii.Name == CurrentFormula.Name).FirstOrDefault();
            if (null == updateItem)
            {
                var indexItem = curFromulaIndexRoot.Index.Items.FirstOrDefault(ii => ii.Name == CurrentFormula.Name);
                // With no tracked entry, CurrentFormula is tracked unless it is the very object
                // stored in the index under that name; a formula missing from the index is tracked
                // too.
                if (null == indexItem || indexItem != CurrentFormula)
                {
                    CustomIndexRoot.Index.Items.Add(CurrentFormula);
                    return;
                }
            }
            else
            {
                CustomIndexRoot.Index.Items.Remove(updateItem);
                CustomIndexRoot.Index.Items.Add(CurrentFormula);
            }
        }

        /// <summary>
        /// 切换Tab栏后触发，可用于跟踪查看修改
        /// </summary>
        private void TabControl_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // SelectedItem is null when no tab is selected, for example after the last one is
            // removed; nothing is loaded then.
            var tabItem = this.TabControl.SelectedItem as TabItem;

            if (tabItem == null)
                return;
            var header = tabItem.Header.ToString().Replace("[SF]", "");
            // A tracked unsaved version is preferred, so returning to a tab shows its pending
            // edits instead of the saved formula.
            var tmp = CustomIndexRoot.Index.Items.FirstOrDefault(item => item.Name == header) ?? curFromulaIndexRoot.Index.Items.FirstOrDefault(item => item.Name == header);

            // The editor works on the DeepClone result, and AppendProject compares it by reference
            // with the stored item.
            var cur = tmp.DeepClone();

            //先解除事件
            this.CodeEditor.TextChanged -= CodeEditor_TextChanged;
            // Handlers are detached while the controls are filled; otherwise setting Text and
            // SelectedIndex would run them and AppendProject would record the just-loaded formula
            // as a change.
            TbUseDescription.TextChanged -= TbUseDescription_TextChanged;
            this.CmbLocation.SelectionChanged -= CmbLocation_SelectionChanged;
            this.CmbType.SelectionChanged -= CmbType_SelectionChanged;
            this.TbDescription.TextChanged -= TbDescription_TextChanged;
            //数据刷新
            CurrentFormula = cur;
            this.CodeEditor.Text = cur.Content;
            this.TbShortName.Text = cur.Name;

            this.TbDescription.Text = cur.Description;
            TbUseDescription.Document = new FlowDocument(new Paragraph(new Run(cur.Explain)));
            this.DgParamTable.ItemsSource = cur.Params;

            // Combo indices map straight to PanelLocation and Type values.
            this.CmbLocation.SelectedIndex = cur.PanelLocation;
            this.CmbType.SelectedIndex = cur.Type;
            this.rtbDescription.Document = new FlowDocument(new Paragraph(new Run(cur.Description)));
            // The OK button is enabled only for custom formulas (Type 1).
            this.BtnOK.IsEnabled = cur.Type == 0 ? false : true;
            //再加上事件
            this.CodeEditor.TextChanged += CodeEditor_TextChanged;
            // Handlers are reattached so user edits from here on are tracked.
            TbUseDescription.TextChanged += TbUseDescription_TextChanged;
            this.CmbLocation.SelectionChanged += CmbLocation_SelectionChanged;
            this.CmbType.SelectionChanged += CmbType_SelectionChanged;
            this.TbDescription.TextChanged += TbDescription_TextChanged;
        }

        /// <summary>
        /// 双击公式函数库列表添加公式信息
        /// </summary>
        private void FormulaFunctionList_MouseDoubleClick(object e, MouseButtonEventArgs o)
        {
            var list = e as HsListBox;
            if (list == null)
                return;
            var item = list.SelectedItem as FormulaFunction;
            if (item == null)
                return;
            // Only a left double click inserts the function name at the caret; other buttons are
            // ignored.
            if (o.ChangedButton == MouseButton.Left)
            {
                this.CodeEditor.TextEditor.Document.Insert(this.CodeEditor.TextEditor.CaretOffset,
                    item.Name);
            }
        }

        private void TbUseDescription_TextChanged(object e, TextChangedEventArgs o)
        {
            //获取用法描述
            TextRange textRange = new TextRange(TbUseDescription.Document.ContentStart, TbUseDescription.Document.ContentEnd);
            // The range from document start to end gives the box's full plain text.
            CurrentFormula.Explain = textRange.Text;
            AppendProject();
        }

        private void Tmu_Save()
        {
            // A pending grid row addition or cell edit is committed first, so values typed in the
            // grid reach CurrentFormula.Params before compiling.
            DataGrid dg = DgParamTable;
            IEditableCollectionView editableCollectionView = dg.Items;
            if (editableCollectionView.IsAddingNew == true)
                editableCollectionView.CommitNew();
            if (editableCollectionView.IsEditingItem == true)
            {
                dg.CommitEdit();
                editableCollectionView.CommitEdit();
            }

            // The success text is set only here; on failure TmuSvaeCompile has already written the
            // error.
            var res = TmuSvaeCompile();
            if (res)
                this.TbCompileResult.Text = "指标已保存成功!";
        }

        private void BtnSave_Click(object e, RoutedEventArgs o)
        {
            // The Save button goes through the save-as dialog rather than Tmu_Save.
            SaveAsCommand();
        }

        private void RbProperty_Click(object e, RoutedEventArgs o)
        {
            // These two handlers switch the same area between the property panel and the usage
            // description box.
            bdProperty.Visibility = Visibility.Visible;
            TbUseDescription.Visibility = Visibility.Collapsed;
        }

        private void RbDescription_Click(object e, RoutedEventArgs o)
        {
            bdProperty.Visibility = Visibility.Collapsed;
            TbUseDescription.Visibility = Visibility.Visible;
        }

        private void CmbType_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // The combo index becomes Type; choosing 0 disables OK and stops AppendProject from
            // tracking this formula.
            CurrentFormula.Type = CmbType.SelectedIndex;
            this.BtnOK.IsEnabled = CurrentFormula.Type == 0 ? false : true;
            AppendProject();
        }

        private void DataSourceList_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // A deselection brings no added items; it is marked handled and ignored, so the
            // current tab stays.
            if (o.AddedItems.Count == 0)
            {
                o.Handled = true;
                return;
            }
            IndexItem ii = o.AddedItems[0] as IndexItem;
            if (null == ii)
                return;

            // Tabs are matched by header with "[SF]" removed; an existing tab is reselected,
            // otherwise a new one is appended. Selecting either runs TabControl_SelectionChanged,
            // which loads the formula.
            int tabIndex = -1;
            foreach (TabItem item in TabControl.Items)
            {
                if (item.Header.ToString().Replace("[SF]", "") == (ii.Name))
                {
                    tabIndex = TabControl.Items.IndexOf(item);
                    break;
                }
            }
            if (-1 != tabIndex)
                this.TabControl.SelectedIndex = tabIndex;
            else
            {
                int index = this.TabControl.Items.Add(new TabItem()
                {
                    Header = ii.Name.Replace("[SF]", "")
                });
                this.TabControl.SelectedIndex = index;
            }
            // Remembers the last chosen name for later lookups.
            curFormulaName = ii.Name;
        }

        private void BtnTest_Click(object e, RoutedEventArgs o)
        {
            // A nonzero Item1 is the failing line and Item2 the message; this only tests, nothing
            // is saved.
            var res = engine.TestFormula(CurrentFormula);

            if (res.Item1 != 0)
            {
                TbCompileResult.Text = $"公式编译失败! 报错行：{res.Item1}，报错信息：{res.Item2}";
                return;
            }
            TbCompileResult.Text = "公式编译成功!";
        }

        private void BtnOK_Click(object e, RoutedEventArgs o)
        {
            Tmu_Save();
        }

        /// <summary>
        /// 新建自定义指标
        /// </summary>
        private void BuildAdd_Click(object e, RoutedEventArgs o)
        {
            // Builds a new item from the dialog with empty Explain, IsShow true and an empty
            // parameter list, and adds it to the in-memory index only; the engine learns of it
            // when it is saved.
            InputWindow inputWindow = new InputWindow(this.curFromulaIndexRoot.Index.Items.Select(info => info.Name).ToList());
            inputWindow.Owner = this;
            if (!inputWindow.ShowDialog().GetValueOrDefault(false))
                return;

            IndexItem newItem = new IndexItem();
            newItem.Name = inputWindow.Name;
            newItem.Description = inputWindow.Description == null ? string.Empty : inputWindow.Description;
            newItem.Type = inputWindow.Type;
            newItem.PanelLocation = inputWindow.Location;
            newItem.Explain = string.Empty;
            newItem.IsShow = true;
            newItem.Params = new List<Param>();
            curFromulaIndexRoot.Index.Items.Add(newItem);
            this.SelfDefinedFormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll(q => q.Type == 1);
            this.SelfDefinedFormulaIndexList.SelectedItem = newItem;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        private void AddParam_Click(object e, RoutedEventArgs o)
        {
            // Pending grid edits are committed before the list is changed and the grid rebound.
            DataGrid dg = DgParamTable;
            IEditableCollectionView editableCollectionView = dg.Items;
            if (editableCollectionView.IsAddingNew == true)
                editableCollectionView.CommitNew();
            if (editableCollectionView.IsEditingItem == true)
            {
                dg.CommitEdit();
                editableCollectionView.CommitEdit();
            }

            // New parameters are appended with name "参数" and default 0.
            CurrentFormula.Params.Add(new Param() { Name = "参数", Default = 0 });
            // A List gives no change notifications, so ItemsSource is reset to null and back to
            // make the grid show the new row.
            DgParamTable.ItemsSource = null;
            DgParamTable.ItemsSource = CurrentFormula.Params;

            AppendProject();
        }

        /// <summary>
        /// 删除参数
        /// </summary>
        private void DeleteParam_Click(object e, RoutedEventArgs o)
        {
            // The button's DataContext is the Param of its row.
            QuaberixSvgButton btn = e as QuaberixSvgButton;
            if (btn == null)
                return;
            Param r = btn.DataContext as Param;
            if (null == r)
                return;

            // Removal is by name, so if two parameters are both "N" only the first is removed.
            Param p = CurrentFormula.Params.Where(_p => _p.Name == r.Name).FirstOrDefault();
            if (null == p)
                return;
            CurrentFormula.Params.Remove(p);

            DgParamTable.ItemsSource = null;
            DgParamTable.ItemsSource = CurrentFormula.Params;

            AppendProject();
        }


        /// <summary>
        /// 参数编辑
        /// </summary>
        private void DgParamTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            Param row = e.Row.DataContext as Param;
            if (null == row)
                return;
            // Runs before the binding commits, so the value is written to the model here.
            Param p = CurrentFormula.Params.Where(q => q == row).FirstOrDefault();
            if (null == p)
                return;
            // Columns are told apart by header text; other columns change nothing here and only
            // reach AppendProject.
            if (e.Column.Header == null)
                return;
            if (e.Column.Header.ToString() == "参数名称")
            {
                TextBox txBox = e.EditingElement as TextBox;
                if (null == txBox)
                {
                    txBox.Text = p.Name.ToString();
                    return;
                }
                // Names are stored in upper case, so "ma" becomes "MA", and the box is updated to
                // show the stored form.
                string newText = txBox.Text;
                p.Name = newText.ToUpper();
                txBox.Text = p.Name;
            }
            else if (e.Column.Header.ToString() == "默认值")
            {
                TextBox txBox = e.EditingElement as TextBox;
                if (null == txBox)
                {
                    txBox.Text = p.Default.ToString();
                    return;
                }
                // Text that doesn't parse, such as "abc", restores the box to the current Default
                // and returns without touching the model or calling AppendProject; "5.5" sets
                // Default to 5.5.
                double val = -1;
                bool flag = true;
                if (false == (flag = double.TryParse(txBox.Text, out val)))
                {
                    txBox.Text = p.Default.ToString();
                    return;
                }
                p.Default = val;
            }
            AppendProject();
        }

        /// <summary>
        /// 点击右边栏 显示说明信息
        /// </summary>
        private void FunctionItem_Selected(object e, SelectionChangedEventArgs o)
        {
            // The description shows the function's Description, Usage and Suchas fields, each
            // after its own label.
            var selectedFunction = (e as HsListBox)?.SelectedItem as FormulaFunction;
            if (selectedFunction == null)
                return;
            SetDescribe(string.Format("函数描述：{0}\n用法：{1}\n举例：{2}\n", selectedFunction.Item.Description, selectedFunction.Item.Usage, selectedFunction.Item.Suchas));
        }

        /// <summary>
        /// 位置切换
        /// </summary>
        private void CmbLocation_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // The combo index becomes PanelLocation, as with CmbType.
            CurrentFormula.PanelLocation = CmbLocation.SelectedIndex;
            AppendProject();
        }

        //鼠标移过函数名时显示函数的描述
        private void FunctionItem_MouseDown(object e, MouseEventArgs o)
        {
            var textBlock = e as TextBlock;
            if (textBlock == null)
                return;
            // The ListBoxItem above the clicked TextBlock, found with TreeHelper.TryFindParent,
            // supplies the function through its DataContext.
            var lbi = TreeHelper.TryFindParent<ListBoxItem>(textBlock);
            if (lbi == null)
                return;
            var functionItem = lbi.DataContext as FormulaFunction;

            if (functionItem == null)
                return;
            SetDescribe(string.Format("函数描述：{0}\n用法：{1}\n举例：{2}\n", functionItem.Item.Description, functionItem.Item.Usage, functionItem.Item.Suchas));
        }

        private bool TmuSvaeCompile()
        {
            // The formula is tested before anything is stored; a nonzero Item1 writes the error
            // line and message and returns false with the index untouched.
            Tuple<int, string> r = engine.TestFormula(CurrentFormula);
            if (r.Item1 != 0)
            {
                TbCompileResult.Text = $"公式编译失败! 报错行：{r.Item1}，报错信息：{r.Item2}";
                return false;
            }


            // A clone is stored, so later edits to CurrentFormula don't reach the saved entry; it
            // replaces the index entry with the same name at that entry's position.
            var selectItem = CurrentFormula.DeepClone();
            this.curFormulaName = selectItem.Name;
            curFromulaIndexRoot.Index.Items[curFromulaIndexRoot.Index.Items.FindIndex(ii => ii.Name == curFormulaName)] = selectItem;


            // The whole index goes to the engine, SaveFormulaEvent is raised, then the index is
            // read back from the engine so the lists are rebound from what the engine now returns.
            engine.SetFormulaIndex(curFromulaIndexRoot);
            SaveFormulaEvent?.Invoke(this, new SaveFormulaEventArgs(curFromulaIndexRoot, selectItem));

            curFromulaIndexRoot = engine.GetFormulaIndexRoot();
            this.FormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll(q => q.Type == 0);
            this.SelfDefinedFormulaIndexList.ItemsSource = curFromulaIndexRoot.Index.Items.FindAll(q => q.Type == 1);


            // The saved formula is reselected by name, looking in the system list first and then
            // the custom list.
            var target = (from ii in this.FormulaIndexList.ItemsSource.Cast<IndexItem>() where ii.Name == curFormulaName select ii).FirstOrDefault();
            if (null != target)
            {
                this.FormulaIndexList.SelectedItem = target;
            }
            else
            {
                target = (from ii in this.SelfDefinedFormulaIndexList.ItemsSource.Cast<IndexItem>() where ii.Name == curFormulaName select ii).FirstOrDefault();
                if (null != target)
                {
                    this.SelfDefinedFormulaIndexList.SelectedItem = target;
                }
            }

            // The description panel ends up showing the saved formula's description.
            rtbDescription.Document = new FlowDocument(new Paragraph(new Run(selectItem.Description)));

            return true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //遍历所有Tab页，只要有未保存的，就提示
            while (TabControl.Items.Count > 0)
            {
                // Tabs are closed from last to first, each selected first so
                // TabControl_SelectionChanged loads its tracked edit into CurrentFormula before
                // CloseTab may save it.
                var item = TabControl.Items[TabControl.Items.Count - 1] as TabItem;
                TabControl.SelectedItem = item;
                // A Cancel answer or a failed compile keeps that tab, stops the loop and cancels
                // the window close.
                if (!CloseTab(item, false))
                {
                    e.Cancel = true;
                    break;
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Tab页上的关闭按钮
        /// </summary>
        private void CloseTabButton_Click(object e, RoutedEventArgs o)
        {
            var btn = e as HsButton;
            if (btn == null)
                return;
            var tabItem = TreeHelper.TryFindParent<TabItem>(btn);
            if (tabItem == null)
                return;
            if (!TabControl.Items.Contains(tabItem))
                return;
            // The last remaining tab can't be closed with its button.
            if (TabControl.Items.Count == 1)
                return;
            // Selected before closing for the same reason as in OnClosing: a Yes answer saves
            // CurrentFormula.
            TabControl.SelectedItem = tabItem;
            CloseTab(tabItem, false);
        }

        private bool CloseTab(TabItem tabItem, bool isDelete = false)
        {
            // Returns true when the tab is removed and false when it stays open.
            var tabHeader = tabItem.Header.ToString().Replace("[SF]", "");
            var indexItem = curFromulaIndexRoot.Index.Items.FirstOrDefault(ii => ii.Name == tabHeader);
            var updateItem = CustomIndexRoot.Index.Items.FirstOrDefault(ii => ii.Name == tabHeader);

            // Closes without asking when there is no tracked edit, the tracked edit is the stored
            // object itself, or the formula is no longer in the index.
            if (updateItem == null || updateItem == indexItem || indexItem == null)
            {
                TabControl.Items.Remove(tabItem);
                return true;
            }
            // The delete path drops the tracked edit without asking.
            if (isDelete)
            {
                CustomIndexRoot.Index.Items.Remove(updateItem);
                TabControl.Items.Remove(tabItem);
                return true;
            }
            // Yes saves and closes only if the compile succeeds; No discards the edit and closes;
            // Cancel keeps the tab and returns false.
            var res = HsMessageBox.Show(this, $"[{tabHeader}]指标已更改，是否保存更改？", "提示", MessageBoxButton.YesNoCancel);
            if (res == MessageBoxResult.Yes)
            {
                if (!TmuSvaeCompile())
                {
                    HsMessageBox.Show(this, "公式编译错误。对于本次改动\n请执行\"测试编译\"获取详细内容", "提示", MessageBoxButton.OK);
                    return false;
                }
                // After a successful save the tracked edit is dropped and the tab closes.
                CustomIndexRoot.Index.Items.Remove(updateItem);
                TabControl.Items.Remove(tabItem);
                return true;
            }
            if (res == MessageBoxResult.No)
            {
                CustomIndexRoot.Index.Items.Remove(updateItem);
                TabControl.Items.Remove(tabItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raised after each successful save and after a deletion, carrying the index root and the
        /// affected item.
        /// </summary>
        public event EventHandler<SaveFormulaEventArgs> SaveFormulaEvent;
        /// <summary>
        /// Lets outside code raise SaveFormulaEvent with its own arguments.
        /// </summary>
        public void OnSaveFormulaEvent(SaveFormulaEventArgs e)
        {
            SaveFormulaEvent?.Invoke(this, e);
        }
        private void TbDescription_TextChanged(object e, TextChangedEventArgs o)
        {
            // The plain description text is copied into CurrentFormula on every change.
            CurrentFormula.Description = TbDescription.Text;
            AppendProject();
        }

        //自定义指标
        private void ScaleBtn_Click(object e, RoutedEventArgs o)
        {
            // Toggles the custom list between visible and collapsed, with the arrow icon following
            // its state.
            SelfDefinedFormulaIndexList.Visibility = SelfDefinedFormulaIndexList.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            ScaleBtn.IconResourceKey = SelfDefinedFormulaIndexList.Visibility == Visibility.Visible ? "ArrUp" : "ArrDown";
        }

        //系统指标
        private void SystemScaleBtn_Click(object e, RoutedEventArgs o)
        {
            // Same toggle for the system list.
            FormulaIndexList.Visibility = FormulaIndexList.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            SystemScaleBtn.IconResourceKey = FormulaIndexList.Visibility == Visibility.Visible ? "ArrUp" : "ArrDown";
        }

        //容器上绑定滚动事件触发外部控件的滚动
        private void ListenScrollViewerWheelScroll(object e, MouseWheelEventArgs o)
        {
            // Only a wheel event no inner control handled is raised again on the parent, so an
            // outer scroll container can scroll while the pointer is over this control.
            if (!o.Handled)
            {
                var eventArg =
                    new MouseWheelEventArgs(o.MouseDevice, o.Timestamp, o.Delta)
                    {
                        RoutedEvent = MouseWheelEvent,
                        Source = e
                    };
                (((Control)e).Parent as UIElement).RaiseEvent(eventArg);
            }
        }

        //容器上绑定滚动事件触发外部控件的滚动
        private void ListenListViewerWheelScroll(object e, MouseWheelEventArgs o)
        {
            // Same re-raising of unhandled wheel events, used for list containers.
            if (!o.Handled)
            {
                var eventArg =
                    new MouseWheelEventArgs(o.MouseDevice, o.Timestamp, o.Delta)
                    {
                        RoutedEvent = MouseWheelEvent,
                        Source = e
                    };
                (((Control)e).Parent as UIElement).RaiseEvent(eventArg);
            }
        }

        /// <summary>
        /// Called through the event aggregator subscription made in the constructor.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            ChnageTheme();
        }

        private void ChnageTheme()
        {
        }

        private void IndicatorSearchBox_TextChanged(object e, TextChangedEventArgs o)
        {
            // Matches a lowercased substring against the names of all index items of either type,
            // hidden ones included; "ma" matches "MACD". Empty text clears the results and closes
            // the popup.
            string filterStr = this.IndicatorSearchBox.Text.ToLower();
            if (string.IsNullOrEmpty(filterStr))
            {
                IndicatorSearchList.Clear();
                IndicatorSearchPopup.IsOpen = false;
                return;
            }
            this.IndicatorSearchList.Clear();
            foreach (var group in curFromulaIndexRoot.Index.Items)
            {
                if (group.Name.ToLower().Contains(filterStr))
                {
                    this.IndicatorSearchList.Add(group);
                }
            }
            this.IndicatorSearchResultList.ItemsSource = this.IndicatorSearchList;
            // The popup opens even with no matches; the first result is preselected so Enter works
            // at once.
            IndicatorSearchPopup.IsOpen = true;

            if (this.IndicatorSearchList.Count > 0)
            {
                this.IndicatorSearchResultList.SelectedIndex = 0;
            }
        }

        private void IndicatorSearchResult_MouseDown(object e, MouseButtonEventArgs o)
        {
            var selectItem = (e as TextBlock)?.DataContext as IndexItem;
            if (null == selectItem)
                return;
            // The item is selected in the list for its type, which then opens or focuses its tab.
            if (selectItem.Type == 0)
            {
                FormulaIndexList.SelectedItem = selectItem;
            }
            else
            {
                SelfDefinedFormulaIndexList.SelectedItem = selectItem;
            }
            IndicatorSearchPopup.IsOpen = false;
        }

        private void IndicatorSearchBox_LostFocus(object e, RoutedEventArgs o)
        {
            // The popup stays open while the pointer is over the results, so a click there can
            // still land.
            if (!this.IndicatorSearchResultList.IsMouseOver)
            {
                IndicatorSearchPopup.IsOpen = false;
            }
        }

        private void IndicatorSearchBox_PreviewKeyDown(object e, KeyEventArgs o)
        {
            // Arrow and Enter keys act only while the results popup is open.
            if (!IndicatorSearchPopup.IsOpen)
                return;

            switch (o.Key)
            {
                case Key.Up:
                    // Up stops at the first result.
                    if (IndicatorSearchResultList.SelectedIndex > 0)
                    {
                        IndicatorSearchResultList.SelectedIndex -= 1;
                        IndicatorSearchResultList.ScrollIntoView(IndicatorSearchResultList.SelectedItem);
                    }
                    break;
                case Key.Down:
                    if (IndicatorSearchResultList.SelectedIndex < IndicatorSearchResultList.Items.Count
                        && IndicatorSearchResultList.Items.Count > 0)
                    {
                        IndicatorSearchResultList.SelectedIndex += 1;
                        IndicatorSearchResultList.ScrollIntoView(IndicatorSearchResultList.SelectedItem);
                    }
                    break;
                case Key.Enter:
                    // Enter selects the highlighted indicator in its own list and scrolls to it.
                    var selectItem = IndicatorSearchResultList.SelectedItem as IndexItem;
                    if (null == selectItem)
                        return;
                    if (selectItem.Type == 0)
                    {
                        // This index is taken over the items the list is actually bound to.
                        FormulaIndexList.SelectedIndex = FormulaIndexList.Items.IndexOf(selectItem);
                        FormulaIndexList.ScrollIntoView(FormulaIndexList.SelectedItem);
                    }
                    else
                    {
                        // The index is taken from the same Type 1 filter the custom list is bound
                        // to, so positions line up.
                        SelfDefinedFormulaIndexList.SelectedIndex = curFromulaIndexRoot.Index.Items.Where(t => t.Type == 1).ToList().IndexOf(selectItem);
                        SelfDefinedFormulaIndexList.ScrollIntoView(SelfDefinedFormulaIndexList.SelectedItem);
                    }
                    IndicatorSearchPopup.IsOpen = false;
                    break;
            }
        }

        private void SearchBox_PreviewKeyDown(object e, KeyEventArgs o)
        {
            // Keys act only while the function search popup is open.
            if (!SearchPopup.IsOpen)
                return;
            switch (o.Key)
            {
                case Key.Up:
                    if (SearchResultList.SelectedIndex > 0)
                    {
                        SearchResultList.SelectedIndex -= 1;
                        SearchResultList.ScrollIntoView(SearchResultList.SelectedItem);
                    }
                    break;
                case Key.Down:
                    if (SearchResultList.SelectedIndex < SearchResultList.Items.Count
                        && SearchResultList.Items.Count > 0)
                    {
                        SearchResultList.SelectedIndex += 1;
                        SearchResultList.ScrollIntoView(SearchResultList.SelectedItem);
                    }
                    break;
                case Key.Enter:
                    var selectedItem = SearchResultList.SelectedItem as FormulaFunction;
                    if (null == selectedItem)
                        return;
                    // The function is looked up again in searchList by Name; its description is
                    // shown and Item.Name is inserted at the caret.
                    var target = from func
                                 in searchList
                                 where func.Name == selectedItem.Name
                                 select func;
                    var function = target.FirstOrDefault();
                    if (null == function)
                        return;
                    SetDescribe(string.Format("函数描述：{0}\n用法：{1}\n举例：{2}\n", function.Item.Description, function.Item.Usage, function.Item.Suchas));
                    this.CodeEditor.TextEditor.Document.Insert(this.CodeEditor.TextEditor.CaretOffset,
                        function.Item.Name);
                    SearchPopup.IsOpen = false;
                    break;
            }
        }

        private void SearchBox_TextChanged(object e, TextChangedEventArgs o)
        {
            // Matches a lowercased substring against each function's Item.ToString() across all
            // groups; empty text clears the results and closes the popup.
            string filterStr = this.SearchBox.Text.ToLower();
            if (string.IsNullOrEmpty(filterStr))
            {
                searchList.Clear();
                SearchPopup.IsOpen = false;
                return;
            }
            this.searchList.Clear();
            foreach (var group in this.funcRoot.FunctionTypes)
            {
                foreach (var item in group.Functions)
                {
                    if (item.Item.ToString().ToLower().Contains(filterStr))
                    {
                        this.searchList.Add(item);
                    }
                }
            }
            this.SearchResultList.ItemsSource = this.searchList;
            SearchPopup.IsOpen = true;

            if (this.searchList.Count > 0)
            {
                this.SearchResultList.SelectedIndex = 0;
            }
        }

        private void SearchResultList_LostFocus(object e, RoutedEventArgs o)
        {
            // Same rule as the indicator search: the popup stays while the pointer is over the
            // results.
            if (!SearchResultList.IsMouseOver)
            {
                SearchPopup.IsOpen = false;
            }
        }

        private void SelfDefinedFormulaIndexList_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // The description panel is cleared when a previous selection was removed.
            if (o.RemovedItems.Count > 0)
            {
                UseDescription_Default();
            }
        }

        private void FormulaFunctionList_MouseUp(object e, MouseButtonEventArgs o)
        {
            var selectedFunction = (e as HsListBox)?.SelectedItem as FormulaFunction;
            if (selectedFunction == null)
                return;
            SetDescribe(string.Format("函数描述：{0}\n用法：{1}\n举例：{2}\n", selectedFunction.Item.Description, selectedFunction.Item.Usage, selectedFunction.Item.Suchas));
        }

        /// <summary>
        /// 设置右侧说明信息
        /// </summary>
        /// <param name="message"></param>
        private void SetDescribe(string message)
        {
            // Replaces the whole description document with one paragraph.
            rtbDescription.Document = new FlowDocument(new Paragraph(new Run(message)));
        }
        /// <summary>
        /// 清除右侧说明信息
        /// </summary>
        private void UseDescription_Default()
        {
            rtbDescription.Document = new FlowDocument(new Paragraph(new Run(string.Empty)));
        }
        private void SearchResult_PreviewMouseDown(object e, MouseButtonEventArgs o)
        {
            // The clicked TextBlock's text is matched against Item.ToString(); the first match's
            // Name is inserted at the caret.
            var text = (e as TextBlock)?.Text;
            var target = from func
                         in this.searchList
                         where func.Item.ToString() == text
                         select func;

            var selectItem = target.FirstOrDefault();
            if (null == selectItem)
                return;
            this.CodeEditor.TextEditor.Document.Insert(this.CodeEditor.TextEditor.CaretOffset,
                selectItem.Name);
            SearchPopup.IsOpen = false;
        }

    }
}
