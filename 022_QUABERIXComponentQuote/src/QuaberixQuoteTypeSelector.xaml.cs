/*
 * Shows a row of quote-type tabs bound to ItemsSource, whose last entry is a "more" item that
 * gathers tabs which do not fit. Width changes flow from SizeChanged into AutoConvertSize, which
 * moves trailing tabs into or out of the "more" item's Children through Collapse, stores the
 * estimated row width in mNewItemMaxWidt and raises SelectorWidthChanged through
 * NotifyWidthChanged. SetItemsSource fills the list, appends the "more" entry, binds the menu,
 * fits to the current width and restores or defaults the selection. Clicks in the row or the
 * "more" menu reach InvokeSelectedItemType, which records SelectedItem, raises the bubbling
 * SelectionChanged event and closes the popup saved by popup_Opened. Two dependency properties
 * hide the trend/minute or tick entries and reselect the first visible tab when the selection is
 * affected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using HSUCF.WPF.Core.Dock.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteTypeSelector.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteTypeSelector : UserControl
    {
        /// <summary>
        /// ItemsSource and the "more" entry are created here, so a size change or a SetItemsSource
        /// call can use them later; the "more" entry starts with IsDetail true, which marks it as
        /// holding no moved tabs.
        /// </summary>
        public QuaberixQuoteTypeSelector()
        {
            this.ItemsSource = new ObservableCollection<ItemType>();
            //初始化“更多”菜单
            this.cm_itemTypeMore = new ItemType
                {
                    Name = "更多",
                    IsDetail = true,
                    Key = SelectorName_More
                };
            InitializeComponent();

            // Every width change of the control goes through this handler, which decides between
            // shrinking and growing the row.
            this.SizeChanged += new SizeChangedEventHandler(QuaberixQuoteTypeSelector_SizeChanged);
        }

        /// <summary>
        /// Runs once for the type, so the handler is attached to MenuItems anywhere in the process;
        /// OnMenuItemMouseEnter has to find out which selector, if any, owns the item.
        /// </summary>
        static QuaberixQuoteTypeSelector()
        {
            //MouseEnter
            EventManager.RegisterClassHandler(
                typeof(MenuItem),
                MouseEnterEvent,
                new RoutedEventHandler(OnMenuItemMouseEnter));
        }

        /// <summary>
        /// When the sender is not a DependencyObject or has no selector among its logical
        /// ancestors, the null-conditional chain ends and nothing happens.
        /// </summary>
        private static void OnMenuItemMouseEnter(object sender, RoutedEventArgs e)
        {
            (sender as DependencyObject)?.FindLogicalAncestor<QuaberixQuoteTypeSelector>()?.MenuItem_MouseEnter(sender, e);
        }

        void MenuItem_MouseEnter(object sender, RoutedEventArgs e)
        {
            var menuIt = sender as MenuItem;
            if (menuIt != null)
            {
                var menu1 = menuIt.FindLogicalAncestor<Menu>();
                // Items whose Menu ancestor found here is some other menu are left unhandled and
                // keep their normal hover behaviour.
                if (menu1 == this.menuSelector)
                {
                    // This handles mouse-enter only for menu items belonging to this selector,
                    // which stops hovering from opening submenus. The class handler is registered
                    // once for all MenuItems and forwards to the owning selector.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Estimated width of all tabs passed to SetItemsSource, not counting the "more" entry;
        /// shrinking starts only once the control is narrower than this.
        /// </summary>
        private double mOldItemMaxWidt;
        /// <summary>
        /// Estimated width of the row after the last adjustment; growing starts only once the
        /// control is wider than this.
        /// </summary>
        private double mNewItemMaxWidt;
        /// <summary>
        /// The argument passed on is negative for a deficit and positive for a surplus. Example:
        /// five tabs at the default 48 give mOldItemMaxWidt 240; narrowing the control to 200 calls
        /// AutoConvertSize(-40).
        /// </summary>
        private void QuaberixQuoteTypeSelector_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                if (e.NewSize.Width < e.PreviousSize.Width)
                {
                    // Shrinking is tested against the full total from SetItemsSource, so narrowing
                    // while still wider than that total changes nothing.
                    if (this.ActualWidth < this.mOldItemMaxWidt)
                    {
                        this.AutoConvertSize(this.ActualWidth - this.mOldItemMaxWidt);
                    }
                }
                else if (e.NewSize.Width > e.PreviousSize.Width)
                {
                    if (this.ActualWidth > this.mNewItemMaxWidt)
                    {
                        this.AutoConvertSize(this.ActualWidth - this.mNewItemMaxWidt);
                    }
                }
            }
        }

        /// <summary>
        /// 自适应收缩或扩展
        /// </summary>
        /// <param name="width">大于0收缩，小于0说明扩展</param>
        private void AutoConvertSize(double width)
        {
            // A negative width is the number of pixels that must be freed by moving tabs into the
            // "more" menu.
            if (width < 0)
            {
                // IsDetail true means the "more" menu is still empty, so this is the first
                // collapse.
                if (this.cm_itemTypeMore.IsDetail)
                {
                    double newItemWidth;
                    while (width < 0)
                    {
                        // The loop only ends once the freed width covers the deficit or no
                        // non-"more" item is left; with nothing left to move it returns
                        // early and raises no width notification.
                        var items = this.ItemsSource.LastOrDefault(p => p.Key != SelectorName_More);
                        if (items == null) return;
                        // Collapse(true) moves the last non-"more" entry, which may be hidden, to
                        // the front of the "more" menu's children; it is the one taken above.
                        this.Collapse(true);
                        // On the first pass IsDetail is still true, so the entry that opens the
                        // "more" menu adds no width to the credit; from the second pass on, each
                        // moved visible entry adds its width.
                        if (items != null && this.cm_itemTypeMore.IsDetail == false && items.IsHidden == false)
                        {
                            // Example with ItemWidth 48 and a deficit of -40: the first pass moves
                            // the last tab and earns nothing; the second pass moves another
                            // visible tab, giving -40 + 48 = 8, and the loop stops, so two tabs
                            // end up in "more".
                            width += this.GetItemWidth(items);
                        }
                        // From here on the "more" entry counts as populated, so DetailIsVisible
                        // reports true.
                        this.cm_itemTypeMore.IsDetail = false;
                    }
                    //计算新的托盘宽度
                    newItemWidth = 0;
                    // Every remaining row entry is added, including the "more" entry, which now
                    // has children and so counts SpacingWidth (54).
                    foreach (var item in this.ItemsSource)
                    {
                        newItemWidth += GetItemWidth(item);
                    }
                    // The width of the first moved tab is added on top of the row total.
                    newItemWidth += this.GetItemWidth(this.cm_itemTypeMore.Children.FirstOrDefault());
                    // The growth threshold checked by the SizeChanged handler is replaced by this
                    // estimate.
                    this.mNewItemMaxWidt = newItemWidth;
                }
                else
                {
                    // The "more" menu already has children, so their combined width minus one
                    // SpacingWidth is credited against the deficit before any tab moves.
                    double oldMoreWidth = 0;
                    foreach (var item in this.cm_itemTypeMore.Children)
                    {
                        oldMoreWidth += GetItemWidth(item);
                    }
                    oldMoreWidth = oldMoreWidth - SpacingWidth;
                    // Example: three moved tabs at 48 give 144 - 54 = 90, so a deficit of -40
                    // becomes 50 and no further tab is moved; only deficits larger than this
                    // credit move more tabs.
                    width += oldMoreWidth;

                    while (width < 0)
                    {
                        var items = this.ItemsSource.LastOrDefault(p => p.Key != SelectorName_More);
                        if (items == null) return;
                        this.Collapse(true);
                        // Hidden tabs still move into "more" but free no width, so the loop keeps
                        // going until visible tabs cover the deficit.
                        if (items.IsHidden == false)
                            width += this.GetItemWidth(items);
                    }
                    //计算新的宽度
                    double newItemWidth = 0;
                    // Same estimate as in the first branch: row entries plus the first moved tab.
                    foreach (var item in this.ItemsSource)
                    {
                        newItemWidth += GetItemWidth(item);
                    }
                    newItemWidth += this.GetItemWidth(this.cm_itemTypeMore.Children.FirstOrDefault());
                    this.mNewItemMaxWidt = newItemWidth;
                }
            }
            else if (width > 0)
            {
                // Growth only acts while the "more" menu holds tabs; otherwise nothing can be
                // restored and only the width notification below is raised.
                if (this.cm_itemTypeMore.IsDetail == false)
                {
                    double result = 0;
                    int index;
                    // The first child is measured, and Collapse(false) returns that first child
                    // to the tab list. The loop stops before the child whose width would make
                    // the restored width exceed the surplus.
                    for (index = this.cm_itemTypeMore.Children.Count - 1; index >= 0; index--)
                    {
                        // Example with a surplus of 100 and ItemWidth 48: the running total goes
                        // 48 (restore), 96 (restore), 144 (break), so two tabs come back. The loop
                        // runs at most as many times as there were children when it started.
                        result += this.GetItemWidth(this.cm_itemTypeMore.Children[0]);
                        if ((width - result) < 0)
                            break;
                        this.Collapse(false);
                    }
                    // A single remaining child is returned to the row whatever surplus is left,
                    // the "more" entry is marked empty and the method returns without recomputing
                    // mNewItemMaxWidt.
                    if (this.cm_itemTypeMore.Children.Count == 1)
                    {
                        this.cm_itemTypeMore.IsDetail = true;
                        this.Collapse(false);
                        this.NotifyWidthChanged();
                        return;
                    }
                    // Every child came back inside the loop, so the "more" entry is only marked
                    // empty.
                    if (this.cm_itemTypeMore.Children.Count == 0)
                    {
                        this.cm_itemTypeMore.IsDetail = true;
                        this.NotifyWidthChanged();
                        return;
                    }

                    //计算新的托盘宽度
                    double newItemWidth = 0;
                    foreach (var item in this.ItemsSource)
                    {
                        newItemWidth += GetItemWidth(item);
                    }
                    newItemWidth += this.GetItemWidth(this.cm_itemTypeMore.Children.FirstOrDefault());
                    this.mNewItemMaxWidt = newItemWidth;
                }
            }
            // Reached after both branches and also when width is exactly zero.
            this.NotifyWidthChanged();
        }

        /// <summary>
        /// 通知选项卡宽度改变
        /// </summary>
        private void NotifyWidthChanged()
        {
            // Only entries that are neither IsDetail nor hidden count, so an empty "more" entry
            // adds nothing; each counted tab adds one extra pixel. Example: four visible 48-wide
            // tabs give 4 × 49 = 196.
            double width = 0;
            foreach (var item in this.ItemsSource)
            {
                if (!item.IsDetail && !item.IsHidden)
                {
                    width += GetItemWidth(item);
                    width++;
                }
            }
            // SelectorWidthChangedEvent is registered as Direct, so only handlers attached to this
            // control receive it.
            var args = new QuaberixQuoteTypeWidthChangedEventArgs(width, QuaberixQuoteTypeSelector.SelectorWidthChangedEvent);
            this.RaiseEvent(args);
            // Any width notification also closes the remembered popup.
            this.Notify();
        }

        /// <summary>
        /// 函数式： 收缩更多菜单
        /// </summary>
        /// <param name="isIn">true代表进入更多菜单</param>
        private void Collapse(bool isIn)
        {
            // Moving in takes the last row tab other than "more" and puts it at the front of
            // Children, so the tab moved most recently always comes back first.
            if (isIn)
            {
                var items = this.ItemsSource.LastOrDefault(p => p.Key != SelectorName_More);
                if (items != null)
                {
                    items.ParentItemType = this.cm_itemTypeMore;
                    this.cm_itemTypeMore.Children.Insert(0, items);
                    this.ItemsSource.Remove(items);
                    // When the moved tab was selected, the "more" entry takes over its name and
                    // selected state, so the choice stays visible in the row.
                    if (items.IsSelected == true)
                    {
                        this.SetMoreMenu(this.cm_itemTypeMore, items.Name);
                    }
                }
            }
            else
            {
                // Moving out takes the first child, which is the tab that went in last.
                var items = this.cm_itemTypeMore.Children.FirstOrDefault();
                if (items != null)
                {
                    items.ParentItemType = null;
                    // Bringing back the selected tab resets the "more" entry to its own name and
                    // clears its selection, since the tab itself shows the choice again.
                    if (items.IsSelected == true)
                    {
                        this.cm_itemTypeMore.IsSelected = false;
                        this.cm_itemTypeMore.Name = SelectorName_More;
                    }
                    this.cm_itemTypeMore.Children.Remove(items);
                    // Inserting at Count - 1 relies on the "more" entry being the last element, so
                    // restored tabs land just before it.
                    this.ItemsSource.Insert(this.ItemsSource.Count - 1, items);
                }
            }
        }

        /// <summary>
        /// Widths are fixed estimates rather than measured sizes: any entry with children,
        /// including a populated "more" entry, counts 54, and every other entry counts ItemWidth.
        /// </summary>
        private double GetItemWidth(ItemType it)
        {
            if (it.Children.Count > 0)
            {
                return (double)SpacingWidth;
            }
            else
            {
                return this.ItemWidth;
            }
        }

        public void SetItemsSource(List<ItemType> itemTypes)
        {
            // A null list is ignored and the current tabs stay as they are.
            if (itemTypes == null) return;
            this.ItemsSource.Clear();
            // The total is built only from the given items; the "more" entry is appended after the
            // loop and is not part of it.
            this.mOldItemMaxWidt = 0;
            foreach (ItemType item in itemTypes)
            {
                this.mOldItemMaxWidt += this.GetItemWidth(item);
                FromParentToItemAddRelation(item);
                this.ItemsSource.Add(item);
            }
            // Tabs moved into "more" from an earlier list are dropped, and the "more" entry starts
            // out empty again.
            this.cm_itemTypeMore.Children.Clear();
            this.cm_itemTypeMore.IsDetail = true;
            this.ItemsSource.Add(this.cm_itemTypeMore);
            //绑定选项卡列表
            this.menuSelector.ItemsSource = this.ItemsSource;
            // Fitting to the width happens here only when the control already has a width; at
            // width 0 it is skipped.
            if (this.ActualWidth > 0)
            {
                this.AutoConvertSize(this.ActualWidth - this.mOldItemMaxWidt);
            }
            

            //还原上一次选择
            if (this.SelectedItem != null && this.IsSaveLastSelection && SetSelectItem(this.ItemsSource, this.SelectedItem.Name) != null)
            {
                this.SetSelectItemByName(this.SelectedItem.Name);
            }
            else if (this.IsDefaultSelectFirst)
            {
                // The "more" entry was just appended, so FirstOrDefault finds an item even for an
                // empty input list; in that case the "more" entry itself is selected.
                this.ItemsSource.FirstOrDefault().IsSelected = true;
            }
            this.NotifyWidthChanged();
        }

        #region 事件及属性

        #region 依赖属性

        /// <summary>
        /// Marked obsolete with error true, so any code that uses this field or ItemMaxWidth fails
        /// to compile.
        /// </summary>
        [Obsolete("此属性已过时，请使用ItemMaxWidthProperty属性。", true)]
        /// <summary>
        /// 选项卡最宽值
        /// </summary>
        public static readonly DependencyProperty ItemMaxWidthProperty =
            DependencyProperty.Register(
                "ItemMaxWidth", 
                typeof(double), 
                typeof(QuaberixQuoteTypeSelector),
                new PropertyMetadata((double)80));

        /// <summary>
        /// 菜单项高度
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register(
                "ItemHeight", 
                typeof(double), 
                typeof(QuaberixQuoteTypeSelector),
                new PropertyMetadata((double)26));

        /// <summary>
        /// 菜单项宽度
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register(
                "ItemWidth", 
                typeof(double), 
                typeof(QuaberixQuoteTypeSelector),
                new PropertyMetadata((double)48));

        /// <summary>
        /// 路由事件定义: 用于通知选项卡菜单项被选择（触发前事件）
        /// 选择分为两种，一种是直接通过鼠标就点击展示出来的表述SelectorItemType, 另一种是更多菜单中的表述MenuItem
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(QuaberixQuoteTypeSelectorEventHandler), typeof(QuaberixQuoteTypeSelector));

        /// <summary>
        /// 是否默认选中第一项
        /// </summary>
        public static readonly DependencyProperty IsDefaultSelectFirstProperty =
            DependencyProperty.Register("IsDefaultSelectFirst", typeof(Boolean), typeof(QuaberixQuoteTypeSelector),
            new PropertyMetadata(true));

        /// <summary>
        /// 是否保存上一次选择项
        /// </summary>
        public static readonly DependencyProperty IsSaveLastSelectionProperty =
            DependencyProperty.Register("IsSaveLastSelection", typeof(Boolean), typeof(QuaberixQuoteTypeSelector),
            new PropertyMetadata(true));
        #region 隐藏属性
        /// <summary>
        /// 是否隐藏走势和分时
        /// </summary>
        public static readonly DependencyProperty IsHiddenTrendAndMiniteTypeProperty =
            DependencyProperty.Register("IsHiddenTrendAndMiniteType", typeof(Boolean), typeof(QuaberixQuoteTypeSelector),
            new PropertyMetadata(false, OnHiddenTrendAndMiniteTypePropertyChanged));


        /// <summary>
        /// Matching top-level tabs are hidden or shown, and tabs inside "more" are changed only
        /// while that menu is populated.
        /// </summary>
        private static void OnHiddenTrendAndMiniteTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var type = d as QuaberixQuoteTypeSelector;

            foreach (ItemType it in type.ItemsSource)
            {
                if (TypeSelectorHelper.trendAndMiniteType.Contains(it.Name))
                {
                    it.IsHidden = (bool)e.NewValue;
                }
            }
            if (type.DetailIsVisible)
            {
                foreach (ItemType it in type.cm_itemTypeMore.Children)
                {
                    if (TypeSelectorHelper.trendAndMiniteType.Contains(it.Name))
                    {
                        it.IsHidden = (bool)e.NewValue;
                    }
                }
            }
            type.NotifyWidthChanged();

            // Runs when nothing is selected or the selection is one of the affected names, whether
            // they are being hidden or shown again.
            if (type.SelectedItem == null || TypeSelectorHelper.trendAndMiniteType.Contains(type.SelectedItem.Name))
            {
                // The copy keeps only the name of the previous choice.
                ItemType value = type.SelectedItem != null ? new ItemType { Name = type.SelectedItem.Name } : null;
                // Selecting the first visible tab raises SelectionChanged and may replace
                // SelectedItem; the next line puts the remembered name back so it can be restored
                // later.
                type.SetSelectItemByName(type.ItemsSource.FirstOrDefault(p => p.IsHidden == false)?.Name);
                type.SelectedItem = value;
            }
        }
        #endregion
        #region 隐藏逐笔类型
        /// <summary>
        /// 是否隐藏逐笔类型
        /// </summary>
        public static readonly DependencyProperty HiddenTickTypeProperty =
            DependencyProperty.Register("HiddenTickType", typeof(Boolean), typeof(QuaberixQuoteTypeSelector),
            new PropertyMetadata(false, OnHiddenTickTypePropertyChanged));

        /// <summary>
        /// Works like the trend/minute handler but matches the single tick name.
        /// </summary>
        private static void OnHiddenTickTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var type = d as QuaberixQuoteTypeSelector;

            foreach (ItemType it in type.ItemsSource)
            {
                if (TypeSelectorHelper.tickType == it.Name)
                {
                    it.IsHidden = (bool)e.NewValue;
                }
            }
            if (type.DetailIsVisible)
            {
                foreach (ItemType it in type.cm_itemTypeMore.Children)
                {
                    if (TypeSelectorHelper.tickType == it.Name)
                    {
                        it.IsHidden = (bool)e.NewValue;
                    }
                }
            }
            type.NotifyWidthChanged();

            if (type.SelectedItem == null || TypeSelectorHelper.tickType == type.SelectedItem.Name)
            {
                ItemType value = type.SelectedItem != null ? new ItemType { Name = type.SelectedItem.Name } : null;
                type.SetSelectItemByName(type.ItemsSource.FirstOrDefault(p => p.IsHidden == false)?.Name);
                type.SelectedItem = value;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// 布局是否可见
        /// </summary>
        public bool DetailIsVisible
        {
            // True once at least one tab has been moved into the "more" menu.
            get { return !this.cm_itemTypeMore.IsDetail; }
        }

        public event QuaberixQuoteTypeSelectorEventHandler SelectionChanged
        {
            add => this.AddHandler(QuaberixQuoteTypeSelector.SelectionChangedEvent, value);
            remove => this.RemoveHandler(QuaberixQuoteTypeSelector.SelectionChangedEvent, value);
        }

        /// <summary>
        /// 路由事件定义: 用于通知选项卡宽度被改变
        /// </summary>
        public static readonly RoutedEvent SelectorWidthChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectorWidthChanged", RoutingStrategy.Direct, typeof(QuaberixQuoteTypeWidthChangedEventHandler), typeof(QuaberixQuoteTypeSelector));

        public event QuaberixQuoteTypeWidthChangedEventHandler SelectorWidthChanged
        {
            add => this.AddHandler(QuaberixQuoteTypeSelector.SelectorWidthChangedEvent, value);
            remove => this.RemoveHandler(QuaberixQuoteTypeSelector.SelectorWidthChangedEvent, value);
        }
        #endregion

        /// <summary>
        /// The shared "more" entry; it stays the last element of ItemsSource and its Children hold
        /// the moved tabs in reverse order of moving.
        /// </summary>
        private ItemType cm_itemTypeMore;
        private const double SpacingWidth = 54;
        private static readonly string SelectorName_More = "更多";
        /// <summary>
        /// The popup that opened last, kept so that Notify can close it.
        /// </summary>
        private Popup _popup;

        /// <summary>
        /// Public collection that SetItemsSource binds to menuSelector; entries inserted or removed
        /// here change the visible row directly.
        /// </summary>
        public ObservableCollection<ItemType> ItemsSource;

        #region 属性
        [Obsolete("此属性已过时，请使用ItemWidth属性。", true)]
        public double ItemMaxWidth
        {
            get { return (double)GetValue(ItemMaxWidthProperty); }
            set { SetValue(ItemMaxWidthProperty, value); }
        }
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }
        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }
        /// <summary>
        /// SelectionChangedEvent被触发时的参数
        /// </summary>
        public ItemType SelectedItem { get; set; }

        /// <summary>
        /// 是否默认选中第一项
        /// </summary>
        public bool IsDefaultSelectFirst
        {
            get { return (bool)GetValue(IsDefaultSelectFirstProperty); }
            set { SetValue(IsDefaultSelectFirstProperty, value); }
        }
        /// <summary>
        /// 是否保存上一次选择项
        /// </summary>
        public bool IsSaveLastSelection
        {
            get { return (bool)GetValue(IsSaveLastSelectionProperty); }
            set { SetValue(IsSaveLastSelectionProperty, value); }
        }
        #region 属性隐藏
        /// <summary>
        /// 是否隐藏走势类型
        /// </summary>
        public bool IsHiddenTrendAndMiniteType
        {
            get { return (bool)GetValue(IsHiddenTrendAndMiniteTypeProperty); }
            set { SetValue(IsHiddenTrendAndMiniteTypeProperty, value); }
        }

        /// <summary>
        /// 是否隐藏逐笔类型
        /// </summary>
        public bool HiddenTickType
        {
            get { return (bool)GetValue(HiddenTickTypeProperty); }
            set { SetValue(HiddenTickTypeProperty, value); }
        }
        #endregion
        #endregion
        #region 交互

        /// <summary>
        /// 显示选中项
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void ItemClick(object Sender, MouseButtonEventArgs e)
        {
            // The clicked RadioButton carries its MenuItem in Tag, and the MenuItem's DataContext
            // is the tab's ItemType.
            var rid = Sender as System.Windows.Controls.RadioButton;

            if (rid == null) return;
            var menuItem = rid.Tag as MenuItem;
            if (menuItem == null) return;
            var itemType = menuItem.DataContext as ItemType;
            if (itemType == null) return;

            // A tab without a submenu selects at once; a tab with a submenu raises selection only
            // when one of its descendants is already selected.
            if (!menuItem.HasItems)
            {//单级菜单项
                InvokeSelectedItemType(itemType);
            }
            else
            {//多级菜单 
                if (IsSelectedItemByDetail(itemType))
                {
                    InvokeSelectedItemType(itemType);
                }
            }
            Notify();

        }
        /// <summary>
        /// 递归更多菜单项 是否有选中
        /// 说明： 初始化数据后，指标内部已经递归将它的子集中第一个选中
        /// </summary>
        /// <param name="it"></param>
        /// <returns></returns>
        private bool IsSelectedItemByDetail(ItemType it)
        {
            // True when a direct child, or any deeper descendant reached through a child with
            // children, is selected.
            bool result = false;
            foreach (ItemType item in it.Children)
            {
                // The search short-circuits once a selected entry is found; otherwise later
                // siblings are inspected too.
                result = item.IsSelected || result;
                if (item.Children.Count > 0)
                {
                    result = result || IsSelectedItemByDetail(item);
                    if (result) return result;
                }
            }
            return result;
        }
        /// <summary>
        /// 解析菜单选择对象 恢复对应的技术指标
        /// </summary>
        /// <param name="it"></param>
        private void InvokeSelectedItemType(ItemType it)
        {
            // SelectedItem is replaced only when nothing is remembered yet or the remembered name
            // is a visible top-level tab; while the remembered tab is hidden or inside "more" it
            // is kept.
            if (this.SelectedItem == null || this.ItemsSource.Any(p => p.Name == this.SelectedItem.Name && p.IsHidden == false))
            {
                // A new ItemType holding only the name is stored, not the clicked item itself.
                this.SelectedItem = new ItemType { Name = it.Name };
            }
            // The event argument carries the actual item, with its children and parent link.
            var args = new QuaberixQuoteTypeSelectorEventArgs(it, QuaberixQuoteTypeSelector.SelectionChangedEvent);
            this.RaiseEvent(args);
            this.Notify();
        }
        /// <summary>
        /// 递归更多菜单 解析父子约定
        /// </summary>
        /// <param name="it"></param>
        private void FromParentToItemAddRelation(ItemType it, ItemType parentItemType = null)
        {
            // Each descendant gets its direct parent as ParentItemType; top-level items themselves
            // keep whatever parent they already had.
            if (it.Children.Count > 0)
            {
                foreach (ItemType item in it.Children)
                {
                    if (item.Children.Count > 0)
                    {
                        this.FromParentToItemAddRelation(item, item);
                    }
                    item.ParentItemType = it;
                }
            }
        }
        /// <summary>
        /// 设置菜单选中项
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void MenuItemClick(object Sender, MouseButtonEventArgs e)
        {
            // The ItemType comes from the DataContext of the clicked RadioButton inside the menu.
            ItemType itemType = (Sender as System.Windows.Controls.RadioButton).DataContext as ItemType;
            if (itemType != null)
            {
                // Only entries whose parent shows a different name react; once a parent has been
                // renamed to this child's name, clicking the same child again only closes the
                // popup.
                if (itemType.ParentItemType != null && itemType.ParentItemType.Name != itemType.Name)
                {
                    SetMoreMenu(itemType.ParentItemType, itemType.Name);
                    itemType.IsSelected = true;
                    InvokeSelectedItemType(itemType);
                }
                Notify();
            }
        }
        /// <summary>
        /// 设置更多菜单选中项
        /// </summary>
        /// <param name="it"></param>
        /// <param name="Name"></param>
        private void SetMoreMenu(ItemType it, string Name)
        {
            // Each ancestor up the ParentItemType chain is renamed to the chosen name and
            // selected; for tabs moved into "more" the chain ends at the "more" entry, whose
            // parent is null.
            it.Name = Name;
            it.IsSelected = true;
            if(it.ParentItemType != null)
            {
                SetMoreMenu(it.ParentItemType, Name);
            }
        }
        /// <summary>
        /// 通知元素收缩
        /// </summary>
        private void Notify()
        {
            // Only the popup saved by popup_Opened is closed; before any popup has opened this
            // does nothing.
            if (_popup != null)
            {
                _popup.IsOpen = false;
            }
        }
        /// <summary>
        /// 保存当前弹出窗体引用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popup_Opened(object sender, EventArgs e)
        {
            // The opened popup is remembered, and it is closed at once when menuSelector has no
            // mouse capture.
            this._popup = sender as Popup;
            //菜单未捕获鼠标时，关闭popup
            if (!menuSelector.IsMouseCaptured)
            {
                this._popup.IsOpen = false;
            }
        }
        /// <summary>
        /// 根据名称设置选中项。
        /// </summary>
        /// <param name="name">选项名称。</param>
        public void SetSelectItemByName(string name)
        {
            // A top-level match is tried first; only that path clears IsSelected on the other
            // top-level tabs.
            ItemType selectedItem = (from p in this.ItemsSource
                    where p.Name == name
                    select p).FirstOrDefault();
            if (selectedItem != null)
            {
                foreach (var item in this.ItemsSource)
                {
                    item.IsSelected = false;
                }
                selectedItem.IsSelected = true;
                this.InvokeSelectedItemType(selectedItem);
                return;
            }
            // Otherwise a nested entry is looked up, and it and its ancestors are renamed and
            // selected through SetMoreMenu.
            ItemType menuSelectedItem = SetSelectItem(this.ItemsSource, name);
            if (menuSelectedItem != null)
            {
                this.SetMoreMenu(menuSelectedItem, name);
                this.InvokeSelectedItemType(menuSelectedItem);
            }
        }


        /// <summary>
        /// Searches depth-first in order and returns the first entry whose Name matches, or null;
        /// it does not change any selection itself.
        /// </summary>
        private ItemType SetSelectItem(ObservableCollection<ItemType> _Items, string Name)
        {
            ItemType selectedItem = null;
            foreach (var item in _Items)
            {
                if (item.Name == Name)
                {
                    selectedItem = item;
                    break;
                }
                else
                {
                    if (item.Children.Count > 0)
                    {
                        selectedItem = SetSelectItem(item.Children, Name);
                        if (selectedItem != null)
                        {
                            break;
                        }
                    }
                }
            }
            return selectedItem;
        }
        #endregion
    }
}
