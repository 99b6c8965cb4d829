using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// Text box that asks its Provider for suggestions a short Delay after the user stops typing
    /// and lists them in a drop-down; Up/Down move in the list, Enter or a click takes the item,
    /// Escape closes the list.
    /// </summary>
    [TemplatePart(Name = PartEditor, Type = typeof(TextBox))]
    [TemplatePart(Name = PartPopup, Type = typeof(Popup))]
    [TemplatePart(Name = PartSelector, Type = typeof(Selector))]
    public class AutoCompleteTextBox : Control
    {
        public const string PartEditor = "PART_Editor";
        public const string PartPopup = "PART_Popup";
        public const string PartSelector = "PART_Selector";

        public static readonly DependencyProperty DelayProperty = DependencyProperty.Register("Delay", typeof(int), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(200));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ProviderProperty = DependencyProperty.Register("Provider", typeof(ISuggestionProvider), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private TextBox editor;
        private Popup popup;
        private Selector itemsSelector;
        private DispatcherTimer fetchTimer;
        private BindingEvaluator bindingEvaluator;
        private bool isUpdatingText;
        private string filter;

        static AutoCompleteTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoCompleteTextBox), new FrameworkPropertyMetadata(typeof(AutoCompleteTextBox)));
        }

        /// <summary>
        /// 输入停止后多少毫秒开始查询
        /// </summary>
        public int Delay
        {
            get { return (int)GetValue(DelayProperty); }
            set { SetValue(DelayProperty, value); }
        }

        /// <summary>
        /// Path of the item's property shown as its text; empty means the item's ToString.
        /// </summary>
        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public ISuggestionProvider Provider
        {
            get { return (ISuggestionProvider)GetValue(ProviderProperty); }
            set { SetValue(ProviderProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (editor != null)
            {
                editor.TextChanged -= OnEditorTextChanged;
                editor.PreviewKeyDown -= OnEditorKeyDown;
            }
            if (itemsSelector != null)
            {
                itemsSelector.PreviewMouseLeftButtonUp -= OnSelectorMouseUp;
            }

            editor = GetTemplateChild(PartEditor) as TextBox;
            popup = GetTemplateChild(PartPopup) as Popup;
            itemsSelector = GetTemplateChild(PartSelector) as Selector;

            if (editor != null)
            {
                editor.TextChanged += OnEditorTextChanged;
                editor.PreviewKeyDown += OnEditorKeyDown;
            }
            if (itemsSelector != null)
            {
                itemsSelector.PreviewMouseLeftButtonUp += OnSelectorMouseUp;
                if (ItemTemplate == null && itemsSelector is ItemsControl)
                {
                    itemsSelector.DisplayMemberPath = DisplayMember;
                }
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Focus given to the control itself goes on to its text box.
            if (e.OriginalSource == this && editor != null)
            {
                editor.Focus();
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteTextBox)d;
            if (e.NewValue != null)
            {
                box.isUpdatingText = true;
                box.Text = box.GetDisplayText(e.NewValue);
                box.isUpdatingText = false;
                if (box.editor != null)
                {
                    box.editor.CaretIndex = box.editor.Text.Length;
                }
            }
        }

        private string GetDisplayText(object item)
        {
            if (string.IsNullOrEmpty(DisplayMember))
            {
                return item.ToString();
            }
            if (bindingEvaluator == null || bindingEvaluator.ValueBinding.Path.Path != DisplayMember)
            {
                bindingEvaluator = new BindingEvaluator(new Binding(DisplayMember));
            }
            return bindingEvaluator.Evaluate(item);
        }

        /// <summary>
        /// Typed text drops the taken item and restarts the wait before the next query; an empty
        /// box closes the list.
        /// </summary>
        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            if (isUpdatingText)
            {
                return;
            }
            if (fetchTimer == null)
            {
                fetchTimer = new DispatcherTimer();
                fetchTimer.Tick += OnFetchTimerTick;
            }
            fetchTimer.Stop();
            SelectedItem = null;
            filter = editor.Text;
            if (string.IsNullOrEmpty(filter))
            {
                IsDropDownOpen = false;
                return;
            }
            fetchTimer.Interval = TimeSpan.FromMilliseconds(Math.Max(0, Delay));
            fetchTimer.Start();
        }

        /// <summary>
        /// The provider runs off the UI thread; its answer is shown only if the text has not
        /// changed meanwhile.
        /// </summary>
        private void OnFetchTimerTick(object sender, EventArgs e)
        {
            fetchTimer.Stop();
            ISuggestionProvider provider = Provider;
            if (provider == null || itemsSelector == null)
            {
                return;
            }
            string query = filter;
            Task.Factory.StartNew(() => (provider.GetSuggestions(query) ?? new object[0]).Cast<object>().ToList())
                .ContinueWith(t =>
                {
                    if (t.IsFaulted || query != filter)
                    {
                        return;
                    }
                    itemsSelector.ItemsSource = t.Result;
                    IsDropDownOpen = t.Result.Count > 0 && (editor == null || editor.IsKeyboardFocusWithin);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsDropDownOpen || itemsSelector == null)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Down:
                    if (itemsSelector.SelectedIndex < itemsSelector.Items.Count - 1)
                    {
                        itemsSelector.SelectedIndex++;
                    }
                    ScrollSelectedIntoView();
                    e.Handled = true;
                    break;
                case Key.Up:
                    if (itemsSelector.SelectedIndex > 0)
                    {
                        itemsSelector.SelectedIndex--;
                    }
                    ScrollSelectedIntoView();
                    e.Handled = true;
                    break;
                case Key.Enter:
                    Commit(itemsSelector.SelectedItem ?? (itemsSelector.Items.Count > 0 ? itemsSelector.Items[0] : null));
                    e.Handled = true;
                    break;
                case Key.Tab:
                    // Tab takes the highlighted item and still moves on.
                    if (itemsSelector.SelectedItem != null)
                    {
                        Commit(itemsSelector.SelectedItem);
                    }
                    IsDropDownOpen = false;
                    break;
                case Key.Escape:
                    IsDropDownOpen = false;
                    e.Handled = true;
                    break;
            }
        }

        private void ScrollSelectedIntoView()
        {
            var listBox = itemsSelector as ListBox;
            if (listBox != null && listBox.SelectedItem != null)
            {
                listBox.ScrollIntoView(listBox.SelectedItem);
            }
        }

        private void OnSelectorMouseUp(object sender, MouseButtonEventArgs e)
        {
            var container = TreeHelper.TryFindParent<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (container != null)
            {
                Commit(itemsSelector.ItemContainerGenerator.ItemFromContainer(container));
                editor?.Focus();
            }
        }

        private void Commit(object item)
        {
            if (item != null && item != DependencyProperty.UnsetValue)
            {
                SelectedItem = item;
            }
            IsDropDownOpen = false;
        }
    }
}
