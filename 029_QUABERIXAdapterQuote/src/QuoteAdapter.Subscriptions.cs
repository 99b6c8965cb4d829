/*
 * Routes quote subscription requests to per-market quote backends and fans published data back out
 * to the handlers that subscribed. Each subscribe or cancel call first records the caller object
 * and its codes in CachedData, and that bookkeeping decides whether a removal must reach a backend
 * at all. The backend is then picked through ConfigManager.GetQuoteBase from a string key and,
 * where one is given, a market code. Incoming events walk the handler invocation list and check
 * each handler's Target against CachedData or a subscribe manager to decide who receives the data.
 * L1 order and transaction subscriptions use two lock-guarded subscribe managers instead of
 * CachedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Common;
using HSUCF.Log;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Adapter.Quote
{
	public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
	{
        /// <summary>
        /// Delegates the lookup to the quote base registered under this key with no market code,
        /// passing the arguments through, including the default maxValue of 20, and returning its
        /// list unchanged.
        /// </summary>
        public System.Collections.Generic.List<QuoteSnapshot> GetKeyboradWizardFromServer(string prodCode, int maxValue = 20,
            IList<string> hqTypeCodeGroup = null)
        {
            return this.ConfigManager.GetQuoteBase("ZQ2.HK", null).GetKeyboradWizardFromServer(prodCode, maxValue, hqTypeCodeGroup);

        }

        /// <summary>
		/// 订阅
		/// </summary>
		/// <param name="prodCode"></param>
		/// <param name="marketCode"></param>
		/// <param name="targetObj"></param>
		public void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

            QuoteCode key = new QuoteCode(prodCode, marketCode);

            // ManageSubData updates this target's cached subscriptions and reports whether the
            // change must be sent on; it is called for every subType, Over included, before the
            // Over branch below.
            bool isNeedSub = this.CachedData.ManageSubData(targetObj, key, subType);

            // Only a removal that changed nothing in the cache stops here; Add and other types go
            // on to the backend even when the cache reports no change.
            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }

            // Over is not forwarded as such: recovery drops everything cached for this target and
            // then re-adds just this code.
            if (subType == SubscribeType.Over)
            {
                //异常恢复处理。
                this.RecoverSubscribe(new System.Collections.Generic.List<QuoteCode>()
                {
                    new QuoteCode(prodCode, marketCode)
                }, targetObj);
                return;
            }

            // The market code takes part in choosing the backend, so the same call can land on
            // different quote bases per market.
            this.ConfigManager.GetQuoteBase("Zq1.HK", marketCode).Subscribe(prodCode, marketCode, targetObj, subType);

        }

        /// <summary>
        /// Option index subscriptions keep their own bookkeeping through ManageSubOptionIndexData
        /// and have no Over recovery branch, so Over goes straight to the backend.
        /// </summary>
        public void SubscribeOptionIndex(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

            QuoteCode key = new QuoteCode(prodCode, marketCode);

            bool isNeedSub = this.CachedData.ManageSubOptionIndexData(targetObj, key, subType);

            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }


            this.ConfigManager.GetQuoteBase("ZQ4.HK", marketCode).SubscribeOptionIndex(prodCode, marketCode, targetObj, subType);
        }

        /// <summary>
        /// Bank quotes are keyed by theme and market only; this overload and the one taking a
        /// product code share ManageSubYhjData bookkeeping.
        /// </summary>
        public void SubscribeBankHQ(string marketCode, BankSubscribeThemeType themeType, object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            BankQuoteCode key = new BankQuoteCode(themeType, marketCode);

            bool isNeedSub = this.CachedData.ManageSubYhjData(targetObj, key, subType);

            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }


            this.ConfigManager.GetQuoteBase("ZQ5.HK", marketCode).SubscribeBankHQ(marketCode, themeType, targetObj, subType);
        }

        public void SubscribeBankHQ(string prodCode, string marketCode, BankSubscribeThemeType themeType, object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            BankQuoteCode key = new BankQuoteCode(themeType, prodCode, marketCode);

            bool isNeedSub = this.CachedData.ManageSubYhjData(targetObj, key, subType);

            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }

            this.ConfigManager.GetQuoteBase("ZQ5.HK", marketCode).SubscribeBankHQ(prodCode, marketCode, themeType, targetObj, subType);

        }

        /// <summary>
        /// The order matters: every cached code for the target is removed first, then the new codes
        /// are added. For cached {A, B} and productKeys {A}, this issues RemoveAll for A and B
        /// followed by Add for A; reversed, the removal would cancel A again. Both calls go through
        /// the list Subscribe, so CachedData is consulted again for each.
        /// </summary>
        private void RecoverSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            IList<QuoteCode> subList = this.CachedData.GetCacheDataByTargetObj(targetObj);
            if (subList != null && subList.Count > 0)
            {
                this.Subscribe(subList, targetObj, SubscribeType.RemoveAll);
            }

            if (productKeys != null && productKeys.Count > 0)
            {
                this.Subscribe(productKeys, targetObj, SubscribeType.Add);
            }
        }

        /// <summary>
        /// Same flow as the string overload, taking a ready QuoteCode whose MarketCode selects the
        /// backend.
        /// </summary>
        public void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            bool isNeedSub = this.CachedData.ManageSubData(targetObj, productKey, subType);

            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }

            if (subType == SubscribeType.Over)
            {
                //异常恢复处理。
                this.RecoverSubscribe(new System.Collections.Generic.List<QuoteCode>()
                {
                    productKey
                }, targetObj);
                return;
            }

            var prodQuote = this.ConfigManager.GetQuoteBase("Zq1.HK", productKey.MarketCode);
            prodQuote.Subscribe(productKey, targetObj, subType);

        }

        public void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

            // The list form of ManageSubData returns the subset of codes whose change must be sent
            // on.
            List<QuoteCode> needSubProduct = this.CachedData.ManageSubData(targetObj, productKeys, subType);

            if (needSubProduct == null || needSubProduct.Count == 0)
            {
                if (subType == SubscribeType.RemoveAll)
                {
                    return;
                }
            }

            // Only removals are trimmed to the codes the cache released; for Add every requested
            // code is forwarded, so a repeated Add still reaches the backend.
            IList<QuoteCode> needSub = subType == SubscribeType.RemoveAll ? needSubProduct : productKeys;


            if (subType == SubscribeType.Over)
            {
                //异常恢复处理。
                this.RecoverSubscribe(productKeys, targetObj);
                return;
            }

            // DispatchByQuoteBase gets the backend key, the codes, a selector for each code's
            // MarketCode and a callback that subscribes one batch on one quote base; the callback
            // returns a single true per batch.
            var resultKeys = this.DispatchByQuoteBase<bool, QuoteCode, List<QuoteCode>, IEnumerable<bool>>(
                "Zq1.HK",
                needSub,
                null,
                p => p.MarketCode,
                p => p.ToList(),
                (p, quoteBase) =>
                {
                    quoteBase.Subscribe(p, targetObj, subType);
                    return new[] { true };
                },
                p => p);

            if (resultKeys == null)
                return;
            // ToList enumerates the returned sequence; if it is deferred, the backend subscribe
            // calls only happen here.
            resultKeys.ToList();
        }

        /// <summary>
        /// Identical flow to the list Subscribe but dispatched under a different backend key; it
        /// shares the ManageSubData bookkeeping, so codes subscribed either way count together per
        /// target.
        /// </summary>
        public void SubscribeEx(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

            List<QuoteCode> needSubProduct = this.CachedData.ManageSubData(targetObj, productKeys, subType);

            if (needSubProduct == null || needSubProduct.Count == 0)
            {
                if (subType == SubscribeType.RemoveAll)
                {
                    return;
                }
            }

            IList<QuoteCode> needSub = subType == SubscribeType.RemoveAll ? needSubProduct : productKeys;


            if (subType == SubscribeType.Over)
            {
                //异常恢复处理。
                this.RecoverSubscribe(productKeys, targetObj);
                return;
            }

            var resultKeys = this.DispatchByQuoteBase<bool, QuoteCode, List<QuoteCode>, IEnumerable<bool>>(
                "ZQ3.HK",
                needSub,
                null,
                p => p.MarketCode,
                p => p.ToList(),
                (p, quoteBase) =>
                {
                    quoteBase.Subscribe(p, targetObj, subType);
                    return new[] { true };
                },
                p => p);

            if (resultKeys == null)
                return;
            resultKeys.ToList();
        }

        public void SubscribeGroup(IList<QuoteCode> cacheKeys, IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Bookkeeping uses cacheKeys while the backend receives productKeys, so the two lists
            // may differ.
            List<QuoteCode> needSubProduct = this.CachedData.ManageSubData(targetObj, cacheKeys, subType);

            if (needSubProduct == null || needSubProduct.Count == 0)
            {
                if (subType == SubscribeType.RemoveAll)
                {
                    return;
                }
            }

            // For RemoveAll the codes released from cacheKeys are sent; for Add the caller's
            // productKeys are sent as given.
            IList<QuoteCode> needSub = subType == SubscribeType.RemoveAll ? needSubProduct : productKeys;

            // Over only updates the cache here; nothing is sent and no recovery runs.
            if (subType != SubscribeType.Over)
            {
                ConfigManager.GetQuoteBase("ZQ7.HK", null)
                    .SubscribeGroup(null, needSub, targetObj, subType);
            }

        }


        public void CancelSubscribe(object targetObj)
        {
            // Clears everything cached for the target; when nothing was cached, no backend is
            // contacted.
            List<QuoteCode> lstProd = this.CachedData.ManageSubData(targetObj, SubscribeType.RemoveAll);
            if (lstProd == null || lstProd.Count == 0)
            {
                return;
            }

            // Every registered quote base is told to cancel, not just those that served this
            // target.
            foreach (var quoteBase in this.ConfigManager.GetAllQuoteBases())
            {
                quoteBase.Value.CancelSubscribe(targetObj);
            }
        }

        public void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {

            QuoteCode key = new QuoteCode(prodCode, marketCode);
            // Single cancels go through RemoveAll bookkeeping and stop when the cache says no
            // backend change is needed.
            bool isNeed = this.CachedData.ManageSubData(targetObj, key, SubscribeType.RemoveAll);

            if (!isNeed)
            {
                return;
            }

            this.ConfigManager.GetQuoteBase("ZQ1.HK", marketCode).CancelSubscribe(prodCode, marketCode, targetObj);

        }

        public void CancelSubscribe(QuoteCode productKey, object targetObj)
        {

            bool isNeed = this.CachedData.ManageSubData(targetObj, productKey, SubscribeType.RemoveAll);

            if (!isNeed)
            {
                return;
            }

            this.ConfigManager.GetQuoteBase("ZQ1.HK", productKey.MarketCode).CancelSubscribe(productKey, targetObj);

        }

        public void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            // Only codes the cache released are dispatched.
            List<QuoteCode> needSubProduct = this.CachedData.ManageSubData(targetObj, productKeys, SubscribeType.RemoveAll);

            if (needSubProduct == null || needSubProduct.Count == 0)
            {
                return;
            }

            var resultKeys = this.DispatchByQuoteBase<bool, QuoteCode, List<QuoteCode>, IEnumerable<bool>>(
                "ZQ1.HK",
                needSubProduct,
                null,
                p => p.MarketCode,
                p => p.ToList(),
                (p, quoteBase) =>
                {
                    quoteBase.CancelSubscribe(p, targetObj);
                    return new[] { true };
                },
                p => p);

            // Enumeration forces the dispatch; here there is no null check on the result, unlike
            // the subscribe forms.
            resultKeys.ToList();

        }

        public void L1TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Lock and Unlock bracket both the manager update and the backend call, and finally
            // releases the lock even when either throws. The same manager filters the L1 and L2
            // transaction events below.
            this.primarySubscribeManager.Lock();

            try
            {
                bool isChanged = this.primarySubscribeManager.Subscribe(targetObj, productKey, subType);

                // The backend is only called when the manager reports that this target's
                // subscription set changed.
                if (isChanged)
                {
                    this.ConfigManager.GetQuoteBase("Zq2.HK", productKey.MarketCode).L1TranscationSubscribe(productKey, targetObj, subType);
                }
            }
            finally
            {
                this.primarySubscribeManager.Unlock();
            }
        }

        public void L1OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // The secondary manager guards L1 order subscriptions and also filters the L1 and L2
            // order events below.
            this.secondarySubscribeManager.Lock();

            try
            {
                bool isChanged = this.secondarySubscribeManager.Subscribe(targetObj, productKey, subType);

                if (isChanged)
                {
                    this.ConfigManager.GetQuoteBase("Zq10.HK", productKey.MarketCode).L1OrderSubscribe(productKey, targetObj, subType);
                }
            }
            finally
            {
                this.secondarySubscribeManager.Unlock();
            }
        }

        public void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (this.OnPublished == null || snapshot == null) return;

            QuoteSnapshot cloneSnapshot;
            // At most one copy is made per snapshot; every matching handler receives the same
            // instance.
            if (IsCloneSnapshot())
                cloneSnapshot = CloneHelper.Clone<QuoteSnapshot>(snapshot);
            else
                cloneSnapshot = snapshot;

            var k = 1;
            // Each handler's Target is checked against CachedData, so only handlers whose owner
            // subscribed to this snapshot are called.
            foreach (OnQuotePublishedEventHandler s in this.OnPublished.GetInvocationList())
            {
                if (this.CachedData.InvokeSubDelegate(s.Target, cloneSnapshot))
                {
                    // BeginInvoke queues the handler asynchronously, so this loop does not wait
                    // for it and completion order is not guaranteed. The log counter only counts
                    // dispatched handlers: if the first and third of three match, they log order 1
                    // and 2.
                    s.BeginInvoke(this, cloneSnapshot, null, null);
                    QuoteAdapterLogger.Logger.LogInfo(
                        $"[OnQuoteService Report]ProdCode:[{cloneSnapshot.ProdCode}],Mic:[{cloneSnapshot.MarketCode}],Invoke EventSource Order:[{k++}]", null);
                }
            }
        }

        private void QuoteAdapter_OnPrePostQuotePublished(object sender, QuotePrePostSnapshot snapshot)
        {
            if (this.OnPrePostQuotePublished == null || snapshot == null) return;

            // The snapshot is passed as received to every matching handler; no copy is made.
            QuotePrePostSnapshot cloneSnapshot = snapshot;
            foreach (OnPrePostQuotePublishedEventHandler s in this.OnPrePostQuotePublished.GetInvocationList())
            {
                if (this.CachedData.InvokeSubPrePostDelegate(s.Target, cloneSnapshot))
                {
                    s.BeginInvoke(this, cloneSnapshot, null, null);
                }
            }
        }

        public void QuoteAdapter_OnBankHQPublished(object sender, BankHQRecvModel snapshot)
        {
            if (this.OnBankHQPublished == null || snapshot == null) return;

            foreach (OnBankHQPublishedEventHandler s in this.OnBankHQPublished.GetInvocationList())
            {
                if (this.CachedData.InvokeSubYhjDelegate(s.Target, snapshot))
                {
                    s.BeginInvoke(this, snapshot, null, null);
                }

            }
        }

        public void QuoteAdapter_OnOptionIndexPublished(object sender, OptionIndexSnapshot snapshot)
        {
            if (this.OnOptionIndexPublished == null || snapshot == null) return;

            foreach (OnOptionIndexPublishedEventHandler s in this.OnOptionIndexPublished.GetInvocationList())
            {
                if (this.CachedData.InvokeSubOptionIndexDelegate(s.Target, snapshot))
                {
                    s.BeginInvoke(this, snapshot, null, null);
                }
            }

        }



        private void QuoteAdapter_OnL2TranscationPublish(object sender, TranscationSnap snap)
        {
            if (this.OnL2TranscationPublish == null || snap == null) return;

            foreach (OnL2TranscationPublishEventHandler s in this.OnL2TranscationPublish.GetInvocationList())
            {
                // Transaction events are filtered by the primary manager, the same one
                // L1TranscationSubscribe updates.
                if (this.primarySubscribeManager.IsSubscribed(s.Target, snap))
                {
                    // Invoke runs synchronously on the publishing thread, so an exception stops
                    // the remaining handlers and returns to the publisher.
                    s.Invoke(this, snap);
                }
            }
        }

        private void QuoteAdapter_OnL2OrderPublish(object sender, OrderSnap snap)
        {
            if (this.OnL2OrderPublish == null || snap == null) return;

            foreach (OnL2OrderPublishEventHandler s in this.OnL2OrderPublish.GetInvocationList())
            {
                // L2 order events are filtered by the secondary manager, the same one
                // L1OrderSubscribe updates.
                if (this.secondarySubscribeManager.IsSubscribed(s.Target, snap))
                {
                    s.Invoke(this, snap);
                }
            }
        }

        private void QuoteAdapter_OnL1OrderPublish(object sender, OrderSnap snap)
        {
            if (this.OnL1OrderPublish == null || snap == null) return;

            foreach (OnL1OrderPublishEventHandler s in this.OnL1OrderPublish.GetInvocationList())
            {
                // Same synchronous, secondary-manager filtering as the L2 order path.
                if (this.secondarySubscribeManager.IsSubscribed(s.Target, snap))
                {
                    s.Invoke(this, snap);
                }
            }
        }

        private void QuoteAdapter_OnL1TranscationPublish(object sender, TranscationSnap snap)
        {
            if (this.OnL1TranscationPublish == null || snap == null) return;

            foreach (OnL1TranscationPublishEventHandler s in this.OnL1TranscationPublish.GetInvocationList())
            {
                // Same synchronous, primary-manager filtering as the L2 transaction path.
                if (this.primarySubscribeManager.IsSubscribed(s.Target, snap))
                {
                    s.Invoke(this, snap);
                }
            }
        }

        private void QuoteAdapter_OnNoticePublished(object sender, NoticeInfo notice)
        {
            if (this.OnNoticePublished == null || notice == null) return;

            // Notices go to every handler asynchronously, with no subscription check.
            foreach (Delegate s in this.OnNoticePublished.GetInvocationList())
            {
                ((OnNoticePublishedEventHandler)s).BeginInvoke(this, notice, null, null);
            }
        }

        private void QuoteAdapter_OnReceiveSubscribeResult(object sender, SubscribeResultInfo p)
        {
            if (this.OnReceiveSubscribeResult == null || p == null) return;

            foreach (OnReceiveSubscribeResultEventHandler s in this.OnReceiveSubscribeResult.GetInvocationList())
            {
                // A result with a TargetObj goes only to that object's handlers; with no TargetObj
                // it is offered to every handler.
                if (p.TargetObj == null || s.Target == p.TargetObj)
                {
                    // Successes pass straight through. On failure, an ErrorNo at or below -39999
                    // in any product (for example -40000, but not -39998) marks the whole result
                    // as Error before forwarding. Otherwise a broadcast failure is narrowed per
                    // handler, and a targeted failure passes unchanged.
                    if (p.RequestStatus == RequestMessage.StatusEnum.Success)
                    {
                        s.BeginInvoke(this, p, null, null);
                    }
                    else if (p.ProdGroups.Exists(p1 => p1.ErrorNo <= -39999))
                    {
                        //服务无效，重试！
                        p.RequestStatus = RequestMessage.StatusEnum.Error;
                        // The status is written on the shared result object, so later handlers in
                        // this loop see Error as well.
                        s.BeginInvoke(this, p, null, null);
                    }
                    else if (p.TargetObj == null)
                    {
                        //退订的，需要分离处理，异常状态。
                        var k = this.CachedData.GetSubDelegate(s.Target);
                        // GetSubDelegate supplies the codes this handler's owner has cached; a
                        // handler with none gets nothing from a broadcast failure.
                        if (k != null && k.Count() > 0)
                        {
                            // The narrowed result carries only ProdGroups and SubscribeType from
                            // the original.
                            SubscribeResultInfo newResult = new SubscribeResultInfo()
                            {
                                ProdGroups = new List<SubscribeResultInfo.ProdInfo>(),
                                SubscribeType = p.SubscribeType
                            };

                            foreach (var subProd in p.ProdGroups)
                            {
                                // Only products that failed, meaning a nonzero ErrorNo, and that
                                // match one of this handler's codes by ProdCode and Mic are kept.
                                if (subProd.ErrorNo != 0)
                                {
                                    foreach (var qk in k)
                                    {
                                        if (subProd.ProdCode == qk.ProdCode &&
                                            subProd.Mic == qk.Mic)
                                        {
                                            // Duplicates by ProdCode and Mic are dropped. For
                                            // failed groups A(-1), B(-2), A(-3) and cached {A, C},
                                            // only the first A is kept.
                                            if (!newResult.ProdGroups.Exists(p1 => p1.ProdCode == subProd.ProdCode && p1.Mic == subProd.Mic))
                                            {
                                              newResult.ProdGroups.Add(subProd);
                                            }
                                        }
                                    }
                                }

                            }
                            // A handler is only called when at least one of its own products
                            // failed.
                            if (newResult.ProdGroups.Count() > 0)
                            {
                                s.BeginInvoke(this, newResult, null, null);
                            }
                        }
                    }
                    else
                    {
                        // A targeted failure without a -39999-or-lower code reaches its owner
                        // unchanged.
                        s.BeginInvoke(this, p, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="marketCode"></param>
        /// <param name="themeType"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        public void SubscribeBondBJHQ(string marketCode, BondSubscribeThemeType themeType, object targetObj,
            SubscribeType subType = SubscribeType.Add)
        {
            // The bookkeeping key is a BondQDBJSnapshot built from theme and market, without a
            // product code.
            BondQDBJSnapshot key = new BondQDBJSnapshot(themeType, marketCode);

            bool isNeedSub = this.CachedData.ManageSubBondBJData(targetObj, key, subType);

            if (!isNeedSub && subType == SubscribeType.RemoveAll)
            {
                return;
            }
            this.ConfigManager.GetQuoteBase("ZQ10.HK", marketCode).SubscribeBondBJHQ(marketCode, themeType, targetObj, subType);
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="products"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        public void SubscribeBondGSCJHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

            List<QuoteCode> needSubProduct = this.CachedData.ManageSubBondGsCjData(targetObj, products, subType);

            if (needSubProduct == null || needSubProduct.Count == 0)
            {
                if (subType == SubscribeType.RemoveAll)
                {
                    return;
                }
            }
            // The backend receives the full products list, not needSubProduct, even for removals.
            this.ConfigManager.GetQuoteBase("ZQ4.HK", null).SubscribeBondGSCJHQ(products, targetObj, subType);
        }

        /// <summary>
		/// 报价表后报价发布
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="snapshot"></param>
		private void QuoteAdapter_OnBondQDBJPublished(object sender, BondQDBJSnapshot snapshot)
        {
            if (this.OnBondQDBJPublished == null || snapshot == null) return;

            // Every handler is queued asynchronously, with no subscription check.
            foreach (Delegate s in this.OnBondQDBJPublished.GetInvocationList())
            {

                ((OnBondQDBJPublishedEventHandler)s).BeginInvoke(this, snapshot, null, null);

            }
        }

        /// <summary>
        /// 港股通报价表后报价发布
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void HandOnGSQDBJPublished(object sender, BondQDBJSnapshot snapshot)
        {
            if (this.OnGSQDBJPublished == null || snapshot == null) return;

            // Handlers here are cast to OnBondQDBJPublishedEventHandler, the same delegate type as
            // the QDBJ event.
            foreach (Delegate s in this.OnGSQDBJPublished.GetInvocationList())
            {
                ((OnBondQDBJPublishedEventHandler)s).BeginInvoke(this, snapshot, null, null);
            }
        }

        /// <summary>
        /// 公司资金流报价发布
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void QuoteAdapter_OnBondGSCJPublished(object sender, BondGSCJSnapshot snapshot)
        {
            // Reads the backing field bondGSCJPublishedHandlers and calls only handlers whose
            // Target passes IsBondGSCJSubscribe.
            if (this.bondGSCJPublishedHandlers == null || snapshot == null) return;

            foreach (OnBondGSCJPublishedEventHandler s in this.bondGSCJPublishedHandlers.GetInvocationList())
            {
                if (this.CachedData.IsBondGSCJSubscribe(s.Target, snapshot))
                {
                    s.BeginInvoke(this, snapshot, null, null);
                }
            }
        }

        /// <summary>
        /// 上证数据订阅
        /// </summary>
        /// <param name="products"></param>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        public int SubscribeNewBondMktOrderHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // No CachedData bookkeeping happens here; the backend's integer result is returned as
            // is.
            return this.ConfigManager.GetQuoteBase("ZQ11.HK", null).SubscribeNewBondMktOrderHQ(products, targetObj, subType);
        }

        private void adapter_OnNewBondMktOrderPublished(object sender, NewBondMarketOrder order)
        {
            if (this.newBondMktOrderPublishedHandlers == null || order == null) return;

            // Each handler is called directly and synchronously, with no subscription check, so
            // one that throws stops the rest.
            foreach (Delegate s in this.newBondMktOrderPublishedHandlers.GetInvocationList())
            {
                ((OnNewBondMktOrderPublishedEventHandler)s)(this, order);
            }
        }
    }
}
