/*
 * Fetches intraday trend points, option volatility and Greek series, auction ticks, level-1 trades
 * and level-1 orders from the gateway session and turns the raw integer fields into model objects.
 * Each query finds a session for the market, builds a request with the product and market codes
 * plus optional date or range items, and blocks on SyncCall; an H5SessionException is logged and
 * rethrown as QuoteAdapterException. Prices and volumes are scaled with the instrument's snapshot,
 * taken from CachedData or, failing that, from GetSnapshot. FindMarketInfos depends on
 * QueryServerInfo for the exchange list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.Common.Models;
using Alnonex.H5.SDK;
using System.Globalization;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// H5 Gateway SDK 行情适配器
    /// </summary>
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        #region 逐笔成交/K线/分时/希腊字母
        /// <summary>
        /// 获取分时走势
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<TrendInfo> FetchTrendInfos(string prodCode, string marketCode, int startDate, int endDate, int startTime = -1, int endTime = -1)
        {
            // FindSession chooses the session by market code; the second argument is the caller's
            // name.
            ISession session = FindSession(marketCode, "FetchTrendInfos");

            // The list stays empty when the response has no record group or no snapshot can be
            // found.
            List<TrendInfo> results = new List<TrendInfo>();
            // Items 48 and 167 carry the product and market codes, the same pair used by the other
            // requests in this file.
            var pack = session.CreateMessage(3, 6016);
            pack.GetItem(48).SetString(prodCode);
            pack.GetItem(167).SetString(marketCode);
            // Convert.ToUInt32 throws OverflowException for a negative value, so the dates must be
            // zero or positive.
            pack.GetItem(20041).SetInt32(Convert.ToUInt32(startDate));
            pack.GetItem(20042).SetInt32(Convert.ToUInt32(endDate));
            // -1 means no time bound, and the item is then left out of the request.
            if (startTime != -1)
            {
                pack.GetItem(20015).SetInt32(Convert.ToUInt32(startTime));
            }
            if (endTime != -1)
            {
                pack.GetItem(10014).SetInt32(Convert.ToUInt32(endTime));
            }

            IHsCommMessage respMsg = null;
            try
            {
                // SyncCall blocks until the reply arrives; only H5SessionException is caught here,
                // and any other exception passes through unchanged.
                respMsg = session.SyncCall(pack);
            }
            catch (H5SessionException ex1)
            {
                string source = "DoGetTick";
                string message = string.Format("SessionException: errorNo {0}, errorInfo {1}", ex1.ErrorNo, ex1.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                // The method has no finally block, so the request is disposed here before the
                // wrapped exception leaves.
                pack.Dispose();
                throw new QuoteAdapterException(ex1.ErrorNo, ex1.ErrorInfo, ex1);
            }
            // The trend records come from group 20043; a null group returns the empty list.
            var itemGroupByField60 = respMsg.GetGroup(20043);
            if (itemGroupByField60 != null)
            {
                // The snapshot supplies Mic, market info, shares per hand and the previous
                // settlement price; the cache is tried first, then GetSnapshot, and if both give
                // null an empty list is returned.
                QuoteSnapshot cachedSnapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode); 
                if (cachedSnapshot == null)
                {
                    cachedSnapshot = GetSnapshot(prodCode, marketCode);
                    if (cachedSnapshot == null)
                    {
                        return results;
                    }
                }

                bool isFutureOrOption = MarketCodeConstant.IsFutureOrOptionData(cachedSnapshot.Mic);
                // UpdateMarketInfo is called so the snapshot's MarketInfo is filled before scale
                // and precision are read below.
                IRecordParseHelper.UpdateMarketInfo(cachedSnapshot);

                #region 常规变量初始化
                // These defaults apply when MarketInfo is null: 100 shares per hand, raw prices
                // divided by 1000, and two decimal places.
                int validSharesPerHand = 100;
                int priceScale = 1000;
                int pricePrecision = 2;
                if (cachedSnapshot?.MarketInfo != null)
                {
                    // A SharesPerHand of zero keeps the default 100, so the later volume division
                    // never uses a zero from the snapshot.
                    if (0 != cachedSnapshot.SharesPerHand)
                    {
                        //期货、期权及港股没有手数概念，直接按1计
                        validSharesPerHand = isFutureOrOption || MarketCodeConstant.IsHKData(cachedSnapshot.Mic) ? 1 : cachedSnapshot.SharesPerHand;
                    }
                    
                    // A zero PriceScale is ignored so that prices are never divided by zero.
                    if (0 != cachedSnapshot.MarketInfo.PriceScale)
                    {
                        priceScale = cachedSnapshot.MarketInfo.PriceScale;
                    }
                    // Precision is copied even when it is zero, which makes the F format below
                    // round prices to whole numbers.
                    pricePrecision = cachedSnapshot.MarketInfo.PricePrecision;
                }
               
                #endregion

                // These hold the previous record's cumulative totals so that each record's
                // per-interval volume and turnover can be derived; for the first record, the delta
                // equals its cumulative value.
                decimal prevTotalAmount = 0;
                decimal prevTotalBalance = 0;
                decimal prevPriceAfterMarketAmount = 0;
                decimal prevPriceAfterMarketBalance = 0;
                //期货期权优先使用本地的昨结算价
                decimal  localPrevSettlementPrice = (isFutureOrOption && 0 != cachedSnapshot.PreSettlementPrice) ?
                    cachedSnapshot.PreSettlementPrice : Convert.ToDecimal((Convert.ToDecimal((long)respMsg.GetItem(140).GetInt64(0)) / priceScale).ToString(@"F" + pricePrecision));

                // Every record shares one reference price: the cached PreSettlementPrice for
                // futures and options when it is non-zero, otherwise item 140 of the response
                // divided by priceScale and rounded through an F-format string. For example, 12346
                // / 1000 with precision 2 becomes 12.35.
                for (int i = 0; i < itemGroupByField60.RecordCount; i++)
                {
                    var record = itemGroupByField60.GetRecord(i);
                    TrendInfo trend = new TrendInfo();

                    // Date is read as yyyyMMdd and Time as HHmm; they are joined below into one
                    // string for parsing.
                    trend.Date = (int)record.GetItem(Alnonex_InfoMineFieldConst.INFO_DATE_230).GetInt32(0);
                    trend.Time = (int)record.GetItem(Alnonex_InfoMineFieldConst.INFO_TIME_10014).GetInt32(0);

                    DateTime value;
                    // Time is left-padded to four digits, so 930 becomes 0930 and fits
                    // yyyyMMddHHmm; if parsing fails, DateTime keeps its default value.
                    if (DateTime.TryParseExact(trend.Date.ToString() + trend.Time.ToString().PadLeft(4, '0'), new string[] { @"yyyyMMddHHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                    {
                        trend.DateTime = value;
                    }

                    //处理价格 
                    trend.Price = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_PRICE_44).GetInt64(0)) / priceScale).ToString(@"F" + pricePrecision));
                    // AvgPrice is divided by priceScale but formatted with plain ToString, so it
                    // keeps every decimal digit; for example, 12346 / 1000 stays 12.346 rather
                    // than being rounded to pricePrecision.
                    trend.AvgPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_AVERAGE_PRICE_50).GetInt64(0)) / priceScale).ToString());
                    // TotalBalance and Position are taken from the record without scaling.
                    trend.TotalBalance = Convert.ToDecimal((long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_BALLANCE_8504).GetInt64(0));
                    trend.Position = (long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_OPI_95).GetInt64(0);

                    //计算涨跌额/涨跌幅
                    trend.PreClosePrice = localPrevSettlementPrice;
                    // Change and ChangePct are set only when the reference price is non-zero;
                    // ChangePct is a fraction, so a price of 11 against 10 gives Change 1 and
                    // ChangePct 0.1.
                    if (trend.PreClosePrice != 0)
                    {
                        trend.Change = trend.Price - trend.PreClosePrice;
                        trend.ChangePct = trend.Change / trend.PreClosePrice;
                    }

                    //指数涨跌家数，指数行情独有
                    trend.IndexRiseTrend = (long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_TOTAL_RISE_NUMBER_20361).GetInt64(0);
                    // The rise and fall counts are read for every record, whatever kind of
                    // instrument it is.
                    trend.IndexFallTrend = (long)record.GetItem(Alnonex_InfoMineFieldConst.INFO_TOTAL_FALL_NUMBER_20362).GetInt64(0);

                    // Cumulative volume is converted to hands for instruments other than futures,
                    // options and HK data; for example, 150000 at 100 shares per hand becomes
                    // 1500.
                    trend.TotalAmount = isFutureOrOption || MarketCodeConstant.IsHKData(cachedSnapshot.Mic) ? Convert.ToDecimal(record.GetItem(Alnonex_InfoMineFieldConst.INFO_TOTAL_AMOUNT_387).GetInt64(0)) : (Convert.ToDecimal(record.GetItem(Alnonex_InfoMineFieldConst.INFO_TOTAL_AMOUNT_387).GetInt64(0)) / validSharesPerHand);
                    // Amount and Balance are the differences from the previous record's totals;
                    // cumulative volumes of 1500 and then 1800 give Amount 1500 and then 300.
                    trend.Amount = trend.TotalAmount - prevTotalAmount;
                    trend.Balance = trend.TotalBalance - prevTotalBalance;
                    prevTotalAmount = trend.TotalAmount;
                    prevTotalBalance = trend.TotalBalance;
                    //保证商品期货的持仓和成交量为0
                    if (MarketCodeConstant.IsCCIFutures(cachedSnapshot.Mic))
                    {
                        // These fields are zeroed only after the running totals are updated, so
                        // the next record's deltas are still taken from the raw cumulative values.
                        trend.Position = 0;
                        trend.Amount = 0;
                    }

                    trend.PricePricesion = pricePrecision;
                    // This stores the snapshot's raw SharesPerHand rather than validSharesPerHand;
                    // the fallback of 100 applies only to a null snapshot.
                    trend.SharesPerHand = cachedSnapshot?.SharesPerHand ?? 100;  
                    //提取盘后成交量
                    trend.BusinessAmountAfterMarket = isFutureOrOption ? Convert.ToDecimal(record.GetItem(Alnonex_InfoMineFieldConst.INFO_PRICE_AFTER_MARKET_BUSINESS_AMOUNT_55263).GetInt64(0)) : (Convert.ToDecimal(record.GetItem(Alnonex_InfoMineFieldConst.INFO_PRICE_AFTER_MARKET_BUSINESS_AMOUNT_55263).GetInt64(0)) / validSharesPerHand);
                    // After-market volume uses the same running-total scheme as the regular
                    // volume, with its own previous value.
                    trend.AmountAfterMarket = trend.BusinessAmountAfterMarket - prevPriceAfterMarketAmount;
                    prevPriceAfterMarketAmount = trend.BusinessAmountAfterMarket;

                    // After-market turnover is read from item 55264 without scaling and turned
                    // into a delta in the same way.
                    trend.BusinessBalanceAfterMarket = Convert.ToDecimal(record.GetItem(55264).GetInt64(0));
                    trend.BalanceAfterMarket = trend.BusinessBalanceAfterMarket - prevPriceAfterMarketBalance; ;
                    prevPriceAfterMarketBalance = trend.BusinessBalanceAfterMarket;

                    // ProdCode and MarketCode are taken from the snapshot rather than from the
                    // method's arguments.
                    if (null != cachedSnapshot)
                    {
                        trend.ProdCode = cachedSnapshot.ProdCode;
                        trend.MarketCode = cachedSnapshot.MarketCode;
                    }

                    results.Add(trend);

                }
                // The request and response are disposed on this path, after all records are
                // parsed.
                pack.Dispose();
                respMsg.Dispose();
                pack = null;
                respMsg = null;
            }
            return results;
        }
        #endregion

        #region 补充H5特愣接口：获取市场合约信息
        /// <summary>
        /// 获取指定市场的合约信息
        /// </summary>
        /// <param name="marketCodeList">市场代码列表</param>
        /// <returns>市场交易日等合约信息</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<MarketInfo> FindMarketInfos(List<string> marketCodeList )
        {
            // One server query serves the whole list, whatever its length.
            List<MarketInfo> results = new List<MarketInfo>();
            var server = QueryServerInfo();
            //可能会出现有些交易所拿不到数据的情况：问题来了，请确认传入的市场代码是否正确
            foreach (var mic in marketCodeList)
            {
                // Each code maps to the first exchange whose Mic matches, or to null, so the
                // result has the same length and order as the input, with null for unknown codes.
                results.Add(server.Exchanges.FirstOrDefault(exc=>exc.Mic == mic));
            }
            return results;
        }

        /// <summary>
        /// 获取服务器信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ServerInfo QueryServerInfo()
        {
            // The session is looked up with an empty market code because this query is not tied to
            // one market.
            ISession session = FindSession(string.Empty, "QueryServerInfo");
            IHsCommMessage pack = session.CreateMessage(3, 1004);
            IHsCommMessage response = null;
            ServerInfo serverInfo;
            try
            {
                // Unlike the other calls in this file, this one passes an explicit timeout
                // argument to SyncCall.
                response = session.SyncCall(pack, 10000);
            }
            catch (H5SessionException ex)
            {
                string source = "DoGetMarketDHMSStatus";
                string message = string.Format(@"SessionException: errorNo {0}, errorInfo {1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                pack.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            // ParseToServerInfo builds the ServerInfo, including the Exchanges list that
            // FindMarketInfos searches, from the response body.
            serverInfo = IRecordParseHelper.ParseToServerInfo(response.GetBody());
            pack.Dispose();
            response.Dispose();
            pack = null;
            response = null;
            return serverInfo;
        }
        #endregion



        #region 补充H5特定接口：指数IV信息
        /// <summary>
        /// 获取IV相关
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="Ffrom"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<OptionIVTrendInfo> FetchOptionIVTrends(string prodCode, string marketCode, int Ffrom ,int to)
        {
            // This follows the same request, call and snapshot pattern as FetchTrendInfos, but
            // over the volatility series.
            ISession session = FindSession(marketCode, "FetchOptionIVTrends");

            List<OptionIVTrendInfo> results = new List<OptionIVTrendInfo>();
            var pack = session.CreateMessage(3, 6017);
            pack.GetItem(48).SetString(prodCode);
            pack.GetItem(167).SetString(marketCode);
            // Item 20044 is always set to 1 in this request.
            pack.GetItem(20044).SetInt32(1);
            // Here zero, not -1, means the bound is left out, and the bound items are 20048 and
            // 20049.
            if (Ffrom !=0)
            {
                //开始日期
                pack.GetItem(20048).SetInt32(Convert.ToUInt32(Ffrom));
            }
            if (to != 0)
            {
                //结束日期
                pack.GetItem(20049).SetInt32(Convert.ToUInt32(to));
            }
            IHsCommMessage respMsg = null;
            try
            {
                respMsg = session.SyncCall(pack);
            }
            catch (H5SessionException ex1)
            {
                string source = "DoGetTick";
                string message = string.Format("Session异常，错误信息：错误码 {0}, 错误详细信息 {1}", ex1.ErrorNo, ex1.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                pack.Dispose();
                throw new QuoteAdapterException(ex1.ErrorNo, ex1.ErrorInfo, ex1);
            }
            // The series records come from group 20050; a null group returns the empty list.
            var itemGroupByField60 = respMsg.GetGroup(20050);
            if (itemGroupByField60 != null)
            {
                // The snapshot is used only for its price scale and codes; if neither the cache
                // nor GetSnapshot provides one, the method returns an empty list.
                QuoteSnapshot cachedSnapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (cachedSnapshot == null)
                {
                    cachedSnapshot = GetSnapshot(prodCode, marketCode);
                    if (cachedSnapshot == null)
                    {
                        return results;
                    }
                }
                #region 常规变量初始化
                // The default scale here is 10000, not 1000. UpdateMarketInfo is not called, so
                // MarketInfo is used exactly as cached.
                int priceScale = 10000;

                if (cachedSnapshot?.MarketInfo != null)
                {
                    if (0 != cachedSnapshot.MarketInfo.PriceScale)
                    {
                        priceScale = cachedSnapshot.MarketInfo.PriceScale;
                    }
                }
                #endregion

                for (int i = 0; i < itemGroupByField60.RecordCount; i++)
                {
                    var record = itemGroupByField60.GetRecord(i);
                    OptionIVTrendInfo trend = new OptionIVTrendInfo();

                    // The date comes from item 20041 and the time from item 10014, padded and
                    // parsed as HHmm, as in FetchTrendInfos.
                    trend.Date = (int)record.GetItem(Alnonex_InfoMineFieldConst.INFO_JIAOYIHUI_20041).GetInt32(0);
                    trend.Time = (int)record.GetItem(Alnonex_InfoMineFieldConst.INFO_TIME_10014).GetInt32(0);

                    DateTime value;
                    if (DateTime.TryParseExact(trend.Date.ToString() + trend.Time.ToString().PadLeft(4, '0'), new string[] { @"yyyyMMddHHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                    {
                        trend.DateTime = value;
                    }

                    #region 设置IV信息
                    // Most values are the raw integer divided by priceScale; for example, a raw
                    // value of 5000 with a scale of 10000 gives 0.5.
                    trend.Gamma = Convert.ToDecimal((int)record.GetItem(20130).GetInt32(0))/priceScale;
                    trend.Delta = Convert.ToDecimal((int)record.GetItem(20131).GetInt32(0))/ priceScale;
                    trend.Theta = Convert.ToDecimal((int)record.GetItem(21007).GetInt32(0))/ priceScale;
                    trend.Rho = Convert.ToDecimal((int)record.GetItem(21008).GetInt32(0))/priceScale;
                    // Vega always uses a fixed divisor of 1000000, whatever the market, so a raw
                    // value of 250000 becomes 0.25.
                    trend.Vega = Convert.ToDecimal((int)record.GetItem(21009).GetInt32(0)) / 1000000m;
                    trend.Psi = Convert.ToDecimal((int)record.GetItem(55303).GetInt32(0)) / priceScale;
                    trend.Vanna = Convert.ToDecimal((int)record.GetItem(55304).GetInt32(0)) / priceScale;
                    trend.Volga = Convert.ToDecimal((int)record.GetItem(55305).GetInt32(0)) / priceScale;
                    trend.Speed = Convert.ToDecimal((int)record.GetItem(55306).GetInt32(0)) / priceScale;
                    trend.TheoIV = Convert.ToDecimal((int)record.GetItem(55301).GetInt32(0))/ priceScale;
                    trend.TheoPrice = Convert.ToDecimal((int)record.GetItem(55302).GetInt32(0)) / priceScale;
                    trend.TimeValue = Convert.ToDecimal((int)record.GetItem(55240).GetInt32(0))/ priceScale;
                    // LastIV is read from the item named for the current last price and scaled
                    // like the other fields.
                    trend.LastIV = Convert.ToDecimal((int)record.GetItem(Alnonex_InfoMineFieldConst.INFO_LAST_PRICE_CURRENT_31).GetInt32(0)) / priceScale;
                    trend.AtmIV = Convert.ToDecimal((int)record.GetItem(55310).GetInt32(0)) / priceScale;
                    #endregion

                    if (null != cachedSnapshot)
                    {
                        trend.ProdCode = cachedSnapshot.ProdCode;
                        trend.MarketCode = cachedSnapshot.MarketCode;
                    }

                    results.Add(trend);

                }
                // Disposal happens only when the record group is present.
                pack.Dispose();
                respMsg.Dispose();
                pack = null;
                respMsg = null;
            }
            return results;
        }
        #endregion

        /// <summary>
        /// 获取对敲分笔
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="date">日期（0表示为当前日期）</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<OcallTickInfo> GetOcallTick(string prodCode, string marketCode, int date = 0)
        {
            // A date of 0 leaves item 20041 out of the request; the documentation above says this
            // means the current date.
            var session = FindSession(marketCode, "GetOcallTick");
            List<OcallTickInfo> ocalltickInfos = new List<OcallTickInfo>();
            var pack = session.CreateMessage(3, 6012);
            pack.GetItem(48).SetString(prodCode);
            pack.GetItem(167).SetString(marketCode);
            if (date != 0)
            {
                pack.GetItem(20041).SetInt32(Convert.ToUInt32(date));
            }
            IHsCommMessage respMsg = null;
            try
            {
                // The call and all parsing run inside the try block, so the finally block disposes
                // both messages on every exit, including the early returns.
                respMsg = session.SyncCall(pack);

                // Ticks come from group 106; a missing or empty group returns an empty list before
                // any snapshot lookup.
                IGroup datagroup = respMsg.GetGroup(106);
                if (datagroup == null || datagroup.RecordCount == 0)
                {
                    return ocalltickInfos;
                }

                //获取该合约的缓存数据
                QuoteSnapshot cachedSnapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (cachedSnapshot == null)
                {
                    cachedSnapshot = GetSnapshot(prodCode, marketCode);
                    if (cachedSnapshot == null)
                    {
                        return ocalltickInfos;
                    }
                }
                // These defaults apply when the snapshot has no MarketInfo.
                int priceScale = 1000;
                int sharesPerHand = 100;
                int pricePrecision = 2;

                #region 常规变量初始化
                if (null != cachedSnapshot && null != cachedSnapshot.MarketInfo)
                {
                    if (0 != cachedSnapshot.MarketInfo.PriceScale)
                    {
                        priceScale = cachedSnapshot.MarketInfo.PriceScale;
                    }
                    if (0 != cachedSnapshot.SharesPerHand)
                    {
                        // Futures, options and HK data count volume in single units, so their
                        // divisor is 1; otherwise the snapshot's non-zero SharesPerHand is used.
                        sharesPerHand = MarketCodeConstant.IsFutureOrOptionData(cachedSnapshot.Mic) || MarketCodeConstant.IsHKData(cachedSnapshot.Mic) ? 1 : cachedSnapshot.SharesPerHand;
                    }
                    pricePrecision = cachedSnapshot.MarketInfo.PricePrecision;
                }
                #endregion

                for (int i = 0; i < datagroup.RecordCount; i++)
                {
                    IRecord rd = datagroup.GetRecord(i);
                    // Price is read with GetInt32 and rounded to pricePrecision through an
                    // F-format string; both volumes are divided by sharesPerHand, and the
                    // direction item is cast straight to DealDirection.
                    OcallTickInfo ocalltickInfo = new OcallTickInfo()
                    {
                        Date = (int)rd.GetItem(20041).GetInt32(0),
                        Time = (int)rd.GetItem(20014).GetInt32(0),
                        Price = Convert.ToDecimal((Convert.ToDecimal(rd.GetItem(44).GetInt32(0)) / priceScale).ToString(@"F" + pricePrecision)),
                        Amount =Convert.ToDecimal(rd.GetItem(387).GetInt64(0)) / sharesPerHand,
                        BusinessDirection = (QUABERIX.Common.Models.DealDirection)((int)rd.GetItem(109).GetInt32(0)),
                        UnMatchAmount = Convert.ToDecimal(rd.GetItem(247).GetInt64(0)) / sharesPerHand
                    };

                    DateTime value;
                    // Time carries milliseconds as HHmmssfff and is padded to nine digits, so
                    // 93000500 becomes 093000500, meaning 09:30:00.500; if parsing fails, DateTime
                    // keeps its default value.
                    if (DateTime.TryParseExact(ocalltickInfo.Date.ToString() + ocalltickInfo.Time.ToString().PadLeft(9, '0'), new string[] { @"yyyyMMddHHmmssfff" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                    {
                        ocalltickInfo.DateTime = value;
                    }

                    ocalltickInfos.Add(ocalltickInfo);
                }
                return ocalltickInfos;
            }
            catch (H5SessionException ex)
            {
                // The same session failure is logged under this source name and rethrown wrapped.
                string source = "OcallTickInfo";
                string message = string.Format(@"SessionException: errorNo {0}, errorInfo {1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                pack.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                // This runs for both the return path and the exception path; the null checks and
                // resets keep the block from touching a message that was never created.
                if (null != pack)
                {
                    pack.Dispose();
                }
                pack = null;
                if (null != respMsg)
                {
                    respMsg.Dispose();
                }
                respMsg = null;
            }
        }

        //查询逐笔成交
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TranscationInfo> GetL1Transcation(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 50,int date = 0)
        {
            // The source name is used for all of this method's error logs except the
            // missing-market-info one.
            string source = "GetL1Transcation";
            List<TranscationInfo> transcationInfos = new List<TranscationInfo>();
            var session = FindSession(marketCode, "GetL1Transcation");
            var pack = session.CreateMessage(3, 3003);
            // Unlike the trend queries, the query parameters go into a record added to group
            // 20030, not onto the message itself.
            var recordPack = pack.SetGroup(20030).AddRecord();
            recordPack.GetItem(167).SetString(marketCode);
            recordPack.GetItem(48).SetString(prodCode);
            //按日期查询，没有则表示实时
            if (date != 0)
            {
                // With a date of 0 the item is left out; the comment above says the query is then
                // real-time.
                recordPack.GetItem(20041).SetInt32(Convert.ToUInt32(date));
            }
            // The start index, direction and count define the window of trades; direction is sent
            // as the enum's numeric value, and negative indexes or counts throw OverflowException
            // in Convert.ToUInt32.
            recordPack.GetItem(50002).SetInt32(Convert.ToUInt32(startIndex));
            recordPack.GetItem(20046).SetInt32((uint)direction);
            recordPack.GetItem(20047).SetInt32(Convert.ToUInt32(count));
            IHsCommMessage respmsg = null;
            try
            {
                respmsg = session.SyncCall(pack);
                // The reply nests the trades: group 20030 in the body, then group 20134 inside its
                // first record.
                IGroup DataGroup = respmsg.GetBody().GetGroup(20030);
                // An empty reply is logged as an error, and the caller gets an empty list rather
                // than an exception.
                if (null == DataGroup || DataGroup.RecordCount == 0)
                {
                    string msg =  "数据为空，获取行情逐笔成交明细, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg, source);
                    return transcationInfos;
                }

                var recordGroup = DataGroup.GetRecord(0).GetGroup(20134);
                if (null == recordGroup)
                {
                    string msg = "数据为空，获取行情逐笔成交明细, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg, source);
                    return transcationInfos;
                }

                int priceScale = 1000;
                int sharesPerHand = 100;

                // The snapshot is fetched only to get the scaling values; the trades are parsed
                // whether or not it is found.
                var snapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (null == snapshot)
                {
                    snapshot = GetSnapshot(prodCode,marketCode);
                }
                IRecordParseHelper.UpdateMarketInfo(snapshot);
                // When market info is missing, the log source is the concatenated names of the
                // current call stack's methods, and parsing goes on with the defaults of 1000 and
                // 100.
                if (null == snapshot || null == snapshot.MarketInfo)
                {
                    string msg = "市场信息未获取到，获取行情逐笔成交明细, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg,
                        string.Join("", new StackTrace().GetFrames().Select(frame => frame.GetMethod().Name)));
                }
                else
                {
                    // PriceScale is taken as it stands, while SharesPerHand replaces the default
                    // only when it is non-zero.
                    priceScale = snapshot.MarketInfo.PriceScale;
                    if (snapshot.SharesPerHand != 0)
                    {
                        sharesPerHand = snapshot.SharesPerHand;
                    }
                }

                QuoteCode quoteCode = new QuoteCode(prodCode, marketCode);

                for (int i = 0; i < recordGroup.RecordCount; i++)
                {
                    // HandleTransationInfo converts each record using the scale and per-hand
                    // values chosen above.
                    TranscationInfo transcationInfo = HandleTransationInfo(recordGroup.GetRecord(i), priceScale, sharesPerHand);
                    transcationInfos.Add(transcationInfo);
                }
            }
            catch (H5SessionException ex)
            {
                string message = string.Format(@"SessionException: errorNo {0}, errorInfo {1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                // The request is not disposed here because the finally block below handles it.
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                // Both messages are released on every exit from the try block, including the early
                // returns.
                if (null != pack)
                {
                    pack.Dispose();
                }
                pack = null;
                if (null != respmsg)
                {
                    respmsg.Dispose();
                }
                respmsg = null;
            }


            return transcationInfos;
        }

        //查询最优五档委托
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<OrderInfo> GetL1Order(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 50, int date = 0)
        {
            // This follows the same nested-group request and parsing shape as GetL1Transcation,
            // but with message 3016 and ParseOrder.
            string source = "GetL1Order";
            List<OrderInfo> transcationInfos = new List<OrderInfo>();
            var session = FindSession(marketCode, "GetL1Order");
            // No date item is placed in this request.
            var pack = session.CreateMessage(3, 3016);
            var recordPack = pack.SetGroup(20030).AddRecord();
            recordPack.GetItem(167).SetString(marketCode);
            recordPack.GetItem(48).SetString(prodCode);
            recordPack.GetItem(50002).SetInt32(Convert.ToUInt32(startIndex));
            recordPack.GetItem(20046).SetInt32((uint)direction);
            recordPack.GetItem(20047).SetInt32(Convert.ToUInt32(count));
            IHsCommMessage respmsg = null;
            try
            {
                respmsg = session.SyncCall(pack);
                IGroup DataGroup = respmsg.GetBody().GetGroup(20030);
                if (null == DataGroup || DataGroup.RecordCount == 0)
                {
                    string msg = "数据为空，获取行情最优五档委托, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg, source);
                    return transcationInfos;
                }

                // The orders come from group 20134 inside the first record of group 20030, as with
                // the trades.
                var recordGroup = DataGroup.GetRecord(0).GetGroup(20134);
                if (null == recordGroup)
                {
                    string msg = "数据为空，获取行情最优五档委托, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg, source);
                    return transcationInfos;
                }

                int priceScale = 1000;
                int sharesPerHand = 100;

                var snapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (null == snapshot)
                {
                    snapshot = GetSnapshot(prodCode, marketCode);
                }
                IRecordParseHelper.UpdateMarketInfo(snapshot);
                // A missing snapshot or MarketInfo is only logged, and the defaults of 1000 and
                // 100 are kept.
                if (null == snapshot || null == snapshot.MarketInfo)
                {
                    string msg = "数据为空，获取行情最优五档委托, 合约代码: " + prodCode + " 市场代码： " + marketCode;
                    QuoteAdapterLogger.Logger.LogError(msg, source);
                }
                else
                {
                    priceScale = snapshot.MarketInfo.PriceScale;
                    // SharesPerHand is copied here without the non-zero check that
                    // GetL1Transcation applies.
                    sharesPerHand = snapshot.SharesPerHand;
                }

                for (int i = 0; i < recordGroup.RecordCount; i++)
                {
                    // ParseOrder converts each record into an OrderInfo using the chosen scale and
                    // per-hand values.
                    OrderInfo transcationInfo = ParseOrder(recordGroup.GetRecord(i), priceScale, sharesPerHand);
                    transcationInfos.Add(transcationInfo);
                }
            }
            catch (H5SessionException ex)
            {
                string message = string.Format(@"SessionException: errorNo {0}, errorInfo {1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, source);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                // Both messages are disposed on every exit, including the early returns and the
                // rethrow.
                if (null != pack)
                {
                    pack.Dispose();
                }
                pack = null;
                if (null != respmsg)
                {
                    respmsg.Dispose();
                }
                respmsg = null;
            }


            return transcationInfos;
        }

    }
}
