/*
 * A WPF search box with a drop-down result list. Typing opens a popup and filters results, either
 * through an async search delegate supplied from outside or locally over ItemsSource, where
 * matches can be scored by name, pinyin, code and market before sorting. Arrow keys move the list
 * selection. Enter or a click on an item re-raises the choice as this control's bubbling
 * SelectionChanged event and writes the chosen name back without starting a new search. The popup
 * open and close handlers share CanRunTextBoxFocusOnFirst to decide whether the list selection is
 * reset, and mouse capture closes the popup on outside clicks.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixAutoSearch.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixAutoSearch : UserControl, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 变量
        /// <summary>
        /// 控件内部是否执行最开始文本框的焦点操作
        /// </summary>
        private bool CanRunTextBoxFocusOnFirst = true;
        /// <summary>
        /// 由外部设置的搜索方法
        /// </summary>
        private ExternalSearchFunc externalSearchFunc = null;
        /// <summary>
        /// Belongs to the latest external search; each keystroke cancels and replaces it, so
        /// results from older, slower searches are dropped when they arrive.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region 属性
        /// <summary>
        /// 控件关闭后是否清理文本框文本
        /// </summary>
        public bool AutoClearTextAfterPopupClosed
        {
            get { return (bool)GetValue(AutoClearTextAfterPopupClosedProperty); }
            set { SetValue(AutoClearTextAfterPopupClosedProperty, value); }
        }

        /// <summary>
        /// 选中的索引
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        //使用ID搜索
        public bool UseIDSearch
        {
            get { return (bool)GetValue(UseIDSearchProperty); }
            set { SetValue(UseIDSearchProperty, value); }
        }

        /// <summary>
        /// 是否使用键盘精灵的排序规则
        /// </summary>
        public bool UseKeyboardWizardSortRule
        {
            get { return (bool)GetValue(UseKeyboardWizardSortRuleProperty); }
            set { SetValue(UseKeyboardWizardSortRuleProperty, value); }
        }

        /// <summary>
        /// 水印值
        /// </summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// 选中的项
        /// </summary>
        public TSearchData SelectedItem
        {
            get { return (TSearchData)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Source list for the local search paths; it is read only when no external search function
        /// is set, and must be non-null then.
        /// </summary>
        public ObservableCollection<TSearchData> ItemsSource
        {
            get { return (ObservableCollection<TSearchData>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Routed, bubbling event; handlers receive the args built on Enter or an item click, whose
        /// added items are the list's current SelectedItems.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public double KeyWidth
        {
            get { return (double)GetValue(KeyWidthProperty); }
            set { SetValue(KeyWidthProperty, value); }
        }

        /// <summary>
        /// Brush applied to the border while the inner grid has focus, and after a theme change
        /// while focused; defaults to transparent.
        /// </summary>
        public SolidColorBrush FocusBorderBrush
        {
            get { return (SolidColorBrush)GetValue(FocusBorderBrushProperty); }
            set { SetValue(FocusBorderBrushProperty, value); }
        }

        public Thickness IconMargin
        {
            get { return (Thickness)GetValue(IconMarginProperty); }
            set { SetValue(IconMarginProperty, value); }
        }

        #endregion 属性

        #region 依赖属性
        public static readonly DependencyProperty AutoClearTextAfterPopupClosedProperty = DependencyProperty.Register("AutoClearTextAfterPopupClosed", typeof(bool), typeof(QuaberixAutoSearch), new PropertyMetadata(false));
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixAutoSearch), new PropertyMetadata(0));
        public static readonly DependencyProperty UseIDSearchProperty = DependencyProperty.Register("UseIDSearch", typeof(bool), typeof(QuaberixAutoSearch), new PropertyMetadata(false));
        public static readonly DependencyProperty UseKeyboardWizardSortRuleProperty = DependencyProperty.Register("UseKeyboardWizardSortRule", typeof(bool), typeof(QuaberixAutoSearch), new PropertyMetadata(false));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(QuaberixAutoSearch), new PropertyMetadata("搜索"));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(TSearchData), typeof(QuaberixAutoSearch), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<TSearchData>), typeof(QuaberixAutoSearch), new PropertyMetadata(null));
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(QuaberixAutoSearch));
        public static readonly DependencyProperty KeyWidthProperty = DependencyProperty.Register("KeyWidth", typeof(double), typeof(QuaberixAutoSearch), new PropertyMetadata(60.0));
        public static readonly DependencyProperty FocusBorderBrushProperty = DependencyProperty.Register("FocusBorderBrush", typeof(SolidColorBrush), typeof(QuaberixAutoSearch), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty IconMarginProperty = DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(QuaberixAutoSearch), new PropertyMetadata(new Thickness(6)));
        #endregion
        public QuaberixAutoSearch()
        {
            InitializeComponent();
            // 优先匹配沪深ABC股
            mMarketPriority.Add("S0", 100);
            // Weights are multiplied by 1000 in the keyboard-wizard sort, so a smaller weight
            // lists that market earlier within the same match tier.
            mMarketPriority.Add("S1", 100);

            // 优先匹配港股
            mMarketPriority.Add("S3", 101);
            mMarketPriority.Add("S4", 101);

            // 优先匹配期权
            mMarketPriority.Add("E", 102);
            // The host window can only be found once the control is in a visual tree, so wiring is
            // deferred to Loaded.
            Loaded += OnLoad;

            // Unsubscribing first keeps the aggregator from holding this instance twice; MsgHandle
            // then receives ThemeChangedMessage.
            UcfContext.EventAggregator.Unsubscribe(this);
            UcfContext.EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// 加载时订阅子控件事件
        /// 窗口移动时刷新弹窗位置，窗口失去激活时关闭弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Each pair removes before adding, because Loaded can fire again when the control is
            // re-attached, and a plain += would then run the handlers twice.
            searchText.TextChanged -= searchText_TextChanged;
            searchText.TextChanged += searchText_TextChanged;
            searchText.PreviewKeyDown -= searchText_PreviewKeyDown;
            searchText.PreviewKeyDown += searchText_PreviewKeyDown;

            stockList.PreviewMouseLeftButtonDown -= stockList_PreviewMouseLeftButtonDown;
            stockList.PreviewMouseLeftButtonDown += stockList_PreviewMouseLeftButtonDown;

            popup.Opened -= popup_Opened;
            popup.Closed -= popup_Closed;
            popup.Opened += popup_Opened;
            popup.Closed += popup_Closed;

            // Popup exposes no public way to reposition itself, so its non-public UpdatePosition
            // method is fetched by reflection on each load for UpdatePopupLocation.
            mPopupMethod = popup.GetType().GetMethod("UpdatePosition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            var window = Window.GetWindow(this);
            // Window.GetWindow returns null when the control is not hosted in a Window; the popup
            // then neither follows window moves nor closes on deactivation.
            if (window != null)
            {
                window.LocationChanged += (o, arg) => UpdatePopupLocation();
                window.Deactivated += (o, arg) =>
                {
                    popup.IsOpen = false;
                };
            }
        }

        private System.Reflection.MethodInfo mPopupMethod;

        /// <summary>
        /// 引发popup刷新位置
        /// </summary>
        public void UpdatePopupLocation()
        {
            // mPopupMethod is assigned in OnLoad, so this must not be called on an open popup
            // before the control has loaded.
            if (popup.IsOpen)
            {
                mPopupMethod.Invoke(popup, null);
            }
        }

        /// <summary>
        /// 设置外部搜索方法
        /// </summary>
        /// <param name="func"></param>
        public void SetExternalSearchFunc(ExternalSearchFunc func)
        {
            // Once set, every text change uses this delegate instead of ItemsSource; passing null
            // switches back to the local search.
            externalSearchFunc = func;
        }

        /// <summary>
        /// 文本框变更触发搜索与筛选
        /// 使用异步外部搜索方式，取消之前的操作
        /// </summary>
        private async void searchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The popup opens for any non-empty text and closes when the box is emptied; the
            // search below still runs for empty text.
            popup.IsOpen = searchText.Text.Length > 0;
            // Normalising happens before both search paths, so full-width input matches half-width
            // names and codes.
            string filterText = NormalizeSearchText(searchText.Text);
            if (externalSearchFunc != null)
            {
                // Cancelling the previous source marks the earlier, still-awaiting call as stale;
                // the token is not passed to the delegate, so the earlier search itself still runs
                // to completion.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = new CancellationTokenSource();
                CancellationToken ct = _cancellationTokenSource.Token;

                var list = await externalSearchFunc(filterText);
                // 取消请求
                if (ct.IsCancellationRequested)
                {
                    // A newer keystroke has replaced this search; leaving here also skips the
                    // first-item selection below.
                    return;
                }
                stockList.ItemsSource = list;
            }
            else
            {

                if (UseKeyboardWizardSortRule)
                {
                    // The query is deferred: the foreach evaluates the filters once to store
                    // scores on the items, and OrderBy evaluates them again, reading the
                    // PriorityIndex values already stored on the same objects.
                    var query = ItemsSource.Where(p => p.IsEnable)
                    .Where(p => p.Name.Contains(filterText) || p.PinYinSpelling.Any(s => s.Contains(filterText.ToLower())) || p.ID.Contains(filterText));

                    //宿主自己定义优先权
                    foreach (TSearchData searchData in query)
                    {
                        // TEST returns a lower score for a better match, e.g. an exact numeric
                        // code with no other match scores 10000999, plus 100000 for S0; for an
                        // empty filter it returns null, and the additions below keep it null.
                        searchData.PriorityIndex = TEST(searchData, filterText);
                        if (mMarketPriority.ContainsKey(searchData.MarketCode))
                        {
                            // Market weight is multiplied by 1000 and added to the match score;
                            // e.g. S3 adds 101000. Unknown markets use weight 9999, so they follow
                            // all prioritised markets within the same match tier.
                            searchData.PriorityIndex += mMarketPriority[searchData.MarketCode] * 1000;
                        }
                        else
                        {
                            searchData.PriorityIndex += 9999 * 1000;
                        }
                    }

                    // Ascending order lists the best exact-match tier first, then market weight,
                    // then position score; ThenBy on ID breaks ties, so two S0 codes both scoring
                    // 90100103 appear in code order.
                    stockList.ItemsSource = query.OrderBy(a => a.PriorityIndex).ThenBy(a => a.ID);
                }
                else if (UseIDSearch)
                {
                    //如果仅搜索ID
                    stockList.ItemsSource = ItemsSource.Where(p => p.IsEnable)
                    .Where(p => (p.Name != null && p.Name.Contains(filterText)) || p.PinYinSpelling.Any(s => s != null && s.Contains(filterText.ToLower())) || (p.ID != null && p.ID.Contains(filterText)));
                }
                else
                {
                    //否则不搜索ID
                    stockList.ItemsSource = ItemsSource.Where(p => p.IsEnable)
                        .Where(p => p.Name.Contains(filterText) || p.PinYinSpelling.Any(s => s.Contains(filterText.ToLower())));
                }


            }



            // Runs for both search paths after the list is replaced; with AutoSelectFirstItem the
            // first result is preselected so that Enter picks it, otherwise nothing is selected.
            if (AutoSelectFirstItem && stockList.Items.Count > 0)
            {
                stockList.SelectedIndex = 0;
            }
            else
            {
                stockList.SelectedIndex = -1;
            }


        }

        /// <summary>
        /// 清洗查询语句
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string NormalizeSearchText(string text)
        {
            // Works on a copy of the characters; the length is kept because each character is
            // replaced by exactly one.
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // 12288 is the Unicode ideographic space (U+3000), replaced by an ordinary space.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                // Code units 65281 to 65374 are the full-width ASCII forms (U+FF01 to U+FF5E);
                // subtracting 65248 maps each onto its ASCII counterpart, e.g. full-width 'Ａ' at
                // 65313 becomes 'A' at 65.
                if (c[i] > 65280 && c[i] < 65375)
                {
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string(c);
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        private void DispatchSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            popup.IsOpen = false;

            //重新路由事件
            e.RoutedEvent = SelectionChangedEvent;
            // Retagging the incoming args with this control's SelectionChanged event lets
            // RaiseEvent bubble them from QuaberixAutoSearch to outer listeners.
            RaiseEvent(e);
            CanRunTextBoxFocusOnFirst = false; // 选择事件发生过，下次重新激活之前不允许继续激活
        }

        /// <summary>
        /// 按键事件
        /// </summary>
        private void searchText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Navigation keys act only while the result list is shown; with the popup closed,
            // every key reaches the text box unchanged.
            if (!popup.IsOpen) return;
            switch (e.Key)
            {
                case Key.Up:
                    // Stops at the first item, and does nothing when no item is selected (index
                    // -1).
                    if (stockList.SelectedIndex <= 0)
                        break;
                    stockList.SelectedIndex -= 1;
                    this.stockList.ScrollIntoView(stockList.SelectedItem);
                    break;
                case Key.Down:
                    // Stops at the last item; from index -1 the first Down selects item 0.
                    if (stockList.SelectedIndex >= stockList.Items.Count - 1 || stockList.Items.Count <= 0)
                        break;
                    stockList.SelectedIndex += 1;
                    this.stockList.ScrollIntoView(stockList.SelectedItem);
                    break;
                case Key.Enter:
                    {
                        if (stockList.Items.Count > 0)
                        {
                            CanRunTextBoxFocusOnFirst = false; // 选择事件发生过，下次重新激活之前不允许继续激活
                            // With nothing selected, Enter selects the first item instead of
                            // dispatching; otherwise the current list selection is dispatched as
                            // this control's SelectionChanged.
                            if (stockList.SelectedIndex == -1)
                            {
                                stockList.SelectedIndex = 0;
                            }
                            else
                            {
                                DispatchSelectionChanged(this, new SelectionChangedEventArgs(SelectionChangedEvent, new List<object>(), stockList.SelectedItems));
                            }

                            // The name comes from the list's selected item, but only when the
                            // SelectedItem property is non-null; otherwise the box gets an empty
                            // string. Either way it is written without starting a search.
                            string name = SelectedItem != null ? (stockList.SelectedItem as TSearchData).Name : string.Empty;
                            OpenExaminationTextChanged(name);
                        }
                        else
                        {
                            OpenExaminationTextChanged(string.Empty);
                        }

                        popup.IsOpen = false;
                        // This assignment does go through the TextChanged handler, so a search for
                        // empty text runs and the popup stays closed.
                        searchText.Text = string.Empty;

                        // Marking Enter handled keeps it from reaching the text box.
                        e.Handled = true;
                        break;
                    }
                // Tab, F6 and F8 close the list but are not marked handled, so the key still does
                // its normal work, such as moving focus.
                case Key.Tab:
                    popup.IsOpen = false;
                    break;
                case Key.F6:
                    popup.IsOpen = false;
                    break;
                case Key.F8:
                    popup.IsOpen = false;
                    break;
            }
        }

        /// <summary>
        /// 在不触发搜索的情况下设置搜索文本框的文本
        /// </summary>
        private void OpenExaminationTextChanged(string text)
        {
            //强制终止搜索事件
            searchText.TextChanged -= searchText_TextChanged;
            // Detaching the handler around the assignment makes the write silent; the Text setter
            // raises TextChanged synchronously, so no search runs for this value.
            searchText.Text = text;
            searchText.TextChanged += searchText_TextChanged;
        }

        /// <summary>
        /// 弹窗关闭之后事件
        /// </summary>
        private void popup_Closed(object sender, EventArgs e)
        {
            // AutoFocusAfterPopupClosed defaults to false, so focus returns to the box only when a
            // host sets it.
            if (AutoFocusAfterPopupClosed)
            {
                this.searchText.Focus();
            }

            // The flag is still true when the popup closed without a choice being made; the list
            // selection is then cleared, unless exactly one result exists, in which case that
            // single match stays selected.
            if (CanRunTextBoxFocusOnFirst && stockList.Items.Count != 1)
            {
                stockList.SelectedIndex = -1;
            }
            // Clearing is silent, so closing the popup does not trigger a fresh search.
            if (AutoClearTextAfterPopupClosed)
            {
                OpenExaminationTextChanged(string.Empty);
            }
        }

        public bool AutoFocusAfterPopupClosed = false;

        /// <summary>
        /// 弹窗打开之后设置焦点
        /// </summary>
        private void popup_Opened(object sender, EventArgs e)
        {
            // SubTree capture routes mouse input to the popup and its children; a press outside
            // them raises the outside-click handler registered next, which closes the popup.
            Mouse.Capture(popup, CaptureMode.SubTree);
            // This handler is added on every open and removed only inside CloseItemOnOutsideClick.
            Mouse.AddPreviewMouseDownOutsideCapturedElementHandler(this, CloseItemOnOutsideClick);
            searchText.Focus();
            // Reset on each opening, so that a later close without a selection clears the list
            // selection in popup_Closed.
            CanRunTextBoxFocusOnFirst = true;
        }

        /// <summary>
        /// 这里是捕获鼠标的处理
        /// 鼠标点击弹窗内区域时选中
        /// </summary>
        private void stockList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var source = e.OriginalSource as DependencyObject;
            if (source != null)
            {
                // ContainerFromElement walks up from the clicked element to its ListBoxItem;
                // clicks on other parts of the list, such as a scroll bar, yield null and are
                // ignored.
                var item = ItemsControl.ContainerFromElement(stockList, source) as ListBoxItem;
                if (item != null)
                {
                    popup.IsOpen = false;
                    // Setting a dependency property to its current value raises no change, so the
                    // assignment is skipped when the clicked item is already selected; the event
                    // below is dispatched either way.
                    if (SelectedItem != item.Content) //避免Content是相同的值，导致事件不触发
                    {
                        SelectedItem = item.Content as TSearchData;
                    }
                    DispatchSelectionChanged(this, new SelectionChangedEventArgs(SelectionChangedEvent, new List<object>(), stockList.SelectedItems));
                    OpenExaminationTextChanged((item.Content as TSearchData).Name);
                    // The name is first written silently and then cleared through the normal
                    // setter, which runs an empty search and leaves the box empty.
                    searchText.Text = string.Empty;
                }
            }
        }

        private void CloseItemOnOutsideClick(object sender, MouseButtonEventArgs e)
        {
            popup.IsOpen = false;
            // Removing the handler here pairs with its registration in popup_Opened.
            Mouse.RemovePreviewMouseDownOutsideCapturedElementHandler(this, CloseItemOnOutsideClick);
        }

        private void UserControl_MouseDown(object sender, MouseEventArgs e)
        {
            popup.IsOpen = false;
        }

        private void Window_Deactivated(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
        }

        private void clear_Click(object sender, RoutedEventArgs e)
        {

            OpenExaminationTextChanged(string.Empty);
        }

        /// <summary>
        /// 获得焦点时将焦点转到搜索文本框
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (searchText == null)
                return;

            searchText.Focus();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Marking LostFocus handled, without calling the base implementation, stops it from
            // bubbling out of this control.
            e.Handled = true;
        }

        private void grid_GotFocus(object sender, RoutedEventArgs e)
        {
            // The border highlight follows focus inside the grid; losing focus restores the
            // control's own BorderBrush.
            bor.BorderBrush = FocusBorderBrush;
        }

        private void grid_LostFocus(object sender, RoutedEventArgs e)
        {
            bor.BorderBrush = this.BorderBrush;
        }

        private void TextBoxBase_OnLostFocus(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
        }

        /// <summary>
        /// 计算搜索结果的优先级，值越小越靠前
        /// 完全匹配名称或代码的最优先，其次按代码、名称、拼音的匹配位置排序
        /// </summary>
        /// <param name="data"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private int? TEST(TSearchData data, string keyword)
        {
            // regionNameIndex ranks where the keyword matched (4 exact pinyin, 100s numeric code,
            // 300s name, 400s pinyin, 500s other code, 999 none); DARimIndex ranks exact matches
            // (1 numeric code, 3 name, 5 other code, 9 none) and dominates because it is
            // multiplied by 10000000.
            int regionNameIndex = 999;
            int DARimIndex = 9;

            string searchStr = keyword;

            if (string.IsNullOrEmpty(searchStr)) return null;

            if (data.PinYinSpelling.Count > 0)
            {
                // The smallest position at which the keyword occurs in any pinyin spelling;
                // spellings without it count as 999.
                int mindex = data.PinYinSpelling.Min(n =>
                    {
                        int index = n.IndexOf(searchStr);
                        if (index != -1)
                        {
                            return index;
                        }
                        return 999;
                    });

                if (mindex != 999)
                {
                    // A pinyin spelling equal to the keyword scores 4; otherwise the score is 400
                    // plus the earliest position, e.g. a match starting at index 2 gives 402.
                    if (data.PinYinSpelling.Contains(searchStr))
                    {
                        regionNameIndex = 4;
                    }
                    else
                    {
                        regionNameIndex = 400 + mindex;
                    }
                }
            }

            int ab = data.Name.IndexOf(searchStr);
            if (ab > -1)
            {
                // Equality with the whole name, or with the part before its first '-', counts as
                // exact; a partial name match overwrites any pinyin score with 300 plus its
                // position rather than keeping the smaller value.
                if (searchStr == data.Name || (data.Name.Contains('-') && searchStr == data.Name.Split('-')[0]))
                {
                    DARimIndex = Math.Min(3, DARimIndex);
                }
                else
                {
                    regionNameIndex = 300 + ab;
                }

            }


            int ID = data.ID.IndexOf(searchStr);
            if (ID > -1)
            {
                if (searchStr == data.ID || (data.ID.Contains('-') && searchStr == data.ID.Split('-')[0]))
                {
                    // Exact code matches give tier 1 for codes starting with a digit and 5 for
                    // others; Math.Min keeps the better tier, so a non-numeric code does not push
                    // a tier-3 exact name down to 5.
                    DARimIndex = Math.Min(char.IsDigit(data.ID.First()) ? 1 : 5, DARimIndex);
                }
                else
                {
                    if (char.IsDigit(data.ID.First()))
                    {
                        // For numeric codes the distance from the end counts: a code ending in the
                        // keyword scores 100 outright, otherwise 100 plus the number of characters
                        // after the last occurrence.
                        if (data.ID.EndsWith(searchStr))
                        {
                            regionNameIndex = 100;
                        }
                        else
                        {
                            // E.g. keyword "60" in "600519": LastIndexOf is 0, so linshi = 6 - 0 -
                            // 2 = 4 and the score is at most 104.
                            int linshi = data.ID.Length - data.ID.LastIndexOf(searchStr) - searchStr.Length;
                            regionNameIndex = Math.Min(regionNameIndex, linshi + 100);
                        }
                    }
                    else
                    {
                        // Non-numeric codes score 500 plus the first occurrence position, kept
                        // only if that beats the pinyin or name score.
                        regionNameIndex = Math.Min(regionNameIndex, ID + 500);
                    }

                }
            }

            // Tier times 10000000 plus the position score; e.g. no exact match with code score 104
            // gives 90000104.
            return DARimIndex * 10000000 + regionNameIndex;
        }

        /// <summary>
        /// 搜索后是否自动选中第一项
        /// </summary>
        internal bool AutoSelectFirstItem = true;

        /// <summary>
        /// 市场代码优先级
        /// </summary>
        private Dictionary<string, int> mMarketPriority = new Dictionary<string, int>();

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Re-applies the border brush after a theme change, using the focus brush only when
            // the control itself reports focus.
            if (IsFocused)
            {
                bor.BorderBrush = FocusBorderBrush;
            }
            else
            {
                bor.BorderBrush = BorderBrush;
            }
        }

        public void Dispose()
        {
            // Detaches the Loaded handler, the aggregator subscription and the child-control
            // handlers, so these stop calling into this instance.
            Loaded -= OnLoad;
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
            if (searchText != null)
            {
                searchText.TextChanged -= searchText_TextChanged;
                searchText.PreviewKeyDown -= searchText_PreviewKeyDown;
            }
            if (stockList != null)
            {
                stockList.PreviewMouseLeftButtonDown -= stockList_PreviewMouseLeftButtonDown;
            }
            if (popup != null)
            {
                popup.Opened -= popup_Opened;
                popup.Closed -= popup_Closed;
            }
        }

        /// <summary>
        /// Signature of the external search; the returned list becomes the drop-down's items as is,
        /// with no further filtering or sorting.
        /// </summary>
        public delegate Task<List<TSearchData>> ExternalSearchFunc(string filterText);
    }
}
