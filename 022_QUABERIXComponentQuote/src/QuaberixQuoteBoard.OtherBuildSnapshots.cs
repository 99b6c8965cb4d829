/*
 * Keeps the quote board's rows, colours and subscriptions in step with market data, theme changes
 * and user actions. InitSnapShoots takes a list of codes and sorts them by product kind. It starts
 * a one-minute chart stream for each code and fills the matching row view models from snapshots on
 * worker threads. It then loads custom-field data and starts formula calculation for the current
 * layout. Later snapshot updates pass through GetPreAndPostSnapShot before custom fields are
 * refreshed; theme messages reload brushes and styles and redraw the board; menu handlers add
 * selected codes to individual-stock groups and record behavior events, and Dispose detaches the
 * handlers, quote subscriptions and timers it lists.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using HSUCF.WPF.WebBrowser;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Config;
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.QuoteBoard;
using QUABERIX.Engine.QFormula;
using LiveCharts;
using LiveCharts.Wpf;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using QUABERIX.Common.Models;
using System.Data;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {


        /// <summary>
        /// Sets every pre-market and post-market display field of one row to the same placeholder
        /// text. A null placeholder falls back to NullDisplayString, so a caller that passes a
        /// different string, such as an empty one, blanks the cells with that instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearProductViewModelDetails(QuoteBoardDetailVM productViewModelDetail, string defaul = null)
        {
            if (defaul == null) defaul = NullDisplayString;
            productViewModelDetail.PreLastPrice = defaul;
            productViewModelDetail.PrePrevClosePrice = defaul;
            productViewModelDetail.PreAvgPrice = defaul;
            productViewModelDetail.PreHighPrice = defaul;
            productViewModelDetail.PreLowPrice = defaul;
            productViewModelDetail.PreChange = defaul;
            productViewModelDetail.PreChangePct = defaul;
            productViewModelDetail.PreAmount = defaul;
            productViewModelDetail.PreBalance = defaul;
            productViewModelDetail.PostLastPrice = defaul;
            productViewModelDetail.PostPrevClosePrice = defaul;
            productViewModelDetail.PostAvgPrice = defaul;
            productViewModelDetail.PostHighPrice = defaul;
            productViewModelDetail.PostLowPrice = defaul;
            productViewModelDetail.PostChange = defaul;
            productViewModelDetail.PostChangePct = defaul;
            productViewModelDetail.PostAmount = defaul;
            productViewModelDetail.PostBalance = defaul;
            
        }


        /// <summary>
        /// Pre and post fields are read synchronously on the caller's thread first. Custom fields
        /// are then computed on a thread-pool task, and the returned task completes only after that
        /// worker step has finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal async Task UpdateProductViewModelDetailFromSnapShot(QuoteBoardDetailVM vm, QuoteSnapshot product)
        {
            GetPreAndPostSnapShot(vm, product);
            await Task.Run(() => UpdateCustomFromSnapShot(vm, product));
        }

        /// <summary>
        /// Unlike the plain snapshot path, this variant awaits the pre/post custom-field update
        /// directly instead of moving it onto a worker thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal async Task UpdateProductViewModelDetailFromPrePostSnapShot(QuoteBoardDetailVM vm, QuotePrePostSnapshot product)
        {
            GetPreAndPostSnapShot(vm, product);
            await UpdateCustomFromPrePostSnapShot(vm, product);
        }

        /// <summary>
        /// 通过字段取对应的值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetRealValueStr(string fieldName, QuoteSnapshot cell, object value, int defaultDecimal)
        {
            // A null value yields an empty string. A field that is missing from the layout yields
            // the value's plain ToString, with no precision, sign, unit, prefix or suffix applied.
            string realValueStr = "";
            if (null == value) return realValueStr;

            /*
             * 格式化定制数据
             * 1、按照数据格式进行格式化
             * 2、显示正负号
             * 3、按照中文显示
             */
            var field = GetLayoutField(fieldName);
            if (null == field) return value.ToString();


            // The layout stores precision as text. When that text does not parse as an integer, or
            // parses as -1, the caller's defaultDecimal is used instead. Example: Precision "2"
            // gives 2 decimals, while Precision "-1" or "abc" with defaultDecimal 3 gives 3.
            int decimalLength = 0;
            if (!int.TryParse(field.Precision, out decimalLength) || decimalLength == -1)
            {
                decimalLength = defaultDecimal;
            }

            // Only decimal, long, int and uint values are number-formatted; any other type, such
            // as double or string, is shown through ToString. Both kinds still get the prefix and
            // suffix. When UseChineseUnit is True the PlusSign setting is not consulted, because
            // the Chinese-unit branch is checked first.
            if (value is decimal || value is long || value is int || value is uint)
            {
                var valueDecimal = Convert.ToDecimal(value);
                if (field.UseChineseUnit == BooleanStrEnum.True)
                {
                    realValueStr = QuoteUtil.ConvertToChineseUnitNumber(valueDecimal, decimalLength);
                }
                else if (field.PlusSign)
                {
                    realValueStr = QuoteUtil.PriceToStrWithPrefix(valueDecimal, decimalLength);
                }
                else
                {
                    realValueStr = QuoteUtil.PriceToStr(valueDecimal, decimalLength);
                }
            }
            else
            {
                realValueStr = value.ToString();
            }

            // Only the formatted value is trimmed; ValuePrefix and ValueSuffix are added exactly
            // as configured. Example: prefix "≈", value " 1.50" and suffix "%" give "≈1.50%".
            return field.ValuePrefix + realValueStr.Trim() + field.ValueSuffix;
        }


        /// <summary>
        /// Walks the layout's fields and, for each field with BackgroundRemind set, looks up that
        /// field's cell on the row and tints it by direction. A direction other than Up or Down
        /// leaves the cell unchanged. HsGlowContent cells get the brush directly at 0.3 opacity,
        /// while QuoteBoardGridCell cells receive it through SetRemind. Without a layout nothing is
        /// tinted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HighLightPriceRiseChangeCells(QuoteBoardDetailVM productViewModelDetail, RiseDirection riseType)
        {
            if (quoteBoardLayout == null) return;
            foreach (var field in quoteBoardLayout.Fields)
            {
                if (field.BackgroundRemind)
                {
                    var cell = GetCellPropertyData(productViewModelDetail, field.ID);
                    if (cell is HsGlowContent)
                    {
                        HsGlowContent glowContent = cell as HsGlowContent;
                        if (riseType == RiseDirection.Up)
                        {
                            glowContent.Background = ValChangeUpBrush;
                            glowContent.Background.Opacity = 0.3;
                        }
                        else if (riseType == RiseDirection.Down)
                        {
                            glowContent.Background = ValChangeDownBrush;
                            glowContent.Background.Opacity = 0.3;
                        }
                    }
                    else if (cell is QuoteBoardGridCell)
                    {
                        QuoteBoardGridCell glowContent = cell as QuoteBoardGridCell;
                        if (riseType == RiseDirection.Up)
                        {
                            glowContent.SetRemind(ValChangeUpBrush);
                        }
                        else if (riseType == RiseDirection.Down)
                        {
                            glowContent.SetRemind(ValChangeDownBrush);
                        }
                    }
                }
            }
        }

        #region Color Brush

        /// <summary>
        /// Marks IsThemeChanged and reloads brushes and styles. The board is redrawn only once the
        /// grid exists; before that, only the style fields are refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            IsThemeChanged = true;
            initStyle();

            if (null == quoteGrid) return;
            UpdateQuoteBoard();
        }


        /// <summary>
        /// Text brushes follow SystemCommomStyle. The balance brush and the rise and fall colours
        /// come from application resources. The rise and fall colours keep their previous values
        /// when a resource is missing or is not a SolidColorBrush. BalanceBrush, by contrast,
        /// becomes null in that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initStyle()
        {
            //新版的行情板自己同步系统的颜色
            ValueNormalBrush = SystemCommomStyle.TextNormalBrush;
            ValueUpBrush = SystemCommomStyle.TextUpBrush;
            ValueDownBrush = SystemCommomStyle.TextDownBrush;

            BalanceBrush = Application.Current.TryFindResource("Chart3_A") as SolidColorBrush;

            var risingColor = Application.Current.TryFindResource("UnitUpColor") as SolidColorBrush;
            if (null != risingColor)
                riseColor = risingColor.Color;

            var fallingColor = Application.Current.TryFindResource("UnitDownColor") as SolidColorBrush;
            if (null != fallingColor)
                fallColor = fallingColor.Color;

            // Each call builds the board-icon dictionary from its pack URI and reads styles 1 to
            // 11 by key. A missing key, or an entry that is not a Style, leaves that style field
            // null.
            ResourceDictionary resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/QUABERIX.Component.QuoteBoard;component/QuoteBoard/QuaberixQuoteBoardIcons.xaml", UriKind.Absolute) };
            boardStyle1 = resourceDictionary["QuoteBoardStyle1"] as Style;
            boardStyle2 = resourceDictionary["QuoteBoardStyle2"] as Style;
            boardStyle3 = resourceDictionary["QuoteBoardStyle3"] as Style;
            boardStyle4 = resourceDictionary["QuoteBoardStyle4"] as Style;
            boardStyle5 = resourceDictionary["QuoteBoardStyle5"] as Style;
            boardStyle6 = resourceDictionary["QuoteBoardStyle6"] as Style;
            boardStyle7 = resourceDictionary["QuoteBoardStyle7"] as Style;
            boardStyle8 = resourceDictionary["QuoteBoardStyle8"] as Style;
            boardStyle9 = resourceDictionary["QuoteBoardStyle9"] as Style;
            boardStyle10 = resourceDictionary["QuoteBoardStyle10"] as Style;
            boardStyle11 = resourceDictionary["QuoteBoardStyle11"] as Style;
        }

        #endregion

        /// <summary>
        /// Numbers every row from 1 by its position in ProductDetail, using the
        /// QuoteBoardHostNewNumber format. Call it after rows are inserted, removed or reordered so
        /// the labels match the positions. Example: the third row gets the format applied to 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetIndex()
        {
            for (int i = 0; i < ProductDetail.Count; i++)
            {
                ProductDetail[i].Index = string.Format(GlobalResource.QuoteBoardHostNewNumber, (i + 1));
            }
        }

        #region Dispose
        /// <summary>
        /// Clears the rows first. It then leaves the event aggregator, drops the individual-stock
        /// group and stock events, and stops following system theme-colour changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            ProductDetail.Clear();

            UcfContext.EventAggregator.Unsubscribe(this);
            
            UserContext.IndividualManager.OnAddIndividualStock -= MIndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnRemoveIndividualStock;
            UserContext.IndividualManager.OnAddIndividualGroup -= HandleAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= HandleRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= HandleRenameIndividualGroup;
            UserContext.IndividualManager.OnMoveIndividualStock -= HandleIndividualBoardStockMove;
            
            SystemCommomStyle.StaticPropertyChanged -= OnStaticPropertyChanged;//系统主题色发生变化的时候

            // Grid event handlers and grid hotkeys are released only when the grid was created.
            // The board's own PreviewMouseRightButtonDown handler is detached inside this same
            // branch.
            if (null != quoteGrid)
            {
                AdornerHelper.SetHasAdorner(quoteGrid, false);
                quoteGrid.SelectionChanged -= ServicesGrid_SelectionChanged;
                quoteGrid.Sorting -= DataGrid_Sorting;
                quoteGrid.LoadingRow -= DataGrid_LoadingRowHandle;
                quoteGrid.UnloadingRow -= DataGrid_UnloadingRow;
                quoteGrid.MouseDoubleClick -= DataGrid_MouseDoubleClick;
                quoteGrid.PreviewKeyDown -= DataGrid_PreviewKeyDown;
                quoteGrid.PreviewKeyUp -= DataGrid_PreviewKeyUp;
                quoteGrid.PreviewMouseWheel -= DataGrid_MouseWheel;
                quoteGrid.ColumnReordered -= QuoteGrid_ColumnReordered;
                PreviewMouseRightButtonDown -= QuaberixQuoteBoard_PreviewMouseRightButtonDown;

                HotKeyManager.UnRegisterHotKey(quoteGrid);
            }

            if (null != boardContainer)
            {
                boardContainer.SizeChanged -= BoardContainer_SizeChanged;
            }

            HotKeyManager.UnRegisterHotKey(this);
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;

            // Remove Image 右键事件
            if (null != candleChartImage)
            {
                candleChartImage.MouseRightButtonDown -= CandleChartImage_MouseRightButtonDown;
            }
            // Releases the normal quote subscriptions for subscribedCodes. Pre/post subscriptions
            // are cancelled as well, but only when the layout reports pre/post data; a null layout
            // counts as having none.
            QuoteUtil.UnSubscribeQuote(this, subscribedCodes);
            if (quoteBoardLayout?.ExistPrePostData??false)
            {
                QuaberixContext.QuoteAdapter.SubscribePrePostHQ(subscribedCodes, this,SubscribeType.Unsubscribe);
            }
            HotKeyManager.UnRegisterHotKey(this);

            // Each timer has its Tick handler removed and is stopped before its field is set to
            // null, so no further tick reaches OnTimerTick or DelayTimer_Tick.
            if (null != refreshTimer)
            {
                refreshTimer.Tick -= OnTimerTick;
                refreshTimer.Stop();
            }
            refreshTimer = null;
            if (null != delayTimer)
            {
                delayTimer.Tick -= DelayTimer_Tick;
                delayTimer.Stop();
            }
            delayTimer = null;
        }
        #endregion

        #region 排序


        /// <summary>
        /// Clears the sort arrow on the sorted column, forgets that column, and resets the grid's
        /// Sorted flag when the grid exists. Nothing changes when no column is sorted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSortedColumn()
        {
            if (null == SortedColumn) return;
            SortedColumn.SortDirection = null;
            SortedColumn = null;
            if (null != quoteGrid)
                quoteGrid.Sorted = false;
        }
        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task InitSnapShoots(IList<QuoteCode> products)
        {
            // A null list leaves isInitializingSnapshots untouched and does nothing.
            if (null == products)
                return;

            // The flag stays true while chart streams start and while every row and custom-field
            // step below is awaited.
            isInitializingSnapshots = true;

            // The per-kind lists are built before streaming starts. They drive the row
            // initialization that follows the loop, independently of which codes the loop streams.
            List<IStockBasicData> stocks = QuoteUtil.SelectStockProduct(products);

            List<IFundBasicData> funds = QuoteUtil.SelectFundProduct(products);

            List<IBankBondBasicData> bankBonds = QuoteUtil.SelectBankBondProduct(products);

            List<ICBBasicData> cbs = QuoteUtil.SelectCBProduct(products);

            List<QuoteCode> customFieldProducts = new List<QuoteCode>();


            foreach (QuoteCode product in products)
            {
                IChartInfo chartInfo;
                // When the chart component id equals DoNotRetractComponentId, the shorter overload
                // is used. Otherwise the stream is tied to chartComponentId with
                // SubscribeType.KChartOnly. Both requests ask for one-minute bars with a count of
                // -1.
                if (QuaberixContext.QuoteAdapter.DoNotRetractComponentId == chartComponentId)
                {
                    chartInfo = QuaberixContext.QuoteAdapter.CreateStreamingChartInfo(product.ProdCode, product.MarketCode, GBaseQuotePeriodType.MinutePeriod, 1, -1);
                }
                else
                {
                    chartInfo = QuaberixContext.QuoteAdapter.CreateStreamingChartInfo(product.ProdCode, product.MarketCode, GBaseQuotePeriodType.MinutePeriod, 1, -1, chartComponentId, SubscribeType.KChartOnly);
                }
                // A code is neither streamed nor queued for custom fields when it has no chart
                // info, or when its cached snapshot's price precision differs from the chart's.
                // Example: cache precision 2 against chart precision 3 skips it. Such a code still
                // goes through its per-kind row initialization below.
                if (null == chartInfo) continue;
                var cache = QuaberixContext.QuoteAdapter.GetSnapshotByCache(chartInfo.ProductCode, chartInfo.MarketId);
                if (null 
                    != cache && null != cache.MarketInfo && null != chartInfo.MarketInfo 
                    && cache.MarketInfo.PricePrecision != chartInfo.MarketInfo.PricePrecision)
                {
                    continue;
                }
                QuaberixContext.QuoteAdapter.StreamingChart(chartInfo);


                //自定义字段
                if (customFieldMarketIds.Contains(chartInfo.MarketId))
                {
                    customFieldProducts.Add(product);
                }


            }
            if (stocks != null && stocks.Count > 0)
            {
                // Stock detail info is set on a worker thread first. Each stock's row, matched by
                // reference on ProductData, is then filled from its snapshot one at a time, and
                // each fill is awaited before the next.
                await Task.Run(() => Action_SetStockProductDetailInfo(stocks));
                foreach (var stock in stocks)
                {
                    QuoteBoardDetailVM productViewModelDetail = ProductDetail.FirstOrDefault(w => w != null && w.ProductData == stock);
                    if (productViewModelDetail != null)
                    {
                        await Task.Run(() => InitStockDetailFromSnap(stock, productViewModelDetail));
                    }
                }
            }

            if (funds != null && funds.Count > 0)
            {
                // Fund detail info is set on the calling thread, unlike the stock detail info. The
                // rows are then filled one by one on worker threads.
                SetFundProductDetailInfo(funds);
                foreach (var basicData in funds)
                {
                    QuoteBoardDetailVM productViewModelDetail = ProductDetail.FirstOrDefault((w) =>  null != w && w.ProductData == basicData);
                    if (productViewModelDetail != null)
                    {
                        await Task.Run(() => InitFundDetailFromSnap(basicData, productViewModelDetail));
                    }
                }
            }

            if (bankBonds != null && bankBonds.Count > 0)
            {
                // Bank-bond detail info is likewise set on the calling thread before the rows are
                // filled.
                SetBankBondProductDetailInfo(bankBonds);
                foreach (var basicData in bankBonds)
                {
                    QuoteBoardDetailVM productViewModelDetail = ProductDetail.FirstOrDefault((w) => w.ProductData == basicData);
                    if (productViewModelDetail != null)
                    {
                        await Task.Run(() => InitBankBondDetailFromSnap(basicData, productViewModelDetail));
                    }
                }
            }

            if (cbs != null && cbs.Count > 0)
            {
                // Convertible-bond rows have no detail-info step. Once they are filled, the HK
                // spread-scope manager is asked to update.
                foreach (var cb in cbs)
                {
                    QuoteBoardDetailVM productViewModelDetail = ProductDetail.FirstOrDefault(w => w.ProductData == cb);
                    if(null != productViewModelDetail)
                        await Task.Run(() => InitCBDetailFromSnap(cb, productViewModelDetail));
                }
                HKStockSpreadScopeManager.updateHKStockMoveTaskRequest();
            }


            // Custom-field data is loaded only when at least one product qualified in the loop, a
            // layout exists, and the layout has at least one column whose CustomType is None.
            if (customFieldProducts.Count > 0 && quoteBoardLayout != null && quoteBoardLayout.ColumnsCfg.Count(w => w.CustomType == CustomFieldType.None) > 0)
            {
                //加载
                await LoadCustomFieldData(customFieldProducts);
            }

            // Formula calculation starts for the layout's ID, or for null when there is no layout.
            // It starts only after all row filling above has finished.
            QFormulaCalculateHelper.BeginCalculateQFormula(quoteBoardLayout?.ID);

            isInitializingSnapshots = false;

            await Dispatcher.BeginInvoke((Action)(() =>
            {
               
            }), DispatcherPriority.Loaded);
        }


        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableStockFlowItemTips(IList<IStockBasicData> basicDatas)
        {
            // Returns immediately and defers the work to ApplicationIdle priority on the
            // dispatcher. Rows are looked up when that callback runs, so null entries and codes
            // that have no row by then are skipped.
            if (basicDatas == null || basicDatas.Count == 0)
                return;
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                foreach (var basicData in basicDatas)
                {
                    if (null == basicData) continue;
                    QuoteBoardDetailVM productViewModelDetail = ProductDetail.FirstOrDefault((QuoteBoardDetailVM w) => w.ProductData == basicData);
                    if (productViewModelDetail != null)
                    {
                        EnableFlowItemTip(basicData, productViewModelDetail);
                    }
                }
            }));
        }


        /// <summary>
        /// Fills the row from the stock's snapshot, passing 0 as the second argument. The work runs
        /// synchronously, so the returned task is already complete when the method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal async Task InitStockDetailFromSnap(IStockBasicData basicData, QuoteBoardDetailVM productViewModelDetail)
        {
            productViewModelDetail.InitPropertyBySnap(basicData, 0);

        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableFundFlowItemTips(IList<IFundBasicData> basicDatas)
        {
            // Uses the same deferred, idle-priority pattern as the stock version, here for fund
            // rows. Null entries and fund codes that have no row when the callback runs are
            // skipped.
            if (basicDatas == null || basicDatas.Count == 0)
                return;
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                foreach (var basicData in basicDatas)
                {
                    if (null == basicData) continue;
                    QuoteBoardDetailVM productViewModelDetail =  ProductDetail.FirstOrDefault((QuoteBoardDetailVM w) =>w.ProductData == basicData);
                    if (productViewModelDetail != null)
                    {
                        EnableFlowItemTip(basicData, productViewModelDetail);
                    }
                }
            }));
        }


        /// <summary>
        /// Fills the fund row from its snapshot in the same synchronous way as the stock version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal async Task InitFundDetailFromSnap(IFundBasicData basicData, QuoteBoardDetailVM productViewModelDetail)
        {
            productViewModelDetail.InitPropertyBySnap(basicData, 0);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateCBInfo(string prodCode, string marketId, ICBBasicData cbBasic)
        {

            // Returns early when there is no CB data or when no CB info field exists for the code.
            // Otherwise the cached snapshot's price precision is read, defaulting to 4 when the
            // snapshot or its market info is missing.
            if (cbBasic == null) return;
            var field = GetCBInfoField(prodCode, marketId);
            if (field == null) return;

            var snapShot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketId);
            var pricePrecision = snapShot?.MarketInfo?.PricePrecision??4;
        }


        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableBankBondFlowItemTips(IList<IBankBondBasicData> basicDatas)
        {
            // Uses the same deferred, idle-priority pattern, here for bank-bond rows.
            if (basicDatas == null || basicDatas.Count == 0)
                return;
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                foreach (var basicData in basicDatas)
                {
                    QuoteBoardDetailVM productViewModelDetail =  ProductDetail.FirstOrDefault((QuoteBoardDetailVM w) => w.ProductData == basicData);
                    if (productViewModelDetail != null)
                    {
                        EnableFlowItemTip(basicData, productViewModelDetail);
                    }
                }
            }));
        }


        /// <summary>
        /// Fills the bank-bond row from its snapshot synchronously, passing 0 as the second
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal async Task InitBankBondDetailFromSnap(IBankBondBasicData basicData, QuoteBoardDetailVM productViewModelDetail)
        {
            productViewModelDetail.InitPropertyBySnap(basicData, 0);

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveColumn(DataGridColumn data)
        {
           // Requires quoteGrid to exist; removing a column the grid does not hold leaves the grid
           // unchanged.
           quoteGrid.Columns.Remove(data);
        }


        #region 鼠标事件

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowHeaderEditor()
        {
            // Shows a modal editor owned by the board's window. The template editor is used when
            // custom fields are supported and is told whether this board comes from an
            // individual-stock menu. Otherwise the header editor is used. A null dialog result
            // counts as not saved.
            bool saveSucceeded = false;
            if (QuaberixQuoteBoardHelper.SupportCustomFields)
            {
                Window temple = new QuaberixQuoteBoardTemplateEditor(layoutId, templateSource, this.MarketMenuItemKey.Type == MenuType.Individual);
                temple.Owner = Window.GetWindow(this);
                saveSucceeded = temple.ShowDialog() ?? false; 
            }
            else
            {
                Window headerEditorWindow = new QuoteBoard.QuaberixQuoteBoardHeaderEditor(layoutId);
                headerEditorWindow.Owner = Window.GetWindow(this);
                saveSucceeded = headerEditorWindow.ShowDialog() ?? false;
            }
            // Only after a save is the layout re-read from configuration, applied to the board and
            // the board redrawn. On cancel the current layout stays as it is.
            if (saveSucceeded)
            {
                quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(layoutId);
                IsLoadXmlSchemaToQuoteTable = QuaberixQuoteBoardHelper.LoadQuoteBoardLayout(this, quoteBoardLayout);

                UpdateQuoteBoard();
            }
        }


        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IndividualMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Toggles each selected code into or out of individual stocks depending on
            // HasIndividual. A null code, or one with an empty product or market code, ends the
            // whole loop, so the selections after it are left as they are.
            if (selectedCodes == null || selectedCodes.Count == 0) return;
            foreach (var quoteCode in selectedCodes)
            {
                if (quoteCode == null ||string.IsNullOrEmpty( quoteCode.ProdCode ) || string.IsNullOrEmpty(quoteCode.MarketCode) ) return;
                // Behavior info is read per code. A board without a module records its board type,
                // while a board with one records page-module and component names. The code is
                // recorded as ProdCode.MarketCode, for example "X1.M1".
                var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                string operationType = string.Empty;
                if (!HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(quoteCode.ProdCode, quoteCode.MarketCode);
                    operationType = QuaberixBehaviorConstName.Collect;
                }
                else
                {
                    UserContext.IndividualManager.RemoveIndividualStock(quoteCode.ProdCode, quoteCode.MarketCode);
                    operationType = QuaberixBehaviorConstName.CancleCollect;
                }
                if (null != behaviorInfo)
                {
                    if (!behaviorInfo.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.MarketMuneIndividual, new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardOperationType, operationType ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardType, behaviorInfo.MoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.prodcode, quoteCode.ProdCode + "." + quoteCode.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.MarketMuneIndividual, new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardOperationType, operationType ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.PageModule, behaviorInfo.MoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.ComponentName, behaviorInfo.ChildMoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.prodcode, quoteCode.ProdCode + "." + quoteCode.MarketCode));
                    }

                }

            }
        }


        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToNewGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shows the new-group dialog. All selected codes are added to the group named by
            // InputName only when the dialog reports success.
            AddIndividualGroup addGroupWin = new AddIndividualGroup();
            addGroupWin.Owner = Window.GetWindow(this);
            addGroupWin.ShowDialog();
            if (addGroupWin.IsSuccess)
            {
                if (selectedCodes == null) return;
                UserContext.IndividualManager.AddIndividualStock(selectedCodes?.Select(s => s)?.ToList(), addGroupWin.InputName);
                //行为分析
                 var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                QuoteCode firstItem = selectedCodes?.FirstOrDefault();
                if (null != behaviorInfo && firstItem != null)
                {
                    if (!behaviorInfo.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.MarketMuneIndividual, new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardOperationType, QuaberixBehaviorConstName.NewCreate),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardType, behaviorInfo.MoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.prodcode, firstItem.ProdCode + "."+ firstItem.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.MarketMuneIndividual, new KeyValuePair<string, object>(QuaberixBehaviorConstName.BoardOperationType, QuaberixBehaviorConstName.NewCreate),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.PageModule, behaviorInfo.MoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.ComponentName, behaviorInfo.ChildMoudleName ?? ""),
                            new KeyValuePair<string, object>(QuaberixBehaviorConstName.prodcode, firstItem.ProdCode + "." + firstItem.MarketCode));
                    }
                }
            }
        }

        #endregion
    }
}
