/*
 * Routes quote queries to IQuoteBase sources chosen by ConfigManager.GetQuoteBase. These cover
 * sort groups, blocks, ex-rights, market and product lists, snapshots, F10 files, permissions and
 * option data. Each call passes an operation tag and, in some methods, a market code. Single-item
 * queries are forwarded straight to one selected source. Collection queries go through
 * DispatchByQuoteBase, which gets a key selector, a converter that turns a group into a list, a
 * per-source call and a step that flattens items. The merged result is copied into a new List, or
 * a null result is returned as null. The GetProductList overloads that take QuoteCode input also
 * pass their result to ProductFilterHandler, when that delegate is set, before returning.
 */
namespace QUABERIX.Adapter.Quote
{
    using HSUCF.Log;
    using QUABERIX.Common.Models;
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Class QuoteAdapter.
    /// Implements the <see cref="IQuoteAdapter" />
    /// Implements the <see cref="IQuoteBase" />
    /// </summary>
    /// <seealso cref="IQuoteBase" />
    /// <seealso cref="IQuoteAdapter" />
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        /// <summary>
        /// 查询排序产品集合.
        /// </summary>
        /// <param name="prodGrp">交易所产品集合.</param>
        /// <param name="marketGrp">市场集合.</param>
        /// <param name="specialMarker">特殊标记类型.</param>
        /// <param name="sortFieldName">排序字段名称.</param>
        /// <param name="returnFieldNames">返回字段清单，可以为空.</param>
        /// <param name="startIndex">排序起始索引，从0开始.</param>
        /// <param name="count">返回查询记录总数.</param>
        /// <param name="sortType">排序类型（不传默认为降序）.</param>
        /// <param name="callback">回调函数.</param>
        /// <returns>IList&lt;QuoteSnapshot&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null)
        {
            // A non-empty prodGrp takes precedence, and marketGrp is then never used. The market
            // branch runs only when prodGrp is null or empty. For example, prodGrp empty and
            // marketGrp ["A"] takes the second branch, and both empty falls through to the empty
            // list at the end.
            if (prodGrp != null && prodGrp.Count > 0)
            {
                // The code selector groups requests by ProdCode. The per-source call forwards
                // its codes argument, together with the paging and sort settings.
                var result = DispatchByQuoteBase("_SortGroup",
                    prodGrp,
                    callback,
                    (code) => { return code.ProdCode; },
                    (codes) => { return codes.ToList(); },
                    (codes, quoteBase) =>
                    {
                        // The cast works because the converter lambda above builds a List with
                        // ToList. The caller's callback is handed to DispatchByQuoteBase, while
                        // each per-source GetSortGroup receives null as its callback.
                        return quoteBase.GetSortGroup((List<QuoteCode>)codes,
                            marketGrp,
                            specialMarker,
                            sortFieldName,
                            returnFieldNames,
                            startIndex,
                            count,
                            sortType,
                            null);
                    },
                    (items) => { return items.ToList(); });
                // A null from the dispatcher is passed on as null, not turned into an empty list.
                // Otherwise the merged items are copied into a new List.
                if (result == null) return null;
                return result.ToList();
            }
            else if (marketGrp != null && marketGrp.Count > 0)
            {
                // In the market branch the key selector returns the market string itself, and each
                // source call gets null for the product group. Paging and sort settings are
                // forwarded unchanged, so startIndex and count apply to each source call
                // separately.
                var result = DispatchByQuoteBase("_SortGroup",
                    marketGrp,
                    callback,
                    (code) => { return code; },
                    (codes) => { return codes.ToList(); },
                    (codes, quoteBase) => { return quoteBase.GetSortGroup(null,
                        (List<string>)codes,
                        specialMarker,
                        sortFieldName,
                        returnFieldNames,
                        startIndex,
                        count,
                        sortType,
                        null); },
                    (items) => { return items.ToList(); });
                if (result == null) return null;
                return result.ToList();
            }
            // This is reached only when both groups are null or empty. The caller gets an empty
            // list, and nothing here passes it to the callback.
            return new List<QuoteSnapshot>();
        }
        /// <summary>
        /// 获取个股所属的所有板块信息.
        /// </summary>
        /// <param name="code">产品代码.</param>
        /// <returns>IList&lt;BlockInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<BlockInfo> GetStockBlock(QuoteCode code)
        {
            // The source is chosen by the code's MarketCode, so a null code throws here before any
            // source is contacted.
            return ConfigManager.GetQuoteBase("_StockBlock", code.MarketCode).GetStockBlock(code);
        }
        /// <summary>
        /// 根据产品代码和交易所代码，查询所属板块信息.
        /// </summary>
        /// <param name="prodCode">产品代码.</param>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>IList&lt;MarketInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<MarketInfo> GetBelongBlock(string prodCode, string marketCode)
        {
            // marketCode is used both to pick the source and as an argument to it, so the same
            // value reaches both.
            return ConfigManager.GetQuoteBase("_BelongBlock", marketCode).GetBelongBlock(prodCode, marketCode);
        }
        /// <summary>
        /// 获取产品的除权除息信息，如果不传入时间范围，默认返回当日的除权除息信息.
        /// </summary>
        /// <param name="prodCode">The product code.</param>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>IList&lt;ExRightsInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<ExRightsInfo> GetExRights(string prodCode, string marketCode)
        {
            // No date range is passed from here. Only product and market code are forwarded to the
            // chosen source.
            return ConfigManager.GetQuoteBase("_ExRights", marketCode).GetExRights(prodCode, marketCode);
        }
        /// <summary>
        /// 根据市场代码，获取市场以及下属产品的信息，位置：query/config/MarketList_back（支持多交易所，F10使用），
        /// 支持额外查询额外配置项的市场列表.
        /// </summary>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>IList&lt;MarketInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<MarketInfo> GetMarketList(string marketCode)
        {
            // The market code selects the source and is also passed to it unchanged.
            return ConfigManager.GetQuoteBase("_MarketList", marketCode).GetMarketList(marketCode);
        }
        /// <summary>
        /// 根据指定交易所代码，查询产品最新快照集合，支持批量查询.
        /// </summary>
        /// <param name="quoteCode">产品简写代码</param>
        /// <returns>IList&lt;QuoteSnapshot&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode)
        {
            // If the source returns null, the null-conditional leaves result null rather than
            // throwing. Otherwise the items are copied into a new List, which the filter handler
            // can then work on.
            var result = ConfigManager.GetQuoteBase("_ProductList", quoteCode.MarketCode).GetProductList(quoteCode)?.ToList();
            // The single code is wrapped in a one-element list so the handler gets the same shape
            // as the batch overload. The handler is still invoked when result is null.
            ProductFilterHandler?.Invoke(new List<QuoteCode>() { quoteCode }, result);
            // The caller receives the same list instance that was handed to ProductFilterHandler.
            return result;
        }
        /// <summary>
        /// 根据市场ID查询产品信息，支持批量查询.
        /// </summary>
        /// <param name="prodCode">产品代码.</param>
        /// <param name="filterMarketCodes">
        /// 过滤市场代码集合（为空则查全部，传入了代码则只查询该市场集合下的产品）
        /// 期货交易所MIC
        /// 上期所： XSGE
        /// 郑商所： XZCE
        /// 大商所： XDCE
        /// 中金所： XCFE
        /// 上海国际能源中心： XINE
        /// 广州期货交易所： XGFE
        /// 国内商品期权 XNKM
        /// </param>
        /// <returns>IList&lt;ProductInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<ProductInfo> GetProductInfo(string prodCode, List<string> filterMarketCodes)
        {
            // Grouping is keyed on the market code strings themselves, and there is no callback.
            // Every source call receives the same prodCode together with its own converted list of
            // market codes.
            var result = DispatchByQuoteBase("_ProductInfo",
                filterMarketCodes,
                null,
                (code) => { return code; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetProductInfo(prodCode, codes); },
                (items) => { return items.ToList(); });
            // A null merged result stays null, and any other result is copied into a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 根据代码，查询产品基本信息，支持批量查询.
        /// </summary>
        /// <param name="quoteCodes">产品代码+交易所代码列表.</param>
        /// <returns>IList&lt;QuoteSnapshot&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes)
        {
            // Codes are keyed by ProdCode, as in GetSortGroup, and each source call receives its
            // converted list of QuoteCode values.
            var result = DispatchByQuoteBase("_ProductList",
                quoteCodes,
                null,
                (code) => { return code.ProdCode; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetProductList(codes); },
                (items) => { return items.ToList(); });
            // The null-conditional keeps a null merged result as null instead of throwing, so
            // snapshots may be null.
            var snapshots = result?.ToList();
            // The handler gets the caller's original quoteCodes list, not the grouped subsets, and
            // it runs even when snapshots is null.
            ProductFilterHandler?.Invoke(quoteCodes, snapshots);
            return snapshots;
        }
        /// <summary>
        /// 根据【产品代码】+【交易所代码】查询行情快照, 返回缓存中的快照数据
        /// 与QueryQuoteSnap的区别： 该方法只返回缓存中的快照，行情服务器如果有缓存返回缓存数据，行情服务器自行决定是否向上游拉取新的快照数据；
        /// QueryQuoteSnap该方法将一定会向行情上游拉取快照，返回的快照一定是最新的.
        /// </summary>
        /// <param name="quoteCode">产品代码.</param>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>QuoteSnapshot.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteSnapshot GetSnapshotByCache(string quoteCode, string marketCode)
        {
            // The market code drives the choice of source. Whether the cached snapshot is fresh is
            // left to that source.
            return ConfigManager.GetQuoteBase("_Snapshot", marketCode).GetSnapshotByCache(quoteCode, marketCode);
        }
        /// <summary>
        /// 根据【组套】中的代码查询组套快照并返回.
        /// </summary>
        /// <param name="codes">The codes.</param>
        /// <returns>QuoteSnapshot.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteSnapshot GetGroupSnapshotByCache(List<QuoteCode> codes)
        {
            // The source is requested with a null market code, and the whole codes list is
            // forwarded to it as one request.
            return ConfigManager.GetQuoteBase("_GroupSnapshot", null).GetGroupSnapshotByCache(codes);
        }
        /// <summary>
        /// 根据【组构】中的代码查询组构【监控指标数据】.
        /// </summary>
        /// <param name="codes">构成组构的代码.</param>
        /// <returns>QuoteSnapshot.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes)
        {
            // As with the group snapshot, a null market code is passed to GetQuoteBase and the
            // codes are forwarded whole.
            return ConfigManager.GetQuoteBase("_OptionCompositeBuildMonitorSnapshot", null).GetOptionCompositeBuildMonitorSnapshot(codes);
        }
        /// <summary>
        /// Builds one QuoteCode per market code and runs the batch GetProductList over them,
        /// discarding the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetProductListMethodTest(List<string> marketCodes)
        {
            List<QuoteCode> codes = new List<QuoteCode>();
            foreach (var marketCode in marketCodes)
            {
                // Each code has string.Empty as its product code. Because the batch key selector
                // returns ProdCode, every code built here yields the same key. For example,
                // markets ["A","B"] give two codes that both have the key string.Empty.
                codes.Add(new QuoteCode(string.Empty, marketCode));
            }
            // Any ProductFilterHandler that is set also runs on these codes, because the batch
            // overload invokes it.
            GetProductList(codes);
        }
        /// <summary>
        /// Calls GetMarketList for each market in turn and discards the results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetMarketListMethodTest(List<string> marketCodes)
        {
            foreach (var marketCode in marketCodes)
            {
                // The try sits inside the loop, so a failure for one market is logged and the loop
                // moves on to the next. For example, an exception for market "A" in ["A","B"]
                // still lets "B" be queried.
                try
                {
                    GetMarketList(marketCode);
                }
                catch (Exception ex)
                {
                    // The exception is logged at CriticalErrors with the market code in the
                    // message, and is then swallowed, so the caller sees no failure.
                    QuoteAdapterLogger.Logger.LogException(ex, $"获取{marketCode}指数结构异常", HSLogLevel.CriticalErrors);
                }
            }
        }
        /// <summary>
        /// 获取常量文件.
        /// </summary>
        /// <param name="fileType">The file type.</param>
        /// <param name="fileName">文件名称.</param>
        /// <param name="crc">文件crc.</param>
        /// <param name="fileOffset">文件偏移位置.</param>
        /// <param name="fileLength">文件长度.</param>
        /// <returns>StaticFileInfo.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StaticFileInfo GetStaticFile(FileType fileType, string fileName = "", int crc = -1, long fileOffset = -1, int fileLength = -1)
        {
            // The defaults "" and -1 are forwarded as is, so the chosen source decides what those
            // values mean.
            return ConfigManager.GetQuoteBase("_StaticFile", null).GetStaticFile(fileType, fileName, crc, fileOffset, fileLength);
        }
        /// <summary>
        /// 获取用户权限信息
        /// </summary>
        /// <returns>string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserAuth()
        {
            // Takes no market code. The tag alone is given to GetQuoteBase, with null for the
            // market.
            return ConfigManager.GetQuoteBase("_UserAuth", null).GetUserAuth();
        }
        /// <summary>
        /// 是否有对应市场的权限
        /// </summary>
        /// <param name="mic">MIC</param>
        /// <returns>bool.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasMarketAuth(string mic)
        {
            // The mic is passed only to HasMarketAuth. It does not take part in choosing the
            // source, which gets null.
            return ConfigManager.GetQuoteBase("_HasMarketAuth", null).HasMarketAuth(mic);
        }
        /// <summary>
        /// 根据衍生品代码，获取具体标的证券代码.
        /// </summary>
        /// <param name="quoteCodes">衍生品代码.</param>
        /// <returns>IList&lt;UnderlyingCodeGroup&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<UnderlyingCodeGroup> GetUnderlyingCode(List<QuoteCode> quoteCodes)
        {
            // Codes are keyed by ProdCode, and each source call receives its converted list of
            // derivative codes.
            var result = DispatchByQuoteBase("_UnderlyingCode",
                quoteCodes,
                null,
                (code) => { return code.ProdCode; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetUnderlyingCode(codes); },
                (items) => { return items.ToList(); });
            // A null merged result stays null, and any other result is copied into a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 获取除权除息信息（回溯数据）.
        /// </summary>
        /// <param name="quoteCodes">The quote codes.</param>
        /// <returns>IList&lt;ExeRightGroup&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<ExeRightGroup> GetExeRights(List<QuoteCode> quoteCodes)
        {
            // This uses the same dispatch shape as GetUnderlyingCode, keyed by ProdCode, with no
            // date range.
            var result = DispatchByQuoteBase("_ExeRights",
                quoteCodes,
                null,
                (code) => { return code.ProdCode; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetExeRights(codes); },
                (items) => { return items.ToList(); });
            // A null merged result is returned as null, and any other result as a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 查询文件F10的Index.
        /// </summary>
        /// <param name="prodCode">产品代码.</param>
        /// <param name="marketCode">市场代码.</param>
        /// <param name="fileType">查询文件类型.</param>
        /// <param name="crc">文件crc.</param>
        /// <returns>F10IndexGroup.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public F10IndexGroup GetF10Index(string prodCode, string marketCode, FileType fileType, int crc = -1)
        {
            // marketCode both selects the source and is forwarded. A crc of -1 is passed on
            // unchanged.
            return ConfigManager.GetQuoteBase("_F10Index", marketCode).GetF10Index(prodCode, marketCode, fileType, crc);
        }
        /// <summary>
        /// 查询文件F10的Txt.
        /// </summary>
        /// <param name="prodCode">产品代码.</param>
        /// <param name="marketCode">市场代码.</param>
        /// <param name="fileType">查询文件类型.</param>
        /// <param name="f10group">需要查询的f10组.</param>
        /// <returns>F10TXTGroup.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public F10TXTGroup GetF10Txt(string prodCode, string marketCode, FileType fileType, List<F10IndexInfo> f10group = null)
        {
            // A null f10group is forwarded as null, and the chosen source decides how to handle
            // it.
            return ConfigManager.GetQuoteBase("_F10TXT", marketCode).GetF10Txt(prodCode, marketCode, fileType, f10group);
        }
        /// <summary>
        /// 查询证券的属性信息.
        /// </summary>
        /// <param name="quoteCodes">产品代码集合.</param>
        /// <returns>IList&lt;CodeProperty&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<CodeProperty> GetCodeProperty(List<QuoteCode> quoteCodes)
        {
            // Codes are keyed by ProdCode and dispatched with no callback.
            var result = DispatchByQuoteBase("_CodeProperty",
                quoteCodes,
                null,
                (code) => { return code.ProdCode; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetCodeProperty(codes); },
                (items) => { return items.ToList(); });
            // A null merged result stays null, and any other result is copied into a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 获取除权除息信息（回溯数据）.
        /// </summary>
        /// <param name="quoteCodes">The quote codes.</param>
        /// <param name="start">开始时间.</param>
        /// <param name="end">结束时间.</param>
        /// <returns>IList&lt;ExeRightGroup&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<ExeRightGroup> GetExeRightsByDate(List<QuoteCode> quoteCodes, int start = 0, int end = 0)
        {
            // start and end, which default to 0, are captured by the lambda, so every source call
            // receives the same range.
            var result = DispatchByQuoteBase("_ExeRightsByDate",
                quoteCodes,
                null,
                (code) => { return code.ProdCode; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetExeRightsByDate(codes, start, end); },
                (items) => { return items.ToList(); });
            // A null merged result stays null, and any other result is copied into a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 获取自定义市场和产品信息
        /// </summary>
        /// <param name="param1">The param1.</param>
        /// <param name="param2">The param2.</param>
        /// <returns>System.Object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetCustomMarketInfo(object param1, object param2)
        {
            // Both object parameters are forwarded without inspection, and the source receives
            // null as its market code.
            return ConfigManager.GetQuoteBase("_CustomMarketInfo", null).GetCustomMarketInfo(param1, param2);
        }
        /// <summary>
        /// 期权专用：根据指定条件返回产品集合.
        /// </summary>
        /// <param name="param">参数.</param>
        /// <returns>IList&lt;QuoteSnapshot&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> GetProductList(OptionFilterParam param)
        {
            // Unlike the other two GetProductList overloads, this one does not call
            // ProductFilterHandler.
            return ConfigManager.GetQuoteBase("_ProductList", null).GetProductList(param);
        }
        /// <summary>
        /// 根据市场ID查询标的证券，支持批量查询.
        /// </summary>
        /// <param name="marketCodes">过滤市场代码集合（为空则查全部，传入了代码则只查询该市场集合下的产品）.</param>
        /// <returns>List&lt;QuoteSnapshot&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            // Market code strings are the grouping keys, and each source call receives its
            // converted list of market codes.
            var result = DispatchByQuoteBase("_UnderlyingList",
                marketCodes,
                null,
                (code) => { return code; },
                (codes) => { return codes.ToList(); },
                (codes, quoteBase) => { return quoteBase.GetUnderlyingList(codes); },
                (items) => { return items.ToList(); });
            // A null merged result stays null, and any other result is copied into a new List.
            if (result == null) return null;
            return result.ToList();
        }
        /// <summary>
        /// 获取期权标的信息.
        /// </summary>
        /// <param name="marketCodes">交易所或市场代码.</param>
        /// <returns>Dictionary&lt;string, List&lt;UnderlyingInfo&gt;&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, List<UnderlyingInfo>> GetUnderlyingInfo(List<string> marketCodes)
        {
            // The whole marketCodes list goes to a single source, selected with a null market
            // code, with no dispatch step.
            return ConfigManager.GetQuoteBase("_UnderlyingInfo", null).GetUnderlyingInfo(marketCodes);
        }
        /// <summary>
        /// 获取T型报价数据.
        /// </summary>
        /// <param name="filterParam">The filter parameter.</param>
        /// <returns>List&lt;TTypeQuotation&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TTypeQuotation> GetTTypeQuotation(List<TTypeQuotationFilterParam> filterParam)
        {
            // All filter parameters are forwarded together to one source, selected with a null
            // market code.
            return ConfigManager.GetQuoteBase("_TTypeQuotation", null).GetTTypeQuotation(filterParam);
        }
        /// <summary>
        /// 获取市场的BizType.
        /// </summary>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>int.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBizType(string marketCode)
        {
            // marketCode is used both to select the source and as the argument to it.
            return ConfigManager.GetQuoteBase("_BizType", marketCode).GetBizType(marketCode);
        }
        /// <summary>
        /// 获取市场名称.
        /// </summary>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMarketNameByCode(string marketCode)
        {
            // The same marketCode both chooses the source and is passed into the name lookup.
            return ConfigManager.GetQuoteBase("_MarketName", marketCode).GetMarketNameByCode(marketCode);
        }
        /// <summary>
        /// 查询期权合约配置.
        /// </summary>
        /// <returns>List&lt;OptionContractVarietyModel&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OptionContractVarietyModel> GetOptionContractVarietyList()
        {
            // Takes no parameters. The source is chosen with the tag and a null market code.
            return ConfigManager.GetQuoteBase("_OptionContractVarietyList", null).GetOptionContractVarietyList();
        }
        /// <summary>
        /// 查询公告信息.
        /// </summary>
        /// <param name="noticeParam">参数.</param>
        /// <returns>List&lt;NoticeInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NoticeInfo> GetNoticeList(List<NoticeQueryParam> noticeParam)
        {
            // All notice parameters are forwarded together to one source, selected with a null
            // market code.
            return ConfigManager.GetQuoteBase("_NoticeList", null).GetNoticeList(noticeParam);
        }
        /// <summary>
        /// 根据产品代码和市场代码获取交易时间段.
        /// </summary>
        /// <param name="quoteCode">产品代码.</param>
        /// <param name="marketCode">交易所或市场代码.</param>
        /// <returns>List&lt;TradeSection&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TradeSection> GetTradeSectionsByCache(string quoteCode, string marketCode)
        {
            // GetQuoteBase receives null here rather than marketCode, while marketCode is still
            // passed on to GetTradeSectionsByCache.
            return ConfigManager.GetQuoteBase("_TradeSections", null).GetTradeSectionsByCache(quoteCode, marketCode);
        }
    }
}
