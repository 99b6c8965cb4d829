/*
 * Shows items as a horizontal strip and moves those that do not fit into a popup list behind a
 * more button, reflowing when the width or font size changes. Setting ItemsSource maps each item
 * by the text of the property named in DisplayValue and measures every name with FormattedText.
 * ArrangementElements then splits the items, in map order, into DisplayItemSource for the strip
 * and HidedSource for the popup. Size and font changes pass a signed width delta to
 * FilletElementDisplayArea, which moves items across that boundary and keeps the width fields in
 * step. SelectedIndex decides which list box shows the selection and when the bubbling
 * SelectionChanged event is raised.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteAutoShrinkList.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteAutoShrinkList : UserControl, IDisposable
    {
        /// <summary>
        /// 显示值名称
        /// </summary>
        Dictionary<string, object> _sourceDict = new Dictionary<string, object>();
        /// <summary>
        /// Cache of slot widths keyed by item name, each Math.Max(49, text width + 26) at the
        /// current font. It is kept across ItemsSource changes and cleared only when FontSize
        /// changes, because every entry depends on the typeface and size.
        /// </summary>
        Dictionary<string, double> _widthDict = new Dictionary<string, double>();
        /// <summary>
        /// Sum of the cached widths of the items now in DisplayItemSource; the more button's left
        /// margin is set from it so the button sits right after the strip.
        /// </summary>
        double displayElementUsedWidth;
        /// <summary>
        /// Sum of the cached widths of all items, shown or hidden; FilletElementDisplayArea
        /// compares it with the grid width to decide whether every item fits without the more
        /// button.
        /// </summary>
        double totalElementUsedWidth;
        /// <summary>
        /// Width reserved for the more button. It is 0 while the button is collapsed and
        /// hideButtonCompressionWidth while it shows the MoreButtonContent label. While it shows a
        /// hidden item's name, it is that item's measured width plus 4, or the name's text width
        /// plus 30.
        /// </summary>
        double hideElementUsedWidth;
        /// <summary>
        /// Width of the more button when it shows MoreButtonContent, measured by HeartbeatDetection
        /// as text width plus 30.
        /// </summary>
        double hideButtonCompressionWidth;

        /// <summary>
        /// Name of a public property read by reflection from each item to give its display name and
        /// map key. It is read only inside the ItemsSource callback, so it must be set before
        /// ItemsSource; changing it later does not rebuild the items.
        /// </summary>
        public string DisplayValue
        {
            get { return (string)GetValue(DisplayValueProperty); }
            set { SetValue(DisplayValueProperty, value); }
        }
        public static readonly DependencyProperty DisplayValueProperty =
            DependencyProperty.Register("DisplayValue", typeof(string), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(null));

        /// <summary>
        /// Bindings and styles call SetValue directly and skip this setter, so all rebuild work is
        /// done in ItemsSourceChanged rather than here.
        /// </summary>
        public IEnumerable<Object> ItemsSource
        {
            get { return (IEnumerable<Object>)GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable<object>), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(null, ItemsSourceChanged));
        /// <summary>
        /// Rebuilds everything from a new source: it clears both collections and the map, restores
        /// the button label, then fills _sourceDict keyed by each item's DisplayValue text. Items
        /// whose text repeats collapse into one entry, with the last one kept, so _sourceDict.Count
        /// can be smaller than the source's count. An empty or null source collapses the more
        /// button. A DisplayValue that is null, or not found on the first item's type, leaves the
        /// control empty.
        /// </summary>
        public static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteAutoShrinkList @this)
            {
                @this.DisplayItemSource.Clear();
                @this.HidedSource.Clear();
                @this._sourceDict.Clear();
                // Restores the label in case the button was showing the name of a selected hidden
                // item.
                @this.PART_MoreRadioButton.Content = @this.MoreButtonContent;
                if (e.NewValue is IEnumerable<Object> source && source.Count() > 0)
                {
                    // The property is looked up on the first item's runtime type only and is then
                    // read from every item.
                    var propertyInfo = @this.DisplayValue == null ? null : source.First().GetType().GetProperty(@this.DisplayValue);
                    if (propertyInfo == null) return;
                    foreach (var item in source)
                    {
                        @this._sourceDict[propertyInfo.GetValue(item).ToString()] = item;
                    }
                    // The button width has to be measured before ArrangementElements, which
                    // reserves that width while filling the strip.
                    @this.HeartbeatDetection();
                    @this.ArrangementElements(true);
                    return;
                }
                @this.PART_btnMore.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Position in _sourceDict order across strip and popup together; -1 means no selection.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(0, SelectedIndexChanged));
        /// <summary>
        /// Runs only when the stored value really changes, so selecting the same index again raises
        /// nothing here. The click handlers and ArrangementElements work around that.
        /// </summary>
        private static void SelectedIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is QuaberixQuoteAutoShrinkList @this)
            {
                // Negative values are skipped, so clearing the selection by assigning -1 neither
                // re-enters OnSelectedIndexChanged nor raises SelectionChanged.
                if ((int)e.NewValue <= -1) return;
                @this.OnSelectedIndexChanged((int)e.NewValue);
                // SelectedItem is read after the list boxes are updated, because for hidden
                // indexes the getter reads the popup's current selection.
                @this.OnSelectionChanged(@this.SelectedItem);
            }
        }
        /// <summary>
        /// Returns the source object, not the ItemModel wrapper. An index at or past the strip's
        /// count is treated as hidden and is read from the popup's selection rather than by
        /// position, so the result is null when the popup has nothing selected.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (SelectedIndex >= DisplayItemSource.Count)
                {
                    return (PART_PopupListBox.SelectedItem as ItemModel)?.DataContext;
                }
                else if (DisplayItemSource.Count > 0 && SelectedIndex > -1)
                {
                    return DisplayItemSource.ElementAt(SelectedIndex).DataContext;
                }
                return null;
            }
            set
            {
                // Nothing is stored: the setter finds the ItemModel whose DataContext is this same
                // object and selects its index, or sets -1 when none matches.
                OnSelectedItemChanged(value);
            }
        }


        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)this.GetValue(ItemBackgroundProperty); }
            set { this.SetValue(ItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush ItemBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(ItemBorderBrushProperty); }
            set { this.SetValue(ItemBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty ItemBorderBrushProperty = DependencyProperty.Register("ItemBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush ItemForeground
        {
            get { return (SolidColorBrush)this.GetValue(ItemForegroundProperty); }
            set { this.SetValue(ItemForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemForegroundProperty = DependencyProperty.Register("ItemForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());


        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)this.GetValue(ItemSelectedBackgroundProperty); }
            set { this.SetValue(ItemSelectedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedBackgroundProperty = DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush ItemSelectedBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(ItemSelectedBorderBrushProperty); }
            set { this.SetValue(ItemSelectedBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedBorderBrushProperty = DependencyProperty.Register("ItemSelectedBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush ItemSelectedForeground
        {
            get { return (SolidColorBrush)this.GetValue(ItemSelectedForegroundProperty); }
            set { this.SetValue(ItemSelectedForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedForegroundProperty = DependencyProperty.Register("ItemSelectedForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());




        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)this.GetValue(ItemMouseOverBackgroundProperty); }
            set { this.SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverBackgroundProperty = DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());




        public SolidColorBrush ItemMouseOverBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(ItemMouseOverBorderBrushProperty); }
            set { this.SetValue(ItemMouseOverBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverBorderBrushProperty = DependencyProperty.Register("ItemMouseOverBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush ItemMouseOverForeground
        {
            get { return (SolidColorBrush)this.GetValue(ItemMouseOverForegroundProperty); }
            set { this.SetValue(ItemMouseOverForegroundProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverForegroundProperty = DependencyProperty.Register("ItemMouseOverForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        /// <summary>
        /// Label shown on the more button whenever it is not showing a hidden item's name; the
        /// button's content is compared with this string to tell the two states apart. Its width is
        /// measured only by HeartbeatDetection, which runs when ItemsSource or FontSize changes.
        /// </summary>
        public string MoreButtonContent
        {
            get { return (string)GetValue(MoreButtonContentProperty); }
            set { SetValue(MoreButtonContentProperty, value); }
        }

        public static readonly DependencyProperty MoreButtonContentProperty = DependencyProperty
            .Register("MoreButtonContent", typeof(string), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata("更多"));

        public SolidColorBrush SpliterBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(SpliterBorderBrushProperty); }
            set { this.SetValue(SpliterBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty SpliterBorderBrushProperty = DependencyProperty.Register("SpliterBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());



        public SolidColorBrush SpliterMouseOverBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(SpliterMouseOverBorderBrushProperty); }
            set { this.SetValue(SpliterMouseOverBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty SpliterMouseOverBorderBrushProperty = DependencyProperty.Register("SpliterMouseOverBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush SpliterSelectedBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(SpliterSelectedBorderBrushProperty); }
            set { this.SetValue(SpliterSelectedBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty SpliterSelectedBorderBrushProperty = DependencyProperty.Register("SpliterSelectedBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata());

        public SolidColorBrush IconForeground
        {
            get { return (SolidColorBrush)this.GetValue(IconForegroundProperty); }
            set { this.SetValue(IconForegroundProperty, value); }
        }

        public static readonly DependencyProperty IconForegroundProperty = DependencyProperty.Register("IconForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(Brushes.White));



        public SolidColorBrush IconMouseOverForeground
        {
            get { return (SolidColorBrush)this.GetValue(IconMouseOverForegroundProperty); }
            set { this.SetValue(IconMouseOverForegroundProperty, value); }
        }

        public static readonly DependencyProperty IconMouseOverForegroundProperty = DependencyProperty.Register("IconMouseOverForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(Brushes.White));

        public SolidColorBrush IconPressForeground
        {
            get { return (SolidColorBrush)this.GetValue(IconPressForegroundProperty); }
            set { this.SetValue(IconPressForegroundProperty, value); }
        }

        public static readonly DependencyProperty IconPressForegroundProperty = DependencyProperty.Register("IconPressForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(Brushes.White));


        public SolidColorBrush IconSelectedForeground
        {
            get { return (SolidColorBrush)this.GetValue(IconSelectedForegroundProperty); }
            set { this.SetValue(IconSelectedForegroundProperty, value); }
        }

        public static readonly DependencyProperty IconSelectedForegroundProperty = DependencyProperty.Register("IconSelectedForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteAutoShrinkList), new PropertyMetadata(Brushes.White));



        /// <summary>
        /// Bubbling event raised only through OnSelectionChanged, so its RemovedItems is always
        /// empty and its AddedItems holds a single object.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(QuaberixQuoteAutoShrinkList));

        [Description("选中项改变事件")]
        public event SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                AddHandler(SelectionChangedEvent, value);
            }
            remove
            {
                RemoveHandler(SelectionChangedEvent, value);
            }
        }



        /// <summary>
        /// Unwraps an ItemModel to its DataContext so that handlers get the source object rather
        /// than the wrapper; any other value, null included, is passed as it is. It is also called
        /// when the selection has not changed, so repeated clicks on the selected item are reported
        /// again.
        /// </summary>
        private void OnSelectionChanged(object item)
        {
            if (item is ItemModel model)
            {
                RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, new List<object> { }, new List<object> { model.DataContext }));
                return;
            }
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, new List<object> { }, new List<object> { item }));
        }





        /// <summary>
        /// Items shown in the strip. Together with HidedSource it holds one ItemModel per map
        /// entry: the strip holds the first entries in map order and HidedSource holds the rest in
        /// order. FilletElementDisplayArea and the popup index arithmetic rely on that split.
        /// </summary>
        public ObservableCollection<ItemModel> DisplayItemSource = new ObservableCollection<ItemModel>();

        /// <summary>
        /// After ArrangementElements fills it, only its head changes: items enter at index 0 when
        /// the strip shrinks and leave from index 0 when it grows.
        /// </summary>
        public ObservableCollection<ItemModel> HidedSource = new ObservableCollection<ItemModel>();//隐藏的数据集合

        public QuaberixQuoteAutoShrinkList()
        {
            InitializeComponent();
            SizeChanged += Grid_SizeChanged;
            // The control has no FontSize change event, so a value-changed handler is attached
            // through DependencyPropertyDescriptor; Dispose removes it along with SizeChanged.
            DependencyPropertyDescriptor.FromProperty(Control.FontSizeProperty, typeof(QuaberixQuoteAutoShrinkList)).AddValueChanged(this, FontSizeValueChanged);
            // Both collections are created once and afterwards only cleared or edited, so the list
            // boxes are bound to them here and never rebound.
            PART_ListBox.ItemsSource = DisplayItemSource;
            PART_PopupListBox.ItemsSource = HidedSource;
        }

        /// <summary>
        /// Re-measures every name at the new font size and reflows. The old displayed and button
        /// widths are saved first. Displayed width is then rebuilt from the items still in the
        /// strip, and total width from all items. The difference between old and new used width
        /// goes to FilletElementDisplayArea: old 300 + 60 against new 330 + 66 gives -36, which
        /// shrinks the strip, while a smaller font gives a positive value that lets hidden items
        /// move back.
        /// </summary>
        private void FontSizeValueChanged(object sender, EventArgs e)
        {
            _widthDict.Clear();
            var displayUsedWidth = displayElementUsedWidth;
            var hideUsedWidth = hideElementUsedWidth;
            displayElementUsedWidth = 0;
            HeartbeatDetection();
            int index = 0;
            var ff = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            FormattedText text = new FormattedText(PART_MoreRadioButton.Content.ToString(),
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                ff,
                FontSize,
                Foreground);
            // Measures what the button shows right now, which may be a hidden item's name rather
            // than the label.
            hideElementUsedWidth = text.WidthIncludingTrailingWhitespace + 30;
            for (; index < _sourceDict.Keys.Count; index++)
            {
                var key = _sourceDict.Keys.ElementAt(index);
                if (!_widthDict.ContainsKey(key))
                {
                    var text1 = new FormattedText(key,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        ff,
                        FontSize,
                        Foreground);
                    // Slot width is text width plus 26 with a floor of 49: a name 18 wide gets 49,
                    // a name 40 wide gets 66.
                    var tmpsize = Math.Max(49, text1.WidthIncludingTrailingWhitespace + 26);
                    _widthDict[key] = tmpsize;
                }

                // Stops once the strip's items are counted; the key at this index is already
                // measured and is added to the total by the next loop.
                if (index == DisplayItemSource.Count) break;
                displayElementUsedWidth += _widthDict[key];
            }
            // Total starts from the shown width, and the second loop adds every remaining entry,
            // so it ends as the sum of all slot widths.
            totalElementUsedWidth = displayElementUsedWidth;
            for (; index < _sourceDict.Keys.Count; index++)
            {
                var key = _sourceDict.Keys.ElementAt(index);
                if (!_widthDict.ContainsKey(key))
                {
                    var text1 = new FormattedText(key,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        ff,
                        FontSize,
                        Foreground);
                    var tmpsize = Math.Max(49, text1.WidthIncludingTrailingWhitespace + 26);
                    _widthDict[key] = tmpsize;
                }
                totalElementUsedWidth += _widthDict[key];
            }
            FilletElementDisplayArea(displayUsedWidth + hideUsedWidth - displayElementUsedWidth - hideElementUsedWidth);
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The first layout pass, where the previous width is 0, also reflows, so items placed
            // before the control had a width are brought back into the strip.
            if (!e.WidthChanged) return;
            // Free width left after the strip and the button; a positive value lets hidden items
            // move in and a negative one pushes items out. For example, grid 400, button 60 and
            // strip 300 give 40.
            var actualWidth = PART_Grid.ActualWidth - hideElementUsedWidth - displayElementUsedWidth;
            FilletElementDisplayArea(actualWidth);
        }
        /// <summary>
        /// 伸缩正常被展示的元素
        /// </summary>
        /// <param name="changeWidth">可圆角的正常显示元素的的宽度为正数促使伸展 负数则收缩</param>
        private void FilletElementDisplayArea(double changeWidth)
        {
            // Without items there is nothing to lay out. A positive changeWidth moves items from
            // the head of HidedSource to the end of the strip; otherwise items move from the end
            // of the strip to the head of HidedSource, so source order is kept across both.
            if (ItemsSource == null || ItemsSource.Count() == 0) return;
            if (changeWidth > 0)
            {
                // When all slot widths together fit, the more button is not needed at all, and
                // every hidden item moves into the strip at once.
                if (totalElementUsedWidth <= PART_Grid.ActualWidth)
                {
                    //显示数量应该等于集合个数
                    hideElementUsedWidth = 0;
                    PART_btnMore.Visibility = Visibility.Collapsed;
                    displayElementUsedWidth = totalElementUsedWidth;
                    // Runs once per hidden item, because the loop's start is read from the strip's
                    // count only once.
                    for (int i = PART_ListBox.Items.Count; i < _sourceDict.Count; i++)
                    {
                        DisplayItemSource.Add(HidedSource[0]);
                        // Checked before the head is removed, while it is still the popup's item
                        // 0, so the selected hidden item's new strip position gets selected.
                        if (PART_PopupListBox.SelectedIndex == 0)
                        {
                            PART_ListBox.SelectedIndex = DisplayItemSource.Count - 1;
                        }
                        HidedSource.RemoveAt(0);
                    }
                    return;
                }

                // Partial growth: the button's current text is kept so that the hidden item whose
                // name it shows can be recognised when it moves.
                string text = PART_MoreRadioButton.Content.ToString();
                for (int i = PART_ListBox.Items.Count; i < _sourceDict.Count; i++)
                {
                    string key = _sourceDict.Keys.ElementAt(i);
                    //如果压缩文字到能显示到当前元素，但最后元素稍微溢出
                    if (PART_Grid.ActualWidth - displayElementUsedWidth - hideElementUsedWidth < _widthDict[key])
                    {
                        // The next item does not fit, so the button is placed right after the
                        // strip and growth stops. With grid 400, strip 250 and button 60, 90 is
                        // left, and a next item 100 wide stops here.
                        PART_btnMore.Margin = new Thickness(displayElementUsedWidth, 0, 0, 0);
                        break;
                    }
                    if (_widthDict.ContainsKey(key))
                    {
                        // Hidden items are always kept in source order, so the item at the head of
                        // HidedSource is the key at index i. It is moved first, so that the strip
                        // can select it at index i below.
                        DisplayItemSource.Add(HidedSource[0]);
                        HidedSource.RemoveAt(0);
                        // The moved item is the one named on the button. The button goes back to
                        // its label and label width, and the strip selects the item if
                        // SelectedIndex still points at it.
                        if (key == text)
                        {
                            PART_MoreRadioButton.Content = text = MoreButtonContent;
                            PART_MoreRadioButton.IsChecked = false;
                            hideElementUsedWidth = hideButtonCompressionWidth;
                            if (SelectedIndex == i)
                            {
                                PART_ListBox.SelectedIndex = i;
                            }
                        }
                        displayElementUsedWidth += _widthDict[key];
                    }
                }
            }
            else
            {
                // First shrink after everything fitted: the button has to be shown and its width
                // reserved before any item is pushed out. If the strip still fits, nothing
                // changes.
                if (PART_btnMore.Visibility == Visibility.Collapsed)
                {
                    if (displayElementUsedWidth < PART_Grid.ActualWidth) return;
                    // When the last item is selected it is the first to be pushed out, so the
                    // button is sized for that item's name (slot width plus 4) instead of the
                    // label.
                    if (PART_ListBox.SelectedIndex == _sourceDict.Count - 1)
                    {
                        var key = _sourceDict.Keys.Last();
                        hideElementUsedWidth = _widthDict[key] + 4;
                        PART_MoreRadioButton.Content = key;
                    }
                    else
                    {
                        hideElementUsedWidth = hideButtonCompressionWidth;
                        PART_MoreRadioButton.Content = MoreButtonContent;
                    }
                    PART_btnMore.Visibility = Visibility.Visible;
                }
                // Walks back from the last shown item and stops before index 0, so the first item
                // stays in the strip.
                for (int i = PART_ListBox.Items.Count - 1; i > 0; i--)
                {
                    // For example, grid 280, three items 100 wide and a button 60 wide: 300 + 60
                    // fails and item 2 moves out, then 200 + 60 < 280 and the button is placed at
                    // 200.
                    if (displayElementUsedWidth + hideElementUsedWidth < PART_Grid.ActualWidth)
                    {
                        PART_btnMore.Margin = new Thickness(displayElementUsedWidth, 0, 0, 0);
                        break;
                    }
                    string key = _sourceDict.Keys.ElementAt(i);
                    // Inserted at the head so that HidedSource stays in source order behind the
                    // strip.
                    HidedSource.Insert(0, DisplayItemSource.ElementAt(i));
                    if (i == PART_ListBox.SelectedIndex)
                    {
                        // The popup handler is detached while the selected item is selected in the
                        // popup. Otherwise PART_PopupListBox_SelectionChanged would run, reflow
                        // and change SelectedIndex while this loop is still moving items.
                        PART_PopupListBox.SelectionChanged -= PART_PopupListBox_SelectionChanged;
                        PART_MoreRadioButton.Content = key;
                        hideElementUsedWidth = _widthDict[key] + 4;
                        PART_MoreRadioButton.IsChecked = true;
                        PART_ListBox.SelectedIndex = -1;
                        // Still the same ItemModel just inserted into HidedSource, because it is
                        // removed from the strip only after this block.
                        PART_PopupListBox.SelectedItem = DisplayItemSource.ElementAt(i);
                        PART_PopupListBox.SelectionChanged += PART_PopupListBox_SelectionChanged;
                    }
                    DisplayItemSource.RemoveAt(i);
                    displayElementUsedWidth -= _widthDict[key];
                }
            }
        }
        /// <summary>
        /// 修改当前选中元素的背景色
        /// </summary>
        /// <param name="index"></param>
        private void OnSelectedIndexChanged(int index)
        {
            // An index equal to _sourceDict.Count passes this check, matches no item below and is
            // cleared by the fallback at the end. Assigning -1 here does not re-enter, because the
            // callback ignores negative values.
            if (index > _sourceDict.Count || index < 0)
            {
                SelectedIndex = -1;
                PART_ListBox.SelectedIndex = -1;
                PART_PopupListBox.SelectedIndex = -1;
                return;
            }
            // Indexes below the strip's count are strip positions, since the strip holds the first
            // items in order.
            if (index < DisplayItemSource.Count)
            {
                PART_ListBox.SelectedIndex = index;
                return;
            }
            // Hidden items are matched by their stored Index, not by their position in the popup.
            var item = HidedSource.FirstOrDefault(v => v.Index == index);
            if (item != null)
            {
                PART_PopupListBox.SelectedItem = item;
                return;
            }
            // No item holds this index, so every selection is cleared.
            PART_ListBox.SelectedIndex = -1;
            PART_PopupListBox.SelectedIndex = -1;
            SelectedIndex = -1;
        }
        private void OnSelectedItemChanged(object item)
        {
            // DataContext is compared with == on object, which is reference equality, so an equal
            // but distinct object is not found and clears the selection.
            var ditem = DisplayItemSource.FirstOrDefault(v =>
                   v.DataContext == item
                );
            if (ditem == null)
            {
                var hitem = HidedSource.FirstOrDefault(v => v.DataContext == item);
                if (hitem == null)
                {
                    SelectedIndex = -1;
                    return;
                }
                ditem = hitem;
            }
            SelectedIndex = ditem.Index;
        }

        /// <summary>
        /// Selects by display name, the same text used as map key. An unknown name clears both list
        /// boxes and sets SelectedIndex to -1 without raising SelectionChanged.
        /// </summary>
        public void SelectItemByName(string name)
        {
            if (_sourceDict.ContainsKey(name))
            {
                OnSelectedItemChanged(_sourceDict[name]);
                return;
            }
            OnSelectedIndexChanged(-1);
        }
        /// <summary>
        /// 计算“更多”按钮的宽度
        /// </summary>
        void HeartbeatDetection()
        {
            var ff = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            FormattedText text = new FormattedText(MoreButtonContent,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                ff,
                FontSize,
                Foreground);
            // A name's slot width plus 4, as used in FilletElementDisplayArea, also comes to text
            // width plus 30 unless the floor of 49 applied, so button widths from the different
            // places agree.
            hideButtonCompressionWidth = text.WidthIncludingTrailingWhitespace + 30;
        }
        /// <summary>
        /// 元素排列
        /// </summary>
        private void ArrangementElements(bool v = true)
        {
            // Initial layout from an empty strip. Items are placed left to right while they fit
            // beside a button of label width, the rest go to HidedSource, and all three width
            // fields are set. Items are only appended here, so the caller clears both collections
            // first.
            var width = 0.0;
            var i = 0;
            hideElementUsedWidth = hideButtonCompressionWidth;
            var ff = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            for (; i < _sourceDict.Keys.Count; i++)
            {
                var key = _sourceDict.Keys.ElementAt(i);
                if (!_widthDict.ContainsKey(key))
                {
                    var text = new FormattedText(key,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        ff,
                        FontSize,
                        Foreground);
                    var tmpsize = Math.Max(49, text.WidthIncludingTrailingWhitespace + 26);
                    _widthDict[key] = tmpsize;
                }
                // An item has to fit within the grid width minus the width of the labelled button.
                if (width + _widthDict[key] > PART_Grid.ActualWidth - hideButtonCompressionWidth)
                {
                    // The last item may use the button's space, since nothing would be left to
                    // hide. With grid 300, button 60 and widths 100, 100, 100, the third item
                    // overflows 240 but 300 <= 300, so all three show and the button is collapsed;
                    // with a fourth item only two show.
                    if (i == _sourceDict.Count - 1 && width + _widthDict[key] <= PART_Grid.ActualWidth)
                    {
                        width += _widthDict[key];
                        DisplayItemSource.Add(new ItemModel(i, key,
                             _sourceDict[key]
                            ));
                    }
                    break;
                }

                width += _widthDict[key];
                DisplayItemSource.Add(new ItemModel(i, key,
                    _sourceDict[key]
                    ));
            }
            displayElementUsedWidth = width;
            totalElementUsedWidth = width;
            // Setting -1 first forces a real change, so the callback runs, selecting and reporting
            // item 0 even when SelectedIndex was already 0.
            SelectedIndex = -1;
            SelectedIndex = 0;
            PART_MoreRadioButton.IsChecked = false;
            if (DisplayItemSource.Count == _sourceDict.Count)
            {
                hideElementUsedWidth = 0;
                PART_btnMore.Visibility = Visibility.Collapsed;
                return;
            }
            for (; i < _sourceDict.Keys.Count; i++)
            {
                var key = _sourceDict.Keys.ElementAt(i);
                if (!_widthDict.ContainsKey(key))
                {
                    var text = new FormattedText(key,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        ff,
                        FontSize,
                        Foreground);
                    var tmpsize = Math.Max(49, text.WidthIncludingTrailingWhitespace + 26);
                    _widthDict[key] = tmpsize;
                }
                totalElementUsedWidth += _widthDict[key];
                // Hidden models keep their map index, which OnSelectedIndexChanged matches on.
                HidedSource.Add(new ItemModel(i, key,
                    _sourceDict[key]
                    ));
            }
            PART_btnMore.Visibility = Visibility.Visible;
            // A left margin equal to the strip's width places the button directly after the last
            // shown item.
            PART_btnMore.Margin = new Thickness(width, 0, 0, 0);
        }
        /// <summary>
        /// 隐藏元素点击弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_btnMoreToggleBtn_Checked(object sender, RoutedEventArgs e)
        {
            // PART_Popup_Closed unchecks the toggle, so its next click raises Checked again and
            // reopens the popup.
            PART_Popup.IsOpen = true;
        }
        /// <summary>
        /// 隐藏元素选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_PopupListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a single added item is handled; pure removals, such as when the selected item
            // leaves the popup during a reflow, are ignored.
            if (e.AddedItems.Count != 1) return;
            var model = e.AddedItems[0] as ItemModel;
            if (model == null) return;

            var ff = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            FormattedText text = new FormattedText(model.DisplayName,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                ff,
                FontSize,
                Foreground);
            // The button is about to show this item's name, so its width is measured as text plus
            // 30 before reflowing.
            hideElementUsedWidth = text.WidthIncludingTrailingWhitespace + 30;
            PART_MoreRadioButton.Content = model.DisplayName;
            PART_MoreRadioButton.IsChecked = true;
            PART_ListBox.SelectedIndex = -1;
            // Goes through the property callback, which finds the item in HidedSource and raises
            // SelectionChanged with it.
            SelectedIndex = model.Index;
            // The button's width changed along with its text, so the strip is reflowed. A longer
            // name can push more items into the popup; a shorter one can pull items in, possibly
            // this one, which resets the button to its label.
            FilletElementDisplayArea(PART_Grid.ActualWidth - hideElementUsedWidth - displayElementUsedWidth);
            // If the item is still hidden, its index is recomputed from its popup position, since
            // hidden items follow the strip in order: with 3 items shown and popup position 1, the
            // index is 4.
            if (PART_MoreRadioButton.Content.ToString() != MoreButtonContent)
            {
                SelectedIndex = PART_PopupListBox.SelectedIndex + DisplayItemSource.Count;
            }
            PART_Popup.IsOpen = false;

        }
        /// <summary>
        /// 更多按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_MoreRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Showing the label, the button opens the popup; showing a hidden item's name, it
            // selects or reports that item.
            if (sender is RadioButton rbn)
            {
                if (rbn.Content.ToString() == MoreButtonContent)
                {
                    PART_Popup.IsOpen = true;
                    return;
                }
                else if (PART_ListBox.SelectedIndex == -1)
                {
                    // The named hidden item is already the selection, so it is only reported
                    // again.
                    OnSelectionChanged(SelectedItem);
                    return;
                }
                // A strip item is selected, so the strip is cleared and the named item is selected
                // through the map.
                PART_ListBox.SelectedIndex = -1;
                SelectItemByName((rbn).Content.ToString());
            }
        }
        /// <summary>
        /// 下拉框闭合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_Popup_Closed(object sender, EventArgs e)
        {
            // The more button is unchecked only when nothing is picked in the popup, so a chosen
            // hidden item keeps its button checked. The toggle is always reset so that its next
            // click raises Checked.
            if (PART_PopupListBox.SelectedItem == null)
            {
                PART_MoreRadioButton.IsChecked = false;
            }
            PART_btnMoreToggleBtn.IsChecked = false;
        }
        /// <summary>
        /// 正常显示元素点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_ListBoxThemeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the item that is already selected changes no property, so SelectionChanged
            // is raised directly; otherwise assigning SelectedIndex raises it through the
            // callback.
            if (SelectedIndex == PART_ListBox.SelectedIndex)
            {
                if (!(sender is QuaberixRadioButton rbn)) return;
                if (!(rbn.DataContext is ItemModel item)) return;
                OnSelectionChanged(item.DataContext);
            }
            else
            {
                SelectedIndex = PART_ListBox.SelectedIndex;
            }
            // A strip item now holds the selection, so the more button is unchecked in both cases.
            PART_MoreRadioButton.IsChecked = false;
        }

        #region 销毁

        /// <summary>
        /// Detaches the handlers added in the constructor. Handlers added through
        /// DependencyPropertyDescriptor.AddValueChanged are held by the descriptor, so without this
        /// removal the control stays referenced.
        /// </summary>
        public void Dispose()
        {
            this.SizeChanged -= Grid_SizeChanged;
            DependencyPropertyDescriptor.FromProperty(Control.FontSizeProperty, typeof(QuaberixQuoteAutoShrinkList)).RemoveValueChanged(this, FontSizeValueChanged);
        }
        #endregion
    }
}
