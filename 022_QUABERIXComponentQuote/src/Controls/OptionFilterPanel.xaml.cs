/*
 * Collects option-quote filter choices in a topmost, centered dialog and hands them to a callback
 * supplied by the caller. The constructor enables and pre-checks the GG and SP market boxes based
 * on the passed market codes. It then fills the underlying list from the quote adapter, with every
 * entry checked. On confirm, the market, expiry month, call/put, underlying and value-type
 * controls are read into one OptionFilterParam, which is passed to OptionFiltering if it is set.
 * Cancel closes the window.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// OptionFilterPanel.xaml 的互動邏輯
    /// </summary>
    public partial class OptionFilterPanel : HsWindow
    {
        /// <summary>所有可用市場(單純為了判斷是否需啟用客製選擇權過濾欄位需求)</summary>
        public List<string> MarketCodes { get; set; }

        /// <summary>
        /// Receives the built filter on each confirm click; when left null, confirm builds the
        /// filter and then discards it.
        /// </summary>
        public Action<OptionFilterParam> OptionFiltering;

        /// <summary>標的物</summary>
        public ObservableCollection<UnderlyingVM> UnderlyingItems { get; set; }

        /// <summary>
        /// One row of the underlying list; the constructor creates every row with IsChecked true,
        /// so all underlyings start selected.
        /// </summary>
        public class UnderlyingVM
        {
            public string ProdCode { get; set; }
            public string Name { get; set; }
            public bool IsChecked { get; set; }
            public string MarketCode { get; set; }
        }

        public OptionFilterPanel(List<string> marketCodes)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;

            this.MarketCodes = marketCodes;
            this.UnderlyingItems = new ObservableCollection<UnderlyingVM>();
            // The list is bound to the collection before it is filled, so rows added below appear
            // through the ObservableCollection change notifications.
            this.lboxUnderlying.ItemsSource = UnderlyingItems;

            //填入預設值
            if (this.MarketCodes != null && this.MarketCodes.Count() != 0)
            {
                // Matching uses ToUpper, so "gg" and "GG" both enable the box. When the list holds
                // neither GG nor any of SP, SW or SU, both boxes keep the state their markup gives
                // them.
                if (this.MarketCodes.Exists(m => m.ToUpper() == "GG"))
                {
                    this.cBoxGGOption.IsChecked = true;
                    this.cBoxGGOption.IsEnabled = true;
                }
                if (this.MarketCodes.Exists(m => m.ToUpper() == "SP" || m.ToUpper() == "SW" || m.ToUpper() == "SU"))
                {
                    this.cBoxSPOption.IsChecked = true;
                    this.cBoxSPOption.IsEnabled = true;
                }
            }
            else
            {
                // A null or empty list enables and checks both market groups.
                this.cBoxGGOption.IsChecked = true;
                this.cBoxGGOption.IsEnabled = true;

                this.cBoxSPOption.IsChecked = true;
                this.cBoxSPOption.IsEnabled = true;
            }

            //從 API 取得選擇權所有underlying
            try
            {
                // The same list, possibly null, is passed on to the adapter. On failure the
                // exception is logged as a warning and the dialog still opens, holding whatever
                // rows were added before the throw.
                var underlyingList = QUABERIX.Core.QuaberixContext.QuoteAdapter.GetUnderlyingList(this.MarketCodes);

                foreach (var item in underlyingList)
                {
                    this.UnderlyingItems.Add(new UnderlyingVM() { ProdCode = item.ProdCode, Name = item.Name, MarketCode = item.MarketCode, IsChecked = true });
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "GetUnderlyingList", HSLogLevel.Warning);
            }
        }

        private void OnBtnConfirmClick(object sender, RoutedEventArgs e)
        {
            var filter = new OptionFilterParam();


            if (this.cBoxGGOption.IsChecked.HasValue)
            {
                if (this.cBoxGGOption.IsChecked.Value)
                {
                    filter.MarketCodes.Add("GG");
                }
            }

            if (this.cBoxSPOption.IsChecked.HasValue)
            {
                if (this.cBoxSPOption.IsChecked.Value)
                {
                    // When SP is checked, every passed market except "GG" is added, not only
                    // SP/SW/SU. This compare is case-sensitive while the constructor's checks use
                    // ToUpper, so a lowercase "gg" lands here too. A null MarketCodes list adds
                    // nothing here, though the constructor enables SP when the list is null.
                    if (this.MarketCodes != null)
                        filter.MarketCodes.AddRange(this.MarketCodes.Where(m => m != "GG"));
                }
            }

            //取得到期日月份
            if (this.rbtnAllMonth.IsChecked.HasValue && this.rbtnAllMonth.IsChecked.Value)
            {
                filter.ExpireDate = null;
            }
            else if (this.rbtnLastMonth.IsChecked.HasValue && this.rbtnLastMonth.IsChecked.Value)
            {
                // AddMonths rolls the year over, so from November adding three months gives
                // February of the next year. The yyyyMM text parsed as an int equals year times
                // 100 plus month. If no radio button is checked, ExpireDate keeps its default.
                filter.ExpireDate = int.Parse(DateTime.Now.AddMonths(1).ToString("yyyyMM"));
            }
            else if (this.rbtnLastThreeMonth.IsChecked.HasValue && this.rbtnLastThreeMonth.IsChecked.Value)
            {
                filter.ExpireDate = int.Parse(DateTime.Now.AddMonths(3).ToString("yyyyMM"));
            }

            //取得買賣權選項
            filter.CallPut = string.Empty;
            // Resulting codes: Buy and Sell together give "2", Buy alone "1", Sell alone "0", and
            // neither gives an empty string. A null (indeterminate) state on either box leaves the
            // empty string set above.
            if (this.cBoxBuy.IsChecked.HasValue)
            {
                if (this.cBoxBuy.IsChecked.Value)
                {
                    if (this.cBoxSell.IsChecked.HasValue)
                    {
                        if (this.cBoxSell.IsChecked.Value)
                        {
                            //Buy P Sell
                            filter.CallPut = "2";
                        }
                        else
                        {
                            //Buy C
                            filter.CallPut = "1";
                        }
                    }
                }
                else
                {
                    if (this.cBoxSell.IsChecked.HasValue)
                    {
                        if (this.cBoxSell.IsChecked.Value)
                        {
                            //P
                            filter.CallPut = "0";
                        }
                        else
                        {
                            filter.CallPut = string.Empty;
                        }
                    }
                }
            }

            //取得標的物
            filter.UnderlyingQuoteModels = this.lboxUnderlying.Items.SourceCollection.Cast<UnderlyingVM>().Where(u=>u.IsChecked).Select(k => new QuoteCode(){ProdCode = k.ProdCode,MarketCode = k.MarketCode}).ToList();

            //取得價值屬性
            if (this.cBoxRealValue.IsChecked.HasValue)
            {
                if (this.cBoxRealValue.IsChecked.Value)
                {
                    // Value types are added in the fixed order Real, Flat, Virtual; with none
                    // checked, the list gains nothing here.
                    filter.RFVValues.Add(RFVValue.RealValue);
                }
            }
            
            if (this.cBoxFlatValue.IsChecked.HasValue)
            {
                if (this.cBoxFlatValue.IsChecked.Value)
                {
                    filter.RFVValues.Add(RFVValue.FlatValue);
                }
            }
            
            if (this.cBoxVirtualValue.IsChecked.HasValue)
            {
                if (this.cBoxVirtualValue.IsChecked.Value)
                {
                    filter.RFVValues.Add(RFVValue.VirtualValue);
                }
            }

            // The callback runs synchronously in the click handler, and the window is not closed
            // here, so after a confirm the dialog stays open unless the handler or the user closes
            // it.
            if (OptionFiltering != null)
            {
                OptionFiltering(filter);
            }
        }

        private void OnBtnCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes without building a filter or calling OptionFiltering.
            this.Close();
        }
    }
}
