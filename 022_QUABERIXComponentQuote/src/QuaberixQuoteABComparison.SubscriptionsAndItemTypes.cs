/*
 * Keeps the A-side and B-side quote subscriptions of the comparison grid in step with its
 * ProductDetail rows, and defines the row view model, routed event argument types and handler
 * delegates that go with it. UpdateSubscriptionsAsync rebuilds both code lists from the rows,
 * unsubscribes codes no longer present, subscribes through SubscribeVisibleCodes, then fetches
 * snapshots to fill in row names. Rows are ABComparisonItem objects. The two args classes package
 * an A/B code pair, or one code with a list of codes, for routed events handled through the two
 * delegates.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using HSUCF.WPF.WebBrowser;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using LiveCharts;
using LiveCharts.Wpf;
using ModulusFE;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Must run after ProductDetail holds the current rows, since it reads them to decide what
        /// stays subscribed. startQuoteList and startIndiQoteList are overwritten here and serve as
        /// the previous state on the next call.
        /// </summary>
        private async Task UpdateSubscriptionsAsync()
        {
            // One entry per row on each side, in row order; duplicates across rows stay in these
            // lists.
            var aCodes = new List<QuoteCode>();
            var bCodes = new List<QuoteCode>();
            foreach (var item in ProductDetail)
            {
                var code = new QuoteCode { ProdCode = item.AProdCode, MarketCode = item.AMarketCode };
                var bCode = new QuoteCode { ProdCode = item.BProdCode, MarketCode = item.BMarketCode };
                aCodes.Add(code);
                bCodes.Add(bCode);
            }
            // LINQ Intersect and Except compare QuoteCode values with their equality and return
            // distinct results. Example: previous A list {X, Y} and new rows giving {Y, Z} yield
            // aKept {Y} and aRemoved {X}; Z is not unsubscribed and is left to the subscribe step
            // below.
            var aKept = startQuoteList.Intersect(aCodes).ToList();
            var bKept = startIndiQoteList.Intersect(bCodes).ToList();
            var aRemoved = startQuoteList.Except(aKept).ToList();
            var bRemoved = startIndiQoteList.Except(bKept).ToList();
            // The lists are replaced before the first await, so a call made while this one is
            // suspended compares against the new lists.
            startQuoteList = aCodes;
            startIndiQoteList = bCodes;
            // Removed codes are dropped before the new set is subscribed, A side first, then B
            // side.
            await QuoteUtil.UnSubscribeQuoteAsync(this, aRemoved);
            await QuoteUtil.UnSubscribeQuoteAsync(this, bRemoved);
            // SubscribeVisibleCodes runs on a thread-pool thread; awaiting it means snapshots
            // below are requested only after it returns.
            await Task.Run(new Action(SubscribeVisibleCodes));
            // Only A-side codes get snapshots here, so B-side codes trigger no name update in this
            // loop.
            foreach (var item in startQuoteList)
            {
                // A null snapshot skips this code and moves on to the next.
                var quoteSnapshot = await GetSnapshotAsync(item.ProdCode, item.MarketCode);
                if (quoteSnapshot != null)
                {
                    // The flag is worked out from the snapshot's market code rather than the
                    // row's, and is also passed to GetABComparisonItem.
                    var marketFlag = IsInterBankByMarket(quoteSnapshot.MarketCode);
                    var row = GetABComparisonItem(item.ProdCode, item.MarketCode, marketFlag);
                    if (row == null)
                    {
                        // A missing row ends the whole method, so codes later in the list get no
                        // name update in this call.
                        return;
                    }
                    // The snapshot name is copied onto the row only when the flag from IsInterBankByMarket
                    // is false.
                    if (!marketFlag)
                    {
                        row.ProdName = quoteSnapshot.Name;
                    }
                }
            }
        }
    }
    /// <summary>
    /// One grid row pairing an A-side and a B-side product. Most values are strings or
    /// RiseDirection states kept through the base class's GetValue/SetValue, keyed by a property
    /// expression.
    /// </summary>
    public class ABComparisonItem : ViewModelBase
    {
        /// <summary>
        /// AMarketCode and BMarketCode are held in plain fields, so setting them bypasses SetValue,
        /// unlike the other properties.
        /// </summary>
        private string _aMarketCode;
        public string Index
        {
            get { return GetValue<string>(() => this.Index); }
            set { SetValue<string>(() => this.Index, value); }
        }
        public string ProdName
        {
            get { return GetValue<string>(() => this.ProdName); }
            set { SetValue<string>(() => this.ProdName, value); }
        }
        public string PremiumRate
        {
            get { return GetValue<string>(() => this.PremiumRate); }
            set { SetValue<string>(() => this.PremiumRate, value); }
        }
        public string AProdCode
        {
            get { return GetValue<string>(() => this.AProdCode); }
            set { SetValue<string>(() => this.AProdCode, value); }
        }
        public string AMarketCode
        {
            get { return _aMarketCode; }
            set { _aMarketCode = value; }
        }
        public bool AIsIndividualStock
        {
            get { return GetValue<bool>(() => this.AIsIndividualStock); }
            set { SetValue<bool>(() => this.AIsIndividualStock, value); }
        }
        public string APrice
        {
            get { return GetValue<string>(() => this.APrice); }
            set { SetValue<string>(() => this.APrice, value); }
        }
        public string AChangePct
        {
            get { return GetValue<string>(() => this.AChangePct); }
            set { SetValue<string>(() => this.AChangePct, value); }
        }
        public string ABalance
        {
            get { return GetValue<string>(() => this.ABalance); }
            set { SetValue<string>(() => this.ABalance, value); }
        }
        public string AVolRatio
        {
            get { return GetValue<string>(() => this.AVolRatio); }
            set { SetValue<string>(() => this.AVolRatio, value); }
        }
        public RiseDirection AState
        {
            get { return GetValue<RiseDirection>(() => this.AState); }
            set { SetValue<RiseDirection>(() => this.AState, value); }
        }
        public RiseDirection AVolRatioState
        {
            get { return GetValue<RiseDirection>(() => this.AVolRatioState); }
            set { SetValue<RiseDirection>(() => this.AVolRatioState, value); }
        }
        public string BProdCode
        {
            get { return GetValue<string>(() => this.BProdCode); }
            set { SetValue<string>(() => this.BProdCode, value); }
        }
        public string BMarketCode
        {
            get { return _bMarketCode; }
            set { _bMarketCode = value; }
        }
        public bool BIsIndividualStock
        {
            get { return GetValue<bool>(() => this.BIsIndividualStock); }
            set { SetValue<bool>(() => this.BIsIndividualStock, value); }
        }
        public string BPrice
        {
            get { return GetValue<string>(() => this.BPrice); }
            set { SetValue<string>(() => this.BPrice, value); }
        }
        public string BChangePct
        {
            get { return GetValue<string>(() => this.BChangePct); }
            set { SetValue<string>(() => this.BChangePct, value); }
        }
        public string BBalance
        {
            get { return GetValue<string>(() => this.BBalance); }
            set { SetValue<string>(() => this.BBalance, value); }
        }
        public string BVolRatio
        {
            get { return GetValue<string>(() => this.BVolRatio); }
            set { SetValue<string>(() => this.BVolRatio, value); }
        }
        public RiseDirection BState
        {
            get { return GetValue<RiseDirection>(() => this.BState); }
            set { SetValue<RiseDirection>(() => this.BState, value); }
        }
        public RiseDirection BVolRatioState
        {
            get { return GetValue<RiseDirection>(() => this.BVolRatioState); }
            set { SetValue<RiseDirection>(() => this.BVolRatioState, value); }
        }
        public ABComparisonItem()
        {
        }
        /// <summary>
        /// A 侧代码
        /// </summary>
        public QuoteCode QuoteCode
        {
            // Built anew on each read from AProdCode and AMarketCode; it carries no B-side code.
            get { return new QuoteCode(AProdCode, AMarketCode); }
        }
        string _bMarketCode;
    }
    /// <summary>
    /// Routed event data for a selected pair: the A and B codes given to the constructor, with
    /// RoutedEvent set from the argument.
    /// </summary>
    public class QuaberixQuoteABArgs : RoutedEventArgs
    {
        QuoteCode _aProduct;
        public QuoteCode AProduct
        {
            get { return _aProduct; }
            set { _aProduct = value; }
        }
        QuoteCode _bProduct;
        public QuoteCode BProduct
        {
            get { return _bProduct; }
            set { _bProduct = value; }
        }
        public QuaberixQuoteABArgs(QuoteCode aProduct, QuoteCode bProduct, RoutedEvent routedEvent)
        {
            this.RoutedEvent = routedEvent;
            this.AProduct = aProduct;
            this.BProduct = bProduct;
        }
    }
    /// <summary>
    /// Routed event data for one product plus a list of codes; the list reference passed as
    /// blockCodes is stored as Products, not copied.
    /// </summary>
    public class QuaberixQuoteComparisonArgs : RoutedEventArgs
    {
        QuoteCode _product;
        public QuoteCode Product
        {
            get { return _product; }
            set { _product = value; }
        }
        List<QuoteCode> _products;
        public List<QuoteCode> Products
        {
            get { return _products; }
            set { _products = value; }
        }
        public QuaberixQuoteComparisonArgs(QuoteCode product, List<QuoteCode> blockCodes, RoutedEvent routedEvent)
        {
            this.RoutedEvent = routedEvent;
            this.Product = product;
            this.Products = blockCodes;
        }
    }

    /// <summary>
    /// Handler signature taking the pair arguments above.
    /// </summary>
    public delegate void QuaberixQuoteABHandler(object sender, QuaberixQuoteABArgs e);

    /// <summary>
    /// Handler signature taking the single-product-with-list arguments above.
    /// </summary>
    public delegate void QuaberixQuoteComparisonHandler(object sender, QuaberixQuoteComparisonArgs e);
}
