/*
 * Shows the sector blocks a chosen stock belongs to, with each block's live percentage change.
 * SetQuoteCode fetches the block list from QuaberixContext.QuoteAdapter and rebuilds _itemSource,
 * which the grid displays. As grid rows load and unload, they subscribe to and unsubscribe from
 * that block's quote. Published snapshots are matched back to rows on the UI thread to update the
 * gain text and colour. A double click on a row raises DoubleClickEvent with the block and the
 * current stock.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 股票板块弹出窗口类型
    /// </summary>
    internal partial class StockBlockDialog : HsWindow
    {
        /// <summary>
        /// 对话框标题栏背景
        /// </summary>
        public static readonly DependencyProperty DialogTitleBrushProperty = DependencyProperty.Register("DialogTitleBrush", typeof(SolidColorBrush), typeof(StockBlockDialog), new PropertyMetadata());

        /// <summary>
        /// 对话框背景
        /// </summary>
        public static readonly DependencyProperty DialogBackgroundProperty = DependencyProperty.Register("DialogBackground", typeof(SolidColorBrush), typeof(StockBlockDialog), new PropertyMetadata());

        /// <summary>
        /// 对话框标题栏背景
        /// </summary>
        public SolidColorBrush DialogTitleBrush
        {
            get { return (SolidColorBrush)GetValue(DialogTitleBrushProperty); }
            set { SetValue(DialogTitleBrushProperty, value); }
        }

        /// <summary>
        /// 对话框背景
        /// </summary>
        public SolidColorBrush DialogBackground
        {
            get { return (SolidColorBrush)GetValue(DialogBackgroundProperty); }
            set { SetValue(DialogBackgroundProperty, value); }
        }

        /// <summary>
        /// A copy of the stock now shown, or null for none. It drives the early return for a
        /// repeated code and is passed out with DoubleClickEvent.
        /// </summary>
        private QuoteCode _stock = null;
        /// <summary>
        /// This flag is only written and read through SetShowState and GetShowState, and nothing
        /// else in the class acts on it.
        /// </summary>
        private bool _isShowed = false;

        /// <summary>
        /// 表格中显示的值
        /// </summary>
        private ObservableCollection<StockBlockVM> _itemSource = new ObservableCollection<StockBlockVM>();

        /// <summary>
        /// 股票板块弹出窗口类型
        /// </summary>
        internal StockBlockDialog()
        {
            // This must run first, because dataGrid is created here.
            InitializeComponent();
            //加载行
            dataGrid.LoadingRow += DataGrid_LoadingRow;

            //卸载行
            dataGrid.UnloadingRow += DataGrid_UnloadingRow;

            dataGrid.MouseDoubleClick += DataGrid_MouseDoubleClick;

            // The handler receives every published snapshot, not only those for this dialog's
            // blocks, and filters them itself.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;

            // The grid is bound to this one collection for the dialog's lifetime. Later updates
            // use Clear and Add on it, so the grid follows without being rebound.
            dataGrid.ItemsSource = _itemSource;

            SetSkinColor();
        }

        //设置对话框标题栏背景
        private void SetSkinColor()
        {
            // If the "DialogTitleBackground" resource is not found, the title falls back to
            // "TitleBrush".
            this.DialogTitleBrush = (System.Windows.Application.Current.TryFindResource("DialogTitleBackground") as SolidColorBrush);
            if (this.DialogTitleBrush != null)
            {
                this.DialogTitleBrush = (System.Windows.Application.Current.TryFindResource("DialogTitleBackground") as SolidColorBrush);
            }
            else
            {
                this.DialogTitleBrush = (System.Windows.Application.Current.TryFindResource("TitleBrush") as SolidColorBrush);
            }

            //设置对话框背景
            this.DialogBackground = (System.Windows.Application.Current.TryFindResource("DialogWindowBackground") as SolidColorBrush);
            // If "DialogWindowBackground" is not found, the background falls back to the title
            // resource "DialogTitleBackground".
            if (this.DialogBackground != null)
            {
                this.DialogBackground = (System.Windows.Application.Current.TryFindResource("DialogWindowBackground") as SolidColorBrush);
            }
            else
            {
                this.DialogBackground = (System.Windows.Application.Current.TryFindResource("DialogTitleBackground") as SolidColorBrush);
            }
        }

        /// <summary>
        /// Turns a snapshot into the gain text and colour of the matching block row.
        /// </summary>
        void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // The update is queued on the dialog's Dispatcher because the row view models are
            // bound to the grid. ContextIdle lets it run after higher-priority UI work.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_itemSource.Count > 0)
                {
                    // A row matches only when both ProdCode and MarketCode agree, so snapshots for
                    // any other instrument change nothing.
                    StockBlockVM ibm = _itemSource.FirstOrDefault(c => c.BlockCode == snapshot.ProdCode && c.HqTypeCode == snapshot.MarketCode);
                    if (ibm == null) return;

                    // For example, 1.234 gives "+1.23%" with StockUpBrush, -0.5 gives "-0.50%"
                    // with StockDownBrush, and exactly 0 goes to the placeholder branch.
                    decimal fall = snapshot.ChangePct;
                    if (fall > 0)
                    {
                        ibm.Gains = "+" + snapshot.ChangePct.ToString("F2") + "%";
                        ibm.GainsForeground = Application.Current.TryFindResource("StockUpBrush") as SolidColorBrush;
                    }
                    else if (fall < 0)
                    {
                        ibm.Gains = snapshot.ChangePct.ToString("F2") + "%";
                        ibm.GainsForeground = Application.Current.TryFindResource("StockDownBrush") as SolidColorBrush;
                    }
                    else
                    {
                        // A zero change looks the same as a row that has received no snapshot yet.
                        ibm.Gains = EMTYP;
                        ibm.GainsForeground = Brushes.White;
                    }
                }

            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        /// <summary>板块被点击</summary>
        internal event StockBlockWindowDoubleClickEventHandler DoubleClickEvent;

        /// <summary>
        /// The event fires only when a row is selected, its container exists and its item is a
        /// StockBlockVM. Otherwise the method returns without raising anything.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (dataGrid.SelectedItem == null) return;
            DependencyObject j = dataGrid.ItemContainerGenerator.ContainerFromItem(dataGrid.SelectedItem);
            if (j == null) return;
            FrameworkElement f = j as FrameworkElement;
            if (f == null) return;

            StockBlockVM srv = dataGrid.SelectedItem as StockBlockVM;
            if (srv == null) return;

            if (DoubleClickEvent != null)
            {
                // The event carries a new BlockInfo built from the row, together with the dialog's
                // stored stock copy.
                DoubleClickEvent(sender, new BlockInfo() { BlockCode = srv.BlockCode, BlockName = srv.BlockName, HqTypeCode = srv.HqTypeCode }, _stock);
            }
        }



        /// <summary>
        /// This placeholder gain text is shown before any snapshot arrives and when the change is
        /// zero.
        /// </summary>
        private const string EMTYP = "--";

        private void DataGrid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            StockBlockVM row = e.Row.DataContext as StockBlockVM;
            if (row == null) return;

            // The row unsubscribes with the same (this, BlockCode, HqTypeCode) triple it used to
            // subscribe in DataGrid_LoadingRow.
            QuoteUtil.UnSubscribeQuote(this, row.BlockCode, row.HqTypeCode);


        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            StockBlockVM row = e.Row.DataContext as StockBlockVM;
            if (row == null) return;

            // Subscriptions follow row containers, so live updates arrive only for blocks whose
            // rows are currently loaded.
            QuoteUtil.SubscribeQuote(this, row.BlockCode, row.HqTypeCode);
        }

        /// <summary>
        /// 设置该窗口显示或者不显示状态
        /// </summary>
        /// <param name="value"></param>
        internal void SetShowState(bool value)
        {
            _isShowed = value;
        }

        /// <summary>
        /// 获取该窗口是否显示状态
        /// </summary>
        /// <returns></returns>
        internal bool GetShowState()
        {
            return _isShowed;
        }

        /// <summary>
        /// 设置该对话框对应的股票
        /// </summary>
        /// <param name="stock"></param>
        internal void SetQuoteCode(QuoteCode stock)
        {
            // A null stock empties the grid and forgets the current stock.
            if (stock == null)
            {
                _itemSource.Clear();
                _stock = null;
                return;
            }
            if (_stock != null)
            {
                // Asking again for the stock already shown returns early and keeps the existing
                // rows and subscriptions.
                if (_stock.ProdCode == stock.ProdCode && _stock.MarketCode == stock.MarketCode) return;
            }

            // Only the two codes are copied, so later changes to the caller's object do not affect
            // the stored stock.
            this._stock = new QuoteCode() { ProdCode = stock.ProdCode, MarketCode = stock.MarketCode };

            var val = QuaberixContext.QuoteAdapter.GetSnapshotByCache(stock.ProdCode, stock.MarketCode);
            // The title falls back to the code when the cache has no snapshot. For example, a
            // stock with code C and no cached name gives "C（C）".
            tbStockTitle.Text = string.Format("{0}（{1}）", val?.Name ?? stock.ProdCode, stock.ProdCode);

            try
            {
                // Any failure while fetching or building rows is logged; the list is cleared
                // and the stock forgotten so the next call for it reloads.
                IList<BlockInfo> bk = QuaberixContext.QuoteAdapter.GetStockBlock(this._stock);
                // With no blocks the list is emptied, but _stock stays set, so a repeat call for
                // the same stock returns early without fetching again.
                if (bk == null || bk.Count <= 0)
                {
                    _itemSource.Clear();
                    return;
                }
                _itemSource.Clear();
                foreach (var item in bk)
                {
                    StockBlockVM info = new StockBlockVM();
                    info.BlockCode = item.BlockCode;
                    info.BlockName = item.BlockName;
                    info.HqTypeCode = item.HqTypeCode;
                    // Each new row starts as the placeholder in white until a snapshot for its
                    // block arrives.
                    info.Gains = EMTYP;
                    info.GainsForeground = Brushes.White;
                    _itemSource.Add(info);
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"QUABERIX.Component.Quote.{nameof(StockBlockDialog)}");
                _itemSource.Clear();
                _stock = null;
            }
        }
    }

}
