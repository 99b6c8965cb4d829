/*
 * Syncs the board's quote subscriptions with the codes of its current product rows. Dropped codes
 * are unsubscribed, the current set is subscribed, and pre/post-market quotes are handled when the
 * market has them. Rows for codes kept across calls are then refreshed from cached snapshots.
 * _subscribedCodes carries the set between calls.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Component.Quote.Common;
using Task = System.Threading.Tasks.Task;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {

        private async Task RefreshSubscriptionsAsync()
        {
            List<QuoteCode> list = ProductDetail.Select((QuoteBoardDetailVM sm) => sm.ProductInfo.QuoteCode).ToList();
            // Old {A,B} with rows {B,C} gives retained {B} and unsubscribe {A}.
            List<QuoteCode> retainedCodes = _subscribedCodes.Intersect(list).ToList();
            List<QuoteCode> unSubscribeList = _subscribedCodes.Except(retainedCodes).ToList().FindAll((QuoteCode sm) => sm.MarketCode != "HKFOREX");
            // HKFOREX codes are kept out of both lists, so they are never subscribed or
            // unsubscribed here.
            _subscribedCodes = list.FindAll((QuoteCode sm) => sm.MarketCode != "HKFOREX");

            await QuoteUtil.UnSubscribeQuoteAsync(this, unSubscribeList);
            try
            {
                // Missing market info counts as having no pre/post data.
                if (_marketInfo?.ExistPrePostData == true)
                {
                    await Task.Run(delegate
                    {
                        QuaberixContext.QuoteAdapter.UnSubscribePrePostHQ(unSubscribeList, this);
                    });
                    QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_subscribedCodes, this, SubscribeType.Realtime);
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed so the regular subscription below still runs.
                QuoteLogger.Logger.LogException(e, "SubscribePrePostHQ failed", HSLogLevel.Error);
            }

            // The component data adapter, when set, takes precedence over QuoteUtil.
            if (ComponentDataContext.ComponentDataAdapter != null)
            {
                ComponentDataContext.ComponentDataAdapter.SubscribeQuote(this, _subscribedCodes);
            }
            else
            {
                QuoteUtil.SubscribeQuote(this, _subscribedCodes);
            }

            OnQuoteCodesSubscribed(_subscribedCodes);
            // Retained codes are refreshed from the cache, and codes with no cached snapshot are
            // skipped.
            foreach (QuoteCode quoteCode in retainedCodes)
            {
                QuoteSnapshot snapshotByCache = QuaberixContext.QuoteAdapter.GetSnapshotByCache(quoteCode.ProdCode, quoteCode.MarketCode);
                if (snapshotByCache == null)
                {
                    continue;
                }
                QuoteBoardDetailVM quoteBoardDetailVM = FindDetail(quoteCode.ProdCode, quoteCode.MarketCode);
                if (quoteBoardDetailVM == null)
                {
                    return;
                }
                await UpdateDetailAsync(quoteBoardDetailVM, snapshotByCache);
            }
        }
    }
}
