using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 比价盘的模板部件名称
    /// </summary>
    public static class TemplateParts
    {
        public const string PART_evnoRioGrid = "PART_evnoRioGrid";
        public const string PART_SearchBar = "PART_SearchBar";
        public const string PART_HorizontalScrollBar = "PART_HorizontalScrollBar";
    }

    /// <summary>
    /// 行情列表快捷键主题
    /// </summary>
    public static class MarketStockPanel
    {
        /// <summary>
        /// F5 刷新
        /// </summary>
        public const string TopicRefresh = "RefreshStock";
    }

    /// <summary>
    /// 行情板块名称
    /// </summary>
    public static class QuoteCommon
    {
        public const string QuoteAHBlockName = "AH股";
    }

    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 按住翻页键时只刷新了行，松开时还要刷新行情订阅
        /// </summary>
        private bool _isKeyRepeating;
        /// <summary>
        /// 下一笔 A、H 行情时按其市场精度更新价格精度
        /// </summary>
        private bool NeedGetAPricePrecision;
        private bool NeedGetHPricePrecision;
        /// <summary>
        /// 右键菜单“添加到自选”下的默认自选组
        /// </summary>
        private MenuItem defaultGroupMenuItem;

        private static void OnItemMinHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteAHComparison;
            if (ctrl != null && ctrl.IsComponentContentInitialized)
            {
                _ = ctrl.AdjustViewportSizeAsync();
            }
        }

        private void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            PageByMouseWheel(e);
        }

        /// <summary>
        /// 订阅当前各行的 A、H 代码
        /// </summary>
        private void SubscribeVisibleCodes()
        {
            QuoteUtil.SubscribeQuote(this, subscribedCodes);
            QuoteUtil.SubscribeQuote(this, visibleCodes);
        }

        /// <summary>
        /// 行情：fillString 为空时按缓存快照填 A、H 两侧，否则整行填 fillString
        /// </summary>
        private void NotifyItemChanged(AHComparisonItem item, string fillString)
        {
            AH_Clear(item, fillString);
            if (fillString != null)
            {
                return;
            }
            var a = QuaberixContext.QuoteAdapter.GetSnapshotByCache(item.AProdCode, item.AMarketCode);
            if (a != null)
            {
                A_UpdateData(item, a);
            }
            var h = QuaberixContext.QuoteAdapter.GetSnapshotByCache(item.HProdCode, item.HMarketCode);
            if (h != null)
            {
                H_UpdateData(item, h);
            }
        }

        /// <summary>
        /// 以选中行的 A 代码为当前证券，A 列全部代码为多股同列的代码
        /// </summary>
        private void UpdateSelectedItem(AHComparisonItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.AProdCode))
            {
                return;
            }
            selectedCode = new QuoteCode(item.AProdCode, item.AMarketCode);
            selectedCodes = ProductDetail.Where(p => !string.IsNullOrEmpty(p.AProdCode)).Select(p => new QuoteCode(p.AProdCode, p.AMarketCode)).ToList();
        }

        /// <summary>
        /// 按列排序全部 A/H 对：价格、涨跌幅列按缓存快照，其余按代码；再点同列则反向
        /// </summary>
        private async void SortDataGrid(DataGridColumn column)
        {
            if (column == null || DataProvider == null || string.IsNullOrEmpty(column.SortMemberPath))
            {
                return;
            }
            var direction = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            if (SortedColumn != null && SortedColumn != column)
            {
                SortedColumn.SortDirection = null;
            }
            column.SortDirection = direction;
            SortedColumn = column;

            string member = column.SortMemberPath;
            bool isHSide = member.StartsWith("H");
            Func<Tuple<QuoteSnapshot, QuoteSnapshot>, IComparable> key = pair =>
            {
                QuoteSnapshot side = isHSide ? pair.Item2 : pair.Item1;
                QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(side.ProdCode, side.MarketCode);
                if (member.EndsWith("Price"))
                {
                    return snapshot?.LastPrice ?? 0;
                }
                if (member.EndsWith("ChangePct"))
                {
                    return snapshot?.ChangePct ?? 0;
                }
                return side.ProdCode ?? string.Empty;
            };
            var data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
            var sorted = direction == ListSortDirection.Ascending ? data.OrderBy(key).ToList() : data.OrderByDescending(key).ToList();
            DataProvider = new ListQuoteComparisonDataProvider(sorted);
            await RefreshDataAndQuoteAsync();
        }

        /// <summary>
        /// 取指定市场的全部证券
        /// </summary>
        private List<QuoteSnapshot> FindProductsByMarkets(List<string> hqCodes, List<string> fieldKeys)
        {
            var codes = new List<QuoteCode>();
            string sortField = fieldKeys.FirstOrDefault();
            int count = QuaberixContext.QuoteAdapter.GetSortTotalRecordCount(codes, hqCodes, sortField);
            return QuaberixContext.QuoteAdapter.GetSortGroup(codes, hqCodes, sortField, fieldKeys, 0, count)?.ToList() ?? new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 导出到所选文件：全部 A/H 对或当前各行
        /// </summary>
        private async Task ExportRowsAsync(ExportColumn column, bool isAll)
        {
            List<AHComparisonItem> rows;
            if (isAll && DataProvider != null)
            {
                rows = (await DataProvider.GetData(0, DataProvider.TotalRecordCount)).Select(pair =>
                {
                    var item = new AHComparisonItem { ProdName = pair.Item1.Name, AProdCode = pair.Item1.ProdCode, AMarketCode = pair.Item1.MarketCode, HProdCode = pair.Item2.ProdCode, HMarketCode = pair.Item2.MarketCode };
                    NotifyItemChanged(item, null);
                    return item;
                }).ToList();
            }
            else
            {
                rows = ProductDetail.Where(p => !string.IsNullOrEmpty(p.AProdCode)).ToList();
            }
            var map = new Dictionary<string, string>
            {
                { "ProdName", "名称" }, { "AProdCode", "A股代码" }, { "APrice", "A股最新价" }, { "AChangePct", "A股涨跌幅" },
                { "HProdCode", "H股代码" }, { "HPrice", "H股最新价" }, { "HChangePct", "H股涨跌幅" }, { "PremiumRate", "溢价率" },
            };
            await Task.Run(() => NPOIHelper.ExportListToExcel(rows, null, column.filePath, map));
        }

        /// <summary>
        /// 加入默认自选组
        /// </summary>
        private void IndividualStockItem_Click(object sender, RoutedEventArgs e)
        {
            if (selectedCode != null)
            {
                UserContext.IndividualManager.AddIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, "");
            }
        }

        /// <summary>
        /// 自选组菜单项：已在组中则移出，否则加入
        /// </summary>
        private void AddToGroupItem_Click(object sender, RoutedEventArgs e)
        {
            string groupName = (sender as MenuItem)?.Header?.ToString();
            if (selectedCode == null || groupName == null)
            {
                return;
            }
            if (UserContext.IndividualManager.ExistIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, groupName))
            {
                UserContext.IndividualManager.RemoveIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, groupName);
            }
            else
            {
                UserContext.IndividualManager.AddIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, groupName);
            }
        }

        /// <summary>
        /// 从菜单项所指的自选组移出
        /// </summary>
        private void RemoveFromGroupItem_Click(object sender, RoutedEventArgs e)
        {
            string groupName = (sender as MenuItem)?.Header?.ToString();
            if (selectedCode != null && groupName != null)
            {
                UserContext.IndividualManager.RemoveIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, groupName);
            }
        }

        private void StockBlockBelong_Click(object sender, RoutedEventArgs e)
        {
            ShowStockBlock();
        }

        /// <summary>
        /// 以当前列的全部代码发出多股同列事件
        /// </summary>
        private void subItem1_Click(object sender, RoutedEventArgs e)
        {
            _ = RaiseMultiStockEventAsync(false);
        }
    }
}
