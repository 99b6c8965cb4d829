/*
 * Runs sorted-ranking, block-membership and record-count queries against H5 SDK sessions. Each
 * query builds a request message, sends it with a blocking SyncCall and turns the reply's groups
 * into QuoteSnapshot or BlockInfo lists, or reads a single count. The public methods fill a
 * QuoteQueryRequest and hand it to private helpers. The helpers pick a session by market code
 * (FindSession for a service key, falling back to ResolveSession), write items and groups from the
 * request, and parse the reply. A session error is logged, the request message is disposed, and a
 * QuoteAdapterException carrying the H5 error number and text is thrown. Only the first
 * GetSortGroup overload takes the shared syncRoot lock, and only on its synchronous path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QuoteRequests;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
	/// <summary>
	/// H5客户端SDK行情适配器
	/// </summary>
	public partial class SdkQuoteAdapter : VirtualQuoteBase
	{
		/// <summary>
		/// Returns one page of sorted snapshots for the given product codes and market types.
		/// startIndex and count become PageIndex and PageSize, and mode picks how each reply record
		/// is parsed. With a callback the result arrives later and the return value is null.
		/// Without one, the query runs under syncRoot, so synchronous callers of this overload wait
		/// for each other and for anything else holding that lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp
			, IList<string> typeGrp
			, string sortFieldName
			, IList<string> returnFieldNames
			, int startIndex = 0
			, int count = 100
			, SortType sortType = SortType.DESC
			, Action<IList<QuoteSnapshot>> callback = null
			, ParseToProductMode mode = ParseToProductMode.AllData)
		{
			var sortParam = new QuoteQueryRequest();
			// A null product or market list becomes an empty list, so QuerySortedSnapshots still
			// writes the matching group, with no records, instead of leaving the group out of the
			// request.
			sortParam.ProdCode = prodGrp ?? new List<QuoteCode>();
			sortParam.MarketCodes = typeGrp ?? new List<string>();
			sortParam.Keyword = sortFieldName;
			sortParam.FieldNames = returnFieldNames;
			// Passing -1 for startIndex or count leaves that item out of the request, because
			// QuerySortedSnapshots writes PageIndex and PageSize only when they differ from -1.
			sortParam.PageIndex = startIndex;
			sortParam.PageSize = count;
			sortParam.Sort = sortType;

			if (null != callback)
			{
				// When a callback is given, the query runs on a thread-pool task, the method
				// returns null at once, and the result is delivered only through the callback. If
				// the query fails inside the task, the error is logged and the callback receives null.
				Task.Factory.StartNew(() =>
				{
					IList<QuoteSnapshot> result = null;
					try
					{
						result = QuerySortedSnapshots(sortParam, mode);
					}
					catch (Exception e)
					{
						QuoteAdapterLogger.Logger.LogError(e.Message, "H5.SDK");
					}
					callback(result);
				}, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}
			else
			{
				// The task path above and the other overload call QuerySortedSnapshots without
				// taking this lock.
				lock(syncRoot)
				{
					return QuerySortedSnapshots(sortParam, mode);
				}
			}
        }

        /// <summary>
        /// Same query as the overload above, but the numeric value of specialMarker is carried in
        /// Token. The default AllData parse mode is always used, and no lock is taken on either
        /// path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp
            , IList<string> typeGrp
            , SpecialMarker specialMarker
            ,  string sortFieldName
            , IList<string> returnFieldNames
            , int startIndex = 0
            , int count = 100
            , SortType sortType = SortType.DESC
            , Action<IList<QuoteSnapshot>> callback = null)
        {

            var sortParam = new QuoteQueryRequest();
            sortParam.ProdCode = prodGrp ?? new List<QuoteCode>();
            sortParam.MarketCodes = typeGrp ?? new List<string>();
            sortParam.Keyword = sortFieldName;
            // QuerySortedSnapshots sends Token as item 20100 unless it equals -1.
            sortParam.Token = (long)specialMarker;
            sortParam.FieldNames = returnFieldNames;
            sortParam.PageIndex = startIndex;
            sortParam.PageSize = count;
            sortParam.Sort = sortType;

            if (null != callback)
            {
                Task.Factory.StartNew(() =>
                {
                    // If QuerySortedSnapshots throws inside the task, the callback is not invoked
                    // and nothing is logged here; the exception stays with the task.
                    callback(QuerySortedSnapshots(sortParam));
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                return null;
            }
            else
            {
                return QuerySortedSnapshots(sortParam);
            }
        }

        /// <summary>
        /// 静态成分股
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override IList<BlockInfo> GetStockBlock(QuoteCode code)
        {
            // Returns the blocks listed for one product through request 8002. A null code, an
            // empty product code or an empty market code returns null before any session is used.
            if (code == null || string.IsNullOrEmpty(code.ProdCode) || string.IsNullOrEmpty(code.MarketCode))
            {
                return null;
            }

            // The session is found by market code for the 8002 key; when none matches,
            // ResolveSession supplies one for that key.
            ISession hsSession = FindSession(code.MarketCode, "8002") ?? ResolveSession("8002");
            List<BlockInfo> attrList = new List<BlockInfo>();

            // A null request message ends the call with null rather than an empty list.
            IHsCommMessage reqMsg = hsSession.CreateMessage(3, 8002, 0);
            // 设置输入参数
            if (reqMsg == null) return null;

            // Item 48 takes the product code and item 167 the market code; the same item numbers
            // are read back from each result record below.
            reqMsg.GetItem(48).SetString(code.ProdCode, 0);
            reqMsg.GetItem(167).SetString(code.MarketCode, 0);

            IHsCommMessage rspMsg = null;
            // 同步调用接口
            try
            {
                // On H5SessionException the request is disposed and the error is logged under
                // module 8002. A QuoteAdapterException with the same error number and text is then
                // thrown, so no list is returned.
                rspMsg = hsSession.SyncCall(reqMsg, 10000);
            }
            catch (H5SessionException e)
            {
                string Module = "8002";
                string strErr = string.Format("请求行情适配器查询数据失败，H5ErrorNo={0}, ErrorInfo={1}", e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(strErr, Module);
                reqMsg.Dispose();

                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            // Each record of group 20030 becomes one BlockInfo built from items 48, 55 and 167, in
            // reply order. A reply without that group gives an empty list, not null.
            IGroup bondGrp = rspMsg.GetGroup(20030);
            if (bondGrp != null)
            {
                IRecord record = null;
                BlockInfo pgInfo = null;
                for (int i = 0; i < bondGrp.RecordCount; ++i)
                {
                    record = bondGrp.GetRecord(i);
                    pgInfo = new BlockInfo();
                    pgInfo.BlockCode = record.GetItem(48).GetString(0);
                    pgInfo.BlockName = record.GetItem(55).GetString(0);
                    pgInfo.HqTypeCode = record.GetItem(167).GetString(0);
                    attrList.Add(pgInfo);
                }
            }

            // 释放内存
            reqMsg.Dispose();
            // The reply is disposed only after every record has been copied into a BlockInfo,
            // since the records are read from it.
            rspMsg.Dispose();
            reqMsg = null;
            rspMsg = null;

            return attrList;
        }

        /// <summary>
        /// Counts records for a block given by one product and market code. The pair is wrapped in
        /// a single QuoteCode, Scope is set to 1, and ReadTotalRecordCount sends the request and
        /// returns the total from the reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetBlockSortTotalRecordCount(string prodCode, string marketCode, string sortFieldName, SortType sortType = SortType.DESC)
        {
            QuoteQueryRequest sortParam = new QuoteQueryRequest();
            sortParam.ProdCode = new List<QuoteCode>{ new QuoteCode(prodCode, marketCode) };
            sortParam.MarketCodes = new List<string>();
            sortParam.Keyword = sortFieldName;
            sortParam.Sort = sortType;
            sortParam.Scope = 1;
            return ReadTotalRecordCount(sortParam);

        }

        /// <summary>
        /// Builds the same shape of count request for groups of codes and market types, with null
        /// lists turned into empty ones. The request is handed to QueryCount rather than
        /// ReadTotalRecordCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetSortTotalRecordCount(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, SortType sortType = SortType.DESC)
        {
            var sortParam = new QuoteQueryRequest();
            sortParam.ProdCode = prodGrp ?? new List<QuoteCode>();
            sortParam.MarketCodes = typeGrp ?? new List<string>();
            sortParam.Keyword = sortFieldName;
            sortParam.Sort = sortType;
            sortParam.Scope = 1;
            return QueryCount(sortParam);
        }

        /// <summary>
        /// 执行H5排序查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<QuoteSnapshot> QuerySortedSnapshots(QuoteQueryRequest sortParam, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // 确认I5接入的服务器地址
            string marketCode = (sortParam.MarketCodes?.Count > 0 ? sortParam.MarketCodes[0] : (sortParam.ProdCode?.Count > 0 ? sortParam.ProdCode[0].MarketCode : ""));
            // The routing market is the first MarketCodes entry, else the market of the first
            // product code, else empty. An empty market goes straight to ResolveSession for the
            // 4018 key; otherwise FindSession is tried first. Example: with MarketCodes empty and
            // one product code in market M, the session is looked up for M.
            var session = string.IsNullOrEmpty(marketCode) ? ResolveSession("4018") : (FindSession(marketCode, "4018") ?? ResolveSession("4018"));
            var attrList = new List<QuoteSnapshot>();



            // 创建发送消息对象
            var reqMsg = session.CreateMessage(3, 5001, 0);
            // 设置输入参数
            // 证券品种
            if (sortParam.ProdCode != null)
            {
                // Each product code becomes one record of group 20070 holding items 48 and 167.
                // The reply's rows are read back from a group with the same number.
                var rsrtGroup = reqMsg.SetGroup(20070);
                foreach(var code in sortParam.ProdCode)
                {
                    var insertRecord = rsrtGroup.AddRecord();
                    insertRecord.GetItem(48).SetString(code.ProdCode, 0);
                    insertRecord.GetItem(167).SetString(code.MarketCode, 0);
                }
            }

            // 查询类型
            if (sortParam.MarketCodes != null)
            {
                // Each market type becomes a record of group 20071 holding only item 167.
                var insertGroup = reqMsg.SetGroup(20071);
                foreach (string typeCode in sortParam.MarketCodes)
                {
                    var insertRecord = insertGroup.AddRecord();
                    insertRecord.GetItem(167).SetString(typeCode, 0);
                }
            }

            // 排序字段
            if(!string.IsNullOrEmpty(sortParam.Keyword))
            {
                // The sort field name goes through SortFieldHelper.FormatFieldName before it is
                // written. An empty keyword leaves item 20066 out.
                reqMsg.GetItem(20066).SetString(SortFieldHelper.FormatFieldName(sortParam.Keyword), 0);
            }

            if (sortParam.Token != -1)
            {
                // Token is written as a 64-bit value through an unsigned cast; -1 marks it as not
                // set.
                reqMsg.GetItem(20100).SetInt64((ulong)sortParam.Token, 0);
            }

            // 参选品种的返回字段
            if(sortParam.FieldNames != null)
            {
                var insertGroup = reqMsg.SetGroup(20057);
                foreach(var fieldName in sortParam.FieldNames)
                {
                    // Each requested return field is formatted with FormatFetchFieldName and sent
                    // as item 20058 in its own record of group 20057.
                    insertGroup.AddRecord().GetItem(20058).SetString(SortFieldHelper.FormatFetchFieldName(fieldName), 0);
                }
            }

            // PageIndex and PageSize use -1 to mean not set; any other value is sent as an
            // unsigned 32-bit integer.
            if (sortParam.PageIndex != -1)
                reqMsg.GetItem(50002).SetInt32((uint)sortParam.PageIndex, 0);

            if (sortParam.PageSize != -1)
                reqMsg.GetItem(20047).SetInt32((uint)sortParam.PageSize, 0);

            // The sort direction is always sent, as the numeric value of SortType narrowed to one
            // byte.
            reqMsg.GetItem(102).SetInt8((byte)sortParam.Sort, 0);

            // 同步调用接口
            IHsCommMessage rspMsg = null;
            try
            {
                // Failure handling matches GetStockBlock, except that the log module is H5.SDK.
                rspMsg = session.SyncCall(reqMsg, 10000);
            }
            catch (H5SessionException e)
            {
                string Module = "H5.SDK";
                string strErr = string.Format("请求行情适配器查询数据失败，H5ErrorNo={0}, ErrorInfo={1}", e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(strErr, Module);
                reqMsg.Dispose();

                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            // A reply without group 20070 yields an empty list. In SimpleData mode each snapshot
            // is built here from a fixed set of items; every other mode passes the record to
            // IRecordParseHelper.ParseToProduct.
            IGroup quoteGrp = rspMsg.GetGroup(20070);
            if (quoteGrp != null)
            {
                IRecord record = null;
                QuoteSnapshot snap = null;
                if (mode == ParseToProductMode.SimpleData)
                {
                    for (int i = 0; i < quoteGrp.RecordCount; ++i)
                    {
                        record = quoteGrp.GetRecord(i);
                        snap = new QuoteSnapshot();
                        snap.ProdCode = record.GetItem(48).GetString(0);
                        snap.MarketCode = record.GetItem(167).GetString(0);
                        snap.Name = record.GetItem(55).GetString(0);

                        // 最新价
                        IRecordParseHelper.UpdateMarketInfo(snap);
                        // Prices arrive as scaled integers. The divisor and the number of decimals
                        // come from snap.MarketInfo after UpdateMarketInfo, and default to 1000
                        // and 2 when it is still null.
                        int priceScale = snap.MarketInfo == null ? 1000 : snap.MarketInfo.PriceScale;
                        int pricePrecision = snap.MarketInfo == null ? 2 : snap.MarketInfo.PricePrecision;

                        // The price is divided by the scale, formatted to pricePrecision decimals
                        // and parsed back, which rounds it to that many places. Example: raw 12346
                        // with scale 1000 and precision 2 gives 12.346, then 12.35. The change
                        // amount and volume ratio below are divided by the scale without rounding.
                        snap.LastPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(31).GetInt64(0)) / priceScale).ToString("f" + pricePrecision));
                        // 涨跌额
                        snap.Change = Convert.ToDecimal((long)record.GetItem(20037).GetInt64(0)) / priceScale;
                        // 涨跌幅
                        snap.ChangePct = Convert.ToDecimal((int)record.GetItem(20038).GetInt32(0)) / 100;
                        // 委比
                        snap.EntrustRate = Convert.ToDecimal((int)record.GetItem(99).GetInt32(0)) / 100;
                        // 量比
                        snap.VolRatio = Convert.ToDecimal(record.GetItem(34).GetInt32(0)) / priceScale;
                        // 振幅
                        snap.Amplitude = Convert.ToDecimal(record.GetItem(46).GetInt32(0)) / 100;
                        // Like the change percent, entrust rate and amplitude above, this raw
                        // value is divided by 100, so 250 becomes 2.5.
                        snap.ChangePctMin5 = Convert.ToDecimal((int)record.GetItem(47).GetInt32(0)) / 100;
                        // The total balance is taken as sent, without scaling.
                        snap.TotalBalance = Convert.ToDecimal((long)record.GetItem(8504).GetInt64(0));

                        // 期权数据的情况下，总成交额=总成交量*每手股数，不需要进行换算
                        bool bQhData = MarketCodeConstant.IsFutureOrOptionData(snap.Mic);
                        // Futures and option data, judged from snap.Mic, use a divisor of 1. Other
                        // products divide by item 72, and a zero there is replaced by 1 so the
                        // amount division below never divides by zero.
                        int perSotckPerHand = bQhData ? 1 : Convert.ToInt32(record.GetItem(72).GetInt32(0));
                        if (perSotckPerHand == 0)
                        {
                            perSotckPerHand = 1;
                        }

                        // 总成交额
                        var total1 = Convert.ToDecimal((long)record.GetItem(387).GetInt64(0));
                        snap.OriginalTotalAmount = total1;
                        // The raw amount is kept in OriginalTotalAmount. TotalAmount is that
                        // amount divided by the per-hand figure and rounded to a whole number,
                        // with halves away from zero: 1050 over 100 gives 10.5, then 11.
                        snap.TotalAmount = Math.Round(total1 / perSotckPerHand, MidpointRounding.AwayFromZero);
                        // 前收盘
                        snap.PreClose = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(140).GetInt64(0)) / priceScale).ToString("f" + pricePrecision));

                        // 处理期货独有的字段
                        if (bQhData)
                        {
                            // 结算价/前结算价
                            snap.SettlementPrice = Convert.ToDecimal((Convert.ToDecimal((int)record.GetItem(27).GetInt32(0)) / priceScale).ToString("f" + pricePrecision));
                            snap.PreSettlementPrice = Convert.ToDecimal((Convert.ToDecimal((int)record.GetItem(28).GetInt32(0)) / priceScale).ToString("f" + pricePrecision));
                            // For futures and options the change base is the previous settlement
                            // price, falling back to the previous close when that price is zero.
                            // All other products use the previous close.
                            snap.ChangeBasePrice = (snap.PreSettlementPrice == decimal.Zero ? snap.PreClose : snap.PreSettlementPrice);
                        }
                        else
                        {
                            snap.ChangeBasePrice = snap.PreClose;
                        }

                        // 成交价
                        snap.BusinessFinalPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(149).GetInt64(0)) / priceScale, pricePrecision, MidpointRounding.AwayFromZero); 

                         // 交易状态构造
                        string zcTypeCode = record.GetItem(10135).GetString(0);
                        if (zcTypeCode != null)
                        {
                            switch (zcTypeCode.Length)
                            {
                                case 4:
                                    switch(zcTypeCode)
                                    {
                                        case "H0000": snap.TradeStatus = TradeStatus.Halt; break;
                                        case "S4400": snap.TradeStatus = TradeStatus.Suspend; break;
                                        case "I0021": snap.TradeStatus = TradeStatus.INIT; break;
                                        case "V0000": snap.TradeStatus = TradeStatus.VOLA; break;
                                    }
                                    break;
                                case 5:
                                    switch (zcTypeCode[3])
                                    {
                                        case 'R':
                                            if (zcTypeCode == "S1000")
                                                snap.TradeStatus = TradeStatus.PreTrade;
                                            break;
                                        case 'T':
                                            if (zcTypeCode == "S1235")
                                                snap.TradeStatus = TradeStatus.Trade;
                                            else if (zcTypeCode == "S2000")
                                                snap.TradeStatus = TradeStatus.Trade;
                                            else if (zcTypeCode == "S2800")
                                                snap.TradeStatus = TradeStatus.Trade;
                                            break;
                                        case 'L':
                                            if (zcTypeCode == "S0000")
                                                snap.TradeStatus = TradeStatus.Break;
                                            else if (zcTypeCode == "S3000")
                                                snap.TradeStatus = TradeStatus.Break;
                                            else if (zcTypeCode == "M0000")
                                                snap.TradeStatus = TradeStatus.Break;
                                            break;
                                        case 'D':
                                            if (zcTypeCode == "S1120")
                                                snap.TradeStatus = TradeStatus.Halt;
                                            break;
                                        case 'A':
                                            if (zcTypeCode == "S2330")
                                                snap.TradeStatus = TradeStatus.CollectBid;
                                            break;
                                        case 'P':
                                            if (zcTypeCode == "S0400")
                                                snap.TradeStatus = TradeStatus.PosTrade;
                                            else if (zcTypeCode == "M0151")
                                                snap.TradeStatus = TradeStatus.PosTrade;
                                            break;
                                        case 'M':
                                            if (zcTypeCode == "M1400")
                                                snap.TradeStatus = TradeStatus.Trade;
                                            break;
                                        case 'S':
                                            if (zcTypeCode == "M0201")
                                                snap.TradeStatus = TradeStatus.Suspend;
                                            break;
                                    }
                                    break;
                            }
                        }

                        attrList.Add(snap);
                    }
                }
                else
                {
                    for (int i = 0; i < quoteGrp.RecordCount; ++i)
                    {
                        record = quoteGrp.GetRecord(i);

                        snap = IRecordParseHelper.ParseToProduct(record, mode);
                        attrList.Add(snap);
                    }
                }
            }

            // 释放内存
            reqMsg.Dispose();
            // The reply is disposed only after every record has been turned into a snapshot, since
            // the records are read from it.
            rspMsg.Dispose();
            reqMsg = null;
            rspMsg = null;

            return attrList;
        }

        /// <summary>
        /// 执行H5排序查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<QuoteSnapshot> QueryProductSnapshots(QuoteQueryRequest sortParam, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // 确认I5接入的服务器地址
            string mic = (sortParam.ProdCode?.Count > 0 ? sortParam.ProdCode[0].MarketCode : "");
            // Routes by the market of the first product code under the H5Branding key and sends
            // request 8001 built from that first code only; further entries in ProdCode are
            // ignored. ProdCode must not be null, because its Count is read below without a null
            // check.
            var session = string.IsNullOrEmpty(mic) ? ResolveSession("H5Branding") : (FindSession(mic, "H5Branding") ?? ResolveSession("H5Branding"));
            var attrList = new List<QuoteSnapshot>();

            var reqMsg = session.CreateMessage(3, 8001, 0);
            // 设置输入参数
            if (sortParam.ProdCode.Count > 0)
            {
                // 证券品种
                if (!string.IsNullOrEmpty(sortParam.ProdCode[0].ProdCode))
                {
                    // An empty product code leaves item 48 out while item 167 is still sent, so
                    // the request can name a market alone.
                    reqMsg.GetItem(48).SetString(sortParam.ProdCode[0].ProdCode, 0);
                }
                // 市场类型
                reqMsg.GetItem(167).SetString(sortParam.ProdCode[0].MarketCode, 0);
            }


            // 排序字段
            if (!string.IsNullOrEmpty(sortParam.Keyword))
            {
                reqMsg.GetItem(20066).SetString(SortFieldHelper.FormatFieldName(sortParam.Keyword), 0);
            }

            // 排序取值市场
            if (sortParam.Token != -1)
            {
                // Unlike QuerySortedSnapshots, Token is sent here as a 32-bit value.
                reqMsg.GetItem(20100).SetInt32((uint)sortParam.Token, 0);
            }

            // 参选品种的返回字段
            if (sortParam.FieldNames != null)
            {
                var insertGroup = reqMsg.SetGroup(20057);
                foreach (var fieldName in sortParam.FieldNames)
                {
                    insertGroup.AddRecord().GetItem(20058).SetString(SortFieldHelper.FormatFetchFieldName(fieldName), 0);
                }
            }

            if (sortParam.PageIndex != -1)
                reqMsg.GetItem(50002).SetInt32((uint)sortParam.PageIndex, 0);

            if (sortParam.PageSize != -1)
                reqMsg.GetItem(20047).SetInt32((uint)sortParam.PageSize, 0);

            reqMsg.GetItem(102).SetInt8((byte)sortParam.Sort, 0);

            // 同步调用接口
            IHsCommMessage rspMsg = null;
            try
            {
                rspMsg = session.SyncCall(reqMsg, 10000);
            }
            catch (H5SessionException e)
            {
                string moudle = "H5.SDK";
                string strErr = string.Format("请求行情适配器查询数据失败，H5ErrorNo={0}, ErrorInfo={1}", e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(strErr, moudle);
                reqMsg.Dispose();
                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            // Each record of group 20070 becomes one snapshot, in reply order; a reply without the
            // group gives an empty list.
            IGroup quoteGrp = rspMsg.GetGroup(20070);
            if (quoteGrp != null)
            {
                for (int i = 0; i < quoteGrp.RecordCount; ++i)
                {
                    IRecord record = quoteGrp.GetRecord(i);

                    string mic1 = string.Empty;
                    // When HasMarketInfo reports that the record's market info is missing,
                    // GetMarketList is called with the market code it returned. This happens
                    // before ParseToProduct reads the record.
                    if (!IRecordParseHelper.HasMarketInfo(record, out mic1))
                    {
                        GetMarketList(mic1);
                    }

                    var snap = IRecordParseHelper.ParseToProduct(record, mode);
                    attrList.Add(snap);
                }
            }

            // 释放内存
            reqMsg.Dispose();
            rspMsg.Dispose();
            reqMsg = null;
            rspMsg = null;

			return attrList;
		}

        /// <summary>
        /// 查询记录总数
        /// </summary>
        /// <param name="sortParam"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadTotalRecordCount(QuoteQueryRequest sortParam)
        {
            // 确认I5接入的服务器地址
            string mic = (sortParam.ProdCode?.Count > 0 ? sortParam.ProdCode[0].MarketCode : "");
            // Routing and the product, market and sort-field items follow QueryProductSnapshots,
            // and ProdCode must likewise not be null. Page, token and return-field items are not
            // sent.
            var session = string.IsNullOrEmpty(mic) ? ResolveSession("H5Branding") : (FindSession(mic, "H5Branding") ?? ResolveSession("H5Branding"));

            var reqMsg = session.CreateMessage(3, 8001, 0);
            // 设置输入参数

            if (sortParam.ProdCode.Count > 0)
            {
                // 证券品种
                if (!string.IsNullOrEmpty(sortParam.ProdCode[0].ProdCode))
                {
                    reqMsg.GetItem(48).SetString(sortParam.ProdCode[0].ProdCode, 0);
                }
                // 市场类型
                reqMsg.GetItem(167).SetString(sortParam.ProdCode[0].MarketCode, 0);
            }

            // 排序字段
            if (!string.IsNullOrEmpty(sortParam.Keyword))
            {
                reqMsg.GetItem(20066).SetString(SortFieldHelper.FormatFieldName(sortParam.Keyword), 0);
            }

            reqMsg.GetItem(102).SetInt8((byte)sortParam.Sort, 0);
            // Scope is narrowed to one byte and sent as item 504; GetBlockSortTotalRecordCount
            // sets it to 1.
            reqMsg.GetItem(504).SetInt8((byte)sortParam.Scope, 0);

            // 同步调用接口
            IHsCommMessage rspMsg = null;
            try
            {
                rspMsg = session.SyncCall(reqMsg, 10000);
            }
            catch (H5SessionException e)
            {
                // Errors here are logged under module H2TLevel2SDK and then rethrown as
                // QuoteAdapterException, as in the other queries.
                string moudle = "H2TLevel2SDK";
                string strErr = string.Format("请求行情适配器查询数据失败，H5ErrorNo={0}, ErrorInfo={1}", e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(strErr, moudle);
                reqMsg.Dispose();
                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            // The total is read from item 501 of the reply before the reply is disposed.
            var total = Convert.ToInt32(rspMsg.GetItem(501).GetInt32(0));

            // 释放内存
            reqMsg.Dispose();
            rspMsg.Dispose();
            reqMsg = null;
            rspMsg = null;

            return total;
        }
    }
}
