/*
 * Context-menu handlers for the quote board's watchlist groups. They add or remove the selected
 * products in a group named by the clicked menu item's header, and record a behavior-analysis
 * entry for each product. Small predicates match grid columns, layout fields and snapshots against
 * a name or product. Three refresh routines rebuild the board's rows when the watchlist group
 * currently shown changes. Each acts only when MarketMenuItemKey is an IndividualSelect group
 * whose MenuItemName equals both the given name and MenuItemMarketCode. Each detaches
 * QuoteDataGrid_SelectionChanged while rows change, so row churn does not trigger selection
 * handling, and reattaches it afterwards.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 菜单操作        
        /// <summary>
        /// 多选：将选中行添加到自选分组
        /// </summary>
        void AddSelectedItemsToIndividual(MenuItem addItem)
        {
            // SelectedItems is read once into a local. When it is null nothing is added and no
            // error is raised.
            var selectedItems = SelectedItems;
            if (selectedItems != null)
            {
                // Every selected row becomes a QuoteCode (market, product), and all of them go to
                // the manager in one call. The target group is the menu item's header text.
                var quoteCodes = selectedItems.Select(p => new QuoteCode(p.MarketCode, p.ProdCode)).ToList();
                UserContext.IndividualManager.AddIndividualStock(quoteCodes, addItem.Header.ToString());
            }
        }

        /// <summary>
        /// 多选：添加自选
        /// </summary>
        void OperationItem_Click_WithSelected(MenuItem addItem)
        {
            // Unlike AddSelectedItemsToIndividual, products are added one by one, and one behavior
            // record is written per product.
            foreach (QuoteCode quoteCode in SelectedQuoteCodes)
            {
                UserContext.IndividualManager.AddIndividualStock(quoteCode.ProdCode, quoteCode.MarketCode, addItem.Header.ToString());

                // Behavior info is looked up on this control in every iteration. When it is null
                // the product is still added but nothing is recorded.
                var obj = BehaviorProperties.GetBehaviorInfo(this);
                if (obj != null)
                {
                    // Without a module, the record holds position, module and id. With one, the
                    // child module name is added as well. Missing names are recorded as empty
                    // strings, and the id is product code and market code joined by "+".
                    if (obj.HasMoudle is false)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.AddSelfQuote,
                              new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginPos, "添加自选—" + addItem.Header.ToString()),
                              new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginMoudle, obj.MoudleName ?? ""),
                              new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginId, quoteCode?.ProdCode + "+" + quoteCode?.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.AddSelfQuote,
                         new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginPos, "添加自选—" + addItem.Header.ToString()),
                         new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginMoudle, obj.MoudleName ?? ""),
                         new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginChildMoudle, obj.ChildMoudleName ?? ""),
                         new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginId, quoteCode?.ProdCode + "+" + quoteCode?.MarketCode));
                    }
                }               
            }
        }
                
        /// <summary>
        /// 自选的产品
        /// </summary>
        /// <param name="a"></param>
        /// <param name="addItem"></param>
        /// <returns></returns>
        bool IsInclud(QuoteCode a, MenuItem addItem)
        {

            // The group checked is the one named by the menu item's header text.
            return UserContext.IndividualManager.ExistIndividualStock(a.ProdCode, a.MarketCode, addItem.Header.ToString());
        }

        /// <summary>
        /// 产品是否在指定自选分组中
        /// </summary>
        /// <param name="a"></param>
        /// <param name="individualItem"></param>
        /// <returns></returns>
        bool IsIncludInGroup(QuoteCode a, string individualItem)
        {
            // Same check as IsInclud, but the group name is passed directly instead of read from a
            // menu header.
            return UserContext.IndividualManager.ExistIndividualStock(a.ProdCode, a.MarketCode, individualItem);
        }

        #region 多选：从[分组名称]删除
        /// <summary>
        /// 多选：从[分组名称]删除菜单项点击事件
        /// </summary>
        void OperationItem_Click_WithSelectedMove(MenuItem subRemoveItem)
        {
            // Each selected product is removed from the group named by the header, and one
            // behavior record is written per product. The record uses the AddSelfQuote operation
            // with a "修改自选—" position text.
            foreach (QuoteCode quoteCode in SelectedQuoteCodes)
            {
                UserContext.IndividualManager.RemoveIndividualStock(quoteCode.ProdCode, quoteCode.MarketCode, subRemoveItem.Header.ToString());

                var obj1 = BehaviorProperties.GetBehaviorInfo(this);
                if (obj1 != null)
                {
                    // Same two-way record layout as when adding: the child module entry is
                    // included only when the info has a module.
                    if(obj1.HasMoudle is false)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.AddSelfQuote,
                             new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginPos, "修改自选—" + subRemoveItem.Header.ToString()),
                             new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginMoudle, obj1.MoudleName ?? ""),
                             new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginId, quoteCode?.ProdCode + "+" + quoteCode?.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.AddSelfQuote,
                            new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginPos, "修改自选—" + subRemoveItem.Header.ToString()),
                            new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginMoudle, obj1.MoudleName ?? ""),
                            new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginChildMoudle, obj1.ChildMoudleName ?? ""),
                            new KeyValuePair<string, object>(QuoteConst.BehaviorQuotePluginId, quoteCode?.ProdCode + "+" + quoteCode?.MarketCode));
                    }

                }
            }
        }

        /// <summary>
        /// 列的排序字段是否为指定字段
        /// </summary>
        static bool IsSortColumn(DataGridColumn p, string fieldName)
        {
            // Uses string.Equals, so the match is exact and case-sensitive.
            return p.SortMemberPath.Equals(fieldName);
        }

        /// <summary>
        /// 布局字段是否为指定字段
        /// </summary>
        static bool IsLayoutField(QuaberixQuoteBoardLayoutField a, string name)
        {
            // Exact string equality on the field ID.
            return a.ID == name;
        }

        /// <summary>
        /// 快照是否与指定产品相同
        /// </summary>
        static bool IsSameProduct(QuoteSnapshot d, QuoteCode quoteCode)
        {
            // Both codes must match, so the same product code in another market counts as a
            // different product.
            return d.ProdCode == quoteCode.ProdCode && d.MarketCode == quoteCode.MarketCode;
        }

        /// <summary>
        /// 获取板块下的产品列表
        /// </summary>
        static List<QuoteSnapshot> GetBlockProductList(List<QuoteCode> blockKeyList)
        {
            // The adapter result is copied into a new List, so callers get their own list.
            return QuaberixContext.QuoteAdapter.GetProductList(blockKeyList).ToList();
        }

        /// <summary>
        /// 自选分组删除产品后，从行情看板移除这些产品并恢复选中行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="items"></param>
        void RefreshSession_Click_WithSelected(string key, List<QuoteCode> items)
        {
            // Runs only while the board shows the watchlist group named by key. Other groups'
            // changes leave the rows untouched.
            if (MarketMenuItemKey != null && MarketMenuItemKey.Type == QuoteWorkType.IndividualSelect && MarketMenuItemKey.MenuItemName == key && MarketMenuItemKey.MenuItemName == MarketMenuItemKey.MenuItemMarketCode)
            {
                #region 先取消选中事件
                if (this.QuoteDataGrid != null)
                {
                    // Detached so removing rows does not fire selection handling with a shifting
                    // index.
                    this.QuoteDataGrid.SelectionChanged -= this.QuoteDataGrid_SelectionChanged;
                }
                #endregion

                // The old index is kept so selection can be restored near where it was after rows
                // disappear.
                var selectIndex = SelectedIndex;

                foreach (var item in items)
                {
                    this.RemoveProduct(item);
                }

                // The board is refreshed once after all removals rather than per product.
                UpdateQuoteBoard();

                if (this.QuoteDataGrid != null)
                {
                    this.QuoteDataGrid.SelectionChanged += this.QuoteDataGrid_SelectionChanged;
                    // Selection is restored only if some real row remains, meaning neither code is
                    // NullDisplayString and the row is not empty.
                    if (ProductDetail.Any(p => p.ProdCode != NullDisplayString && p.MarketCode != NullDisplayString && p.IsEmpty is false))
                    {
                        // Takes rows 0 through the old index and picks the last real one among
                        // them. Example: old index 4, row 4 now a placeholder, row 2 real, so row
                        // 2 is selected. With no real row in that range, or an old index of -1,
                        // the result is -1 and the selection is left alone.
                        var lastData = ProductDetail.Take(selectIndex + 1).ToList();
                        var index = lastData?.FindLastIndex(p => p.ProdCode != NullDisplayString && p.MarketCode != NullDisplayString && p.IsEmpty is false);
                        if (index != null)
                        {
                            if (index >= 0)
                            {
                                // Resetting to -1 first forces a selection change even when the
                                // restored index equals the current one, so the reattached handler
                                // runs.
                                this.QuoteDataGrid.SelectedIndex = -1;
                                this.QuoteDataGrid.SelectedIndex = index ?? -1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自选分组变化后，重新加载看板中的自选产品
        /// </summary>
        /// <param name="key"></param>
        async void ReloadIndividualProducts(string key)
        {
            if (MarketMenuItemKey != null && MarketMenuItemKey.Type == QuoteWorkType.IndividualSelect && MarketMenuItemKey.MenuItemName == key && MarketMenuItemKey.MenuItemName == MarketMenuItemKey.MenuItemMarketCode)
            {
                if (this.QuoteDataGrid != null)
                {
                    this.QuoteDataGrid.SelectionChanged -= this.QuoteDataGrid_SelectionChanged;
                }

                // Reads the group's current members. A null result leaves the rows as they are,
                // but the handler is still reattached.
                var items = UserContext.IndividualManager.GetIndividualStock(MarketMenuItemKey.MenuItemName);
                if (items != null)
                {
                    // With no layout yet, the market category comes from the first member's market
                    // code, or an empty string for an empty group. The layout is reloaded only
                    // when it differs.
                    if (this.CurrentLayout == null)
                    {
                        var category = await ComponentFieldsConfigOper.Instance.GetMarketCategory(string.Empty, items.FirstOrDefault()?.MarketCode ?? string.Empty);
                        this.CurrentMarketCategory = category;
                        var layout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(category);
                        if (this.CurrentLayout != layout)
                        {
                            this.CurrentLayout = layout;
                            this.IsLoadXmlSchemaToQuoteTable = QuaberixQuoteBoardHelper.LoadQuoteBoardLayout(this, this.CurrentLayout);
                        }
                    }

                    // Every member is removed before being inserted again, so each appears once
                    // after the reload.
                    foreach (var item in items)
                    {
                        this.RemoveProduct(item);
                    }

                    // Members are inserted in reverse list order, the last member first.
                    foreach (var item in Enumerable.Reverse(items))
                    {
                        this.InsertProduct(item);
                    }

                    // One refresh after all inserts.
                    UpdateQuoteBoard();
                }

                if (this.QuoteDataGrid != null)
                {
                    this.QuoteDataGrid.SelectionChanged += this.QuoteDataGrid_SelectionChanged;
                }
            }
        }

        /// <summary>
        /// 跟新看板布局为自选股控件。
        /// </summary>
        async void UpdateQuoteBoardView(string name)
        {
            // Same group guard as the other refreshes, keyed by name.
            if (MarketMenuItemKey != null && MarketMenuItemKey.Type == QuoteWorkType.IndividualSelect && name == MarketMenuItemKey.MenuItemName && MarketMenuItemKey.MenuItemName == MarketMenuItemKey.MenuItemMarketCode)
            {
                // Runs only once the component content is initialized. QuoteDataGrid is used here
                // without a null check.
                if (IsComponentContentInitialized)
                {

                    this.QuoteDataGrid.SelectionChanged -= this.QuoteDataGrid_SelectionChanged;
                    // Snapshots are built from the group's codes, looked up by MenuItemMarketCode,
                    // which the guard made equal to name.
                    var item = this.GetIndividualQuoteCodes(MarketMenuItemKey.MenuItemMarketCode).Select(p => new QuoteSnapshot(p.MarketCode, p.ProdCode)).ToList();

                        // The handler is reattached only after LoadProducts completes, so
                        // selection events during loading are not handled.
                        await LoadProducts(item, this.ViewManager.Value);

                    this.QuoteDataGrid.SelectionChanged += this.QuoteDataGrid_SelectionChanged;

                }
            }
        }
        #endregion

        #endregion        
    }
}
