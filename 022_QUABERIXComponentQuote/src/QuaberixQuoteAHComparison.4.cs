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
            g.ShowDialog();

            // The group is added only when the dialog reports success and a row is selected;
            // cancelling or having no selection still falls through to the behavior record below.
            if (g.IsSuccess && Dt3PlPOaV99 != null)
            {
                UserContext.IndividualManager.AddIndividualStock(Dt3PlPOaV99.ProdCode,
                    Dt3PlPOaV99.MarketCode, g.InputName);
            }

            // The behavior record is written for every click, whatever the dialog result; with no
            // selection the ActionArea becomes "_" because both null-conditional parts yield empty
            // text.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.RightItemClick,
                new KeyValuePair<String, Object>("ItemName", "添加到个股"),
                new KeyValuePair<String, Object>("ActionArea", $"{Dt3PlPOaV99?.ProdCode}_{Dt3PlPOaV99?.MarketCode}"));
        }

        private async void AddItem_Click_1(object sender, RoutedEventArgs e)
        {
            // Awaiting the import means the behavior record is written only after the import task
            // completes; if it throws, the record is skipped.
            await ImportFromExcel(false);

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.RightItemClick,
                new KeyValuePair<String, Object>("ItemName", "从excel导入个股"),
                new KeyValuePair<String, Object>("ActionArea", $"{Dt3PlPOaV99?.ProdCode}_{Dt3PlPOaV99?.MarketCode}"));
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The argument true exports all rows, false exports only the rows of the current page.
            ExportToExcel(true);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.RightItemClick,
                new KeyValuePair<String, Object>("ItemName", "导出全部至excel"),
                new KeyValuePair<String, Object>("ActionArea", $"{Dt3PlPOaV99?.ProdCode}_{Dt3PlPOaV99?.MarketCode}"));
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            ExportToExcel(false);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.RightItemClick,
                new KeyValuePair<String, Object>("ItemName", "导出当前页面至excel"),
                new KeyValuePair<String, Object>("ActionArea", $"{Dt3PlPOaV99?.ProdCode}_{Dt3PlPOaV99?.MarketCode}"));
        }

        private async void DeleteItem(object sender, RoutedEventArgs e)
        {
            // DeleteGroup is called synchronously despite the async handler, so the record below
            // follows it immediately.
            DeleteGroup(false);

            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                BehaviorOperationEnum.RightItemClick,
                new KeyValuePair<String, Object>("ItemName", "从个股组中删除"),
                new KeyValuePair<String, Object>("ActionArea", $"{Dt3PlPOaV99?.ProdCode}_{Dt3PlPOaV99?.MarketCode}"));
        }


        /// <summary>
        ///  订阅所有代码
        /// </summary>
        private void CreateContextMenuSubsribe()
        {
            // Both code lists are subscribed, one call per entry; an empty list subscribes
            // nothing.
            foreach (var item in anSPVj8HupI)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }

            foreach (var item in o5mPVTCmeoG)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }
        }

        #endregion
    }
}
