/*
 * Registers the T-board's dependency properties and routed events, sets up per-instance state, and
 * applies incoming quote snapshots to the board's rows. Each row carries a call side and a put
 * side, and a snapshot is matched to a row by product code, which also recolors its prices against
 * the snapshot's base price. The row collection ProductDetail is padded or trimmed to a viewport
 * size, either the stored field or one derived from the presenter's height, before the viewport
 * source is refreshed. Theme messages recolor every row, and Dispose detaches the quote
 * subscriptions and control handlers and then clears the rows. DoubleClick adds or removes the
 * selected options from the individual list and records a behavior entry for each one.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading.Tasks;
using QUABERIX.Common.Controls;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Runs once per type, before any instance exists. The ObservableCollection and List given
        /// as defaults in PropertyMetadata are single objects that WPF shares across every board
        /// that never assigns its own value, so changing one of them through such a board changes
        /// it for all of them.
        /// </summary>
        static QuaberixQuoteTTypeBoard()
        {
            ProductDetailProperty = DependencyProperty.Register("ProductDetail", typeof(ObservableCollection<TQuotationModel>), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(new ObservableCollection<TQuotationModel>()));
            ExerciseMonthProperty = DependencyProperty.Register("ExerciseMonth", typeof(List<string>), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(new List<string>()));
            // Of the properties registered here, this is the only one with a change callback, so
            // setting the underlying code triggers work in the board that its display name does
            // not.
            UnderlyingStockCodeKeyProperty = DependencyProperty.Register("UnderlyingStockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(null, UnderlyingStockCodeKeyChangedCallback));
            UnderlyingStockNameProperty = DependencyProperty.Register("UnderlyingStockName", typeof(string), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(null, null));

            TitleColorProperty = DependencyProperty.Register("TitleColor", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(Brushes.White));
            SpliterBorderBrushProperty = DependencyProperty.Register("SpliterBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(Brushes.White));
            DataGridGridLinesVisibilityProperty = DependencyProperty.Register("DataGridGridLinesVisibility", typeof(DataGridGridLinesVisibility), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(DataGridGridLinesVisibility.All));

            NormalStockCodeForegroundProperty = DependencyProperty.Register("NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));
            IndividualStockCodeForegroundProperty = DependencyProperty.Register("IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF))));

            // All four brushes default to the same gray, so up, down and unchanged prices look
            // alike until a style or theme assigns distinct brushes.
            ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
            ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
            ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
            AmountForegroundProperty = DependencyProperty.Register("AmountForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteTTypeBoard), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

            // This 24.0 holds only until UpdateRows replaces it with the presenter height divided
            // by the computed row count.
            ItemRowHeightProperty = DependencyProperty.Register("ItemRowHeight", typeof(double), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(24.0));
            NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata("--"));
            IsCustomIndividualProperty = DependencyProperty.Register("IsCustomIndividual", typeof(bool), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(true));
            IsCustomExportProperty = DependencyProperty.Register("IsCustomExport", typeof(bool), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(true));
            ShowMultiStockProperty = DependencyProperty.Register("ShowMultiStock", typeof(bool), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(true));
            ShowIndividualGroupProperty = DependencyProperty.Register("ShowIndividualGroup", typeof(bool), typeof(QuaberixQuoteTTypeBoard), new PropertyMetadata(true));
            EnableActiveAndDeactiveProperty = DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteTTypeBoard), new UIPropertyMetadata(true));

            // All five events bubble. StockClicked and UnderlyingChanged use the T-board handler
            // delegate, while the double-click and row-click events use the general quote handler.
            StockDoubleClickedEvent = EventManager.RegisterRoutedEvent("StockDoubleClickedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteTTypeBoard));
            StockClickedEvent = EventManager.RegisterRoutedEvent("StockClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteTBoardEventHandler), typeof(QuaberixQuoteTTypeBoard));
            QuoteBoardRowClickedEvent = EventManager.RegisterRoutedEvent("QuoteBoardRowClickedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteTTypeBoard));
            UnderlyingChangedEvent = EventManager.RegisterRoutedEvent("UnderlyingChangedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteTBoardEventHandler), typeof(QuaberixQuoteTTypeBoard));
            QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStockEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteTTypeBoard));
            // Makes WPF look up the default template by this exact type, so the template parts
            // used elsewhere (grids, scroll viewers, presenter) come from the style keyed to
            // QuaberixQuoteTTypeBoard.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTTypeBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteTTypeBoard)));
        }

        public QuaberixQuoteTTypeBoard() : base()
        {
            _subscribedQuoteCodes = new List<QuoteCode>();
            isDataGridSyncUpdate = true;
            // KeepProductDetailViewportSizeAsync pads or trims ProductDetail to this count, so a
            // new board shows 8 rows until it is changed.
            hamTeamViewportSize = 8;// 初始值
            _viewMgr = new QuoteTBoardViewManager();
            DesignerProperties.GetIsInDesignMode(this);
        }

        #region IUV自定义行情板 - 标的主题色 - 200322

        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="value">消息体</param>
        /// <param name="srcHandleID">为空表示所有消息都需要处理</param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change replaces the brush values but not the prices, so each side's brushes
            // are recomputed from its stored LastPrice, BuyPrice and SellPrice strings against its
            // ChangeBasePrice.
            foreach (var item in ProductDetail)
            {
                item.COptionCode.LastPriceBrush = CalcBrushForIsUpOrDown(item.COptionCode.LastPrice, item.COptionCode.ChangeBasePrice);
                item.COptionCode.BuyPriceBrush = CalcBrushForIsUpOrDown(item.COptionCode.BuyPrice, item.COptionCode.ChangeBasePrice);
                item.COptionCode.SellPriceBrush = CalcBrushForIsUpOrDown(item.COptionCode.SellPrice, item.COptionCode.ChangeBasePrice);

                item.POptionCode.LastPriceBrush = CalcBrushForIsUpOrDown(item.POptionCode.LastPrice, item.POptionCode.ChangeBasePrice);
                item.POptionCode.BuyPriceBrush = CalcBrushForIsUpOrDown(item.POptionCode.BuyPrice, item.POptionCode.ChangeBasePrice);
                item.POptionCode.SellPriceBrush = CalcBrushForIsUpOrDown(item.POptionCode.SellPrice, item.POptionCode.ChangeBasePrice);
            }
        }

        #endregion

        /// <summary>
        /// 以前一交易日收盘价为基础，判断当前价为涨价或者跌价
        /// </summary>
        Brush CalcBrushForIsUpOrDown(string lastPrice, decimal basePrice)
        {
            // Parsing uses the current culture. A display value such as "--" fails to parse and
            // gets the normal brush instead of an up or down color.
            if (decimal.TryParse(lastPrice, out decimal val))
            {
                return CalcBrushForIsUpOrDown(val, basePrice);
            }
            return ValueNormalBrush;
        }

        /// <summary>
        /// 报价快照回调处理函数。在这边根据报价更新整个LightWeightDataGrid
        /// </summary>
        /// <param name="snapshot">最新的报价快照</param>
        /// <param name="modelItems">DataGrid上的数据项</param>
        /// <param name="needUpdatePriceBrush">是否需要更新买卖价颜色</param>
        void OnSnapshotPublished(QuoteSnapshot snapshot, IList<TQuotationModel> modelItems, bool needUpdatePriceBrush = true)
        {
            // Snapshots for this Mic carry indicator data only. The put side is searched first and
            // then the call side, no brushes change, and an unmatched product code is ignored.
            if (snapshot.Mic == "IndexWinner")
            {
                var model = modelItems.FirstOrDefault(c => c.POptionCode != null && c.POptionCode.ProdCode == snapshot.ProdCode);
                if (model == null)
                {
                    model = modelItems.FirstOrDefault(c => c.COptionCode != null && c.COptionCode.ProdCode == snapshot.ProdCode);
                    if (model == null)
                    {
                        return;
                    }
                    model.COptionCode.UpdateIndicatorData(snapshot);
                    return;
                }
                model.POptionCode.UpdateIndicatorData(snapshot);
            }
            else
            {
                // A null CallPut means the snapshot carries no call or put flag. The call column
                // is tried first, then the put column, and the first match wins. If neither column
                // has the code, the method ends without changing anything, as it also does for any
                // CallPut value other than null, "C" or "P".
                if (snapshot.CallPut == null)
                {
                    //期权或个股行情
                    var optCode = modelItems.FirstOrDefault(c => c.COptionCode != null && c.COptionCode.ProdCode == snapshot.ProdCode)?.COptionCode ??
                        modelItems.FirstOrDefault(c => c.POptionCode != null && c.POptionCode.ProdCode == snapshot.ProdCode)?.POptionCode;
                    if (optCode != null)
                    {
                        // Brushes are set before UpdateSnapshot so that the colors already match
                        // the new prices when the snapshot values reach the model. Passing false
                        // keeps the current colors.
                        if (needUpdatePriceBrush)
                        {
                            optCode.LastPriceBrush = CalcBrushForIsUpOrDown(snapshot.LastPrice, snapshot.ChangeBasePrice);
                            optCode.BuyPriceBrush = CalcBrushForIsUpOrDown(snapshot.BuyPrice, snapshot.ChangeBasePrice);
                            optCode.SellPriceBrush = CalcBrushForIsUpOrDown(snapshot.SellPrice, snapshot.ChangeBasePrice);
                        }

                        optCode.UpdateSnapshot(snapshot);
                        return;
                    }
                }
                else if (snapshot.CallPut == "C")
                {
                    //call
                    TQuotationModel model = modelItems.FirstOrDefault(c => c.COptionCode != null && c.COptionCode.ProdCode == snapshot.ProdCode);
                    // A "C" snapshot is matched against call columns only. A put column carrying
                    // the same code is never updated by a call snapshot.
                    if (model == null || model.COptionCode == null)
                    {
                        return;
                    }
                    if (needUpdatePriceBrush)
                    {
                        model.COptionCode.LastPriceBrush = CalcBrushForIsUpOrDown(snapshot.LastPrice, snapshot.ChangeBasePrice);
                        model.COptionCode.BuyPriceBrush = CalcBrushForIsUpOrDown(snapshot.BuyPrice, snapshot.ChangeBasePrice);
                        model.COptionCode.SellPriceBrush = CalcBrushForIsUpOrDown(snapshot.SellPrice, snapshot.ChangeBasePrice);
                    }

                    model.COptionCode.UpdateSnapshot(snapshot);
                    return;
                }
                else if (snapshot.CallPut == "P")
                {
                    //put
                    TQuotationModel model = modelItems.FirstOrDefault(c => c.POptionCode != null && c.POptionCode.ProdCode == snapshot.ProdCode);
                    // Like the call branch, this searches put columns only, and an unmatched code
                    // is dropped.
                    if (model == null || model.POptionCode == null)
                    {
                        return;
                    }
                    if (needUpdatePriceBrush)
                    {
                        model.POptionCode.LastPriceBrush = CalcBrushForIsUpOrDown(snapshot.LastPrice, snapshot.ChangeBasePrice);
                        model.POptionCode.BuyPriceBrush = CalcBrushForIsUpOrDown(snapshot.BuyPrice, snapshot.ChangeBasePrice);
                        model.POptionCode.SellPriceBrush = CalcBrushForIsUpOrDown(snapshot.SellPrice, snapshot.ChangeBasePrice);
                    }

                    model.POptionCode.UpdateSnapshot(snapshot);
                    return;
                }
            }
        }

        /// <summary>
        /// 根据正股价、涨跌价计算行情板的相关颜色
        /// </summary>
        Brush CalcBrushForIsUpOrDown(decimal last, decimal basePrice)
        {
            // A last price of zero is treated as no trade and shown as normal. For example, last 0
            // with base 5 gives normal, last 5.2 with base 5 gives up, and last 4.8 gives down.
            if (last == basePrice || last == Decimal.Zero)
            {
                return ValueNormalBrush;
            }
            else if (last > basePrice)
            {
                return ValueUpBrush;
            }
            else if (last < basePrice)
            {
                return ValueDownBrush;
            }
            return ValueNormalBrush;
        }

        /// <summary>
        /// Brings the row count to hamTeamViewportSize and then refreshes the viewport source. For
        /// example, with 10 rows and a size of 8, the last 2 rows are removed. With 5 rows, 3 empty
        /// TQuotationModel rows are appended. The token goes only to the refresh, not to the delay.
        /// </summary>
        async Task KeepProductDetailViewportSizeAsync(CancellationToken? token)
        {
            while (ProductDetail.Count > hamTeamViewportSize)
            {
                // Rows are removed from the end, so the rows at the top keep their position and
                // data.
                ProductDetail.RemoveAt(ProductDetail.Count - 1);
            }

            while (ProductDetail.Count < hamTeamViewportSize)
            {
                ProductDetail.Add(new TQuotationModel());
            }
            // 调整viewport  
            await Task.Delay(TimeSpan.FromMilliseconds(50));
            await RefreshTViewportSourceAsync(token);
        }

        void EmptyAllColumns(TQuotationModel model, string marketCode)
        {
            // Both sides are reset with the normal brush and the given market code, which assumes
            // that both COptionCode and POptionCode are non-null on the model.
            model.COptionCode.UpdateToEmpty(marketCode, ValueNormalBrush);
            model.POptionCode.UpdateToEmpty(marketCode, ValueNormalBrush);
        }

        /// <summary>
        /// 根据容器高度调整行数与行高
        /// </summary>
        public void UpdateRows()
        {
            if (_editFlahRowsPresenter == null)
            {
                return;
            }

            // Only whole rows are counted. For example, a presenter 500 high with a base row
            // height of 24 gives (int)20.83 = 20 rows.
            int rowCount = (int)(_editFlahRowsPresenter.ActualHeight / SystemCommomStyle.QuoteBoardRowHeight);
            // Before layout, ActualHeight is 0, which gives 0 rows. Returning here leaves both the
            // rows and the row height untouched.
            if (rowCount <= 0)
            {
                return;
            }

            // Spreads the leftover height across the rows so that they fill the presenter exactly.
            // With the numbers above, this is 500 / 20 = 25.
            ItemRowHeight = _editFlahRowsPresenter.ActualHeight / rowCount;

            // When a resize keeps the same row count, only the row height changes, and the rows
            // and viewport are left alone.
            if (ViewManager.ViewportSize == rowCount)
            {
                return;
            }

            // The view manager's viewport size is set before the rows are padded or trimmed, so
            // both agree on the count when the refresh runs.
            ViewManager.ViewportSize = rowCount;
            while (ProductDetail.Count > rowCount)
            {
                ProductDetail.RemoveAt(ProductDetail.Count - 1);
            }

            while (ProductDetail.Count < rowCount)
            {
                ProductDetail.Add(new TQuotationModel());
            }

            // The refresh task is discarded, so UpdateRows returns before the viewport source has
            // been rebuilt.
            _ = RefreshTViewportSourceAsync(null);
        }

        /// <summary>
        /// Undoes the subscriptions made elsewhere in the class. Each control is null-checked
        /// because a template part that was never found was never hooked, and removing a handler
        /// with -= has no effect if it was never added.
        /// </summary>
        public void Dispose()
        {
            // Quote subscriptions for every code this board recorded are released before the rows
            // are cleared, and the publish handler is detached right after.
            QuoteUtil.UnSubscribeQuote(this, _subscribedQuoteCodes);
            UcfContext.EventAggregator.Unsubscribe(this);
            ((QUABERIX.Adapter.Quote.IQuoteBase)QuaberixContext.QuoteAdapter).OnPublished -= OnUIThreadAsync;
            ContextMenuOpening -= OnContextMenuOpening;
            if (_dataGridInstanceScrollBar != null)
            {
                _dataGridInstanceScrollBar.ValueChanged -= scrollBar_ValueChanged;
                _dataGridInstanceScrollBar.PreviewMouseUp -= _scrollBar_PreviewMouseUp;
            }
            if (_editFlahRowsPresenter != null)
            {
                _editFlahRowsPresenter.SizeChanged -= OnSizeChanged;
            }
            if (_hierarchyLockDataGrid != null)
            {
                _hierarchyLockDataGrid.SelectionChanged -= dgCallOrPut_SelectionChanged;
                _hierarchyLockDataGrid.PreviewMouseDoubleClick -= _dataGrid_PreviewMouseDoubleClick;
                _hierarchyLockDataGrid.PreviewKeyDown -= CallGrid_PreviewKeyDown;
                _hierarchyLockDataGrid.PreviewKeyUp -= DataGrid_PreviewKeyUp;
                _hierarchyLockDataGrid.LoadingRow -= _dataGrid_LoadingRow;
                _hierarchyLockDataGrid.UnloadingRow -= _dataGrid_UnloadingRow;
            }
            if (_yValueLockDataGrid != null)
            {
                _yValueLockDataGrid.SelectionChanged -= dgPut_SelectionChanged;
                _yValueLockDataGrid.PreviewKeyDown -= ProductGrid_PreviewKeyDown;
                _yValueLockDataGrid.PreviewKeyUp -= DataGrid_PreviewKeyUp;
            }
            if (_xValueLockDataGrid != null)
            {
                _xValueLockDataGrid.SelectionChanged -= dgCall_SelectionChanged;
                _xValueLockDataGrid.PreviewMouseDoubleClick -= _dataGrid_PreviewMouseDoubleClick;
                _xValueLockDataGrid.PreviewKeyDown -= PutGrid_PreviewKeyDown;
                _xValueLockDataGrid.PreviewKeyUp -= DataGrid_PreviewKeyUp;
                _hierarchyLockDataGrid.LayoutUpdated -= _callGrid_LayoutUpdated;
                _xValueLockDataGrid.LoadingRow -= _dataGrid_LoadingRow;
                _xValueLockDataGrid.UnloadingRow -= _dataGrid_UnloadingRow;
            }
            if (_yValueScrollViewer != null)
            {
                _yValueScrollViewer.PreviewMouseWheel -= MouseWheel;
            }
            if (_hierarchyScrollViewer != null)
            {
                _hierarchyScrollViewer.ScrollChanged -= OnCallScrollChanged;
                _hierarchyScrollViewer.PreviewMouseWheel -= MouseWheel;
            }
            if (_xValueScrollViewer != null)
            {
                _xValueScrollViewer.ScrollChanged -= OnPutScrollChanged;
                _xValueScrollViewer.PreviewMouseWheel -= MouseWheel;
            }
            if (comboBoxExerciseMonth != null)
            {
                comboBoxExerciseMonth.SelectionChanged -= viewManager_OptionMonthComboBox_SelectionChanged;
            }
            // The rows are cleared only after all handlers are detached, so no grid or snapshot
            // callback runs against the emptying collection.
            ProductDetail.Clear();
            _quoteTBoardDataProvider?.ClearAll();
            // A static event holds a reference to its subscriber, so without this removal the
            // style class would keep the board alive after disposal.
            SystemCommomStyle.StaticPropertyChanged -= QUABERIX_Core_SystemCommomStyle_StaticPropertyChanged;
        }

        void DoubleClick(object sender, RoutedEventArgs e)
        {
            // Nothing happens when there is no selection.
            if (SelectedOptions == null || SelectedOptions.Count == 0)
            {
                return;
            }
            
            foreach(OptionVM sto in SelectedOptions)
            {
                // An option with no product or market code ends the whole loop, so options after
                // it in SelectedOptions are not processed.
                if (sto == null || string.IsNullOrEmpty(sto.ProdCode) || string.IsNullOrEmpty(sto.MarketCode))
                {
                    return;
                }

                string act = string.Empty;
                // HasIndividual is read once for each option but is not changed by this loop, so
                // every selected option gets the same action, either all added or all removed.
                if (!HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(sto.ProdCode, sto.MarketCode, "");
                    act = "加自选";
                }
                else
                {
                    UserContext.IndividualManager.RemoveIndividualStock(sto.ProdCode, sto.MarketCode, "");
                    act = "减自选";
                }

                // One behavior record is written for each processed option. The product key is
                // code and market joined by a dot, for example ProdCode "ABC" and MarketCode "X"
                // give "ABC.X".
                var bi = BehaviorProperties.GetBehaviorInfo(this);
                if (bi != null)
                {
                    // When HasMoudle is true, the record also carries the child module name.
                    // Otherwise, only the module name is sent.
                    if (!bi.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.CRUD, new KeyValuePair<string, object>("actionName", act ?? ""), 
                            new KeyValuePair<string, object>("moduleName", bi.MoudleName ?? ""), new KeyValuePair<string, object>("prodCode", sto.ProdCode + "." + sto.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.CRUD, new KeyValuePair<string, object>("actionName", act ?? ""), 
                             new KeyValuePair<string, object>("moduleName", bi.MoudleName ?? ""), new KeyValuePair<string, object>("childMoudleName", bi.ChildMoudleName ?? ""), new KeyValuePair<string, object>("prodCode", sto.ProdCode + "." + sto.MarketCode));
                    }
                }
            }
        }
    }
}
