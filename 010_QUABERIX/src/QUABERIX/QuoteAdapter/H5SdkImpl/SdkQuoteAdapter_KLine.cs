/*
 * Fetches historical quote series from the quote server: candles by count or date range,
 * trade-by-trade ticks by offset, time range or day, and intraday minute trend points. Every
 * method takes the same path: find the quote session for the market, build a request message, send
 * it with a blocking SyncCall, and read one result group. Each record is then parsed into model
 * objects, using a QuoteSnapshot taken from CachedData or, failing that, fetched with GetSnapshot.
 * On an H5SessionException the request is disposed and the error is rethrown as a
 * QuoteAdapterException. After parsing, both messages are disposed and the list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using System.Globalization;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// 行情适配器基于SDK的具体实现
    /// </summary>
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        #region K线数据

        /// <summary>
        /// 获取一支品种的指定条数的k线数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="businessType">业务类型</param>
        /// <param name="relateType">关联类型</param>
        /// <param name="period">周期</param>
        /// <param name="rightRecoveryMode">复权方式</param>
        /// <param name="count">条数</param>
        /// <param name="pkgSvrId">线程池ID，-1表示不传</param>
        /// <param name="direction">方向</param>
        /// <param name="endOffsetCount">请求的条数</param>
        /// <param name="fillKlineType">K线补位方式</param>
        /// <returns>一组k线数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<KLineInfo> GetKLines(string prodCode, string mic, BusinessType businessType, RelateType relateType,
            KLinePeriod period, RightRecoveryMode rightRecoveryMode, int count,
            int pkgSvrId, SearchDirection direction, int endOffsetCount, FillKlineType fillKlineType)
        {
            // Returned as is, and so empty, when the response carries no report data group.
            List<KLineInfo> list = new List<KLineInfo>();
            //创建session
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_FUNC_K_LINE_POSITON_AND_LENGTH,
                (int)H5MessageUseType.REQUEST);
            // Every item is written at record index 0. Enum arguments go through Convert.ToUInt32,
            // which sends their underlying integer codes and throws OverflowException for a
            // negative value such as a negative count.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_QUOTE_PERIOD).SetInt32(Convert.ToUInt32(period), 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_ADJUST_METHOD).SetInt32(Convert.ToUInt32(rightRecoveryMode), 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_PL_COUNT_POSITIVE_ORDER).SetInt32(Convert.ToUInt32(count), 0);
            // -1 is the caller's marker for leaving the thread pool item out of the request
            // entirely.
            if (pkgSvrId != -1)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_PKG_SVR_ID).SetInt32(Convert.ToUInt32(pkgSvrId), 0);//线程池ID
            }
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_LINE_DIRECTION).SetInt32(Convert.ToUInt32(direction), 0);
            // Unlike GetTicks, where 0 leaves this item out, the candle request always sends it.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_LINE_COUNT_INT).SetInt32(Convert.ToUInt32(endOffsetCount), 0);

            // The relate type goes out as one byte, so Convert.ToByte throws OverflowException if
            // its integer code is outside 0..255.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_RELATE_TYPE).SetInt8(Convert.ToByte((int)relateType), 0);
            // BusinessType.None and FillKlineType.None leave their items out, so the server
            // applies its own default for them.
            if (businessType != BusinessType.None)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_BUSINESS_TYPE).SetInt32(Convert.ToUInt32(businessType), 0);
            }
            if (fillKlineType != FillKlineType.None)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_KLINE_FILLED_TYPE_INT8).SetInt8(Convert.ToByte(fillKlineType), 0);
            }
            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                // Blocks until the server answers or CommonResource.QuoteQueryTimeOut elapses.
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                // Only H5SessionException is translated. The log entry is written and the request
                // disposed before rethrowing, and the QuoteAdapterException keeps the session's
                // error number, error text and the original exception as inner exception.
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }
            //取分组数据

            IGroup group = resultMessage.GetGroup(QUABERIXQuoteGroupDefine.REPORT_DATA_GROUP_V_3);
            // A response without the group still reaches the disposal steps below and yields an
            // empty list.
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(mic, prodCode);
                // The parser needs a snapshot for the product's market settings. The local cache
                // is tried first and the server only on a cache miss, which costs a second round
                // trip.
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                }

                // Market info is refreshed on the snapshot before any record is parsed, because
                // ParseToCandle reads its settings from that snapshot.
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                int rowCount = group.RecordCount;
                KLineInfo item = null;
                KLineInfo preKKLine = null;

                for (int i = 0; i < rowCount; i++)
                {
                    // Records are kept in the order the server sends them; no reordering is done
                    // for candles.
                    item = IRecordParseHelper.ParseToCandle(group.GetRecord(i), quoteSnapshot);

                    // Fills a missing previous close from the candle before it: the settle price
                    // for futures markets, the close price otherwise. For example, if candle A
                    // closed at 10.5 and candle B arrives with PreClosePrice 0, B gets 10.5. The
                    // first candle is never filled because it has no predecessor.
                    if (preKKLine != null && item.PreClosePrice == 0)
                    {
                        if (MarketCodeConstant.IsFutureData(mic))
                        {
                            item.PreClosePrice = preKKLine.SettlePrice;
                        }
                        else
                        {
                            item.PreClosePrice = preKKLine.ClosePrice;
                        }

                    }
                    // The predecessor is the candle after its own fill, so a run of zero
                    // pre-closes for non-futures markets each receive the close of the candle just
                    // before.
                    preKKLine = item;
                    list.Add(item);
                }
            }

            //清理资源
            message.Dispose();
            // Disposal comes only after the loop, since the records are read through
            // resultMessage's group while parsing.
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }

        /// <summary>
        /// 获取一支品种的指定时间范围内的k线数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="period">周期</param>
        /// <param name="rightRecoveryMode">复权方式</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="relateType">关联类型</param>
        /// <param name="fillKlineType">K线补位方式</param>
        /// <param name="async">回调</param>
        /// <returns>一组k线数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<KLineInfo> GetKLinesByDateRange(string prodCode, string mic, KLinePeriod period,
            RightRecoveryMode rightRecoveryMode, long startTime, long endTime, RelateType relateType, FillKlineType fillKlineType = FillKlineType.None, Action<IList<KLineInfo>> async = null)
        {
            //创建session
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            // Filled only with candles that fall inside the requested minute range after the
            // client-side filter below.
            List<KLineInfo> list = new List<KLineInfo>();
            //查看时间是否为非法日期
            DateTime inputStartDateTime;
            // Both bounds must parse as yyyyMMddHHmm once right-padded with zeros to 12
            // characters. An 8-digit yyyyMMdd value gains "0000" and means midnight of that day, a
            // 10-digit yyyyMMddHH gains "00", and a 12-digit value is used unchanged.
            DateTime searchEndDateTime;
            string[] timeFormats = new string[] { "yyyyMMddHHmm" };
            string inputStartTimeStr = startTime.ToString().PadRight(12, '0');
            if (!DateTime.TryParseExact(inputStartTimeStr, timeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out inputStartDateTime))
            {
                // A start value that does not form a valid date and time after padding stops the
                // call before any request is built.
                throw new Exception("传入参数的开始时间不是一个合法的7118数据");
            }
            string searchEndTimeStr = endTime.ToString().PadRight(12, '0');
            if (!DateTime.TryParseExact(searchEndTimeStr, timeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out searchEndDateTime))
            {
                throw new Exception("传入参数的截止时间不是一个合法的7118数据");
            }

            // Only the day part of each bound is sent to the server, so the server returns whole
            // days and any minute-level trimming happens while parsing.
            int startDate = int.Parse(inputStartDateTime.ToString("yyyyMMdd"));
            int endDate = int.Parse(searchEndDateTime.ToString("yyyyMMdd"));
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_FUNC_K_LINE_DATE_RANGE,
                (int)H5MessageUseType.REQUEST);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_QUOTE_PERIOD).SetInt32(Convert.ToUInt32(period), 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_ADJUST_METHOD).SetInt32(Convert.ToUInt32(rightRecoveryMode), 0);
            // The yyyyMMdd integers fit in an unsigned 32-bit item, so Convert.ToUInt32 does not
            // overflow here.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_START_DATE).SetInt32(Convert.ToUInt32(startDate), 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_END_DATE).SetInt32(Convert.ToUInt32(endDate), 0);
            // Same single-byte encoding of the relate type as in GetKLines.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_RELATE_TYPE).SetInt8(Convert.ToByte((int)relateType), 0);
            if (fillKlineType != FillKlineType.None)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_KLINE_FILLED_TYPE_INT8).SetInt8(Convert.ToByte(fillKlineType), 0);
            }

            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }

            //取分组数据
            IGroup group = resultMessage.GetGroup(QUABERIXQuoteGroupDefine.REPORT_DATA_GROUP_V_3);
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(mic, prodCode);
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                }
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);

                int rowCount = group.RecordCount;
                KLineInfo item = null;
                KLineInfo preKKLine = null;
                // A bound larger than 99999999 has more than 8 digits and so carries a time of
                // day. Only such bounds trigger the per-candle filter, and a pure yyyyMMdd bound
                // keeps every candle of the days the server returned.
                bool isStartInputSearch = startTime > 99999999;
                bool isEndInputSearch = endTime > 99999999;
                //把数据转换成类对象
                for (int i = 0; i < rowCount; i++)
                {
                    item = IRecordParseHelper.ParseToCandle(group.GetRecord(i), quoteSnapshot);
                    if (isStartInputSearch)
                    {
                        // Candles earlier than the exact start minute are dropped, for example
                        // those before 09:45 when the start was given with 0945.
                        if (item.DateTime < inputStartDateTime)
                            continue;
                    }
                    if (isEndInputSearch)
                    {
                        // Candles later than the exact end minute are dropped in the same way.
                        // Skipped candles never become the predecessor used for the pre-close
                        // fill.
                        if (item.DateTime > searchEndDateTime)
                        {
                            continue;
                        }
                    }

                    // The fill follows the same rule as GetKLines but runs only over the candles
                    // that survived the time filter.
                    if (preKKLine != null && item.PreClosePrice == 0)
                    {
                        if (MarketCodeConstant.IsFutureData(mic))
                        {
                            item.PreClosePrice = preKKLine.SettlePrice;
                        }
                        else
                        {
                            item.PreClosePrice = preKKLine.ClosePrice;
                        }

                    }
                    preKKLine = item;
                    list.Add(item);
                }

            }

            //清理资源
            message.Dispose();
            // Both messages are released only after every record has been read.
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }

        #endregion

        #region Tick

        /// <summary>
        /// 获取一支品种的指定条数的逐笔数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="endOffset">结束条数（相对于请求的逐笔的结尾，例如：请求以某时间点结尾的逐笔，endOffset则是与该时间点的偏移量），点位从0开始</param>
        /// <param name="count">条数</param>
        /// <param name="direction">方向</param>
        /// <param name="endOffsetCount">请求的条数</param>
        /// <param name="businessType">业务类型</param>
        /// <returns>一组逐笔数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<TickInfo> GetTicks(string prodCode, string mic, int endOffset, int count,
            SearchDirection direction, int endOffsetCount, BusinessType businessType = BusinessType.None)
        {
            //创建session
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            // Ticks end up in this list in reverse of the server's record order.
            List<TickInfo> list = new List<TickInfo>();
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_FUNC_TICK_POSITION_AND_LENGTH,
                (int)H5MessageUseType.REQUEST);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            // The plain (uint) casts here do not throw in the default unchecked context, so a
            // negative argument is sent as its two's-complement bit pattern; for example, -1
            // becomes 4294967295.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_RECENT_K_LINE_POSITION).SetInt32((uint)endOffset, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_TICK_COUNT).SetInt32((uint)count, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_LINE_DIRECTION).SetInt32((uint)direction, 0);
            // For ticks, 0 rather than -1 is the value that leaves the count item out of the
            // request.
            if (endOffsetCount != 0)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_LINE_COUNT_INT).SetInt32((uint)endOffsetCount, 0);
            }
            if (businessType != BusinessType.None)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_BUSINESS_TYPE).SetInt32((uint)businessType, 0);
            }
            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }
            //取分组数据
            IGroup group = resultMessage.GetGroup(106);
            // Without the tick group the list stays empty, but the messages are still disposed
            // below.
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(mic, prodCode);
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                // If neither the cache nor the server supplies a snapshot, the method returns an
                // empty list even when tick records came back.
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                    if (quoteSnapshot == null)
                    {
                        return list;//没有从服务器端拿到快照，也没有从本地拿到
                    }
                }

                //为了让list里头的逐笔是按时间递增，需要倒着取
                for (int i = 0; i < group.RecordCount; i++)
                {
                    // Inserting each parsed tick at the front reverses the server order. Records
                    // r0, r1, r2 become the list [r2, r1, r0], which puts the ticks in ascending
                    // time. The futures flag passed to the parser is chosen by the snapshot's Mic.
                    IRecord record = group.GetRecord(i);
                    list.Insert(0, IRecordParseHelper.ParseToTick(record, quoteSnapshot, MarketCodeConstant.IsFutureData(quoteSnapshot.Mic)));
                }
                //特殊处理，昨结算价格在委托队列里头
                if (MarketCodeConstant.IsCJFX(quoteSnapshot.MarketCode) || (MarketCodeConstant.IsBONDCFES(quoteSnapshot.MarketCode) &&
                    !MarketCodeConstant.IsBondFwdContract(quoteSnapshot.MarketCode) && !MarketCodeConstant.IsBONDCFESIndex(quoteSnapshot.MarketCode)))
                {
                    // For CJFX markets, and for BONDCFES markets that are neither forward
                    // contracts nor indexes, the previous settle comes from the snapshot's
                    // BestPriceDataGroup entry whose BusinessType equals the requested business
                    // type. The constant is kept when there is no such entry or the group is null,
                    // since the null-conditional operator short-circuits the whole chain to null.
                    decimal preSettlePrice = 2147479278m;
                    var preSettlePriceData = quoteSnapshot.BestPriceDataGroup?.ToList()
                        .FirstOrDefault(x => x.BusinessType == (int)businessType);

                    if (preSettlePriceData != null)
                    {
                        // When the entry's BusinessFinalPrice equals that same constant, its
                        // OpenPrice is used instead; otherwise BusinessFinalPrice is used.
                        preSettlePrice = preSettlePriceData.BusinessFinalPrice == 2147479278m ? preSettlePriceData.OpenPrice : preSettlePriceData.BusinessFinalPrice;
                    }

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Every tick gets the same pre-close and a recomputed Change. For example,
                        // price 101.5 against a pre-settle of 100 gives a Change of 1.5.
                        list[i].PreClosePrice = preSettlePrice;
                        list[i].Change = list[i].Price - preSettlePrice;
                    }
                }


            }

            //清理资源
            message.Dispose();
            // Disposal of both messages comes after parsing and the pre-settle pass.
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }

        /// <summary>
        /// 获取一支品种的指定时间范围内的逐笔数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="businessType">业务类型</param>
        /// <returns>一组逐笔数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<TickInfo> GetTicksByRange(string prodCode, string mic, long startTime, long endTime, BusinessType businessType = BusinessType.None)
        {
            //创建session
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            List<TickInfo> list = new List<TickInfo>();
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_FUNC_TICK_DATE_RANGE,
                (int)H5MessageUseType.REQUEST);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            // A bound of 0 leaves that bound out of the request. Non-zero bounds go out as 64-bit
            // values, and Convert.ToUInt64 throws OverflowException for a negative one.
            if (startTime != 0)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_START_DATETIME).SetInt64(Convert.ToUInt64(startTime), 0);
            }
            if (endTime != 0)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_END_DATETIME).SetInt64(Convert.ToUInt64(endTime), 0);
            }
            // BusinessType.None omits the item here too; the same value also selects the
            // BestPriceDataGroup entry below.
            if (businessType != BusinessType.None)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_BUSINESS_TYPE).SetInt32((uint)businessType, 0);
            }
            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }
            //取分组数据
            IGroup group = resultMessage.GetGroup(106);
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(mic, prodCode);
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                // Same fallback as GetTicks: with no snapshot from either source, the result is an
                // empty list.
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                    if (quoteSnapshot == null)
                    {
                        return list;//没有从服务器端拿到快照，也没有从本地拿到
                    }
                }

                //为了让list里头的逐笔是按时间递增，需要倒着取
                for (int i = 0; i < group.RecordCount; i++)
                {
                    // Front insertion again turns the server order into ascending time.
                    IRecord record = group.GetRecord(i);
                    list.Insert(0, IRecordParseHelper.ParseToTick(record, quoteSnapshot, MarketCodeConstant.IsFutureData(quoteSnapshot.Mic)));
                }

                //特殊处理，昨结算价格在委托队列里头
                if (MarketCodeConstant.IsCJFX(quoteSnapshot.MarketCode))
                {
                    // Only CJFX markets get this adjustment here, with the same constant default
                    // and OpenPrice fallback as GetTicks.
                    decimal preSettlePrice = 2147479278m;

                    var preSettlePriceData = quoteSnapshot.BestPriceDataGroup?.ToList()
                        .FirstOrDefault(x => x.BusinessType == (int)businessType);

                    if (preSettlePriceData != null)
                    {
                        preSettlePrice = preSettlePriceData.BusinessFinalPrice == 2147479278m ? preSettlePriceData.OpenPrice : preSettlePriceData.BusinessFinalPrice;
                    }

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Only PreClosePrice is overwritten. Change keeps whatever value
                        // ParseToTick gave it, unlike GetTicks, which recomputes it.
                        list[i].PreClosePrice = preSettlePrice;
                    }
                }


            }

            //清理资源
            message.Dispose();
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }

        /// <summary>
        /// 获取一支品种的指定日期的逐笔数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="endOffset">结束条数（相对于请求的逐笔的结尾，例如：请求以某时间点结尾的逐笔，endOffset则是与该时间点的偏移量），点位从0开始</param>
        /// <param name="date">日期</param>
        /// <param name="endMinute">结束分钟</param>
        /// <param name="endOffsetCount">请求的条数，-1表示不传</param>
        /// <returns>一组逐笔数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<TickInfo> GetTickHistory(string prodCode, string mic, int endOffset, int date,
            int endMinute, int endOffsetCount)
        {
            // This tick lookup is pinned to one day: the date and end minute take the place of the
            // time range.
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            List<TickInfo> list = new List<TickInfo>();
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_FUNC_TICK_DATE_POSITION_AND_LENGTH,
                (int)H5MessageUseType.REQUEST);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            // The date value is written into ID_ITEM_CLOSE_MINUTES and endMinute into
            // ID_ITEM_CLOSE_POINT, matching those item ids as they stand.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_RECENT_K_LINE_POSITION).SetInt32((uint)endOffset, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CLOSE_MINUTES).SetInt32((uint)date, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CLOSE_POINT).SetInt32((uint)endMinute, 0);
            // Here -1 is the value that omits the count item.
            if (endOffsetCount != -1)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_K_LINE_COUNT_INT).SetInt32((uint)endOffsetCount, 0);
            }
            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }
            //取分组数据
            IGroup group = resultMessage.GetGroup(106);
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(mic, prodCode);
                // The snapshot is resolved before market info is refreshed, so the refresh always
                // runs on a non-null snapshot in this method.
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                    if (quoteSnapshot == null)
                    {
                        return list;//没有从服务器端拿到快照，也没有从本地拿到
                    }
                }
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);

                //为了让list里头的逐笔是按时间递增，需要倒着取
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    // Ticks are reversed into ascending time; this method applies no pre-settle
                    // adjustment for any market.
                    list.Insert(0, IRecordParseHelper.ParseToTick(record, quoteSnapshot, MarketCodeConstant.IsFutureData(quoteSnapshot.Mic)));
                }

            }

            //清理资源
            message.Dispose();
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }


        #endregion

        #region Trend

        /// <summary>
        /// 获取一支品种的分时数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="mic">市场</param>
        /// <param name="period">周期</param>
        /// <param name="count">条数</param>
        /// <param name="token">节点令牌，-1表示不传</param>
        /// <param name="pkgSvrId">线程池ID，-1表示不传</param>
        /// <returns>一组分时数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<TrendInfo> GetTrends(string prodCode, string mic, int period, int count, int token = -1, int pkgSvrId = -1)
        {
            //创建session
            ISession session = this.FindSession(mic, SdkQuoteFacade.ID_H5SESSION_QUOTE);
            // Each entry is one minute of the trend, with per-minute volume and turnover derived
            // from the cumulative values the server sends.
            List<TrendInfo> list = new List<TrendInfo>();
            //创建message
            IHsCommMessage message = session.CreateMessage(FunctionallyType.REMOTE_CALL,
                QUABERIXQuoteFuncIDConst.GetFunc.ID_EVENT_TIMESHARKTICK_POSITION,
                (int)H5MessageUseType.REQUEST);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_CODE).SetString(prodCode, 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MARKET_CODE).SetString(mic, 0);
            // The period argument is written into the recent position item, and count into an item
            // named as 16-bit but written with SetInt32.
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_RECENT_K_LINE_POSITION).SetInt32(Convert.ToUInt32(period), 0);
            message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_REC_COUNT_UINT16).SetInt32((uint)count, 0);
            // Both optional items use -1 as the value that leaves them out.
            if (token != -1)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_NODE_TOKEN).SetInt32(Convert.ToUInt32(token), 0);
            }
            if (pkgSvrId != -1)
            {
                message.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_PKG_SVR_ID).SetInt32(Convert.ToUInt32(pkgSvrId), 0);//线程池ID
            }
            //发送请求
            IHsCommMessage resultMessage = null;

            try
            {
                resultMessage = session.SyncCall(message, CommonResource.QuoteQueryTimeOut);
            }
            catch (H5SessionException sessionException)
            {
                string errorPosition = "SdkAdapter.internalGetCandles";
                string errorMsg = string.Format("Failed to call H5Session.SyncCall, error code is {0}, error message is {1}",
                    sessionException.ErrorNo, sessionException.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, errorPosition);
                message.Dispose();
                throw new QuoteAdapterException(sessionException.ErrorNo, sessionException.ErrorInfo, sessionException);
            }
            //取分组数据
            IGroup group = resultMessage.GetGroup(QUABERIXQuoteGroupDefine.ID_GROUP_TIMESHARKTICK);
            // With no trend group the list stays empty, and the messages are disposed as usual.
            if (group != null)
            {
                //数据解析
                QuoteSnapshot quoteSnapshot = CachedData.GetQuoteSnapshot(mic, prodCode);
                // A trend cannot be scaled without a snapshot, so an empty list comes back when
                // neither the cache nor the server supplies one.
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, mic, null, null);
                    if (quoteSnapshot == null)
                    {
                        return list;//没有从服务器端拿到快照，也没有从本地拿到
                    }
                }
                // The flag decides below whether the cumulative volume is divided into lots.
                bool isFuture = MarketCodeConstant.IsFutureOrOptionData(quoteSnapshot.Mic);
                IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);

                // Defaults of 100 shares per lot, a price scale of 1000 and 2 decimal places apply
                // whenever the snapshot has no MarketInfo.
                int sharesPerHand = 100;
                int priceScale = 1000;
                int pricePrecision = 2;
                if (quoteSnapshot.MarketInfo != null)
                {
                    if (quoteSnapshot.SharesPerHand != 0)
                    {
                        // Futures, options and HK markets count volume in single units, so the
                        // divisor becomes 1. Other markets use the snapshot's value, which is only
                        // read when it is non-zero.
                        sharesPerHand = (MarketCodeConstant.IsFutureOrOptionData(quoteSnapshot.Mic) || MarketCodeConstant.IsHKData(quoteSnapshot.Mic)) ? 1 : quoteSnapshot.SharesPerHand;  // 先写两个特例
                    }
                    if (quoteSnapshot.MarketInfo.PriceScale != 0)
                    {
                        // A zero price scale keeps the default of 1000, which prevents dividing by
                        // zero in the scaling below.
                        priceScale = quoteSnapshot.MarketInfo.PriceScale;
                    }
                    // Precision is taken as given, even 0, which makes the format round prices to
                    // whole numbers.
                    pricePrecision = quoteSnapshot.MarketInfo.PricePrecision;
                }

                IRecord record;
                TrendInfo item;
                decimal preTotalAmount = 0m, preTotalBalance = 0m;

                // The previous close comes from the response's top-level settlement item, not from
                // the records. The raw integer is divided by the price scale, formatted with
                // CommonResource.CONVERT_DECIMAL_STYLE plus the precision, and parsed back to
                // round it. For example, 12345 with scale 1000 gives 12.345 before rounding.
                decimal preClosePrice = Convert.ToDecimal((Convert.ToDecimal(resultMessage.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_SETTLEMENT_PRICE_INT).GetInt64(0)) / priceScale)
                                        .ToString(CommonResource.CONVERT_DECIMAL_STYLE + pricePrecision));

                //把数据转换成类对象
                for (int i = 0; i < group.RecordCount; i++)
                {
                    record = group.GetRecord(i);
                    item = new TrendInfo();
                    // Date and minute are read as raw integers and joined into a timestamp below.
                    item.Date = (int)record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_DATE).GetInt32(0);
                    item.Time = (int)record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_MINUTE).GetInt32(0);
                    DateTime dataTime;
                    // The minute is left-padded to 4 digits, so 930 becomes 0930 and the combined
                    // string parses as 09:30 on that date. If parsing fails, DateTime keeps its
                    // default value and the point is still added.
                    if (DateTime.TryParseExact(item.Date.ToString() + item.Time.ToString().PadLeft(4, '0'), new string[] { "yyyyMMddHHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dataTime))
                    {
                        item.DateTime = dataTime;
                    }
                    // The price is scaled and rounded like the previous close. The average price
                    // is scaled but never formatted, so it keeps every decimal the division
                    // produces.
                    item.Price = Convert.ToDecimal((Convert.ToDecimal(record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_LAST_PRICE_INT32).GetInt64(0)) / priceScale).ToString(CommonResource.CONVERT_DECIMAL_STYLE + pricePrecision));
                    item.AvgPrice = Convert.ToDecimal((Convert.ToDecimal(record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_AVG_PRICE_INT).GetInt64(0)) / priceScale).ToString());
                    // Cumulative turnover is used as sent, with no price scaling.
                    item.TotalBalance = Convert.ToDecimal(record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_BALANCE_2).GetInt64(0));
                    item.Position = (long)record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_POSITION).GetInt64(0);
                    item.PreClosePrice = preClosePrice;
                    // The zero check avoids a DivideByZeroException. ChangePct is a fraction, not
                    // a percentage: a price of 10.5 against a pre-close of 10 gives a Change of
                    // 0.5 and a ChangePct of 0.05.
                    if (item.PreClosePrice != 0)
                    {
                        item.Change = item.Price - item.PreClosePrice;
                        item.ChangePct = item.Change / item.PreClosePrice;
                    }
                    // Cumulative volume is kept raw for futures and options and divided by the lot
                    // size otherwise. For example, 25000 shares at 100 per lot become 250.
                    item.TotalAmount = isFuture ? Convert.ToDecimal(record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_AMOUNT).GetInt64(0)) : Convert.ToDecimal(record.GetItem(QUABERIXQuoteBaseInfo.ID_ITEM_AMOUNT).GetInt64(0)) / sharesPerHand;
                    // Per-minute volume and turnover are differences of consecutive cumulative
                    // totals. The first point is measured against 0, so totals of 250 and 400 give
                    // amounts of 250 and 150.
                    item.Amount = item.TotalAmount - preTotalAmount;
                    item.Balance = item.TotalBalance - preTotalBalance;
                    preTotalAmount = item.TotalAmount;
                    preTotalBalance = item.TotalBalance;
                    // PricePricesion stays the same for every point of one response.
                    item.PricePricesion = pricePrecision;
                    item.SharesPerHand = quoteSnapshot?.SharesPerHand ?? 100;
                    // For CCI futures, position and per-minute volume are forced to zero after
                    // they have been computed.
                    if (MarketCodeConstant.IsCCIFutures(quoteSnapshot.Mic))
                    {
                        item.Position = 0;
                        item.Amount = 0;
                    }
                    

                    // Product and market codes are copied from the resolved snapshot onto every
                    // point.
                    if (quoteSnapshot != null)
                    {
                        item.ProdCode = quoteSnapshot.ProdCode;
                        item.MarketCode = quoteSnapshot.MarketCode;
                    }
                    list.Add(item);
                }


            }

            //清理资源
            message.Dispose();
            // Both messages are disposed only after the whole trend has been built from
            // resultMessage.
            resultMessage.Dispose();
            message = null;
            resultMessage = null;

            return list;
        }

        #endregion
    }
}
