// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's searchable combo box.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HSUCF.WPF.Controls
{
    public delegate void HsCheckedEventHandler(object sender, HsCheckedEventArgs e);

    public partial class HsCheckedEventArgs : RoutedEventArgs
    {
        public HsCheckedEventArgs(RoutedEvent routedEvent, string addedKey, object addedItem) : base(routedEvent)
        {
            AddedKey = addedKey;
            AddedItem = addedItem;
        }

        /// <summary>Text key of the item that was picked.</summary>
        public string AddedKey { get; }

        public object AddedItem { get; }
    }

    public partial class HsComboBox : ComboBox
    {
        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            nameof(Checked), RoutingStrategy.Bubble, typeof(HsCheckedEventHandler), typeof(HsComboBox));

        public static readonly DependencyProperty WatermarkProperty = Register<object>(nameof(Watermark));
        public static readonly DependencyProperty EmptyContentProperty = Register<object>(nameof(EmptyContent));
        public static readonly DependencyProperty EmptyContentForgroundProperty = Register<Brush>(nameof(EmptyContentForground));
        public static readonly DependencyProperty InnerTextProperty = Register<string>(nameof(InnerText));
        public static readonly DependencyProperty CornerRadiusProperty = Register<CornerRadius>(nameof(CornerRadius));
        public static readonly DependencyProperty DropDownBackgroundProperty = Register<Brush>(nameof(DropDownBackground));
        public static readonly DependencyProperty DropDownMaxHeightProperty = DependencyProperty.Register(
            nameof(DropDownMaxHeight), typeof(double), typeof(HsComboBox),
            new PropertyMetadata(double.PositiveInfinity, (d, e) => ((HsComboBox)d).MaxDropDownHeight = (double)e.NewValue));
        public static readonly DependencyProperty FocusBackgroundProperty = Register<Brush>(nameof(FocusBackground));
        public static readonly DependencyProperty MouseOverBackgroundProperty = Register<Brush>(nameof(MouseOverBackground));
        public static readonly DependencyProperty ItemHoverBackgroundProperty = Register<Brush>(nameof(ItemHoverBackground));
        public static readonly DependencyProperty ItemHoverForegroundProperty = Register<Brush>(nameof(ItemHoverForeground));
        public static readonly DependencyProperty ItemSelectedBackgroundProperty = Register<Brush>(nameof(ItemSelectedBackground));
        public static readonly DependencyProperty HoverItemShowPreviewProperty = Register<bool>(nameof(HoverItemShowPreview), true);
        public static readonly DependencyProperty TriggerOnPreviewDownProperty = Register<bool>(nameof(TriggerOnPreviewDown));
        public static readonly DependencyProperty RefreshIntervalTimeProperty = Register<int>(nameof(RefreshIntervalTime));

        private static DependencyProperty Register<T>(string name, T defaultValue = default(T)) =>
            DependencyProperty.Register(name, typeof(T), typeof(HsComboBox), new PropertyMetadata(defaultValue));

        public HsComboBox()
        {
            AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent,
                new TextChangedEventHandler((s, e) => InnerText = Text));
        }

        /// <summary>Raised when the user picks an item; CheckedItem then holds it.</summary>
        public event HsCheckedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        /// <summary>The picked item; setting it selects that item.</summary>
        public object CheckedItem
        {
            get { return _checkedItem; }
            set
            {
                _checkedItem = value;
                SelectedItem = value;
            }
        }

        private object _checkedItem;

        public object Watermark { get { return GetValue(WatermarkProperty); } set { SetValue(WatermarkProperty, value); } }

        public object EmptyContent { get { return GetValue(EmptyContentProperty); } set { SetValue(EmptyContentProperty, value); } }

        public Brush EmptyContentForground { get { return (Brush)GetValue(EmptyContentForgroundProperty); } set { SetValue(EmptyContentForgroundProperty, value); } }

        /// <summary>Text typed in the edit box.</summary>
        public string InnerText { get { return (string)GetValue(InnerTextProperty); } set { SetValue(InnerTextProperty, value); } }

        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }

        public Brush DropDownBackground { get { return (Brush)GetValue(DropDownBackgroundProperty); } set { SetValue(DropDownBackgroundProperty, value); } }

        public double DropDownMaxHeight
        {
            get { return (double)GetValue(DropDownMaxHeightProperty); }
            set { SetValue(DropDownMaxHeightProperty, value); }
        }

        public Brush FocusBackground { get { return (Brush)GetValue(FocusBackgroundProperty); } set { SetValue(FocusBackgroundProperty, value); } }

        public Brush MouseOverBackground { get { return (Brush)GetValue(MouseOverBackgroundProperty); } set { SetValue(MouseOverBackgroundProperty, value); } }

        public Brush ItemHoverBackground { get { return (Brush)GetValue(ItemHoverBackgroundProperty); } set { SetValue(ItemHoverBackgroundProperty, value); } }

        public Brush ItemHoverForeground { get { return (Brush)GetValue(ItemHoverForegroundProperty); } set { SetValue(ItemHoverForegroundProperty, value); } }

        public Brush ItemSelectedBackground { get { return (Brush)GetValue(ItemSelectedBackgroundProperty); } set { SetValue(ItemSelectedBackgroundProperty, value); } }

        public bool HoverItemShowPreview { get { return (bool)GetValue(HoverItemShowPreviewProperty); } set { SetValue(HoverItemShowPreviewProperty, value); } }

        public bool TriggerOnPreviewDown { get { return (bool)GetValue(TriggerOnPreviewDownProperty); } set { SetValue(TriggerOnPreviewDownProperty, value); } }

        /// <summary>Milliseconds between a keystroke and the refresh of the item list.</summary>
        public int RefreshIntervalTime { get { return (int)GetValue(RefreshIntervalTimeProperty); } set { SetValue(RefreshIntervalTimeProperty, value); } }

        /// <summary>Re-reads the item source, e.g. after its items changed without notification.</summary>
        public void NotifyRefreshItemSource()
        {
            Items.Refresh();
        }

        /// <summary>Runs the validation rules of the text and selection bindings now.</summary>
        public void StartValidation()
        {
            GetBindingExpression(TextProperty)?.UpdateSource();
            GetBindingExpression(SelectedItemProperty)?.UpdateSource();
            GetBindingExpression(SelectedValueProperty)?.UpdateSource();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem == null) return;
            _checkedItem = SelectedItem;
            RaiseEvent(new HsCheckedEventArgs(CheckedEvent, ItemKey(SelectedItem), SelectedItem));
        }

        private string ItemKey(object item)
        {
            string path = TextSearch.GetTextPath(this);
            if (string.IsNullOrEmpty(path)) path = DisplayMemberPath;
            if (!string.IsNullOrEmpty(path))
            {
                var property = item.GetType().GetProperty(path);
                if (property != null) return Convert.ToString(property.GetValue(item, null));
            }
            return item.ToString();
        }
    }
}
