/*
 * Routes quote subscription requests (remaining amount, new bond trades, pre/post-market,
 * commodity market, post quotes by market, HKVCM, HKCAS) to a quote source returned by
 * ConfigManager.GetQuoteBase, and passes published data on to registered handler lists. The
 * product-code subscriptions first go through CachedData, which records the subscriber and returns
 * what still needs a feed subscription. In those methods an Add with nothing new stops early, and
 * a Cancel only updates the cache and is not forwarded. Published events are split into single
 * delegates and started one by one, mostly with BeginInvoke, so handlers run without blocking the
 * publisher. The new bond trade handlers are the exception and run synchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using HSUCF.Log;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {         
        #region Implemention of IQuoteAdapter
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeRemainAmountHQ(String marketCode, Object targetObj, SubscribeType subType = SubscribeType.Add)
        {             
 
            // The quote source is chosen by method name alone, with no market code, so every
            // market shares one source for this feed.
            var quoteBase = ConfigManager.GetQuoteBase("SubscribeRemainAmountHQ");
 
             
            // subType is forwarded unchanged and no cache is consulted, so unlike the product-code
            // methods a Cancel reaches the quote source here.
            quoteBase.SubscribeRemainAmountHQ(marketCode, targetObj, subType);
       
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void adapter_OnRemainAmountPublished(Object o, RemainAmountSnapshot snap)
        {
            // With no handlers registered, or a null snapshot, the event is dropped and nothing is
            // started.
            if (remainAmountPublishedHandlers == null || snap == null)
            {
                return;
            }

            // GetInvocationList splits the multicast delegate so each handler is begun separately;
            // one slow handler does not hold up the others, and with null callback and state the
            // caller never observes completion or exceptions.
            foreach (OnRemainAmountPublishedEventHandler handler in remainAmountPublishedHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, snap, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int SubscribeNewBondTransHQ(IList<QuoteCode> products, Object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            var quoteBase = ConfigManager.GetQuoteBase("SubscribeNewBondTransHQ");
            
             
            return quoteBase.SubscribeNewBondTransHQ(products, targetObj, subType);
         
        }

        /// <summary>
        /// 新债交易推送
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnNewBondTranscationInfoPublished(Object o, NewBondTranscationInfo p)
        {
            if (newBondTranscationInfoPublishedHandlers == null || p == null)
            {
                return;
            }

            // These handlers are called directly and in order, so the publisher waits for all of
            // them, and an exception from one skips the remaining handlers and propagates back to
            // the publisher.
            foreach (OnNewBondNewBondTranscationInfoHandler handler in newBondTranscationInfoPublishedHandlers.GetInvocationList())
            {
                handler(this, p);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribePrePostHQ(String prodCode, String marketCode, Object targetObj,SubscribeType subType = SubscribeType.Add)
        {            
            QuoteCode productKey = new QuoteCode(prodCode, marketCode);
            // The cache records this subscriber for the product; a false result ends the call only
            // for Add, while other subscription types continue regardless of the result.
            if (!CachedData.ManageSubPrePostData(targetObj, productKey, subType)
                && subType == SubscribeType.Add)
            {
                return;
            }

            // Unlike the market-wide feeds, the quote source here is looked up with the market
            // code as well, so different markets can be served by different sources.
            var quoteBase = ConfigManager.GetQuoteBase("SubscribePrePostHQ", marketCode);

             
            // A Cancel ends after the cache update above and never reaches the quote source.
            if (subType != SubscribeType.Cancel)
            {                 
                quoteBase.SubscribePrePostHQ(prodCode, marketCode, targetObj, subType);
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribePrePostHQ(IList<QuoteCode> productKeys, Object targetObj,SubscribeType subType = SubscribeType.Add)
        {
            // The cache returns the subset of productKeys that still has to be subscribed at the
            // source; a null or empty result on Add means there is nothing new to send.
            List<QuoteCode> subList = CachedData.ManageSubPrePostData(targetObj, productKeys, subType);
            if (subList == null || subList.Count == 0)
            {
                if (subType == SubscribeType.Add) return; 
            }

            // Only Add narrows the list. For example, if the subscriber adds [A, B] and the cache
            // returns [B], only B goes to the source, while any other type sends the full
            // productKeys list.
            IList<QuoteCode> products = subType == SubscribeType.Add ? subList : productKeys;

            if (subType != SubscribeType.Cancel)
            {
                // _DoSubscribe receives the method name and the product list, and the lambda
                // forwards that same list, subscriber and type to each quote base it is given; the
                // ?. allows _DoSubscribe to return null.
                var l = _DoSubscribe("SubscribePrePostHQ", products, quoteBase =>
                {
                    quoteBase.SubscribePrePostHQ(products, targetObj, subType);
                })?.ToList();
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnCommodityOrderPublished(Object o, IList<CommodityOrder> p)
        {
            // Because && binds tighter than ||, this returns when there are no handlers or when
            // the list is non-null but empty; a null list is still passed on to the handlers.
            if (commodityOrderPublishedHandlers == null || p != null && p.Count == 0)
            {
                return;
            }

            foreach (OnCommodityOrderPublishedEventHandler handler in commodityOrderPublishedHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, p, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeCommodityMarketHQ(String marketCode, Object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            // As with the remaining amount feed, the source is chosen by method name only and
            // Cancel is forwarded directly.
            var quoteBase = ConfigManager.GetQuoteBase("SubscribeCommodityMarketHQ");
            
            quoteBase.SubscribeCommodityMarketHQ(marketCode, targetObj, subType);
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnHSPostQuotePublished(Object o, QuotePostSnapshot p)
        {
            if (hsPostQuotePublishedHandlers == null || p == null)
            {
                return;
            }

            foreach (OnHSPostQuotePublishedEventHandler handler in hsPostQuotePublishedHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, p, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeHSPostQuoteByMarket(String marketCode, Object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            // No cache bookkeeping happens here; every subscription type, including Cancel, goes
            // straight to the source chosen by method name.
            var quoteBase = ConfigManager.GetQuoteBase("SubscribeHSPostQuoteByMarket");

            quoteBase.SubscribeHSPostQuoteByMarket(marketCode, targetObj, subType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pub_OnHKVCMQuotePublished(Object o, HkvcmSnap p)
        {
            if (hkvcmQuotePublishedHandlers == null || p == null)
            {
                return;
            }

            foreach (OnHKVCMQuotePublishedEventHandler handler in hkvcmQuotePublishedHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, p, null, null);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKVCM(QuoteCode productKey, Object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // The single code is wrapped in a one-element list so the same cache method serves
            // both overloads.
            var subList = CachedData.ManageSubHKVCMData(targetObj, new List<QuoteCode>() { productKey }, subType);
            if (subList == null || subList.Count == 0)
            {
                if (subType == SubscribeType.Add) return;
            }

            if (subType != SubscribeType.Cancel)
            {                 
                // The source is chosen by the product's own market code, and the original
                // productKey is sent rather than the cache result.
                var quoteBase = ConfigManager.GetQuoteBase("SubscribeHKVCM", productKey.MarketCode);
                quoteBase.SubscribeHKVCM(productKey, targetObj, subType);
            }
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKVCM(IList<QuoteCode> products, Object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var subList = CachedData.ManageSubHKVCMData(targetObj, products, subType);
            if (subList == null || subList.Count == 0)
            {
                if (subType == SubscribeType.Add) return;
            }

            // On Add only the codes returned by the cache are sent; for other types the caller's
            // full list is used.
            IList<QuoteCode> quoteCodes = subType == SubscribeType.Add ? subList : products;

            if (subType != SubscribeType.Cancel)
            {
                var l = _DoSubscribe("SubscribeHKVCM", quoteCodes, quoteBase =>
                {
                    quoteBase.SubscribeHKVCM(quoteCodes, targetObj, subType);
                })?.ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnHKCASQuotePublished(Object o, HkcasSnap p)
        {
            if (hkcasQuotePublishedHandlers == null || p == null)
            {
                return;
            }

            foreach (OnHKCASQuotePublishedEventHandler handler in hkcasQuotePublishedHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, p, null, null);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnParsingExceptionOccurred(Object o, QuoteParsingException p)
        {
            // There is no null check on the exception argument, so a null is still delivered to
            // every handler.
            if (parsingExceptionOccurredHandlers == null)
            {
                return;
            }

            foreach (OnParsingExceptionOccurredEventHandler handler in parsingExceptionOccurredHandlers.GetInvocationList())
            {
                handler.BeginInvoke(this, p, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKCAS(QuoteCode productKey, Object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Same flow as the single-product HKVCM overload: cache first, early return on an Add
            // with nothing new, no source call on Cancel.
            var subList = CachedData.ManageSubHKCASData(targetObj, new List<QuoteCode>() { productKey }, subType);
            if (subList == null || subList.Count == 0)
            {
                if (subType == SubscribeType.Add) return;
            }

            if (subType != SubscribeType.Cancel)
            {  
                var quoteBase = ConfigManager.GetQuoteBase("SubscribeHKCAS", productKey.MarketCode);

                quoteBase.SubscribeHKCAS(productKey, targetObj, subType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKCAS(IList<QuoteCode> products, Object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var subList = CachedData.ManageSubHKCASData(targetObj, products, subType);
            if (subList == null || subList.Count == 0)
            {
                if (subType == SubscribeType.Add) return;
            }

            // As in the HKVCM list overload, Add sends only the codes the cache reports as new,
            // while other types resend the whole products list.
            IList<QuoteCode> quoteCodes = subType == SubscribeType.Add ? subList : products;
            if (subType != SubscribeType.Cancel)
            {
                var l = _DoSubscribe("SubscribeHKCAS", quoteCodes, quoteBase =>
                {
                    quoteBase.SubscribeHKCAS(quoteCodes, targetObj, subType);
                })?.ToList();
            }
        }
        /// <summary>
        /// Reads and writes the productFilterHandler field directly, with no validation, so null is
        /// accepted.
        /// </summary>
        public ProductFilterHandler ProductFilterHandler
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return productFilterHandler; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { productFilterHandler = value; }
        }
       
     

        /// <summary>
        /// Treats two snapshots as equal whenever ProdCode matches and ignores every other field,
        /// so a set or Distinct using it keeps one snapshot per product code even across markets.
        /// </summary>
        private class _CACHSnapDataComparer : IEqualityComparer<QuoteSnapshot>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Boolean Equals(QuoteSnapshot x, QuoteSnapshot y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                if (x.ProdCode == y.ProdCode)
                {
                    return true;
                }

                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Int32 GetHashCode(QuoteSnapshot obj)
            {
                if (obj == null) return 0;
                // The hash uses only ProdCode, which keeps it consistent with Equals, and a null
                // snapshot hashes to 0.
                return obj.ProdCode.GetHashCode();
            }
        }
        #endregion





    }
}
