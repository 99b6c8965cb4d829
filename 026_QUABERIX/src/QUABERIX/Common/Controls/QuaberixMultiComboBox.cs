/*
 * A multi-select drop-down control that builds one CheckboxItemModel per ItemsSource entry. It
 * keeps a tri-state IsSelectedAll, a comma-joined SelectValues string and a DisplayText in step
 * with those items. Changing an item's check state recomputes IsSelectedAll, raises
 * SelectionChanged if the checked Content list differs from the last one, and rewrites
 * SelectValues and DisplayText. Setting IsSelectedAll checks or unchecks every item, and setting
 * SelectValues pushes check states back onto the items by Value. Three bool flags stop these paths
 * from re-entering each other. The template must hold a ComboBox, whose DropDownClosed applies
 * AllowSelectedEmpty.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Common.Controls
{
    public class QuaberixMultiComboBox : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// 下拉框
        /// </summary>
        private ComboBox _cbx;

        /// <summary>
        /// When true, CheckableItem_PropertyChanged reacts to item IsChecked changes.
        /// IsSelectedAllChange clears it while setting every item, so those changes don't each
        /// recount items and raise SelectionChanged.
        /// </summary>
        private bool _ignorePropertyChanged;

        /// <summary>
        /// Set while UpdateControlStatus runs. A SelectValues change caused by its own item updates
        /// then returns at once instead of re-entering.
        /// </summary>
        private bool _ignoreValueMemberChange;

        /// <summary>
        /// When true, IsSelectedAllChange acts on IsSelectedAll changes. It is cleared around
        /// assignments made inside the control, so those only record the state and don't re-check
        /// or uncheck items.
        /// </summary>
        private bool _ignoreItemPropertyChanged;

        #region -- Selection & DataContenxt Property


        #region -- SelectedValue

        /// <summary>
        /// 已选项集合
        /// </summary>
        private List<string> _selectedValues = new List<string>();

        /// <summary>
        /// 已选项值
        /// </summary>
        public static readonly DependencyProperty SelectValuesProperty;

        /// <summary>
        /// Comma-joined Value strings of the checked items, written by UpdateDisplayText. Assigning
        /// it sets each item's IsChecked by exact Value match; for example "v1,v3" checks the items
        /// whose Value is v1 or v3 and unchecks the rest.
        /// </summary>
        public string SelectValues
        {
            get { return (string)GetValue(SelectValuesProperty); }
            set { SetValue(SelectValuesProperty, value); }
        }

        /// <summary>
        /// 控制组件逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnSelectValuesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is QuaberixMultiComboBox comboBox)
            {
                comboBox.UpdateControlStatus();
            }
        }
        #endregion


        #region -- DisplayMember

        /// <summary>
        /// DisplayMember
        /// </summary>
        public static readonly DependencyProperty DisplayMemberProperty;

        /// <summary>
        /// Name of the item property read for each Content. It is read only in OnItemsSourceChanged
        /// and has no change callback, so it must be set before ItemsSource to take effect.
        /// </summary>
        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        #endregion

        #region -- ValueMember

        /// <summary>
        /// ValueMember
        /// </summary>
        public static readonly DependencyProperty ValueMemberProperty;

        /// <summary>
        /// Name of the item property read for each Value. Like DisplayMember, it takes effect only
        /// when ItemsSource is next assigned.
        /// </summary>
        public string ValueMember
        {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }
        #endregion

        #region -- ItemsSource

        /// <summary>
        /// 数据源
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty;

        /// <summary>
        /// Items are rebuilt only when this property is given a different object. Adding to or
        /// removing from the same collection later does not rebuild CheckableItems.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = sender as QuaberixMultiComboBox;
            if (comboBox == null) return;

            // Detach handlers from the old items first, so discarded items can no longer call back
            // into this control.
            foreach (var item in comboBox.CheckableItems)
            {
                item.PropertyChanged -= comboBox.CheckableItem_PropertyChanged;
            }
            comboBox.CheckableItems.Clear();
            // Done after the Clear so that, if the value changes, IsSelectedAllChange sees an
            // empty CheckableItems and returns without touching items.
            comboBox.IsSelectedAll = comboBox.DefalutSelectAll;
            comboBox._selectedValues.Clear();

            var itemsSource = comboBox.ItemsSource;
            // A null source leaves the list empty and skips UpdateDisplayText, so DisplayText and
            // SelectValues keep their previous values.
            if (itemsSource == null) return;

            // Declared outside the loop. If DisplayMember or ValueMember names a property an item
            // lacks, that item reuses the previous item's content or value, or the empty string
            // for the first item.
            string content = "";
            string value = "";

            foreach (var item in itemsSource)
            {
                // String items, and any item when no member name is set, use ToString for the
                // text.
                if (item is string || string.IsNullOrWhiteSpace(comboBox.DisplayMember))
                {
                    content = item.ToString();
                }
                else
                {
                    // The property is looked up by name on each item's own runtime type, so items
                    // of mixed types each resolve it separately.
                    var info = item.GetType().GetProperty(comboBox.DisplayMember);
                    // A property that returns null gives an empty string here.
                    if (info != null) content = Convert.ToString(info.GetValue(item, null));
                }
                if (item is string || string.IsNullOrWhiteSpace(comboBox.ValueMember))
                {
                    value = item.ToString();
                }
                else
                {
                    var info = item.GetType().GetProperty(comboBox.ValueMember);
                    if (info != null) value = Convert.ToString(info.GetValue(item, null));
                }

                // Every new item takes DefalutSelectAll as its check state, and when checked its
                // content is recorded as selected before any event fires.
                var checkableItem = new CheckboxItemModel(comboBox.DefalutSelectAll, content, value);
                comboBox.CheckableItems.Add(checkableItem);
                checkableItem.PropertyChanged += comboBox.CheckableItem_PropertyChanged;
                // _selectedValues is seeded with Content, matching what RaiseSelectionChanged
                // compares against.
                if (comboBox.DefalutSelectAll) comboBox._selectedValues.Add(content);
            }

            // With DefalutSelectAll true this shows 全部 and sets SelectValues to every Value. With
            // it false it shows WaterMark and clears SelectValues.
            comboBox.UpdateDisplayText();
        }
        #endregion

        #region -- DisplayText

        /// <summary>
        /// DisplayText
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty;

        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }
        #endregion

        #region -- DisplayText Foreground

        /// <summary>
        /// DisplayText.Foreground Color
        /// </summary>
        public static readonly DependencyProperty DisplayTextForegroundProperty;

        public Brush DisplayTextForeground
        {
            get { return (Brush)GetValue(DisplayTextForegroundProperty); }
            set { SetValue(DisplayTextForegroundProperty, value); }
        }
        #endregion

        #region -- WaterMark

        /// <summary>
        /// WaterMark
        /// </summary>
        public static readonly DependencyProperty WaterMarkProperty;

        public string WaterMark
        {
            get { return (string)GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }
        #endregion

        #region -- IsSelectedAll

        /// <summary>
        /// IsSelectedAll
        /// </summary>
        public static readonly DependencyProperty IsSelectedAllProperty;

        private static void OnIsSelectedAll_PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = sender as QuaberixMultiComboBox;
            if (comboBox == null) return;
            // Passes the previous value, not the new one. IsSelectedAllChange decides from it
            // whether to check or uncheck every item.
            comboBox.IsSelectedAllChange((bool?)e.OldValue);
        }

        /// <summary>
        /// Tri-state: true when every item is checked, false when none are, null when some are.
        /// </summary>
        public bool? IsSelectedAll
        {
            get { return (bool?)GetValue(IsSelectedAllProperty); }
            set { SetValue(IsSelectedAllProperty, value); }
        }
        #endregion

        #region -- CheckBoxStyle
        /// <summary>
        /// CheckBoxStyle
        /// </summary>
        public static readonly DependencyProperty CheckBoxStyleProperty;

        public Style CheckBoxStyle
        {
            get { return (Style)GetValue(CheckBoxStyleProperty); }
            set { SetValue(CheckBoxStyleProperty, value); }
        }
        #endregion

        #region -- AllowSelectedEmpty

        /// <summary>
        /// AllowSelectedEmpty
        /// </summary>
        public static readonly DependencyProperty AllowSelectedEmptyProperty;

        /// <summary>
        /// Read only when the drop-down closes. If it is false and SelectValues is empty,
        /// everything is selected again.
        /// </summary>
        public bool AllowSelectedEmpty
        {
            get { return (bool)GetValue(AllowSelectedEmptyProperty); }
            set { SetValue(AllowSelectedEmptyProperty, value); }
        }
        #endregion        

        #region -- DefalutSelectAll

        /// <summary>
        /// DefalutSelectAll
        /// </summary>
        public static readonly DependencyProperty DefalutSelectAllProperty;

        /// <summary>
        /// The check state given to every item when ItemsSource is rebuilt, and the value
        /// IsSelectedAll is reset to at that point.
        /// </summary>
        public bool DefalutSelectAll
        {
            get { return (bool)GetValue(DefalutSelectAllProperty); }
            set { SetValue(DefalutSelectAllProperty, value); }
        }
        #endregion

        #region -- PropertyChanged

        /// <summary>
        /// Raised by the CheckableItems setter. The dependency properties notify through WPF's
        /// property system instead.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region -- CheckableItems

        /// <summary>
        /// 组合框中单个数据
        /// </summary>
        private ObservableCollection<CheckboxItemModel> _items;

        /// <summary>
        /// Raises PropertyChanged when replaced, so template bindings pick up the new collection.
        /// Item additions and removals notify through the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<CheckboxItemModel> CheckableItems
        {
            get
            {
                return _items;
            }

            set
            {
                _items = value;
                OnPropertyChanged(nameof(CheckableItems));
            }
        }
        #endregion

        #region -- SelectionChangedEvent

        /// <summary>
        /// 选择项目改变事件
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent;

        [System.ComponentModel.Description("选中项改变事件")]
        public event QuaberixComboBoxSelectionChangedHandler SelectionChanged
        {
            add => this.AddHandler(SelectionChangedEvent, value);
            remove => this.RemoveHandler(SelectionChangedEvent, value);
        }

        /// <summary>
        /// RaiseEvent needs the args' RoutedEvent set, which the two-argument event-args
        /// constructor does.
        /// </summary>
        protected virtual void OnSelectionChanged(QuaberixComboBoxSelectionChangedEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion
        #endregion

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static QuaberixMultiComboBox()
        {
            SelectValuesProperty = DependencyProperty.Register("SelectValues", typeof(string), typeof(QuaberixMultiComboBox), new PropertyMetadata(null, OnSelectValuesChanged));

            DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(QuaberixMultiComboBox), new PropertyMetadata(null));

            ValueMemberProperty = DependencyProperty.Register("ValueMember", typeof(string), typeof(QuaberixMultiComboBox), new PropertyMetadata(null));

            ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(QuaberixMultiComboBox), new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

            DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string), typeof(QuaberixMultiComboBox), new PropertyMetadata("全部"));

            DisplayTextForegroundProperty = DependencyProperty.Register("DisplayTextForeground", typeof(Brush), typeof(QuaberixMultiComboBox), new PropertyMetadata(Brushes.White));

            WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string), typeof(QuaberixMultiComboBox), new PropertyMetadata("全部"));

            // Defaults to true, matching DefalutSelectAll's default, so a fresh control starts
            // fully selected.
            IsSelectedAllProperty = DependencyProperty.Register("IsSelectedAll", typeof(bool?), typeof(QuaberixMultiComboBox), new PropertyMetadata(true, OnIsSelectedAll_PropertyChanged));

            CheckBoxStyleProperty = DependencyProperty.Register("CheckBoxStyle", typeof(Style), typeof(QuaberixMultiComboBox), new PropertyMetadata(null));

            AllowSelectedEmptyProperty = DependencyProperty.Register("AllowSelectedEmpty", typeof(bool), typeof(QuaberixMultiComboBox), new PropertyMetadata(true));

            DefalutSelectAllProperty = DependencyProperty.Register("DefalutSelectAll", typeof(bool), typeof(QuaberixMultiComboBox), new PropertyMetadata(true));

            // Bubble routing lets handlers on ancestor elements also receive SelectionChanged.
            SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(QuaberixComboBoxSelectionChangedHandler), typeof(QuaberixMultiComboBox));

            // Makes the control look up its default style by its own type.
            // QuaberixMultiComboBox_Loaded expects that template to place a ComboBox as the first
            // child of the first visual child.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixMultiComboBox), new FrameworkPropertyMetadata(typeof(QuaberixMultiComboBox)));
        }

        public QuaberixMultiComboBox()
        {
            // Both flags start true, so the item and select-all handlers are active from the
            // start.
            _ignorePropertyChanged = true;
            _ignoreItemPropertyChanged = true;
            CheckableItems = new ObservableCollection<CheckboxItemModel>();
            Loaded += QuaberixMultiComboBox_Loaded;
        }

        private void QuaberixMultiComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the ComboBox lookup and the DropDownClosed hook happen only once,
            // even if the control is loaded again.
            Loaded -= QuaberixMultiComboBox_Loaded;
            //获取下拉框ComboBox
            try
            {
                // A missing child (GetChild throws on an out-of-range index) and a child that
                // isn't a ComboBox both end in an ArgumentNullException.
                _cbx = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(this, 0), 0) as ComboBox;
            }
            catch
            {
                throw new ArgumentNullException("Comboxbox for MultiSelectCombobox is null", "Error");
            }
            if (_cbx == null)
                throw new ArgumentNullException("Comboxbox for MultiSelectCombobox is null", "Error");
            _cbx.DropDownClosed += _cbx_DropDownClosed;
        }

        /// <summary>
        /// 触发选择事件
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // Collects the Content, not the Value, of checked items. A null IsChecked counts as
            // unchecked.
            List<string> selectedValues = new List<string>();
            foreach (var item in CheckableItems)
            {
                if (item.IsChecked.GetValueOrDefault())
                    selectedValues.Add(item.Content);
            }
            // The event fires only when the new list differs from _selectedValues in length or at
            // some position. Example: previous [A, B] and now [A, C] have equal length but differ
            // at index 1, so it fires; [A, B] again does not.
            if (selectedValues.Count != _selectedValues.Count)
            {
                OnSelectionChanged(new QuaberixComboBoxSelectionChangedEventArgs(selectedValues, SelectionChangedEvent));
            }
            else
            { 
                for (int i = 0; i < _selectedValues.Count; i++)
                {
                    if (_selectedValues[i] != selectedValues[i])
                    {
                        OnSelectionChanged(new QuaberixComboBoxSelectionChangedEventArgs(selectedValues, SelectionChangedEvent));
                        break;
                    }
                }
            }

            // Stored even when no event fired, so the next comparison starts from the current
            // state.
            _selectedValues = selectedValues;
        }

        /// <summary>
        /// 单个录入框改变事件
        /// </summary>
        private void CheckableItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs only for IsChecked changes, and only while _ignorePropertyChanged is true;
            // IsSelectedAllChange turns that off during its bulk update.
            if (!_ignorePropertyChanged || e.PropertyName != "IsChecked") return;
            int totalSelectedCheckbox = 0;
            foreach (var item in CheckableItems)
            {
                if (item.IsChecked.GetValueOrDefault())
                {
                    totalSelectedCheckbox++;
                }
            }
            // Cleared so the IsSelectedAll assignment below only records the state and
            // IsSelectedAllChange leaves the items alone. Example: 3 items with 2 checked gives
            // null; 3 of 3 gives true; 0 gives false.
            _ignoreItemPropertyChanged = false;
            if (totalSelectedCheckbox == 0)
            {
                IsSelectedAll = false;
            }
            else if (totalSelectedCheckbox < CheckableItems.Count)
            {
                IsSelectedAll = null;
            }
            else
            {
                IsSelectedAll = true;
            }
            RaiseSelectionChanged();
            _ignoreItemPropertyChanged = true;
            // UpdateDisplayText assigns SelectValues, whose change callback runs
            // UpdateControlStatus to set each item's IsChecked from those values.
            UpdateDisplayText();
        }

        private void _cbx_DropDownClosed(object sender, EventArgs e)
        {
            // Example: the drop-down closes with nothing checked and AllowSelectedEmpty false.
            // IsSelectedAll goes from false to true, and IsSelectedAllChange checks every item.
            if (string.IsNullOrEmpty(SelectValues) && !AllowSelectedEmpty)
                IsSelectedAll = true;
        }

        /// <summary>
        /// 全选改变事件
        /// </summary>
        /// <param name="isChecked"></param>
        private void IsSelectedAllChange(bool? isChecked)
        {
            // Skips assignments made while CheckableItem_PropertyChanged or this method is setting
            // IsSelectedAll. Also does nothing when there are no items.
            if (!_ignoreItemPropertyChanged || CheckableItems.Count == 0) return;
            _ignorePropertyChanged = false;

            // Chooses by the previous value. From false or null (none or some checked) it checks
            // every item; from true it unchecks every item. So leaving a partial selection always
            // leads to all selected.
            if (isChecked == null || isChecked == false)
            {
                foreach (var item in CheckableItems)
                {
                    item.IsChecked = true;
                }
                _ignoreItemPropertyChanged = false;
                // Forces true whatever the new value was. _ignoreItemPropertyChanged is cleared so
                // this assignment doesn't re-enter this method.
                IsSelectedAll = true;
                _ignoreItemPropertyChanged = true;
            }
            else
            {
                foreach (var item in CheckableItems)
                {
                    item.IsChecked = false;
                }
            }
            RaiseSelectionChanged();
            // Restored before UpdateDisplayText, so any item changes UpdateControlStatus makes
            // from the new SelectValues are handled by CheckableItem_PropertyChanged again.
            _ignorePropertyChanged = true;
            UpdateDisplayText();
        }

        /// <summary>
        /// 显示的值改变处理
        /// </summary>
        private void UpdateDisplayText()
        {
            //全选
            if (IsSelectedAll.GetValueOrDefault()) //true
            {
                // In this branch SelectValues joins the Value of every item, checked or not, with
                // ','.
                DisplayText = "全部";
                string tmpstr = string.Join(",", CheckableItems.ToList().Select(p => p.Value));
                SelectValues = tmpstr;
                this.SetResourceReference(DisplayTextForegroundProperty, "QuaberixUnSelect");
            } //无一选中
            else if (IsSelectedAll == false) //false
            {
                DisplayText = WaterMark;
                SelectValues = string.Empty;
                this.SetResourceReference(DisplayTextForegroundProperty, "QuaberixUnSelect");
            } // 多值选中
            else // != CheckableItems.Count  
            {
                // Some checked: SelectValues joins the checked Values with ',', while DisplayText
                // joins their Content with the full-width '，'. Example: A(v1) and C(v3) checked
                // and B(v2) not gives SelectValues "v1,v3" and DisplayText "A，C".
                StringBuilder display = new StringBuilder();
                List<string> selectvalues = new List<string>(); //将已选择的内容放入selectvalues数组中
                foreach (var item in CheckableItems)
                {
                    if (item.IsChecked.GetValueOrDefault())
                    {
                        selectvalues.Add(item.Value);
                        display.Append(item.Content);
                        display.Append("，");
                    }
                }
                SelectValues = string.Join(",", selectvalues);
                // TrimEnd removes every trailing '，', so one that ends the last Content is dropped
                // as well.
                DisplayText = display.ToString().TrimEnd('，');
                this.SetResourceReference(DisplayTextForegroundProperty, "QuaberixUnSelect");
            }
        }

        /// <summary>
        /// 更新控件中的每个元素(IsChecked)
        /// </summary>
        private void UpdateControlStatus()
        {
            // Setting IsChecked below can lead through CheckableItem_PropertyChanged and
            // UpdateDisplayText back to a SelectValues change. That change returns here instead of
            // restarting this loop.
            if (_ignoreValueMemberChange)
                return;

            _ignoreValueMemberChange = true;

            // An empty or null SelectValues gives an array holding one null, so only an item whose
            // Value is null would be checked. Otherwise values are split on ',' and matched whole
            // and case-sensitively.
            string[] values = string.IsNullOrEmpty(SelectValues) ? new string[1] : SelectValues.Split(',');

            foreach (var item in CheckableItems)
            {
                item.IsChecked = values.Contains(item.Value);
            }

            //结束判断
            _ignoreValueMemberChange = false;
        }
    }
}
