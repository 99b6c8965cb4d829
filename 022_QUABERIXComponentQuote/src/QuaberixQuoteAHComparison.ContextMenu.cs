/*
 * Handles the comparison view's context-menu actions: adding the selected code to a named
 * individual-stock group through a modal dialog, exporting to Excel either in full or for the
 * current page, and subscribing quotes for tracked codes. Each click handler acts first and then
 * records a menu behavior event tagged with the shared selectedCode field.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 右键菜单

        private void AddItem_Click(object sender, RoutedEventArgs e)
        {
            AddIndividualGroup g = new AddIndividualGroup();
            g.Owner = Window.GetWindow(this);
            // ShowDialog blocks until the dialog closes, so IsSuccess and InputName are read only
            // after the user finishes; setting Owner keeps the dialog above the host window.
            g.ShowDialog();

            if (g.IsSuccess && selectedCode != null)
            {
                UserContext.IndividualManager.AddIndividualStock(selectedCode.ProdCode,
                    selectedCode.MarketCode, g.InputName);
            }

            // Recorded whether or not the dialog succeeded; with no selection ActionArea is just
            // "_", otherwise e.g. "600000_XSHG".
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.Menu,
                new KeyValuePair<String, Object>("ItemName", "添加到个股"),
                new KeyValuePair<String, Object>("ActionArea", $"{selectedCode?.ProdCode}_{selectedCode?.MarketCode}"));
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            ExportAsync(true);
            // ExportAsync is not awaited, so this record is written as soon as the call returns,
            // not after the export finishes.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.Menu,
                new KeyValuePair<String, Object>("ItemName", "导出全部至excel"),
                new KeyValuePair<String, Object>("ActionArea", $"{selectedCode?.ProdCode}_{selectedCode?.MarketCode}"));
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            ExportAsync(false);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.Menu,
                new KeyValuePair<String, Object>("ItemName", "导出当前页面至excel"),
                new KeyValuePair<String, Object>("ActionArea", $"{selectedCode?.ProdCode}_{selectedCode?.MarketCode}"));
        }

        /// <summary>
        ///  订阅所有代码
        /// </summary>
        private void CreateContextMenuSubsribe()
        {
            foreach (var item in subscribedCodes)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }

            // Visible codes are subscribed after the subscribed set, so a code in both lists is
            // passed to SyncSubscribeQuote twice.
            foreach (var item in visibleCodes)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }
        }

        #endregion
    }
}
