/*
 * Routes quote requests to server sessions and loads exchange block lists and product lists,
 * caching both in CachedData. RegisterServer fills the shared state: sessionsByMarket (MIC to
 * session), marketCodes (codes kept whole when normalized) and backupSession (first L1 session).
 * GetQuoteLevel, FindSession and ResolveSession read that state, so servers must be registered
 * before any lookup. GetMarketList and LoadProductList send synchronous requests on the chosen
 * session, parse the replies and store them under the market code. The batch GetProductList
 * records failed markets in initMarketCodeRequests, and a later successful LoadProductList for the
 * same market removes that entry.
 */
using Alnonex.H5.SDK;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// 获取交易所对应的行情等级
        /// </summary>
        public override int GetQuoteLevel(string mic)
        {

            // Codes listed in marketCodes pass through whole; any other dotted code is cut to the
            // part before the first dot, e.g. "XS.688001" becomes "XS".
            mic = NormalizeMarketCode(mic);
            //当前交易所所在的连接对象
            ISession session;
            //当前交易所所在的是否存在于连接Map中
            if (this.sessionsByMarket != null && !this.sessionsByMarket.ContainsKey(mic))
            {
                //不存在，返回一个随机session话，要求所有链接服务器行情等级相同
                session = ResolveSession("GetQuoteLevel");
            }
            else
            {
                //存在返回对应的行情服务器
                session = sessionsByMarket[mic];
            }

            // A disconnected session reports 1 whatever QuoteLevelTag it was registered with, e.g.
            // a dropped L2 session still yields 1.
            if (!session.Connected)
            {
                return 1;
            }

            // Set in RegisterServer as (int)server.QuoteLevel.
            return session.QuoteLevelTag;
        }

        /// <summary>
        /// Lookup order: sessionsByCode keyed by the caller tag in from (e.g. "GetMarketList"),
        /// then the normalized MIC, whose disconnected session is replaced by backupSession, then
        /// the first mapped session, which is null when sessionsByMarket is empty.
        /// </summary>
        internal ISession FindSession(string marketCode, string from)
        {
            if (this.sessionsByCode.ContainsKey(from))
            {
                return this.sessionsByCode[from];
            }

            //格式为 :科创板.688001
            var mic = NormalizeMarketCode(marketCode);
            //当前交易所所在的行情服务器是否存正确的映射关系中
            if (sessionsByMarket.ContainsKey(mic))
            {
                //存在映射关系对象-》判断服务器链接状态
                ISession session = sessionsByMarket[mic];
                //已断开链接-》返回L1链接
                if (!session.Connected)
                {
                    // backupSession is null when no L1 server has been registered, and this branch
                    // returns it anyway.
                    return backupSession;
                }
                else
                {
                    return session;
                }
            }
            else
            {
                //当前服务器映射关系中没有对应的session链接-》随机返回一个链接。
                return sessionsByMarket.Values.FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads the same sessionsByCode map that FindSession checks by caller tag, but with no
        /// fallback: an unknown key yields null.
        /// </summary>
        internal ISession GetSessionByCode(string marketCode)
        {
            if (this.sessionsByCode.ContainsKey(marketCode))
            {
                return this.sessionsByCode[marketCode];
            }

            return null;
        }

        /// <summary>
        /// Unlike FindSession, this ignores market mapping and connection state: a tagged session,
        /// else backupSession, else the first mapped session or null.
        /// </summary>
        private ISession ResolveSession(string from)
        {
            if (this.sessionsByCode.ContainsKey(from))
            {
                return this.sessionsByCode[from];
            }

            if (backupSession != null)
            {
                return backupSession;
            }

            return sessionsByMarket.Values.FirstOrDefault();

        }

        /// <summary>
        /// marketCode must not be null: List.Contains accepts it, but the following string Contains
        /// call would throw.
        /// </summary>
        private string NormalizeMarketCode(string marketCode)
        {
            if (marketCodes.Contains(marketCode))
            {
                return marketCode;
            }

            if (marketCode.Contains('.'))
            {
                return marketCode.Split('.')[0];
            }

            return marketCode;
        }


        /// <summary>
        /// 行情等级进行配置
        /// </summary>
        /// <param name="server">配置的服务器</param>
        /// <param name="session">建立的连接</param>
        private void RegisterServer(Server server, ISession session)
        {
            // Stored on the session so GetQuoteLevel can read the level without the Server object.
            session.QuoteLevelTag = (int)server.QuoteLevel;

            //服务器具有的市场在session维护的数据中添加映射关系
            foreach (var market in server.Markets)
            {

                // Registration order matters: a MIC that is already mapped is taken over only by
                // an L2 server or a market marked IsSelected, so an L1 server registered after an
                // L2 one for the same MIC leaves the L2 mapping in place.
                if (this.sessionsByMarket.ContainsKey(market.MIC))
                {
                    //如果服务器配置的行情等级大于已经和交易所形成映射关系的行情服务器等级-》对这个交易所的连接进行重置。
                    if (server.QuoteLevel == QuoteLevel.L2 || market.IsSelected)
                    {
                        this.sessionsByMarket[market.MIC] = session;
                    }
                }
                else
                {
                    // The first server to list a MIC claims it.
                    sessionsByMarket.TryAdd(market.MIC, session);
                }

                // Registered codes keep their full form in NormalizeMarketCode; the Contains check
                // stops a MIC shared by several servers from being added twice.
                if (market.UseMarketCode)
                {
                    if (!marketCodes.Contains(market.MIC))
                    {
                        marketCodes.Add(market.MIC);
                    }
                }

            }

            //服务器上L1行情服务器
            if (backupSession == null && server.QuoteLevel == QuoteLevel.L1)
            {
                // Only the first L1 server becomes the backup; later L1 servers never replace it.
                backupSession = session;
            }
        }

        /// <summary>
        /// 获取交易所大板块下的交易的品种信息列表
        /// </summary>
        /// <param name="marketCode">大板块交易所代码, 不可为空</param>
        /// <returns></returns>
        public override IList<MarketInfo> GetMarketList(string marketCode)
        {

            // Stays empty, and is not cached, when the reply has no group or no records.
            var gridMarketInfo = new List<MarketInfo>();
            // A cached non-empty list is returned without any server call; an empty cached list
            // counts as a miss and triggers a new request.
            var mktInfo = CachedData.GetMarketInfo(marketCode);
            if (mktInfo != null && mktInfo.Count > 0)
            {
                return mktInfo;
            }

            // The "GetMarketList" tag is matched against sessionsByCode before the market code is
            // used.
            var curSession = FindSession(marketCode, "GetMarketList");

            // The requested market code goes into field 20018 of a single new record in group
            // 30065.
            var requestMsg = curSession.CreateMessage(3, 2002, 0);
            requestMsg.SetGroup(30065).AddRecord().GetItem(20018).SetString(marketCode, 0);

            IHsCommMessage ansMsg = null;

            try
            {
                // On H5SessionException the request is disposed, the error is logged and it is
                // rethrown as QuoteAdapterException with the same error number and text; the 10000
                // ms timeout is passed to SyncCall.
                ansMsg = curSession.SyncCall(requestMsg, 10000);

            }
            catch (H5SessionException e)
            {
                string logtitle = $"func:{MethodBase.GetCurrentMethod().Name}";
                string logMsg = string.Format("Exchange-board-list:错误码:{0},错误提示:{1}", e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(logMsg, logtitle);
                requestMsg.Dispose();

                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            // Only the first record of the reply group is read; its exchange-wide fields are
            // copied onto every block below.
            IGroup mktGroup = ansMsg.GetGroup(30065);

            if (mktGroup != null && mktGroup.RecordCount > 0)
            {
                IRecord record = mktGroup.GetRecord(0);
                //上一层交易所的代码-》小板块的代码公共父类
                string pMarketCode = record.GetItem(20018).GetString(0);
                string pMarketName = record.GetItem(20019).GetString(0);
                int dstFlag = Convert.ToInt32(record.GetItem(20021).GetInt8(0));
                int timeZone = (int)record.GetItem(20020).GetInt32(0);
                string timeZoneCode = record.GetItem(128).GetString(0);
                int marketDate = Convert.ToInt32(record.GetItem(230).GetInt32(0));
                int startDate = Convert.ToInt32(record.GetItem(75).GetInt32(0));
                int delayMins = Convert.ToInt32(record.GetItem(20337).GetInt32(0));
                //交易所CRC
                long crc = Convert.ToInt64(record.GetItem(20015).GetInt64(0));
                // Keyed by the code returned in the reply, not by the requested marketCode.
                CachedData.AddOrUpdateMarketCRC(pMarketCode, crc);
                //板块列表
                var blockGrid = record.GetGroup(20022);

                //遍历板块信息
                if (blockGrid != null)
                {
                    MarketInfo mkInfo = null;
                    for (int i = 0; i < blockGrid.RecordCount; i++)
                    {
                        // Each block's Mic is overwritten with the parent code and MarketCode is
                        // rebuilt from it, e.g. parent "XS" and block "KC" give "XS.KC".
                        mkInfo = IRecordParseHelper.ParseToMarketInfo(blockGrid.GetRecord(i));
                        //注意解的时候，这个mic 需要重新拼接
                        mkInfo.Mic = pMarketCode;
                        mkInfo.MarketCode = mkInfo.Mic + "." + mkInfo.BlockCode;
                        mkInfo.ExchangeName = pMarketName;
                        mkInfo.DSTFlag = dstFlag;
                        mkInfo.TimeZone = timeZone;
                        mkInfo.TimeZoneCode = timeZoneCode;
                        mkInfo.MarketDate = marketDate;
                        mkInfo.InitDate = startDate;
                        mkInfo.MarketDelayMins = delayMins;
                        gridMarketInfo.Add(mkInfo);
                    }
                }


                // Cached under pMarketCode, so the lookup at the top of this method hits on later
                // calls only when that code equals the requested one.
                CachedData.AddOrUpdateMarketInfo(pMarketCode, gridMarketInfo);
  
            }

            // Reached only on success; the failure path disposes the request before throwing.
            requestMsg.Dispose();
            ansMsg.Dispose();
            requestMsg = null;
            ansMsg = null;

            // Freshly built list; callers get the same instance that was handed to the cache.
            return gridMarketInfo;
        }




        /// <summary>
        /// 获取大板块下的交易的品种品种快照信息列表
        /// </summary>
        /// <param name="quoteCode">交易大小板块市场代码</param>
        /// <returns></returns>
        public override IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode)
        {
            IList<QuoteSnapshot> allProducts;
            //获取品种列表
            if (string.IsNullOrEmpty(quoteCode.ProdCode))
            {//全品种查询
                allProducts = LoadProductList(quoteCode);
            }
            else
            {//单品种查询
                allProducts = LoadProductSnapshots(quoteCode);
            }

            //处理期权专用代码表数据
            if (!this.isConnected && (MarketCodeConstant.IsFutureData(quoteCode.Mic) || MarketCodeConstant.IsOptionData(quoteCode.Mic)))
            {

                // Every entry built from the file copies its market-wide fields from this first
                // snapshot, so the loaded list needs at least one item.
                QuoteSnapshot marketSnap = allProducts.FirstOrDefault();

                //构建专用代码表
                List<QuoteSnapshot> quoteSnaps = new List<QuoteSnapshot>();
                //读取基础数据目录下的品种代码列表
                using (StreamReader sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stock", "Code", "QuoteCenter", "ProdCode.txt")))
                {
                    while (true)
                    {
                        // A null line marks end of file; each other line is split on commas and
                        // must have at least 12 columns, parsed by position (0 code, 1 market
                        // code, through 11 position), and a bad number throws a FormatException
                        // out of this method.
                        var itemArray = sr.ReadLine()?.Split(',');
                        if (null == itemArray)
                        {
                            break;
                        }


                        // Prefix match on the market column: a Mic of "X1" also accepts rows for
                        // "X12".
                        if (itemArray[1].StartsWith(quoteCode.Mic))
                        {
                            // The first row for a product code wins and later duplicates are
                            // skipped; Exists scans the whole list for each row.
                            if (quoteSnaps.Exists((QuoteSnapshot item) => { return item.ProdCode == itemArray[0]; }))
                            {
                                continue;
                            }
                            quoteSnaps.Add(new QuoteSnapshot
                            {
                                ProdCode = itemArray[0],
                                MarketCode = itemArray[1],
                                Underlying = itemArray[2],
                                CallPut = itemArray[3],
                                ExerciseType = itemArray[4],
                                ExercisePrice = decimal.Parse(itemArray[5]),
                                SharesPerHand = int.Parse(itemArray[6]),
                                ExpireDate = int.Parse(itemArray[7]),
                                ExerciseDate = int.Parse(itemArray[8]),
                                Tradingphasecode = itemArray[9],
                                SpecialMarker = itemArray[10],
                                Position = long.Parse(itemArray[11]),
                                MarketDate = marketSnap.MarketDate,
                                AmountDelta = marketSnap.AmountDelta,
                                Amplitude = marketSnap.Amplitude,
                                AutionPrice = marketSnap.AutionPrice,
                                AvgPrice = marketSnap.AvgPrice,
                                BPS = marketSnap.BPS,
                                BusinessAmountAfterMarket = marketSnap.BusinessAmountAfterMarket,
                                BusinessBalanceAfterMarket = marketSnap.BusinessBalanceAfterMarket,
                                Change = marketSnap.Change,
                                ChangeBasePrice = marketSnap.ChangeBasePrice,
                                ChangePct = marketSnap.ChangePct,
                                ChangePctMin5 = marketSnap.ChangePctMin5,
                                CirculationShares = marketSnap.CirculationShares,
                                CirculationValue = marketSnap.CirculationValue,
                                ContractCode = marketSnap.ContractCode,
                                ContractUnit = marketSnap.ContractUnit,
                                CurrentAmount = marketSnap.CurrentAmount,
                                DataTime = marketSnap.DataTime,
                                EndTradeDate = marketSnap.EndTradeDate,
                                EntrustDiff = marketSnap.EntrustDiff,
                                EntrustRate = marketSnap.EntrustRate,
                                EPS = marketSnap.EPS,
                                FallCount = marketSnap.FallCount,
                                FilterTextMatchStartIndex = marketSnap.FilterTextMatchStartIndex,
                                InAmount = marketSnap.InAmount,
                                IndividualMenuId = marketSnap.IndividualMenuId,
                                IOPV = marketSnap.IOPV,
                                MarketInfo = marketSnap.MarketInfo,
                                MarketName = marketSnap.MarketName,
                                MarketValue = marketSnap.MarketValue,
                                MatchVolume = marketSnap.MatchVolume,
                                MemberCount = marketSnap.MemberCount,
                                Name = marketSnap.Name,
                                NationDebetRatio = marketSnap.NationDebetRatio,
                                NEEQAgreementQuote = marketSnap.NEEQAgreementQuote,
                                NEEQInvestorQuote = marketSnap.NEEQInvestorQuote,
                                NEEQMarketMakerQuote = marketSnap.NEEQMarketMakerQuote,
                                OutAmount = marketSnap.OutAmount,
                                PB = marketSnap.PB,
                                PE = marketSnap.PE,
                                PinYinSpelling = marketSnap.PinYinSpelling,
                                PreClose = marketSnap.PreClose,
                                PreSettlementPrice = marketSnap.PreSettlementPrice,
                                SecurityStatusFlag = marketSnap.SecurityStatusFlag,
                                TimeStamp = marketSnap.TimeStamp,
                                StartTradeDate = marketSnap.StartTradeDate,
                                TotalAmount = marketSnap.TotalAmount,
                                TradeMinutes = marketSnap.TradeMinutes,
                                TradeStatus = marketSnap.TradeStatus,
                                TotalBalance = marketSnap.TotalBalance,
                                OriginalTotalAmount = marketSnap.OriginalTotalAmount,
                                OriginalOutAmount = marketSnap.OriginalOutAmount,
                                OriginalInAmount = marketSnap.OriginalInAmount,
                                OriginalCurrentAmount = marketSnap.OriginalCurrentAmount,
                            });

                        }
                    }

                    // The file-based list replaces allProducts entirely; the using block closes
                    // the reader on return.
                    return quoteSnaps;
                }

            }
            // Reached when connected or when the market is neither future nor option data.
            return allProducts;
        }



        /// <summary>
        /// 添加到产品列表： 按市场代码循环调用
        /// </summary>
        /// <returns>品种信息列表</returns>
        public override IList<ProductInfo> GetProductInfo(string prodCode, List<string> filterMarketCodes = null)
        {
            // A null or empty code returns an empty list at once.
            string _prodCode = prodCode;
            if (string.IsNullOrEmpty(_prodCode))
            {
                return new List<ProductInfo>();
            }
            try
            {
                List<ProductInfo> productList = new List<ProductInfo>();
                // Cache only, with no server requests: each listed market's cached snapshot is
                // searched and at most one match per market (the first) is added; uncached markets
                // are skipped.
                if (filterMarketCodes != null && filterMarketCodes.Count > 0)
                {
                    foreach (string _marketCode in filterMarketCodes)
                    {
                        var tmpSnap = CachedData.GetMarketSnap(_marketCode);
                        if (tmpSnap != null)
                        {
                            QuoteSnapshot prod = tmpSnap.ProductGrp.FirstOrDefault(s => s.ProdCode == prodCode);
                            if (prod != null)
                            {
                                productList.Add(new ProductInfo(prod));
                            }
                        }
                    }
                    return productList;
                }
                else
                {
                    // With no filter, every cached market snapshot is scanned, so one code can
                    // return entries from several markets.
                    foreach (var item in CachedData.GetAllMaketSnaps())
                    {
                        QuoteSnapshot prod = item.ProductGrp.FirstOrDefault(s => s.ProdCode == prodCode);
                        if (prod != null)
                        {
                            productList.Add(new ProductInfo(prod));
                        }
                    }
                    return productList;
                }
            }
            catch (Exception)
            {
                // Any failure yields an empty list, the same result as "not found".
                return new List<ProductInfo>();
            }

        }

        /// <summary>
        /// One failing code does not stop the batch: its exception is logged and recorded, and the
        /// other codes still contribute.
        /// </summary>
        public override IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes)
        {
            List<QuoteSnapshot> quoteSnaps = new List<QuoteSnapshot>();
            foreach (var quoteCode in quoteCodes)
            {
                try
                {
                    quoteSnaps.AddRange(GetProductList(quoteCode));
                }
                catch (Exception ex)
                {
                    // Codes without a MarketCode are only logged, not queued.
                    if (quoteCode?.MarketCode != null)
                    {
                        // The shared list is locked, and at most one pending entry per MarketCode
                        // is kept, with ErrorNo -1 and the exception message.
                        lock (initMarketCodeRequests)
                        {
                            if (!initMarketCodeRequests.Exists((InitMarketCodeRequestMessage message) => { return message.MarketCode == quoteCode?.MarketCode; }))
                            {
                                initMarketCodeRequests.Add(new InitMarketCodeRequestMessage
                                {
                                    ErrorMessage = ex.Message,
                                    ErrorNo = -1,
                                    MarketCode = quoteCode?.MarketCode
                                });
                            }
                        }
                    }

                    // Logged for every failure, queued or not.
                    QuoteAdapterLogger.Logger.LogException(ex, $"#SdkQuoteAdapter- requestProductList(QuoteCode.Mic:{quoteCode?.Mic})", default(HSLogLevel));
                }


            }

            return quoteSnaps;

        }



        /// <summary>
        /// 获取品种列表
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <param name="fromCache"></param>
        /// <returns></returns>
        private IList<QuoteSnapshot> LoadProductList(QuoteCode quoteCode, bool fromCache = false, bool initFromConfig = false)
        {
            // fromCache does not return cached data. It only handles a missing snapshot: it
            // returns null, or with initFromConfig it first reloads the matching markets and then
            // continues to the server request like every path that does not return early.
            MarketSnap marketSnap = CachedData.GetMarketSnap(quoteCode.MarketCode);
            if (fromCache)
            {
                if (marketSnap == null)
                {
                    if (initFromConfig)
                    {
                        // ToList copies the keys first, so recursive loads that add to the cache
                        // do not change the collection being looped over; only keys starting with
                        // "2" or "3" that were fetched before are reloaded.
                        foreach (string marketCode in this.CachedData.GetAllMaketKeys().ToList().FindAll((string item) => { return item.StartsWith("2") || item.StartsWith("3"); }))
                        {
                            if (CachedData.HasGetProductList(marketCode))
                            {
                                LoadProductList(new QuoteCode { MarketCode = marketCode }, fromCache: true);
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }

                }
            }
            else
            {
                // The default path reuses the cache only when the market is flagged as fetched and
                // its snapshot holds products; a copy of the group is returned.
                if (CachedData.HasGetProductList(quoteCode.MarketCode) && marketSnap != null && marketSnap.ProductGrp.Count > 0)
                {
                    return marketSnap.ProductGrp.ToList();
                }
            }

            try
            {
                //获取product行情数据
                var curSession = FindSession(quoteCode.MarketCode, "GetProductList");

                // The market code goes into field 167.
                var requestMsg = curSession.CreateMessage(3, 2003, 0);
                requestMsg.GetItem(167).SetString(quoteCode.MarketCode, 0);
                requestMsg.GetItem(55085).GetInt8(1);

                IHsCommMessage ansMsg = null;

                try
                {
                    //单次请求数据量可达数万，故将响应时限暂时设置为15秒
                    ansMsg = curSession.SyncCall(requestMsg, 15000);
                }
                catch (H5SessionException ex)
                {
                    string logtitle = $"func:{MethodBase.GetCurrentMethod().Name}";
                    string logMsg = string.Format("Product-snap:错误码:{0},错误提示:{1}", ex.ErrorNo, ex.ErrorInfo);
                    QuoteAdapterLogger.Logger.LogError(logMsg, logtitle);
                    requestMsg.Dispose();

                    throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
                }

                //解析二维表数据
                IRecord rcd = ansMsg.GetBody();
                string resMarketCode = string.Empty;
                // When the body lacks market info, GetMarketList is called with the code it
                // reports before parsing; errors from that call end this load.
                if (!IRecordParseHelper.HasMarketInfo(rcd, out resMarketCode))
                {
                    GetMarketList(resMarketCode);
                }

                MarketSnap resMarketSnap = IRecordParseHelper.ParseToMarketReference(rcd);
                var quoteCodes = new List<QuoteCode>();
                // Every product gets a MarketName, and only future products are collected for the
                // expiry lookup.
                foreach (var productSnap in resMarketSnap.ProductGrp)
                {
                    productSnap.MarketName = GetMarketNameByCode(productSnap.MarketCode);
                    if (MarketCodeConstant.IsFutureData(productSnap.Mic))
                    {
                        quoteCodes.Add(new QuoteCode
                        {
                            ProdCode = productSnap.ProdCode,
                            MarketCode = productSnap.MarketCode
                        });
                    }

                }
                //初始化期货数据到期日
                var codePropertys = GetCodeProperty(quoteCodes);
                // Expiry dates are copied by matching ProdCode; products without a match keep what
                // the parser set.
                if (codePropertys != null)
                {
                    foreach (var item in resMarketSnap.ProductGrp)
                    {
                        var itemTarget = codePropertys.FirstOrDefault(t => { return t.ProdCode == item.ProdCode; });
                        if (itemTarget != null)
                        {
                            item.ExpireDate = itemTarget.ExpireDate;
                        }

                    }
                }

                // Both the fetched flag and the snapshot are keyed by the requested MarketCode,
                // which is what the cache check above tests.
                CachedData.AddGetProductListMarket(quoteCode.MarketCode);
                CachedData.AddOrUpdateMarketSnap(quoteCode.MarketCode, resMarketSnap);

                requestMsg.Dispose();
                ansMsg.Dispose();
                requestMsg = null;
                ansMsg = null;

                // For Mic "102" the list is topped up from the second query; that runs after the
                // snapshot is cached, because LoadProductSnapshots skips markets with no cached
                // snapshot.
                if (quoteCode.Mic == "102")
                {
                    LoadProductSnapshots();
                }

                // Option markets pass every product in the group, with this fixed set of query
                // names, to UpdateOptionSnapshot.
                if (MarketCodeConstant.IsOptionData(quoteCode.MarketCode))
                {
                    List<QuoteCode> quoteCodes1 = new List<QuoteCode>();
                    foreach (var productSnap in resMarketSnap.ProductGrp)
                    {
                        quoteCodes1.Add(new QuoteCode
                        {
                            MarketCode = productSnap.MarketCode,
                            ProdCode = productSnap.ProdCode,
                        });
                    }
                    UpdateOptionSnapshot(quoteCodes1, new List<string>() { "QUERY_STOCK_DEPOSIT", "QUERY_STOCK_INFO", "QUERY_MARGIN_CALC", "QUERY_CONTRACT_INFO", "QUERY_ADJUST_INFO", "QUERY_PARTICIPANTS", "QUERY_UNDERLYING_LIST", "QUERY_CONTRACT_LIST", "QUERY_MATCH_STATUS_INFO", "QUERY_PRICE_LIST", "QUERY_SERIES_LIST", "QUERY_STOCK_ACCOUNT_LIMIT_INFO", "QUERY_PROD_CODE_INFO" });
                }

                // A successful load clears any pending failure entry that the batch GetProductList
                // recorded for this market.
                lock (initMarketCodeRequests)
                {
                    InitMarketCodeRequestMessage msg = initMarketCodeRequests.FirstOrDefault((InitMarketCodeRequestMessage item) => item.MarketCode == quoteCode.MarketCode);
                    if (msg != null)
                    {
                        initMarketCodeRequests.Remove(msg);
                    }
                }

                // A copy, so callers cannot change the cached group through it.
                return resMarketSnap.ProductGrp.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 期权产品列表，分两步查询（获取期权名称-》快照消息一次性获取所有品种）
        /// </summary>
        /// <returns></returns>
        private IList<QuoteSnapshot> LoadProductSnapshots()
        {
            try
            {
                // Collects every product in the reply, including ones already in the cache.
                var marketProductsDic = new List<QuoteSnapshot>();
                string optionMarketCode = "102";
                // Ensures the block list and CRC for market "102" are cached, from cache or by a
                // server call, before the query.
                GetMarketList(optionMarketCode);
                var curSession = FindSession(optionMarketCode, "GetProductList");
                // Message 2022 carries the market code in field 167 and the value 1 in field 3101.
                var allProdReq = curSession.CreateMessage(3, 2022, 0);

                allProdReq.GetItem(167).SetString(optionMarketCode, 0);
                allProdReq.GetItem(3101).SetInt32(1u, 0);
                IHsCommMessage answer = null;
                try
                {
                    //第一次查询：暂时设置时间为15秒
                    answer = curSession.SyncCall(allProdReq, 15000);
                }
                catch (H5SessionException ex)
                {
                    string logtitle = $"func:{MethodBase.GetCurrentMethod().Name}";
                    string logMsg = string.Format("option_mkt_list_by_undlcode:错误码:{0},错误提示:{1}", ex.ErrorNo, ex.ErrorInfo);
                    QuoteAdapterLogger.Logger.LogError(logMsg, logtitle);
                    allProdReq.Dispose();
                    throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
                }

                // Each record in group 20030 holds one market code and its nested group 3100 of
                // entries.
                IGroup group = answer.GetBody().GetGroup(20030);
                if (group != null)
                {
                    //处理每个市场的标的信息
                    for (int i = 0; i < group.RecordCount; i++)
                    {
                        IRecord record = group.GetRecord(i);
                        string marketCode = record.GetItem(167).GetString(0);
                        MarketSnap snapReference = CachedData.GetMarketSnap(marketCode);

                        // Markets with no cached MarketSnap are skipped, so their entries are
                        // neither cached nor returned.
                        if (snapReference == null)
                        {
                            continue;
                        }
                        IGroup underlyingInfoGroup = record.GetGroup(3100);
                        if (underlyingInfoGroup != null)
                        {
                            for (int j = 0; j < underlyingInfoGroup.RecordCount; j++)
                            {
                                IRecord productRecord = underlyingInfoGroup.GetRecord(j);
                                if (productRecord == null)
                                {
                                    continue;
                                }

                                {
                                    // Name comes from field 3098 and code from field 3096.
                                    string productName = productRecord.GetItem(3098).GetString(0);
                                    string prodCode = productRecord.GetItem(3096).GetString(0);
                                    QuoteSnapshot quoteSnapshot = new QuoteSnapshot { ProdCode = prodCode, Name = productName, MarketCode = marketCode };
                                    // Fills MarketInfo; MarketName stays null when no market info
                                    // is found.
                                    IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                                    quoteSnapshot.MarketName = quoteSnapshot.MarketInfo?.Name;
                                    // The cached group gains an entry only when Contains reports
                                    // it absent, while the returned list receives every entry.
                                    if (!snapReference.ProductGrp.Contains(quoteSnapshot))
                                    {
                                        snapReference.ProductGrp.Add(quoteSnapshot);
                                    }
                                    marketProductsDic.Add(quoteSnapshot);

                                }
                            }
                        }
                    }
                }


                // Not cached as a list of its own; the cache is updated only through the
                // ProductGrp additions above.
                return marketProductsDic;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


    }
}
