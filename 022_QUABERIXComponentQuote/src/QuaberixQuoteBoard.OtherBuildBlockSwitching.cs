/*
 * Switches the quote board to a product block and selects a product in it, rebuilds the sorted
 * data provider, starts background loads for extended data, reloads the board before applying a
 * theme, and moves dragged rows to a new position. Block switching stores the new menu key,
 * resolves the market category and table layout, and then loads snapshots into a page chosen so
 * the target product is visible. Sorting swaps in a new data provider and then repaints according
 * to a pending default product, a sort-button click or the current scroll position. Theme reloads
 * replace the shared refreshCancellationTokenSource, which the sort path checks after its awaits.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : QUABERIX.Core.ComponentBase, IHandle<QUABERIX.Common.Models.ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 切换到指定板块，并定位选中指定产品
        /// </summary>
        private async void SelectBlockProduct(QuoteCode quoteCode, BlockInfo blockInfo)
        {
            // The market code field may hold several comma-separated codes; they are split below
            // into one QuoteCode each, all sharing the block code.
            var menuItemKey = new MarketMenuItemKey
            {
                Type = MenuType.Block,
                MenuItemBlockCode = blockInfo.BlockCode,
                MenuItemName = blockInfo.BlockName,
                MenuItemMarketCode = blockInfo.HqTypeCode
            };

            // Work is done only when no menu key is set yet or the block name differs from the
            // shown block, so asking again for the same block name neither reloads nor selects the
            // product.
            if (this.MarketMenuItemKey == null || blockInfo.BlockName != this.currentBlockMenuItemKey?.MenuItemName)
            {
                if (this.currentBlockMenuItemKey != menuItemKey)
                {
                    // The selection is cleared before the rows are replaced, so the old index does
                    // not point into the new list.
                    this.SelectedIndex = -1;
                    // With no market code there is nothing to query: block state is reset and the
                    // board is loaded with an empty snapshot list.
                    if (menuItemKey == null || string.IsNullOrEmpty(menuItemKey.MenuItemMarketCode))
                    {
                        this.currentBlockMenuItemKey = null;
                        this.currentBlockData = null;
                        this.MarketCodes = new List<QuoteCode>();
                        await this.LoadProducts(new List<QuoteSnapshot>());
                    }
                    else
                    {
                        // If the content is not initialized yet, the call ends here without
                        // changing any state.
                        if (this.IsComponentContentInitialized)
                        {
                            // Both keys are set before the first await, so a call arriving
                            // meanwhile compares its block name against this block.
                            this.currentBlockMenuItemKey = menuItemKey;
                            this.MarketMenuItemKey = menuItemKey;
                            this.currentBlockData = null;
                            List<QuoteSnapshot> snapshots = null;
                            // 设置行情列表(界面显示字段)数据源类型，用于设置行情列表的列标题 
                            this.marketCategory = MarketCategoryType.Default;
                            // 用行期前属性来防止调用替换行方法（如果是异步调用时，同时有2个表同时调用时，则会产生矛盾）
                            this.CanReplaceRow = false;
                            // Example: a market code of "A,B" gives QuoteCode(blockCode, "A") and
                            // QuoteCode(blockCode, "B").
                            var names = menuItemKey.MenuItemMarketCode.Split(',');
                            var blockKeyList = new List<QuoteCode>();
                            foreach (var name in names)
                            {
                                blockKeyList.Add(new QuoteCode(menuItemKey.MenuItemBlockCode, name));
                            }
                            // A failure here is logged and the code continues with an empty
                            // snapshot list, so snapshots is never null below; if the category
                            // lookup throws, marketCategory keeps the Default set above.
                            try
                            {
                                this.MarketCodes = blockKeyList;

                                this.marketCategory = await ComponentFieldsConfigOper.Instance
                                    .GetMarketCategory(string.Empty, menuItemKey.MenuItemMarketCode);

                                snapshots = await Task.Run(() =>
                                {
                                    return new List<QuoteSnapshot>();
                                });
                            }
                            catch (System.Exception ex)
                            {
                                snapshots = new List<QuoteSnapshot>();
                                QUABERIX.Component.Quote.Common.QuoteLogger.Logger
                                    .LogException(ex, "板块切换获取报价快照失败");
                            }

                            // A non-empty CustomCategory property overrides the stored custom
                            // category for this and later switches.
                            if (!string.IsNullOrEmpty(this.CustomCategory))
                            {
                                this.customMarketCategory = this.CustomCategory;
                            }

                            // The layout is resolved when no custom category has been chosen yet,
                            // or when there are rows to show; with a custom category and no rows,
                            // the current layout stays.
                            if (this.customMarketCategory == null || snapshots.Count > 0)
                            {
                                if (this.customMarketCategory == null)
                                {
                                    this.customMarketCategory = this.marketCategory;
                                }
                                // 获取表结构xml
                                QuaberixQuoteBoardLayout xmlSchema = ComponentFieldsConfigOper.Instance.GetCustomQuoteBoardLayout(this.customMarketCategory);
                                // 如果是默认类型或没有从自定义行情配置中获取到表格详细结构，则用默认的根据市场类型从行情本地配置中获取
                                if (xmlSchema == null)
                                {
                                    xmlSchema = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(this.marketCategory);
                                }
                                // Columns are rebuilt only when the resolved layout object differs
                                // from the current one, and the helper's return value is kept in
                                // IsLoadXmlSchemaToQuoteTable.
                                if (this.quoteBoardLayout != xmlSchema)
                                {
                                    this.quoteBoardLayout = xmlSchema;
                                    this.IsLoadXmlSchemaToQuoteTable = QuaberixQuoteBoardHelper.LoadQuoteBoardLayout(this, this.quoteBoardLayout);
                                }
                            }

                            // Rows are matched by their Key string against quoteCode.ToString();
                            // -1 when the product is absent.
                            var selectedIndex = snapshots.FindIndex(item => item.Key == quoteCode.ToString());
                            // 自适应闭区间 https://latex.codecogs.com/svg.image?$$[0,min(max(x,0),max(0,count&minus;ui_count_per_page))]$$
                            var viewValue = Math.Min(Math.Max(selectedIndex, 0), Math.Max(0, snapshots.Count - this.ViewManager.ViewportSize));
                            await this.LoadProducts(snapshots, viewValue);
                            // SelectedIndex is relative to the loaded page that starts at
                            // viewValue.
                            this.SelectedIndex = selectedIndex - viewValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 按排序条件重建数据提供器并刷新行情表
        /// </summary>
        private async Task RefreshSortedDataAsync(SortType sortType, string sortMember, bool isClearTotalRecordCount, List<string> fieldKeys, bool isTimerSort)
        {
            // A new provider is built for each sort from the current menu key, market codes, sort
            // settings and field keys.
            var dataProvider = new DynamicQuoteBoardDataProvider(
                            this.MarketMenuItemKey,
                            this.MarketCodes,
                            sortType,
                            sortMember,
                            200,
                            fieldKeys);
                           

            // When clearing, the total is fetched again; otherwise it is copied from the current
            // provider, which therefore must already exist.
            if (isClearTotalRecordCount)
            {
                await dataProvider.GetTotalRecordCount();
            }
            else
            {
                dataProvider.TotalRecordCount = this.DataProvider.TotalRecordCount;
            }
            {
                // The provider is swapped only after its total is known, so the view manager
                // receives the new count.
                this.DataProvider = dataProvider;
            }
            {
                this.ViewManager.TotalCount = this.DataProvider.TotalRecordCount;
            }
            {
                // A pending default product takes priority: the board scrolls to it, and the field
                // is cleared so this happens only once.
                if (this.DefaultSelectProdcut != null)
                {
                    this.ScrollTo(this.DefaultSelectProdcut);
                    this.DefaultSelectProdcut = null;
                }
                else if (!isTimerSort && this.IsScrollToTopAfterSort) // 默认排序，滚到最顶端(排序按钮点击回调)
                {
                    // For a sort-button click, the view jumps to the top, the first page is
                    // loaded, and the first row is reselected if a row was selected.
                    this.ViewManager.Value = 0;
                    await this.DataProvider.GetData(this.ViewManager.Value, this.ViewManager.ViewportSize);
                    await this.UpdateQuoteBoard();
                    // ReloadAndApplyThemeAsync cancels this token source, so a reload that started
                    // during the awaits stops the reselection.
                    if (!refreshCancellationTokenSource.Token.IsCancellationRequested)
                    {
                        if (this.SelectedIndex != -1)
                        {
                            this.SelectFirstRow();
                        }
                    }
                }
                else
                {
                    // this.SelectedItem != null => 交易委托等模块通过代码条件选中合约
                    bool selectFirstRow = false;
                    // An empty selected item is replaced by the first row after the reload;
                    // otherwise the page at the current scroll value is reloaded and the selection
                    // is left as it is.
                    if (this.SelectedItem != null && this.SelectedItem.IsEmpty)
                    {
                        selectFirstRow = true;
                    }

                    await this.DataProvider.GetData(this.ViewManager.Value, this.ViewManager.ViewportSize);
                    await this.UpdateQuoteBoard();

                    if (selectFirstRow)
                    {
                        this.SelectFirstRow();
                    }
                }
            }
        }

        /// <summary>
        /// 加载产品
        /// </summary>
        private async Task LoadProductsAsync(IList<QuoteCode> products)
        {
            // Nothing starts for an empty list. Each extended-data flag in the layout starts its
            // own task on the default scheduler, and these tasks are not awaited; a null layout
            // counts as false.
            if (products.Count > 0)
            {
                if (this.quoteBoardLayout?.ExistsStockExtendData ?? false)
                {
                    Task.Factory.StartNew(() =>
                    {
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                }
                if (this.quoteBoardLayout?.ExistsFundExtendData ?? false)
                {
                    Task.Factory.StartNew(() =>
                    {
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                }
                if (this.quoteBoardLayout?.ExistsBondExtendData ?? false)
                {
                    Task.Factory.StartNew(() =>
                    {
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                }
            }
        }

        private async Task ReloadAndApplyThemeAsync()
        {
            // The previous source is cancelled so that in-flight refreshes see cancellation, and
            // then a fresh source is created for this reload.
            this.refreshCancellationTokenSource?.Cancel();
            this.refreshCancellationTokenSource?.Dispose();
            this.refreshCancellationTokenSource = new CancellationTokenSource();
            await this.ReloadQuoteBoardAsync();
            // The flag is reset whether or not the reload was cancelled; the theme is applied only
            // if the current token is not cancelled.
            this.IsThemeChanged = false;
            if (!this.refreshCancellationTokenSource.Token.IsCancellationRequested)
            {
                await this.ApplyThemeAsync();
            }
        }

        /// <summary>
        /// 内存搬运数据源
        /// </summary>
        private async void MoveProductsToIndex(List<QuoteCode> source, int targetIndex)
        {
            // Rows move only when no column sort is active and a menu key exists, since a sorted
            // view takes its order from the sort.
            if (this.SortedColumn == null && this.MarketMenuItemKey != null)
            {
                // 市场维度  + 市场代码
                if (this.MarketMenuItemKey.Type == MenuType.Market && this.MarketMenuItemKey.MenuItemMarketCode == this.MarketMenuItemKey.MenuItemName)
                {
                    // Fewer than two records leaves nothing to reorder.
                    if (this.DataProvider != null && this.DataProvider.TotalRecordCount > 1)
                    {
                        try
                        {
                            var list = UserContext.IndividualManager.GetIndividualStock(this.MarketMenuItemKey.MenuItemName).FindAll(_ => source.Contains(_));
                            UserContext.IndividualManager.MoveIndividualStock(list, targetIndex, this.MarketMenuItemKey.MenuItemName);
                        }
                        catch (Exception ex)
                        {
                            QUABERIX.Component.Quote.Common.QuoteLogger.Logger
                                .LogException(ex, "报价表拖动表格行产品到指定索引位置重设其产品自定义排序失败");
                        }
                    }
                }
                else
                {
                    if (this.DataProvider != null && this.DataProvider.TotalRecordCount > 1)
                    {
                        if (this.IsComponentContentInitialized)
                        {
                            // The handler is detached while rows are rebuilt, so the reload raises
                            // no selection changes, and it is reattached afterwards.
                            this.quoteListSelector.SelectionChanged -= this.OnQuoteListSelectionChanged;
                            // All rows are fetched from index 0, then reordered in memory by
                            // moving rows whose code is in source to targetIndex, and reloaded
                            // into the board.
                            var first = await this.DataProvider.GetData(0, this.DataProvider.TotalRecordCount);
                            UserContext.IndividualManager.MoveSource(first, targetIndex, (_) => source.Contains(_.ToQuoteCode()));
                            this.LoadProducts(first);
                            this.quoteListSelector.SelectionChanged += this.OnQuoteListSelectionChanged;
                        }
                    }
                }
            }


        }
    }
}
