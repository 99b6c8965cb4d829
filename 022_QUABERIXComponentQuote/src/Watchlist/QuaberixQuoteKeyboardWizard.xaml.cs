using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 键盘精灵: the typed code, name or spelling is looked up in the quote source and the matches
    /// are listed under the box; picking one (Enter or a click) sets SelectedItem and raises
    /// SelectionChanged and QuaberixQuoteKeyboardWizardSelected.
    /// </summary>
    public partial class QuaberixQuoteKeyboardWizard : UserControl, IDisposable
    {
        /// <summary>联想个数</summary>
        private const int MaxCount = 20;

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(QuaberixQuoteKeyboardWizard),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextPropertyChanged));
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(QuaberixQuoteKeyboardWizard), new PropertyMetadata(false));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(QuaberixQuoteKeyboardWizard), new PropertyMetadata(null));
        public static readonly DependencyProperty TextTypeProperty = DependencyProperty.Register("TextType", typeof(KeyboardWizardTextEnum), typeof(QuaberixQuoteKeyboardWizard), new PropertyMetadata(KeyboardWizardTextEnum.ProdCode));
        public static readonly DependencyProperty IsGlobalProperty = DependencyProperty.Register("IsGlobal", typeof(bool), typeof(QuaberixQuoteKeyboardWizard), new PropertyMetadata(false));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(QuaberixQuoteKeyboardWizard));
        public static readonly RoutedEvent QuaberixQuoteKeyboardWizardSelectedEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteKeyboardWizardSelected", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteKeyboardWizard));

        /// <summary>
        /// Set while the box text is changed from code, so that no lookup starts.
        /// </summary>
        private bool updatingText;
        private CancellationTokenSource searchCts;

        public QuaberixQuoteKeyboardWizard()
        {
            InitializeComponent();
            searchText.TextChanged += SearchText_TextChanged;
            searchText.PreviewKeyDown += SearchText_PreviewKeyDown;
            stockList.PreviewMouseLeftButtonDown += StockList_PreviewMouseLeftButtonDown;
        }

        /// <summary>输入的文本</summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>联想列表是否展开</summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>选中的品种 (QuoteSnapshot)</summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>选中后文本框显示的内容</summary>
        public KeyboardWizardTextEnum TextType
        {
            get { return (KeyboardWizardTextEnum)GetValue(TextTypeProperty); }
            set { SetValue(TextTypeProperty, value); }
        }

        /// <summary>
        /// 全局键盘精灵: picks also go to KeyboardWizardHandler
        /// </summary>
        public bool IsGlobal
        {
            get { return (bool)GetValue(IsGlobalProperty); }
            set { SetValue(IsGlobalProperty, value); }
        }

        /// <summary>
        /// 过滤的外盘市场类型; KeyboardWizardHandler.DefaultOutSideFilterMarketCode when not set
        /// </summary>
        public List<string> OutsideMarketTypeCodes { get; set; }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public event QuaberixQuoteEventHandler QuaberixQuoteKeyboardWizardSelected
        {
            add { AddHandler(QuaberixQuoteKeyboardWizardSelectedEvent, value); }
            remove { RemoveHandler(QuaberixQuoteKeyboardWizardSelectedEvent, value); }
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wizard = (QuaberixQuoteKeyboardWizard)d;
            if (!wizard.updatingText)
            {
                wizard.SetBoxText((string)e.NewValue);
            }
        }

        /// <summary>
        /// 按选中的品种刷新文本
        /// </summary>
        public void RefreshText()
        {
            string prodCode = null, name = null;
            var snapshot = SelectedItem as QuoteSnapshot;
            if (snapshot != null)
            {
                prodCode = string.IsNullOrEmpty(snapshot.DisplayProdCode) ? snapshot.ProdCode : snapshot.DisplayProdCode;
                name = snapshot.Name;
            }
            else if (SelectedItem is QuoteCode code)
            {
                prodCode = code.ProdCode;
                name = code.Name;
            }

            switch (TextType)
            {
                case KeyboardWizardTextEnum.ProdName:
                    SetBoxText(name ?? prodCode);
                    break;
                case KeyboardWizardTextEnum.ProdCodeWidthProdName:
                    SetBoxText(string.IsNullOrEmpty(name) ? prodCode : prodCode + " " + name);
                    break;
                default:
                    SetBoxText(prodCode);
                    break;
            }
        }

        private void SetBoxText(string text)
        {
            updatingText = true;
            try
            {
                searchText.Text = text ?? string.Empty;
                Text = searchText.Text;
                searchText.CaretIndex = searchText.Text.Length;
            }
            finally
            {
                updatingText = false;
            }
        }

        private async void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (updatingText)
            {
                return;
            }
            updatingText = true;
            Text = searchText.Text;
            updatingText = false;

            // Each keystroke cancels the lookup before it, so a late answer never replaces a newer one.
            searchCts?.Cancel();
            searchCts = new CancellationTokenSource();
            CancellationToken ct = searchCts.Token;

            string key = searchText.Text.Trim();
            if (key.Length == 0)
            {
                stockList.ItemsSource = null;
                IsExpanded = false;
                return;
            }

            List<string> outside = OutsideMarketTypeCodes ?? KeyboardWizardHandler.DefaultOutSideFilterMarketCode;
            IList<QuoteSnapshot> result = null;
            try
            {
                result = await Task.Run(() => QuaberixContext.QuoteAdapter.GetKeyboradWizard(key, MaxCount, null, outside));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteKeyboardWizard");
            }
            if (ct.IsCancellationRequested)
            {
                return;
            }

            stockList.ItemsSource = result;
            bool any = result != null && result.Count > 0;
            stockList.SelectedIndex = any ? 0 : -1;
            IsExpanded = any;
        }

        private void SearchText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsExpanded)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Down:
                    if (stockList.SelectedIndex < stockList.Items.Count - 1)
                    {
                        stockList.SelectedIndex++;
                        stockList.ScrollIntoView(stockList.SelectedItem);
                    }
                    e.Handled = true;
                    break;
                case Key.Up:
                    if (stockList.SelectedIndex > 0)
                    {
                        stockList.SelectedIndex--;
                        stockList.ScrollIntoView(stockList.SelectedItem);
                    }
                    e.Handled = true;
                    break;
                case Key.Enter:
                    Pick(stockList.SelectedItem as QuoteSnapshot);
                    e.Handled = true;
                    break;
                case Key.Escape:
                    IsExpanded = false;
                    e.Handled = true;
                    break;
            }
        }

        private void StockList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = ItemsControl.ContainerFromElement(stockList, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (item != null)
            {
                Pick(item.Content as QuoteSnapshot);
                e.Handled = true;
            }
        }

        private void Pick(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }
            object old = SelectedItem;
            SelectedItem = snapshot;
            IsExpanded = false;
            RefreshText();

            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, old == null ? new object[0] : new[] { old }, new object[] { snapshot }));

            var args = new QuaberixQuoteEventArgs(new QuoteCode(snapshot.ProdCode, snapshot.MarketCode, snapshot.Name), QuaberixQuoteKeyboardWizardSelectedEvent)
            {
                Type = QuaberixQuoteEventType.Code
            };
            RaiseEvent(args);
            if (IsGlobal)
            {
                KeyboardWizardHandler.OnQuaberixQuoteKeyboardWizardSelected(this, args);
            }
        }

        /// <summary>
        /// Focus given to the wizard goes on to its text box.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (e.OriginalSource == this)
            {
                searchText.Focus();
            }
        }

        public void Dispose()
        {
            searchCts?.Cancel();
            searchText.TextChanged -= SearchText_TextChanged;
            searchText.PreviewKeyDown -= SearchText_PreviewKeyDown;
            stockList.PreviewMouseLeftButtonDown -= StockList_PreviewMouseLeftButtonDown;
            IsExpanded = false;
        }
    }
}
