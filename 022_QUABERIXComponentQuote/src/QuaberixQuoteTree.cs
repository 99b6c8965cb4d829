/*
 * Builds a WPF tree of quote menu entries from one of two sources: XML menu definitions, or board
 * field columns grouped by category. It pairs the tree with a search list keyed by pinyin. Both
 * loaders clear and refill the flat item list, replace MarketSource and SearchSource, and then
 * select the first root in the tree view. The tree view is looked up by name only after the
 * control's content is initialized; until then every selection call does nothing because the
 * reference is still null. Search entries and tree items share a key made of Name followed by
 * MarketCode, which the search command uses to find an item, add it to SelectedItems and reveal it
 * in the tree. Selection changes and double-clicks on tree items are re-raised as routed events
 * carrying the item.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using HSUCF.Log;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using QUABERIX.Adapter.Quote;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 通用行情界面组件，包括定制条件或板块选项
    /// </summary>
    public class QuaberixQuoteTree : ComponentBase, IDisposable
    {
        /// <summary>
        /// 所有数据项
        /// </summary>
        private List<QuoteTreeItem> _allTreeItems;

        /// <summary>
        /// 树形控件
        /// </summary>
        private HsTreeView _treeView;

        /// <summary>
        /// 搜索列表过滤
        /// </summary>
        public ICommand SearchSelectionChanged { get { return new RelayCommand<object>(SearchFilterSelectionChanged); } }

        #region ItemForeground依赖属性
        /// <summary>
        /// ItemForeground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemForegroundProperty = DependencyProperty.Register("ItemForeground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项的前景色
        /// </summary>
        public SolidColorBrush ItemForeground
        {
            // The six item brushes and the splitter brush all default to white until a style or
            // caller sets them.
            get { return (SolidColorBrush)GetValue(ItemForegroundProperty); }
            set { SetValue(ItemForegroundProperty, value); }
        }
        #endregion

        #region ItemMouseOverForeground依赖属性
        /// <summary>
        /// ItemMouseOverForeground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverForegroundProperty = DependencyProperty.Register("ItemMouseOverForeground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项上经过时的前景色
        /// </summary>
        public SolidColorBrush ItemMouseOverForeground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverForegroundProperty); }
            set { SetValue(ItemMouseOverForegroundProperty, value); }
        }
        #endregion

        #region ItemPressedForeground依赖属性
        /// <summary>
        /// ItemPressedForeground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemPressedForegroundProperty = DependencyProperty.Register("ItemPressedForeground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项按下时的前景色
        /// </summary>
        public SolidColorBrush ItemPressedForeground
        {
            get { return (SolidColorBrush)GetValue(ItemPressedForegroundProperty); }
            set { SetValue(ItemPressedForegroundProperty, value); }
        }
        #endregion

        #region ItemBackground依赖属性
        /// <summary>
        /// ItemBackground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register("ItemBackground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项的背景色
        /// </summary>
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }
        #endregion

        #region ItemMouseOverBackground依赖属性
        /// <summary>
        /// ItemMouseOverBackground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty = DependencyProperty.Register("ItemMouseOverBackground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项上经过时的背景色
        /// </summary>
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }
        #endregion

        #region ItemPressedBackground依赖属性
        /// <summary>
        /// ItemPressedBackground 依赖属性
        /// </summary>
        public static readonly DependencyProperty ItemPressedBackgroundProperty = DependencyProperty.Register("ItemPressedBackground",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项按下时的背景色
        /// </summary>
        public SolidColorBrush ItemPressedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemPressedBackgroundProperty); }
            set { SetValue(ItemPressedBackgroundProperty, value); }
        }
        #endregion

        #region SpliterBrush依赖属性
        /// <summary>
        /// SpliterBrush 依赖属性
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty = DependencyProperty.Register("SpliterBrush",
          typeof(SolidColorBrush), typeof(QuaberixQuoteTree), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 项分割色
        /// </summary>
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }
        #endregion

        #region SelectionChanged路由事件
        /// <summary>
        /// SelectionChanged 路由事件
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged",
          RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteTree));


        /// <summary>
        /// 项选中事件
        /// </summary>
        public event RoutedEventHandler SelectionChanged
        {
            // Direct routing means only handlers attached to this control receive
            // SelectionChanged; unlike ItemDoubleClick it does not bubble to ancestors.
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }
        #endregion

        #region ItemDoubleClick路由事件
        /// <summary>
        /// ItemDoubleClick 路由事件
        /// </summary>
        public static readonly RoutedEvent ItemDoubleClickEvent = EventManager.RegisterRoutedEvent("ItemDoubleClick",
          RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteTree));

        /// <summary>
        /// 项双击事件
        /// </summary>
        public event RoutedEventHandler ItemDoubleClick
        {
            add { AddHandler(ItemDoubleClickEvent, value); }
            remove { RemoveHandler(ItemDoubleClickEvent, value); }
        }

        /// <summary>
        /// Wraps the double-clicked item in the same selection event args type, so ItemDoubleClick
        /// handlers read the item the same way SelectionChanged handlers do.
        /// </summary>
        protected virtual void OnItemDoubleClick(QuoteTreeItem context)
        {
            QuoteTreeSelectionChangedEventArgs e = new QuoteTreeSelectionChangedEventArgs(ItemDoubleClickEvent,
                context);

            RaiseEvent(e);
        }
        #endregion

        #region Watermark依赖属性
        /// <summary>
        /// Watermark 依赖属性
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(QuaberixQuoteTree),
            new PropertyMetadata("输入指标名拼音搜索"));

        /// <summary>
        /// 搜索框水印
        /// </summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
        #endregion

        #region SelectedItems依赖属性
        /// <summary>
        /// SelectedItems 依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems",
          typeof(IList), typeof(QuaberixQuoteTree));

        /// <summary>
        /// 选中项
        /// </summary>
        public IList SelectedItems
        {
            // The constructor sets this to a List of QuoteTreeItem; the search command adds to it,
            // and nothing shown here removes entries or clears it when a loader rebuilds the tree.
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }
        #endregion

        #region EnableMultiSelect依赖属性
        /// <summary>
        /// EnableMultiSelect 依赖属性
        /// </summary>
        public static readonly DependencyProperty EnableMultiSelectProperty = DependencyProperty.Register("EnableMultiSelect",
          typeof(bool), typeof(QuaberixQuoteTree));

        /// <summary>
        /// 是否启用多选
        /// </summary>
        public bool EnableMultiSelect
        {
            get { return (bool)GetValue(EnableMultiSelectProperty); }
            set { SetValue(EnableMultiSelectProperty, value); }
        }
        #endregion

        #region IsExpandAll依赖属性
        /// <summary>
        /// IsExpandAll 依赖属性
        /// </summary>
        public static readonly DependencyProperty IsExpandAllProperty = DependencyProperty.Register("IsExpandAll",
          typeof(bool), typeof(QuaberixQuoteTree), new PropertyMetadata(true));

        /// <summary>
        /// 是否默认展开全部结点
        /// </summary>
        public bool IsExpandAll
        {
            get { return (bool)GetValue(IsExpandAllProperty); }
            set { SetValue(IsExpandAllProperty, value); }
        }
        #endregion       

        #region 属性

        /// <summary>
        /// 树形结构数据
        /// </summary>

        public ObservableCollection<QuoteTreeItem> MarketSource
        {
            // Stored through the base class's expression-keyed GetValue/SetValue; the loaders
            // replace the whole collection rather than editing it, so consumers should follow the
            // property instead of holding an old collection instance.
            get { return GetValue(() => MarketSource); }
            set { SetValue(() => MarketSource, value); }
        }


        /// <summary>
        /// 搜索数据
        /// </summary>

        public ObservableCollection<TSearchData> SearchSource
        {
            get { return GetValue(() => SearchSource); }
            set { SetValue(() => SearchSource, value); }
        }

        /// <summary>
        /// 所有数据项
        /// </summary>

        public List<QuoteTreeItem> SearchTreeItems
        {
            // Returns the live flat list itself, so callers see each later Clear and refill done
            // by the loaders.
            get
            {
                return _allTreeItems;
            }
        }
        #endregion

        #region 方法
        static QuaberixQuoteTree()
        {
            // Overriding the default style key makes WPF look up this type's own theme style,
            // whose template has to contain the tree view named treeView.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTree),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteTree)));
            // Background and border default to black, unlike the white item brushes.
            BorderBrushProperty.OverrideMetadata(typeof(QuaberixQuoteTree), new FrameworkPropertyMetadata(Brushes.Black));
            BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteTree), new FrameworkPropertyMetadata(Brushes.Black));
        }

        /// <summary>
        /// 定义类IuvQuoteTree的新实例。
        /// </summary>
        public QuaberixQuoteTree()
        {
            // Both collections start empty so SyncSelectedItem and SubItemPropertyChanged can
            // enumerate them before any loader has run.
            MarketSource = new ObservableCollection<QuoteTreeItem>();
            SearchSource = new ObservableCollection<TSearchData>();
            _allTreeItems = new List<QuoteTreeItem>();
            // A typed list sits behind the IList property, so adding anything other than a
            // QuoteTreeItem through IList.Add throws ArgumentException.
            SelectedItems = new List<QuoteTreeItem>();
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            //获取搜索父控件容器
            _treeView = VisualTreeOper.FindFirstVisualChild<HsTreeView>(this, "treeView");
            // Finding the named tree view here, once the content exists, is what enables
            // selection; a template without it fails at once with ArgumentNullException.
            if (_treeView == null)
            {
                throw new ArgumentNullException("treeView", "_treeView初始化值为空，请检查");
            }

            // Handlers are attached once; because programmatic selection sets IsSelected on
            // containers, SyncSelectedItem and the search command also lead to SelectionChanged
            // being raised.
            this._treeView.SelectedItemChanged += TreeView_SelectedItemChanged;
            this._treeView.MouseDoubleClick += _treeView_MouseDoubleClick;

            // A loader that ran before this point skipped selection because _treeView was null, so
            // the first root is selected now.
            SyncSelectedItem();
        }

        void _treeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The element under the pointer carries its bound item as DataContext; a null
            // OriginalSource, or a DataContext that is not a QuoteTreeItem, leaves item null and
            // the click is ignored.
            QuoteTreeItem item = (e?.OriginalSource as FrameworkElement)?.DataContext as QuoteTreeItem;

            if (item == null) return;

            OnItemDoubleClick(item);
        }

        /// <summary>
        /// 层级结构点击
        /// </summary>
        void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Reads the tree's SelectedItem instead of the event's new value; when the selection
            // is cleared or is not a QuoteTreeItem, no SelectionChanged is raised.
            QuoteTreeItem item = this._treeView.SelectedItem as QuoteTreeItem;
            if (item != null)
            {
                QuoteTreeSelectionChangedEventArgs eNew = new QuoteTreeSelectionChangedEventArgs(
                    QuaberixQuoteTree.SelectionChangedEvent, item);
                RaiseEvent(eNew);
            }
        }

        /// <summary>
        /// 搜索框列表跳转，搜索列表点击
        /// </summary>
        void SearchFilterSelectionChanged(object data)
        {
            // Runs through the SearchSelectionChanged command; a parameter that is not
            // TSearchData, or a call before the tree view is found, does nothing.
            TSearchData searchData = data as TSearchData;
            // Search IDs were built as Name + MarketCode (field Name + ID for columns, which
            // became the item's MarketCode), so the same concatenation finds the item; e.g. Name
            // "Alpha" with code "X1" matches ID "AlphaX1", and Find returns the first match in the
            // flat list.
            if (searchData != null && _treeView != null)
            {
                //添加选中
                QuoteTreeItem treeItem = _allTreeItems.Find(p => p.Name + p.MarketCode == searchData.ID);
                // The Contains check keeps the same item from being added to SelectedItems twice
                // when an entry is picked again.
                if (treeItem != null && !SelectedItems.Contains(treeItem))
                {
                    SelectedItems.Add(treeItem);
                }

                // Reveals and selects the item in the tree, expanding ancestors as needed; see
                // SelectTreeViewItem.
                SelectTreeViewItem(_treeView, treeItem);
            }
        }

        /// <summary>
        /// 初始化左树形菜单(行情、定制条件暂不用初始化)
        /// 行情菜单用xml  定制条件、板块等使用SDK数据进行初始化；折衷方案
        /// </summary>
        /// <param name="filePath"></param>
        public void InitMarketTree(string filePath)
        {
            List<MarketMenusList> treeMenus = new List<MarketMenusList>();
            try
            {
                // A missing file returns without touching the current tree.
                if (!File.Exists(filePath))
                {
                    return;
                }

                // Only direct Menus children of the document's root element are read.
                IEnumerable<XElement> menus = XElement.Load(filePath).Elements("Menus");

                if (menus != null && menus.Count() > 0)
                {
                    foreach (XElement curElement in menus)
                    {
                        MarketMenusList menu = new MarketMenusList();
                        // ID, Name, ParentName and InitSubItemsBySdk are read through .Value
                        // directly, so a missing one throws and the catch below logs it before any
                        // tree is built; only MarketCode may be absent, in which case it becomes
                        // null.
                        menu.ID = curElement.Attribute("ID").Value;
                        menu.MenuList = new List<MarketMenuItem>();
                        MarketMenuItem data;
                        foreach (XElement curNode in curElement.Elements("MarketMenuItem"))
                        {
                            // bool.Parse accepts "true" or "false" in any letter case; any other
                            // text throws FormatException, which is logged like the other parse
                            // errors.
                            data = new MarketMenuItem()
                            {
                                MarketCode = curNode.Attribute("MarketCode")?.Value,
                                Name = curNode.Attribute("Name").Value,
                                ParentName = curNode.Attribute("ParentName").Value,
                                InitSubItemsBySdk = bool.Parse(curNode.Attribute("InitSubItemsBySdk").Value)
                            };
                            menu.MenuList.Add(data);
                        }

                        // Every Menus element is parsed, but only the first one's MenuList is
                        // handed to the list overload below.
                        treeMenus.Add(menu);
                    }
                }

                //依次加载树菜单子项
                InitMarketTree(treeMenus.FirstOrDefault().MenuList);
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a file that fails to parse leaves the
                // previously loaded tree in place.
                QuoteLogger.Logger.LogException(ex, "初始化左树形菜单遇到错误", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 初始化左树形菜单(行情、定制条件暂不用初始化)
        /// 行情菜单用xml  定制条件、板块等使用SDK / WebAPI 数据进行初始化(过渡方案)；折衷方案
        /// </summary>
        /// <param name="marketMenuItems"></param>
        public void InitMarketTree(List<MarketMenuItem> marketMenuItems)
        {
            // A null list is ignored and keeps the current tree; an empty list produces a tree
            // with no roots and an empty search list.
            if (marketMenuItems == null) return;

            // Cleared first because CreateTreeItem appends every node it places to _allTreeItems.
            _allTreeItems.Clear();

            MarketSource = CreateTreeItem(marketMenuItems);

            // Search entries come from the whole input list, including any item that
            // CreateTreeItem never placed because its parent chain does not reach a root; the ID
            // Name + MarketCode matches the key the search command uses.
            SearchSource = new ObservableCollection<TSearchData>(marketMenuItems.Select(s => new TSearchData()
            {
                ID = s.Name + s.MarketCode,
                Name = s.Name,
                PinYinSpelling = PinYin.GetFirstPinyin(s.Name)
            }));

            SyncSelectedItem();
        }

        /// <summary>
        /// 初始化列表项菜单(暂时仅支持字段，对于字段映射类目)
        /// </summary>
        /// <param name="columns"></param>
        public void InitColumnsTree(List<QuoteBoardField> columns)
        {
            if (columns == null) return;

            _allTreeItems.Clear();

            // Builds a two-level tree with one node per Category, each holding one child per
            // field; e.g. three fields in two categories give two roots, with two children and one
            // child.
            List<QuoteTreeItem> items = new List<QuoteTreeItem>();

            //按大类进行分组
            var groups = columns.GroupBy(p => p.Category);
            // Category nodes use the enum member's name as MarketCode and its description as Name.
            foreach (var group in groups)
            {
                //生成所有目录
                QuoteTreeItem treeItem = new QuoteTreeItem()
                {
                    MarketCode = group.Key.ToString(),//以枚举值为市场代码
                    Name = group.Key.EnumToDesc()
                };

                foreach (var curItem in group)
                {
                    QuoteTreeItem subItem = new QuoteTreeItem()
                    {
                        MarketCode = curItem.ID,
                        Name = curItem.Name,
                    };

                    // Only field nodes are watched, so hiding a field disables its search entry;
                    // category nodes have none.
                    subItem.PropertyChanged += SubItemPropertyChanged;

                    treeItem.Children.Add(subItem);
                    // Only field nodes enter _allTreeItems, and only fields get search entries, so
                    // category nodes cannot be reached by search.
                    _allTreeItems.Add(subItem);//定制条件也存储所有的列表项

                }
                items.Add(treeItem);
            }

            // Roots appear in the order each category first occurs in columns, since GroupBy keeps
            // first-appearance order.
            MarketSource = new ObservableCollection<QuoteTreeItem>(items);

            //搜索目录
            SearchSource = new ObservableCollection<TSearchData>(columns.Select
                (s => new TSearchData()
                {
                    ID = s.Name + s.ID,
                    Name = s.Name,
                    PinYinSpelling = PinYin.GetFirstPinyin(s.Name)
                }));

            SyncSelectedItem();
        }

        /// <summary>
        /// 列表项可见性属性
        /// </summary>
        void SubItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to Visibility changes; the matching search entry is found by the same
            // Name + MarketCode key and enabled exactly when the item is Visible, so Collapsed and
            // Hidden both disable it.
            if (e.PropertyName == "Visibility")
            {
                QuoteTreeItem item = sender as QuoteTreeItem;
                if (item != null)
                {
                    //同步选中属性
                    TSearchData searchItem = SearchSource.FirstOrDefault(a => a.ID == item.Name + item.MarketCode);
                    if (searchItem != null)
                    {
                        searchItem.IsEnable = item.Visibility == Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// 打开面板时，同步选中项
        /// </summary>
        void SyncSelectedItem()
        {
            //默认选中第一项
            QuoteTreeItem selectedItem = MarketSource.FirstOrDefault();
            // Picks the first root only; with no tree view yet, or an empty MarketSource, nothing
            // is selected.
            if (selectedItem != null && _treeView != null)
            {
                SelectTreeViewItem(_treeView, selectedItem);
            }
        }

        /// <summary>
        /// 按照顺序，创建树形结构
        /// </summary>
        /// <param name="marketList"></param>
        /// <returns></returns>
        private ObservableCollection<QuoteTreeItem> CreateTreeItem(List<MarketMenuItem> marketList,
            ObservableCollection<QuoteTreeItem> children = null,
            IEnumerable<IGrouping<string, MarketMenuItem>> table = null,
            QuoteTreeItem treeItem = null, string parentName = "")
        {
            // children collects the roots and is what the top-level call returns; nested calls
            // receive it but add their nodes to the parent's Children instead.
            if (children == null)
            {
                children = new ObservableCollection<QuoteTreeItem>();
            }

            //第一次
            if (string.IsNullOrEmpty(parentName))
            {
                //按父类分组
                table = marketList.GroupBy(p => p.ParentName);
                // Top-level call: items are grouped by ParentName, and the first group keyed null
                // or empty supplies the roots. E.g. A (parent ""), B (parent A), C (parent B): A
                // becomes a root, B goes under A, and C under B.
                var group = table.FirstOrDefault(p => string.IsNullOrEmpty(p.Key));
                if (group != null)
                {
                    foreach (var item in group)
                    {
                        var tItem = new QuoteTreeItem();
                        tItem.Name = item.Name;
                        tItem.MarketCode = item.MarketCode;

                        // Recurses only when some item names this one as its parent, passing the
                        // new node as treeItem and its name as parentName, which sends the nested
                        // call to the else branch.
                        if (table.FirstOrDefault(p => p.Key == item.Name) != null)
                        {
                            CreateTreeItem(marketList, children, table, tItem, item.Name);

                        }
                        // Each node is added to _allTreeItems after its subtree is built, so for
                        // A, B, C above the flat list reads C, B, A; root nodes get no ParentItem.
                        _allTreeItems.Add(tItem);
                        children.Add(tItem);

                    }
                }

            }
            else //迭代生成
            {
                //查找是否有子列表
                var group = table.FirstOrDefault(p => p.Key == parentName);
                // Nested call: every item whose ParentName equals parentName becomes a child of
                // treeItem, with ParentItem pointing back to it.
                if (group != null && treeItem != null)
                {
                    foreach (var item in group)
                    {
                        var tItem = new QuoteTreeItem();
                        tItem.Name = item.Name;
                        tItem.MarketCode = item.MarketCode;
                        tItem.ParentItem = treeItem;

                        // The name check stops a child named like its parent from re-entering the
                        // same group without end; such a child is still added, but no children are
                        // built beneath it.
                        if (table.FirstOrDefault(p => p.Key == item.Name) != null
                            && item.Name != parentName)
                        {
                            CreateTreeItem(marketList, children, table, tItem, item.Name);

                        }

                        _allTreeItems.Add(tItem);
                        treeItem.Children.Add(tItem);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// 搜索列表框，按照右侧树形结构进行选中
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="itemToSelect"></param>
        /// <returns></returns>
        private bool SelectTreeViewItem(ItemsControl treeView, object itemToSelect)
        {
            // First pass checks only this level's realized containers, comparing by reference with
            // the target; a match is selected, scrolled into view and focused.
            foreach (var item in treeView.Items)
            {
                var container = treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (item == itemToSelect && container != null)
                {
                    container.IsSelected = true;
                    container.BringIntoView();
                    container.Focus();
                    return true;
                }
            }

            // Second pass descends: each container with children is expanded so that its child
            // containers can be generated, and the search continues inside it.
            foreach (var item in treeView.Items)
            {
                var currentContainer = treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (currentContainer != null && currentContainer.Items.Count > 0)
                {
                    bool prevIsExpanded = currentContainer.IsExpanded;
                    currentContainer.IsExpanded = true;

                    // Children not generated yet cannot be searched now. A handler retries once
                    // generation completes and collapses the branch if the target is not there,
                    // while this loop moves on without waiting, so the branch counts as not found
                    // for this call.
                    if (currentContainer.ItemContainerGenerator.Status !=
                        System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        EventHandler eh = null;

                        eh = delegate
                        {
                            if (currentContainer.ItemContainerGenerator.Status ==
                                System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                            {
                                if (!SelectTreeViewItem(currentContainer, itemToSelect))
                                {
                                    currentContainer.IsExpanded = false;
                                }

                                // Removed only once the ContainersGenerated status arrives, so
                                // intermediate status changes leave the handler subscribed for the
                                // later retry.
                                currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                            }
                        };

                        currentContainer.ItemContainerGenerator.StatusChanged += eh;

                    }
                    else //Containers were already generated so we can loop through it items.
                    {
                        // A miss restores the branch's previous expansion so the search does not
                        // leave visited branches open; a hit returns at once, with the path to the
                        // item left expanded.
                        if (!SelectTreeViewItem(currentContainer, itemToSelect))
                        {
                            currentContainer.IsExpanded = prevIsExpanded;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }


            }

            // False means the item was not found among the realized containers; a deferred retry
            // may still select it later.
            return false;
        }

        public void Dispose()
        { }
        #endregion
    }
}
