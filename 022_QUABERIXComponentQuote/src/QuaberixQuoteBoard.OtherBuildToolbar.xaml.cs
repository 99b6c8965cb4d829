/*
 * Handles the quote board's toolbar buttons: moving selected quote codes up, down or to the top,
 * switching between fund value and market value, and opening the stock block window. Each handler
 * performs its action first. Then, if GetBehaviorInfo returns info, it records a click through
 * QuaberixContext.BehaviorAnalysisManager with a description key for that button and the module
 * name, plus the child module name only when HasMoudle is true. The product field of every record
 * joins ProdCode, QUABERIXConfig.QuoteCodeLinkChar and MarketCode. It is taken from
 * currentQuoteCode for the up and down buttons and from SelectedItem for the others.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Passes the codes in selectedQuoteCodes to SwapItems with 0 as the second argument. With
        /// a null or empty selection nothing is moved and nothing is recorded. Nothing here is
        /// awaited, so the handler runs to the end synchronously.
        /// </summary>
        private async void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            // ToList gives SwapItems its own list, so later changes to selectedQuoteCodes do not
            // alter the items being moved. Select(t => t) passes each element through unchanged.
            var selectedItems = this.selectedQuoteCodes?.Select(t => t).ToList();
            if (selectedItems != null && selectedItems.Count > 0)
            {
                SwapItems(selectedItems, 0);
                // Recording happens only after a non-empty move; a null behavior info skips it
                // entirely.
                var behaviorInfo = this.GetBehaviorInfo();
                if (behaviorInfo != null)
                {
                    // Without a module the record carries only the parent name, and a null
                    // MoudleName is written as an empty string.
                    if (!behaviorInfo.HasMoudle)
                    {
                        // The product value reads currentQuoteCode rather than the moved
                        // selection. If currentQuoteCode is null, both ?. operands are null and
                        // string concatenation treats them as empty, so the value is just the link
                        // character.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeTop), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                    new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.currentQuoteCode?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.currentQuoteCode?.MarketCode));
                    }
                    else
                    {
                        // The module branch adds the child module name, empty when null; every
                        // other key matches the branch above.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeTop), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                    new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                                    new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.currentQuoteCode?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.currentQuoteCode?.MarketCode));
                    }
                }
            }
        }

        /// <summary>
        /// Takes the selection from the QuoteCode of each row in SelectedItems, not from
        /// selectedQuoteCodes as the up button does.
        /// </summary>
        private async void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            // A null SelectedItems makes the whole expression null, which the guard below treats
            // like an empty selection.
            var selectedItems = this.SelectedItems?.Select(t => t.QuoteCode).ToList();
            // Moves only when at least one row is selected and the data provider has records. For
            // example, with two rows selected and TotalRecordCount 40, SwapItems receives the two
            // codes and 40. With zero records, nothing is moved or recorded.
            if (selectedItems != null && selectedItems.Count > 0 && DataProvider != null && DataProvider.TotalRecordCount > 0)
            {
                SwapItems(selectedItems, DataProvider.TotalRecordCount);


                // Reached only after SwapItems returns, so a skipped move also skips recording.
                var behaviorInfo = this.GetBehaviorInfo();
                if (behaviorInfo != null)
                {
                    // The description is BehaviorTypChangeBottom; apart from that, both branches
                    // mirror those in BtnUp_Click.
                    if (!behaviorInfo.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeBottom), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                  new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.currentQuoteCode?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.currentQuoteCode?.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeBottom), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                    new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                                   new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.currentQuoteCode?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.currentQuoteCode?.MarketCode));
                    }
                }
            }
        }

        /// <summary>
        /// Unlike up and down, this handler has no selection guard, so the click is recorded even
        /// when nothing is selected. The move is awaited first, so recording starts only after it
        /// completes, and it is not reached if MoveSelectedToTopAsync throws.
        /// </summary>
        private async void BtnTop_Click(object sender, RoutedEventArgs e)
        {
            await MoveSelectedToTopAsync();
            // Reuses the BehaviorTypChangeTop description, so a top move and an up move produce
            // records with the same description key.
            var behaviorInfo = this.GetBehaviorInfo();
            if (behaviorInfo != null)
            {
                if (!behaviorInfo.HasMoudle)
                {
                    // SelectedItem is read after the awaited move, so the product reflects the
                    // selection as it stands then. A null SelectedItem yields just the link
                    // character.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeTop), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
                else
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypChangeTop), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                                new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                                new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
            }
        }


        /// <summary>
        /// Passes true to OnSeqButtonClicked, and the market value button passes false, so that
        /// flag is the only difference between the two actions. Recording is attempted on every
        /// click.
        /// </summary>
        private void BtnShowFundValue_Click(object sender, RoutedEventArgs e)
        {
            OnSeqButtonClicked(true);

            // No selection is required; the product field falls back to the link character alone
            // when SelectedItem is null.
            var behaviorInfo = this.GetBehaviorInfo();
            if (behaviorInfo != null)
            {
                if (!behaviorInfo.HasMoudle)
                {
                    // Uses BehaviorTypShowFundValue, the key that tells these records apart from
                    // the market value ones.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypShowFundValue),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
                else
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypShowFundValue),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
            }
        }

        /// <summary>
        /// Counterpart of BtnShowFundValue_Click: it passes false to OnSeqButtonClicked and records
        /// with BehaviorTypShowMarketValue.
        /// </summary>
        private void BtnShowMarketValue_Click(object sender, RoutedEventArgs e)
        {
            // Runs before any recording, so the sequence change happens even when GetBehaviorInfo
            // returns null.
            OnSeqButtonClicked(false);

            var behaviorInfo = this.GetBehaviorInfo();
            if (behaviorInfo != null)
            {
                if (!behaviorInfo.HasMoudle)
                {
                    // Same record shape as the fund value handler, differing only in the
                    // description key.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypShowMarketValue),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                          new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
                else
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypShowMarketValue),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                           new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
            }
        }

        /// <summary>
        /// 是否为当前排序列
        /// </summary>
        private bool IsSortedColumn(DataGridColumn column) => column == this.SortedColumn;


        /// <summary>
        /// Opens the stock block window for sockBlockInfo. The window hosting this control is
        /// passed as owner; Window.GetWindow returns null when the control is not inside a window.
        /// </summary>
        private async void BtnStockBlock_Click(object sender, RoutedEventArgs e)
        {
            StockBlockWindow.Show(sockBlockInfo, Window.GetWindow(this));
            // Recording begins only once StockBlockWindow.Show has returned.
            var behaviorInfo = this.GetBehaviorInfo();
            if (behaviorInfo != null)
            {
                if (!behaviorInfo.HasMoudle)
                {
                    // Uses BehaviorTypClickStockBlock with the product from SelectedItem. The
                    // stock block data itself is not part of the record.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypClickStockBlock), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                              new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
                else
                {
                    // Adds the child module name for module-hosted boards; the other keys match
                    // the branch above.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.click, new KeyValuePair<string, object>(BehaviorProperties.BehaviorDescKey, BehaviorProperties.BehaviorTypClickStockBlock), new KeyValuePair<string, object>(BehaviorProperties.BehaviorParentNameKey, behaviorInfo.MoudleName ?? ""),
                                                               new KeyValuePair<string, object>(BehaviorProperties.BehaviorChildNameKey, behaviorInfo.ChildMoudleName ?? ""),
                                                               new KeyValuePair<string, object>(BehaviorProperties.BehaviorProdKey, this.SelectedItem?.ProdCode + QUABERIXConfig.QuoteCodeLinkChar + this.SelectedItem?.MarketCode));
                }
            }
        }
    }
}
