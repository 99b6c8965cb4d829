/*
 * Loads and focuses rows of the quote board's data grid and fills the board's detail view models
 * with market data and basic information. LoadProductData fills CanBeLoadedCodes from the quote
 * adapter only when the list is empty, computes the footer totals, then requests trend or K-line
 * data for each visible entry. LoadInformations fetches stock, fund and bank-bond basic data on
 * pool threads and matches each record back to a view model by product and market code. SearchData
 * looks entries up in the same CanBeLoadedCodes list.
 */
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Properties;
using System.Windows.Forms;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridCell = System.Windows.Controls.DataGridCell;
using TextBox = System.Windows.Controls.TextBox;
using System.Xaml;
using Newtonsoft.Json;
using HSUCF.WPF.Core.Dock.Controls;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, HSUCF.WPF.Core.IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Gives keyboard focus to the first cell of the row at the given index, and does nothing
        /// if that row or its cells presenter has not been generated.
        /// </summary>
        public void GoodFocus(int index)
        {
            // Pending dispatcher work is processed first, so a row that was just added or scrolled
            // to has a generated container before it is looked up.
            HSUCF.WPF.Core.DispatcherHelper.DoEvents();
            DataGridRow dgr = QuoteDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;

            // ContainerFromIndex returns null for a row without a realized container, for example
            // one that virtualization has not created.
            if (dgr != null)
            {
                //先獲得里面的presenter
                DataGridCellsPresenter presenter = dgr.FindVisualChildren<DataGridCellsPresenter>().FirstOrDefault();
                if (presenter == null) return;

                //再獲得真正的DataGridCell
                DataGridCell nextCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(0);

                Keyboard.Focus(nextCell);

            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="loadFromCode"></param>
        private async void LoadProductData(QuoteCode loadFromCode)
        {
            var index = QuoteBoardMaster.MaxBoardIndex < 1 ? 1 : QuoteBoardMaster.CalculateSource.FindIndex(d => d.ProdCode == loadFromCode.ProdCode && d.Mic == loadFromCode.Mic);

            // The product list is loaded only while CanBeLoadedCodes is empty, so later calls
            // reuse the entries already built and go straight to the data refresh below.
            if (CanBeLoadedCodes.Count == 0)
            {
                var param = new OptionFilterParam();
                // Both the adapter call and ToList run on a pool thread, which keeps the fetch off
                // the UI thread.
                var products = await Task.Run(() => QuaberixContext.QuoteAdapter.GetProductList(param).ToList());
                // One entry built by InitializeProductCode is added before the fetched products,
                // so it always sits first in the list.
                CanBeLoadedCodes.Add(new QuoteBoardDetailVM().AccessParentVM<QuoteBoardDetailVM>(this).AccessChildVM<QuoteBoardVM>(d => d.Parent = this).InitializeProductCode());
                foreach (var product in products)
                    CanBeLoadedCodes.Add(new QuoteBoardDetailVM().AccessParentVM<QuoteBoardDetailVM>(this).AccessChildVM<QuoteBoardVM>(d => d.Parent = this).ConvertToQuoteBoardDetailVM(product));

                // Footer totals are computed only after the list has been filled in this branch.
                Foots = GetTotalDatas();
            }
            if (!_IsNoLoadData)
            {
                // Only visible entries get data requested, each awaited in turn rather than in
                // parallel.
                var verifyDataList = CanBeLoadedCodes.FindAll(_ => _.IsVisible);
                foreach (var product in verifyDataList)
                {
                    if (product == null) continue;
                    // Quote and warrant-quote entries take trend data, stock and bond entries take
                    // K-line data, and any other stock type gets neither.
                    if (product.StockType == StockType.Quote || product.StockType == StockType.WarrantQuote) await SetTrendDatasAsync(product, product);
                    if (product.StockType == StockType.Stock || product.StockType == StockType.Bond) await SetSelfStockKLineData(product, product);
                }
            }
        }

        /// <summary>
        /// 設置Tick/分時數據
        /// </summary>
        /// <param name="product"></param>
        private async Task SetTrendDatasAyns(QuoteBoardDetailVM product)
        {

            // Passes the same view model as both arguments of the two-argument overload.
            await SetTrendDatasAsync(product, product);
        }

        /// <summary>
        /// 設置k线数据
        /// </summary>
        /// <param name="product"></param>
        private async Task SetSelfStockKLineData(QuoteBoardDetailVM product)
        {

            await SetSelfStockKLineData(product, product);
        }

        public void LoadInformations(IList<QuoteCode> products)
        {
            // The three fetches start concurrently and are not awaited, so this method returns
            // before any information has loaded.
            Task.Run(() => LoadStockInformations(QuaberixContext.InformationAdapter.GetStockBasicData(products)));
            Task.Run(() => LoadFundInformations(QuaberixContext.InformationAdapter.GetFundBasicData(products)));
            Task.Run(() => LoadBankBondInformations(QuaberixContext.InformationAdapter.GetBankBondBasicData(products)));
        }

        private void LoadStockInformations(IList<IStockBasicData> basicDatas)
        {
            // The async lambda runs as a Task: an exception thrown inside it is stored in that
            // Task, which no caller awaits.
            Task.Run(async () =>
            {
                foreach (var basicData in basicDatas)
                {
                    // Records whose product and market code match no board entry are skipped.
                    var uiTarget = GetQuoteBoardDetailVM(basicData.ProdCode, basicData.MarketCode);
                    if (uiTarget == null) continue;
                    await LoadOwnInformation(basicData, uiTarget);
                }
            });
        }

        private void LoadFundInformations(IList<IFundBasicData> basicDatas)
        {
            Task.Run(async () =>
            {
                foreach (var basicData in basicDatas)
                {
                    var uiTarget = GetQuoteBoardDetailVM(basicData.ProdCode, basicData.MarketCode);
                    if (uiTarget == null) continue;
                    await LoadFundInformation(basicData, uiTarget);
                }
            });
        }

        private void LoadBankBondInformations(IList<IBankBondBasicData> basicDatas)
        {
            Task.Run(async () =>
            {
                foreach (var basicData in basicDatas)
                {
                    var uiTarget = GetQuoteBoardDetailVM(basicData.ProdCode, basicData.MarketCode);
                    if (uiTarget == null) continue;
                    await LoadBankBondInformation(basicData, uiTarget);
                }
            });
        }

        #region 过滤

        public QuoteBoardDetailVM SearchData(string prodCode, string marketCode)
        {
            // A market code matches exactly or by the part before its first dot, so "HK.X" matches
            // "HK". Find returns null when nothing matches.
            return CanBeLoadedCodes.Find(_ => _.ProdCode == prodCode && (_.MarketCode == marketCode || _.MarketCode.Split('.')[0] == marketCode.Split('.')[0]));
        }

        #endregion
    }
}
