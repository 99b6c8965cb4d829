using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 按住翻页键时只刷新了行，松开时还要刷新行情订阅
        /// </summary>
        private bool isCircle;
        private Selector _productSelector;

        /// <summary>
        /// 保存列排序时区分同一应用中的各个面板
        /// </summary>
        public string ParentGuid { get; set; }

        /// <summary>
        /// 品种选择（模板部件 PART_ProductSelector）
        /// </summary>
        private Selector ProductSelector
        {
            get { return _productSelector ?? (_productSelector = VisualTreeOper.FindFirstVisualChild<Selector>(this, "PART_ProductSelector")); }
        }

        private static void ItemMinHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteABComparison;
            if (ctrl != null && ctrl.IsComponentContentInitialized)
            {
                _ = ctrl.UpdateRows();
            }
        }

        private void _dg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Keys(e);
        }

        private void _dg_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ClosingHandler(e);
        }

        private void _dg_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            OnPreviewMouseWheel(e);
        }

        private void _autoSearch_LostFocus(object sender, RoutedEventArgs e)
        {
            if (m_scanStock.popup != null)
            {
                m_scanStock.popup.IsOpen = false;
            }
            m_scanStock.Visibility = Visibility.Collapsed;
        }

        private async void ProductSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ProductSelector.SelectedIndex < 0 || DataProvider == null)
            {
                return;
            }
            ViewManager.Value = 0;
            await LoadViewportItemsAsync();
        }

        /// <summary>
        /// 翻页后刷新各行与行情订阅
        /// </summary>
        private async Task ReplaceSelectedQuoteAsync()
        {
            await LoadViewportItemsAsync();
            await UpdateSubscriptionsAsync();
        }

        /// <summary>
        /// 订阅当前各行的 A、B 代码
        /// </summary>
        private void SubscribeVisibleCodes()
        {
            QuoteUtil.SubscribeQuote(this, startQuoteList);
            QuoteUtil.SubscribeQuote(this, startIndiQoteList);
        }

        /// <summary>
        /// 行情：fillString 为空时按缓存快照填 A、B 两侧，否则整行填 fillString
        /// </summary>
        private void UpdateItemQuote(ABComparisonItem item, string fillString)
        {
            _resetItem(item, fillString);
            if (fillString != null)
            {
                return;
            }
            var a = QuaberixContext.QuoteAdapter.GetSnapshotByCache(item.AProdCode, item.AMarketCode);
            if (a != null)
            {
                InitOverseaTreeItem(item, a);
            }
            var b = QuaberixContext.QuoteAdapter.GetSnapshotByCache(item.BProdCode, item.BMarketCode);
            if (b != null)
            {
                InitDomesticTreeItem(item, b);
            }
        }

        /// <summary>
        /// 以选中行的 A 代码为当前证券，A 列全部代码为多股同列的代码
        /// </summary>
        private void UpdateSelectedItem(ABComparisonItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.AProdCode))
            {
                return;
            }
            currentCode = new QuoteCode(item.AProdCode, item.AMarketCode);
            mergeList = ProductDetail.Where(p => !string.IsNullOrEmpty(p.AProdCode)).Select(p => new QuoteCode(p.AProdCode, p.AMarketCode)).ToList();
        }

        private void MultiStock_Click(object sender, RoutedEventArgs e)
        {
            _ = RaiseMultiStockEventAsync(true);
        }

        /// <summary>
        /// 板块股票：打开当前证券的所属板块窗口
        /// </summary>
        private void BlockBelongDelete_Click(object sender, RoutedEventArgs e)
        {
            AddIndividualItem_Click(false);
        }

        private void AddIndividualItemToGroup(string groupName)
        {
            if (currentCode == null)
            {
                return;
            }
            UserContext.IndividualManager.AddIndividualStock(currentCode.ProdCode, currentCode.MarketCode, groupName);
        }

        private void RemoveIndividualItemFromGroup(string groupName)
        {
            if (currentCode == null)
            {
                return;
            }
            UserContext.IndividualManager.RemoveIndividualStock(currentCode.ProdCode, currentCode.MarketCode, groupName);
        }

        /// <summary>
        /// 双击落在某一行上时才有效（同时定位当前证券）
        /// </summary>
        private bool _checkValid(MouseButtonEventArgs e)
        {
            return RefreshLocationInfo(e) && currentCode != null;
        }

        /// <summary>
        /// 主题变化：按新颜色重绘可视各行
        /// </summary>
        private void UpdataTheme()
        {
            _ = LoadViewportItemsAsync();
        }

        /// <summary>
        /// 取指定市场的全部证券
        /// </summary>
        private Task<List<QuoteSnapshot>> FindQuoteIndexProductsAsync(List<string> fieldKeys, List<string> hqCodes)
        {
            var codes = new List<QuoteCode>();
            string sortField = fieldKeys.FirstOrDefault();
            int count = QuaberixContext.QuoteAdapter.GetSortTotalRecordCount(codes, hqCodes, sortField);
            IList<QuoteSnapshot> products = QuaberixContext.QuoteAdapter.GetSortGroup(codes, hqCodes, sortField, fieldKeys, 0, count);
            return Task.FromResult(products?.ToList() ?? new List<QuoteSnapshot>());
        }

        /// <summary>
        /// 导出报价列表到所选文件：全部或当前各行
        /// </summary>
        private async Task Exportquotedata(ExportColumn column, bool isAll)
        {
            List<ABComparisonItem> rows;
            if (isAll && DataProvider != null)
            {
                rows = (await DataProvider.GetData(0, DataProvider.TotalRecordCount)).Select(pair =>
                {
                    var item = new ABComparisonItem { ProdName = pair.Item1.Name, AProdCode = pair.Item1.ProdCode, AMarketCode = pair.Item1.MarketCode, BProdCode = pair.Item2.ProdCode, BMarketCode = pair.Item2.MarketCode };
                    UpdateItemQuote(item, null);
                    return item;
                }).ToList();
            }
            else
            {
                rows = ProductDetail.Where(p => !string.IsNullOrEmpty(p.AProdCode)).ToList();
            }
            var map = new Dictionary<string, string>
            {
                { "ProdName", "名称" }, { "AProdCode", "A代码" }, { "APrice", "A最新价" }, { "AChangePct", "A涨跌幅" },
                { "BProdCode", "B代码" }, { "BPrice", "B最新价" }, { "BChangePct", "B涨跌幅" }, { "PremiumRate", "溢价" },
            };
            await Task.Run(() => NPOIHelper.ExportListToExcel(rows, null, column.filePath, map));
        }
    }
}
