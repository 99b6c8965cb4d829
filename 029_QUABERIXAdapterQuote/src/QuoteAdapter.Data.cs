using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter
    {
        #region 事件委托

        private OnQuoteInitializedEventHandler quoteInitializedHandlers;
        private OnQuoteDataInitializedEventHandler quoteDataInitializedHandlers;
        private OnBondGSCJPublishedEventHandler bondGSCJPublishedHandlers;
        private OnNewBondMktOrderPublishedEventHandler newBondMktOrderPublishedHandlers;
        private OnRemainAmountPublishedEventHandler remainAmountPublishedHandlers;
        private OnNewBondNewBondTranscationInfoHandler newBondTranscationInfoPublishedHandlers;
        private OnCommodityOrderPublishedEventHandler commodityOrderPublishedHandlers;
        private OnHSPostQuotePublishedEventHandler hsPostQuotePublishedHandlers;
        private OnHKVCMQuotePublishedEventHandler hkvcmQuotePublishedHandlers;
        private OnHKCASQuotePublishedEventHandler hkcasQuotePublishedHandlers;
        private OnServerStatusChangedEventHandler connectedHandlers;
        private OnParsingExceptionOccurredEventHandler parsingExceptionOccurredHandlers;

        #endregion

        /// <summary>
        /// 按给定顺序重新加载市场和代码，再补入快捷码、衍生品标的和曾用名
        /// </summary>
        private void ResetAndSortMarkets(List<string> orderedMarketCodeList)
        {
            InitializeMarkets(orderedMarketCodeList);
            LoadShortCuts();
            ProcessDerivativesAndWarrants();
            MergeOldNames();
        }

        /// <summary>
        /// 加载各市场(MIC)的市场结构
        /// </summary>
        private void LoadMics(List<string> mics)
        {
            GetMarketListMethodTest(mics);
        }

        /// <summary>
        /// 加载各市场的产品代码
        /// </summary>
        private void LoadMarketCodes(List<string> marketCodes)
        {
            GetProductListMethodTest(marketCodes);
        }

        /// <summary>
        /// 通知各服务器的当前状态
        /// </summary>
        private void InitializeServers()
        {
            foreach (var server in AllSevers)
            {
                adapter_OnServerStatusChanged(this, server, server.Status);
            }
        }

        /// <summary>
        /// 通知各服务器下各市场的会话状态
        /// </summary>
        private void InitializeSessions()
        {
            foreach (var server in AllSevers)
            {
                foreach (var market in server.Exchanges)
                {
                    adapter_OnSessionStatusChanged(this, server, market, market.Status);
                }
            }
        }

        /// <summary>
        /// 已有的订阅重新发往各自的行情源
        /// </summary>
        private void InitializeSubscriptions()
        {
            List<QuoteCode> codes = CachedData.GetAllAlreadyExistSubscribe();
            if (codes.Count == 0)
            {
                return;
            }
            DispatchByQuoteBase<bool, QuoteCode, List<QuoteCode>, IEnumerable<bool>>(nameof(Subscribe), codes, null,
                p => p.MarketCode,
                p => p.ToList(),
                (p, quoteBase) =>
                {
                    quoteBase.Subscribe(p, this, SubscribeType.Add);
                    return new[] { true };
                },
                p => p);
        }

        /// <summary>
        /// 主行情源的产品列表经本适配器的滤品委托过滤
        /// </summary>
        private void FiterProducts()
        {
            ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).ProductFilterHandler = (markets, products) => productFilterHandler?.Invoke(markets, products);
        }

        /// <summary>
        /// 按代码所在市场找出行情源，每个行情源调用一次；结果枚举时才调用
        /// </summary>
        private IEnumerable<IQuoteBase> _DoSubscribe(string funcName, IList<QuoteCode> products, Action<IQuoteBase> subscribe)
        {
            if (products == null)
            {
                return null;
            }
            return products.Select(p => ConfigManager.GetQuoteBase(funcName, p.MarketCode)).Distinct().Select(quoteBase =>
            {
                subscribe(quoteBase);
                return quoteBase;
            });
        }
    }
}
