/*
 * Level-2 quote subscriptions and queries run over an SDK session. Each method finds the session
 * for the product's market with FindSession, builds a request message from SDK function and field
 * ids, and sends it with SyncCall and a timeout argument of 10000. The query methods turn the
 * reply records into model objects. Prices and volumes arrive as integers and are divided by a
 * price scale and a lot size. These come from the cached quote snapshot, or else from GetSnapshot,
 * with defaults of 1000 and 100 when no market information is found. In the query methods,
 * H5SessionException is logged and rethrown as QuoteAdapterException, and both messages are
 * disposed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Alnonex.H5.SDK;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Returns true only when marketCode equals one of eleven strings read from the resource
        /// table. This is plain string equality, so case and whitespace must match exactly. A null
        /// marketCode simply compares unequal to each of them and yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSupportedMarketCode(string marketCode)
        {
            return marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6560)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6572)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6584)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6596)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6608)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6620)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6636)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6652)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6664)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6680)
                || marketCode == ResourceStrings.ResourceTable.lM9FGdXZpU(6692);
        }

        #region L2逐笔成交
        /// <summary>
        /// Subscribes one product to trade pushes. subType is cast to an unsigned integer and
        /// written into field 13, so the SubscribeType value is passed through unchanged. targetObj
        /// is not used. Nothing here wraps exceptions, so an error from FindSession or SyncCall
        /// reaches the caller as thrown, unlike the query methods, which convert
        /// H5SessionException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L2TranscationSubscribe(QuoteCode productKey, Object targetObj, SubscribeType subType = SubscribeType.Append)
        {
            //判断对应行情链接是否存在 
            ISession curSession = FindSession(productKey.MarketCode, FuncStr);

            // The numbers given to CreateMessage and GetItem are SDK function and field ids. In
            // every request in this file, field 48 carries ProdCode and field 167 carries
            // MarketCode.
            IHsCommMessage input = curSession.CreateMessage(3, 4002, 0);
            input.GetItem(13).SetInt32((uint)subType);
            // The product goes into a single record of group 20030. The list queries below read
            // their replies from the same group id.
            IRecord record = input.SetGroup(20030).AddRecord();
            record.GetItem(48).SetString(productKey.ProdCode);
            record.GetItem(167).SetString(productKey.MarketCode);

            // The reply is not inspected. Success means only that SyncCall returned without
            // throwing.
            curSession.SyncCall(input, 10000);

            input.Dispose();
            input = null;
        }

        /// <summary>
        /// Fetches a page of tick-by-tick trades starting at startPos and limited to dataCount.
        /// Some missing data is logged and gives an empty list, never null: no group 20030, a group
        /// with no records, or a first record without nested group 20134. Only a session error
        /// raises an exception, as QuoteAdapterException with the SDK error number and text and the
        /// original as inner exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TranscationInfo> GetL2Transcation(QuoteCode productKey, int startPos, int dataCount)
        {
            // The caller name is read once, so every log line in this call carries the same tag.
            string funcStr = FuncStr;
            List<TranscationInfo> transcationInfos = new List<TranscationInfo>();
            //判断对应行情链接是否存在 
            ISession curSession = FindSession(productKey.MarketCode, FuncStr);

            // Function 3003 is the trade query. GetL2Order uses 3004 with the same request layout.
            IHsCommMessage input = curSession.CreateMessage(3, 3003, 0);
            IRecord record = input.SetGroup(20030).AddRecord();
            record.GetItem(167).SetString(productKey.MarketCode);
            record.GetItem(48).SetString(productKey.ProdCode);
            // No trade date is sent, so the server answers with the current trading day, as in
            // GetL1Transcation; startPos is unaffected.
            record.GetItem(50002).SetInt32(Convert.ToUInt32(startPos));
            // Field 20046 is always sent as 1, next to the start position and the count.
            // Convert.ToUInt32 throws OverflowException for a negative startPos or dataCount. That
            // happens before the request is sent and outside the try block.
            record.GetItem(20046).SetInt32(Convert.ToUInt32(1));
            record.GetItem(20047).SetInt32(Convert.ToUInt32(dataCount));

            // output starts as null so the finally block can tell whether SyncCall returned a
            // message that needs disposing.
            IHsCommMessage output = null;

            try
            {
                output = curSession.SyncCall(input, 10000);
                // Reply layout: group 20030 holds product records, and the trades sit in a nested
                // group under the first of them.
                IGroup groups = output.GetBody().GetGroup(20030);
                if (groups == null || groups.RecordCount == 0)
                {
                    string errorMsg = ConfigRes.NoData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                    return transcationInfos;
                }

                // Only record 0 of group 20030 is read. Any further product records in the reply
                // are ignored.
                IGroup childGroups = groups.GetRecord(0).GetGroup(20134);
                if (childGroups == null)
                {
                    string errorMsg = ConfigRes.NoDetailsData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                    return transcationInfos;
                }
                // Fallback scale and lot size, used when no market information is found. With
                // these, a raw price of 12345 becomes 12.345 and a raw volume of 2500 becomes 25
                // lots.
                int priceScale = 1000;  //价格小数位
                int pecsPerHand = 100;  //100份为一手

                //获取行情
                var snap = CachedData.GetQuoteSnapshot(productKey.MarketCode, productKey.ProdCode);
                // On a cache miss, GetSnapshot is called with product first and market second.
                // This is the reverse of the cache lookup's argument order.
                if (snap == null)
                    snap = GetSnapshot(productKey.ProdCode, productKey.MarketCode);

                snap.UpdateMarketInfo();
                // Missing market information is logged, and the defaults above stay in force. The
                // second log argument here is the chain of method names on the current stack, not
                // funcStr as in the other log calls.
                if (snap == null || snap.MarketInfo == null)
                {
                    string errorMsg = ConfigRes.NoMarketInfoData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, string.Join("", new StackTrace().GetFrames().Select(p => p.GetMethod().Name)));
                }
                else
                {
                    // The snapshot's PriceScale replaces the default without a zero check. A
                    // SharesPerHand of 0 is skipped, so the default lot size of 100 is kept.
                    priceScale = snap.MarketInfo.PriceScale;
                    if (snap.SharesPerHand != 0)
                    {
                        pecsPerHand = snap.SharesPerHand;
                    }
                }

                // One TranscationInfo per nested record, added in the order the reply lists them.
                for (int i = 0; i < childGroups.RecordCount; i++)
                {
                    var transcationInfo = HandleTransationInfo(childGroups.GetRecord(i), priceScale, pecsPerHand);
                    transcationInfos.Add(transcationInfo);
                }
            }
            catch (H5SessionException ex)
            {
                string errorMsg = string.Format(ConfigRes.SdkError, ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                // This runs on every exit, including the early empty-list returns, so both
                // messages are disposed whichever path is taken.
                if (input != null)
                    input.Dispose();
                input = null;

                if (output != null)
                    output.Dispose();
                output = null;
            }
            return transcationInfos;
        }
        #endregion

        /// <summary>
        /// Decodes one trade record. Price is divided by priceScale, for example 12345 / 1000 =
        /// 12.345. Volume is divided by pecsPerHand as a decimal, so fractions survive: 250 shares
        /// with a lot size of 100 gives 2.5 lots. Integer fields cast to enums are not
        /// range-checked, so an undefined code keeps its number inside the enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        QUABERIX.Common.Models.TranscationInfo HandleTransationInfo(IRecord record, int priceScale, int pecsPerHand)
        {
            QUABERIX.Common.Models.TranscationInfo transcationInfo = new QUABERIX.Common.Models.TranscationInfo();

            DateTime postDt = DateTime.MinValue;
            // The time is an integer in HHmmssfff form, padded to nine digits. For example,
            // 93005120 becomes "093005120", which is 09:30:05.120. The format has no date part, so
            // the result falls on the current date. If parsing fails, for instance with more than
            // nine digits or an invalid hour, BusinessTime keeps its default.
            if (DateTime.TryParseExact(record.GetItem(20014).GetInt32().ToString().PadLeft(9, '0'),
                new[] { "HHmmssfff" },
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out postDt))
            {
                transcationInfo.BusinessTime = postDt;
            }

            ///成交价格，注意：传输国债，企业债的成交价格时，需要除以1000；基金/股票/指数需
            ///要除以10000
            transcationInfo.Price = Convert.ToDecimal(record.GetItem(44).GetInt32()) / priceScale;

            ///成交量，单位：份
            transcationInfo.BusinessAmount = Convert.ToDecimal(record.GetItem(387).GetInt64()) / pecsPerHand;

            ///成交数量
            transcationInfo.BusinessCount = record.GetItem(8503).GetInt32();
            //成交序号
            transcationInfo.TradeIndex = record.GetItem(20301).GetInt32();

            ///买方委托价格索引
            transcationInfo.BuyNo = record.GetItem(20302).GetInt32();
            ///卖方委托价格索引
            transcationInfo.SellNo = record.GetItem(20303).GetInt32();
            ///成交方向
            transcationInfo.BusinessDirection = (DealDirection)record.GetItem(109).GetInt32();
            ///成交标志
            transcationInfo.TransFlag = (TranscationFlag)record.GetItem(55103).GetInt32();
            ///成交Id
            transcationInfo.TransIdentifyAM = (TranscationIdentifyAM)record.GetItem(55293).GetInt32();

            // These three fields are copied as plain integers. The order decoder instead stores
            // BondTradeType as an enum.
            transcationInfo.BondTradeType = (int)record.GetItem(55381).GetInt32();
            transcationInfo.SettlePeriod = (int)record.GetItem(55388).GetInt32();
            transcationInfo.SettleType = (int)record.GetItem(55389).GetInt32();

            return transcationInfo;
        }

        //解析
        [MethodImpl(MethodImplOptions.NoInlining)]
        OrderInfo ParseOrder(IRecord record, int priceScale, int pecsPerHand)
        {
            // Decodes one order record for GetL2Order, with the same time and price decoding as
            // HandleTransationInfo. BusinessAmount here uses unsigned integer division, so the
            // remainder is dropped: 250 shares with a lot size of 100 gives 2, where the trade
            // decoder gives 2.5.
            OrderInfo transcationInfo = new OrderInfo();

            IRecord item = record;
            DateTime postDt = DateTime.MinValue;
            if (DateTime.TryParseExact(item.GetItem(20014).GetInt32().ToString().PadLeft(9, '0'),
                new[] { "HHmmssfff" },
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out postDt))
            {
                transcationInfo.BusinessTime = postDt;
            }
            ///成交价格，注意：传输国债，企业债的成交价格时，需要除以1000；基金/股票/指数需
            ///要除以10000
            transcationInfo.Price = Convert.ToDecimal(item.GetItem(44).GetInt32()) / priceScale;
            ///成交量，单位：份
            transcationInfo.BusinessAmount = item.GetItem(387).GetInt64() / (ulong)pecsPerHand;
            ///成交数量
            transcationInfo.BusinessCount = item.GetItem(8503).GetInt32();
            ///委托索引，当前委托服务器订单生成的主键索引
            transcationInfo.OrderNo = item.GetItem(20304).GetInt32();

            ///成交方向
            transcationInfo.BusinessDirection = (DealDirection)item.GetItem(109).GetInt32();

            // TransKind comes from field 20135. That field is read only for orders, not for
            // trades.
            transcationInfo.TransKind = (TranscationKind)item.GetItem(20135).GetInt32();

            transcationInfo.BondTradeType = (BondTradeType)item.GetItem(55381).GetInt32();
            // The quote, member, investor and trade code fields are copied as strings exactly as
            // received, with no trimming or validation.
            transcationInfo.QuoteId = item.GetItem(55382).GetString();
            transcationInfo.MemberId = item.GetItem(55383).GetString();
            transcationInfo.InvestorType = item.GetItem(55384).GetString();
            transcationInfo.InvestorId = item.GetItem(55385).GetString();
            transcationInfo.InvestorName = item.GetItem(55386).GetString();
            transcationInfo.TradeCode = item.GetItem(55387).GetString();
            transcationInfo.SettlePeriod = (int)item.GetItem(55388).GetInt32();
            transcationInfo.SettleType = (int)item.GetItem(55389).GetInt32();

            return transcationInfo;
        }

        #region L2委托队列
        /// <summary>
        /// Same request shape as L2TranscationSubscribe, but with function 4003 for the order
        /// stream. targetObj is unused, and the reply is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L2OrderSubscribe(QuoteCode productKey, Object targetObj, SubscribeType subType = SubscribeType.Append)
        {
            ISession curSession = FindSession(productKey.MarketCode, FuncStr);

            IHsCommMessage input = curSession.CreateMessage(3, 4003, 0);
            input.GetItem(13).SetInt32((uint)subType);
            IRecord record = input.SetGroup(20030).AddRecord();
            record.GetItem(48).SetString(productKey.ProdCode);
            record.GetItem(167).SetString(productKey.MarketCode);

            curSession.SyncCall(input, 10000);

            input.Dispose();
            input = null;
        }

        /// <summary>
        /// Same flow as GetL2Transcation, but with function 3004 and ParseOrder for each record.
        /// Empty-reply cases return an empty list after logging. When market information is
        /// missing, the log call uses funcStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<OrderInfo> GetL2Order(QuoteCode productKey, int startPos, int dataCount)
        {
            string funcStr = FuncStr;
            List<OrderInfo> transcationInfos = new List<OrderInfo>();
            //判断对应行情链接是否存在 
            ISession curSession = FindSession(productKey.MarketCode, FuncStr);

            IHsCommMessage input = curSession.CreateMessage(3, 3004, 0);
            IRecord record = input.SetGroup(20030).AddRecord();
            record.GetItem(167).SetString(productKey.MarketCode);
            record.GetItem(48).SetString(productKey.ProdCode);
            // As in the trade query, a negative startPos or dataCount makes Convert.ToUInt32 throw
            // before anything is sent.
            record.GetItem(50002).SetInt32(Convert.ToUInt32(startPos));
            record.GetItem(20046).SetInt32(Convert.ToUInt32(1));
            record.GetItem(20047).SetInt32(Convert.ToUInt32(dataCount));

            IHsCommMessage output = null;

            try
            {
                output = curSession.SyncCall(input, 10000);
                IGroup groups = output.GetBody().GetGroup(20030);
                if (groups == null || groups.RecordCount == 0)
                {
                    string errorMsg = ConfigRes.NoData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                    return transcationInfos;
                }

                IGroup childGroups = groups.GetRecord(0).GetGroup(20134);
                if (childGroups == null)
                {
                    string errorMsg = ConfigRes.NoDetailsData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                    return transcationInfos;
                }
                int priceScale = 1000;  //价格小数位
                int pecsPerHand = 100;  //100份为一手

                //获取行情
                var snap = CachedData.GetQuoteSnapshot(productKey.MarketCode, productKey.ProdCode);
                if (snap == null)
                    snap = GetSnapshot(productKey.ProdCode, productKey.MarketCode);

                snap.UpdateMarketInfo();
                if (snap == null || snap.MarketInfo == null)
                {
                    string errorMsg = ConfigRes.NoMarketInfoData + productKey.ProdCode + "," + productKey.MarketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                }
                else
                {
                    priceScale = snap.MarketInfo.PriceScale;
                    if (snap.SharesPerHand != 0)
                    {
                        pecsPerHand = snap.SharesPerHand;
                    }
                }

                for (int i = 0; i < childGroups.RecordCount; i++)
                {
                    OrderInfo transcationInfo = ParseOrder(childGroups.GetRecord(i), priceScale, pecsPerHand);
                    transcationInfos.Add(transcationInfo);
                }
            }
            catch (H5SessionException ex)
            {
                string errorMsg = string.Format(ConfigRes.SdkError, ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                if (input != null)
                    input.Dispose();
                input = null;

                if (output != null)
                    output.Dispose();
                output = null;
            }
            return transcationInfos;
        }
        #endregion

        /// <summary>
        /// Fetches price levels from start to end (0 to 50 by default) for both sides of the book.
        /// The range fields sit directly on the message, not in group 20030. There is no
        /// empty-reply check: a missing bid or offer group just leaves that list empty. Each
        /// level's Index is its position in the reply, counted from 0, not from the requested
        /// start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ThousandLevelSnapshot GetThousandLevelSnapshot(string prodCode, string marketCode, int start = 0, int end = 50)
        {
            string funcStr = FuncStr;
            ThousandLevelSnapshot snapshot = new ThousandLevelSnapshot();
            //判断对应行情链接是否存在 
            ISession curSession = FindSession(marketCode, FuncStr);

            IHsCommMessage input = curSession.CreateMessage(3, 3009, 0);
            input.GetItem(48).SetString(prodCode);
            input.GetItem(167).SetString(marketCode);
            input.GetItem(20353).SetInt32(Convert.ToUInt32(start));
            input.GetItem(20354).SetInt32(Convert.ToUInt32(end));

            IHsCommMessage output = null;
            try
            {
                output = curSession.SyncCall(input, 10000);
                //时间
                DateTime dtpos = DateTime.MinValue;
                // The reply time comes from body field 20146 and is decoded in the same HHmmssfff
                // way. On a parse failure, snapshot.Time keeps its default.
                if (DateTime.TryParseExact(output.GetBody().GetItem(20146).GetInt32().ToString().PadLeft(9, '0'),
                    new[] { "HHmmssfff" },
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out dtpos))
                {
                    snapshot.Time = dtpos;
                }
                // The scale is held as a decimal here, so the price divisions below are decimal
                // divisions.
                decimal priceScale = new decimal(1000);//价格小数位
                int pecsPerHand = 100;  //100份为一手
                //动态获得市场信息
                var snap = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (snap == null)
                    snap = GetSnapshot(prodCode, marketCode);

                snap.UpdateMarketInfo();
                if (snap == null || snap.MarketInfo == null)
                {
                    string errorMsg = ConfigRes.NoMarketInfoData + prodCode + "," + marketCode;
                    QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                }
                else
                {
                    priceScale = snap.MarketInfo.PriceScale;
                    // A zero lot size is ignored, so the default stays in place. It is used below as
                    // an unsigned integer divisor.
                    if (snap.SharesPerHand != 0)
                    {
                        pecsPerHand = snap.SharesPerHand;
                    }
                }

                // Group 10068 holds the bid levels and group 10069 the offer levels. Both read
                // price from field 20067 and total volume from field 39.
                IGroup buys = output.GetBody().GetGroup(10068);
                IGroup sells = output.GetBody().GetGroup(10069);

                if (buys != null)
                {
                    for (int i = 0; i < buys.RecordCount; i++)
                    {
                        ThousandLevelBidOfferInfo info = new ThousandLevelBidOfferInfo();
                        IRecord record = buys.GetRecord(i);

                        info.Index = i;
                        // A raw price of 12345 with scale 1000 gives 12.345. The volume uses
                        // unsigned integer division, so 150 shares with a lot of 100 gives 1.
                        info.EntrustPrice = Convert.ToDecimal(record.GetItem(20067).GetInt64()) / priceScale;
                        info.TotalEntrustAmount = record.GetItem(39).GetInt64() / (ulong)pecsPerHand;

                        snapshot.BidInfoGroup.Add(info);
                    }
                }

                if (sells != null)
                {
                    for (int i = 0; i < sells.RecordCount; i++)
                    {
                        ThousandLevelBidOfferInfo info = new ThousandLevelBidOfferInfo();
                        IRecord record = sells.GetRecord(i);

                        info.Index = i;
                        info.EntrustPrice = Convert.ToDecimal(record.GetItem(20067).GetInt64()) / priceScale;
                        info.TotalEntrustAmount = record.GetItem(39).GetInt64() / (ulong)pecsPerHand;

                        snapshot.OfferInfoGroup.Add(info);
                    }
                }
            }
            catch (H5SessionException ex)
            {
                string errorMsg = string.Format(ConfigRes.SdkError, ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                if (input != null)
                    input.Dispose();
                input = null;

                if (output != null)
                    output.Dispose();
                output = null;
            }
            return snapshot;
        }

        /// <summary>
        /// Returns the orders queued at one price level on one side. Market information is resolved
        /// before the request is built, because the decimal price has to be sent as a scaled
        /// integer. The reply's price, total volume and direction fill the result, and each record
        /// of group 73 adds one order amount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ThousandLevelEntrustDetailInfo GetThousandLevelEntrustDetail(string prodCode, string marketCode, decimal entrustPrice, EntrustDirection direction)
        {
            string funcStr = FuncStr;
            ThousandLevelEntrustDetailInfo entrustInfo = new ThousandLevelEntrustDetailInfo();
            //判断对应行情链接是否存在 
            ISession curSession = FindSession(marketCode, FuncStr);

            // These defaults stay in force only when no market information is found. As in the
            // list queries, a zero SharesPerHand leaves the default lot size in place.
            decimal priceScale = new decimal(1000);//价格小数位
            decimal pecsPerHand = new decimal(100);  //100份为一手

            //动态获得市场信息
            var snap = CachedData.GetQuoteSnapshot(marketCode, prodCode);
            if (snap == null)
                snap = GetSnapshot(prodCode, marketCode);

            snap.UpdateMarketInfo();
            if (snap == null || snap.MarketInfo == null)
            {
                string errorMsg = ConfigRes.NoMarketInfoData + prodCode + "," + marketCode;
                QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
            }
            else
            {
                priceScale = snap.MarketInfo.PriceScale;
                if (snap.SharesPerHand != 0)
                    pecsPerHand = snap.SharesPerHand;
            }

            IHsCommMessage input = curSession.CreateMessage(3, 3010, 0);
            input.GetItem(48).SetString(prodCode);
            input.GetItem(167).SetString(marketCode);
            // The price is scaled back to the server's integer form: 12.345 × 1000 = 12345.
            // Convert.ToUInt64 rounds any leftover fraction to the nearest integer, with ties
            // going to even. It throws OverflowException for a negative product, and that happens
            // outside the try block.
            input.GetItem(20067).SetInt64(Convert.ToUInt64(entrustPrice * priceScale));
            // Here direction is sent as a single byte through SetInt8. The range query sends it
            // through SetInt32, and this method reads the reply's direction with GetInt32.
            input.GetItem(20356).SetInt8((byte)direction);

            IHsCommMessage output = null;
            try
            {
                output = curSession.SyncCall(input, 10000);

                //委托价格
                entrustInfo.EntrustPrice = Convert.ToDecimal(output.GetBody().GetItem(20067).GetInt64()) / priceScale;
                //委托总量
                entrustInfo.TotalEntrustAmount = Convert.ToDecimal(output.GetBody().GetItem(39).GetInt64()) / pecsPerHand;
                //委托方向
                entrustInfo.Direction = (EntrustDirection)output.GetBody().GetItem(20356).GetInt32();

                // Each record of group 73 is one queued order. Its amount is divided as a decimal,
                // so fractions of a lot are kept. If the group is missing, the detail list stays
                // empty.
                IGroup groups = output.GetBody().GetGroup(73);
                if (groups != null)
                {
                    for (int i = 0; i < groups.RecordCount; i++)
                    {
                        EntrustDetailInfo info = new EntrustDetailInfo();

                        IRecord record = groups.GetRecord(i);

                        info.EntrustAmount = Convert.ToDecimal(record.GetItem(38).GetInt64()) / pecsPerHand;
                        entrustInfo.EntrustDetailInfoGroup.Add(info);
                    }
                }
            }
            catch (H5SessionException ex)
            {
                string errorMsg = string.Format(ConfigRes.SdkError, ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, funcStr);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                if (input != null)
                    input.Dispose();
                input = null;

                if (output != null)
                    output.Dispose();
                output = null;
            }
            return entrustInfo;
        }

        /// <summary>
        /// Returns one entry per price level in the index range start to end (0 to 10 by default)
        /// on the given side. Each entry carries its price, total volume and the individual order
        /// amounts from its nested group 73. A reply without group 55111 gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<ThousandLevelEntrustDetailInfo> GetThousandLevelEntrustDetailByRange(string prodCode, string marketCode, EntrustDirection direction, int start = 0, int end = 10)
        {
            string functionStr = FuncStr;
            List<ThousandLevelEntrustDetailInfo> entrustDetailInfos = new List<ThousandLevelEntrustDetailInfo>();

            ISession curSession = FindSession(marketCode, FuncStr);

            // Same defaults and same SharesPerHand zero rule as GetThousandLevelEntrustDetail.
            // They are resolved before the request, though this request carries no price.
            decimal priceScale = new decimal(1000);//价格小数位
            decimal pecsPerHand = new decimal(100);  //100份为一手

            //动态获得市场信息
            var snap = CachedData.GetQuoteSnapshot(marketCode, prodCode);
            if (snap == null)
                snap = GetSnapshot(prodCode, marketCode);

            snap.UpdateMarketInfo();
            if (snap == null || snap.MarketInfo == null)
            {
                string errorMsg = ConfigRes.NoMarketInfoData + prodCode + "," + marketCode;
                QuoteAdapterLogger.Logger.LogError(errorMsg, functionStr);
            }
            else
            {
                priceScale = snap.MarketInfo.PriceScale;
                if (snap.SharesPerHand != 0)
                    pecsPerHand = snap.SharesPerHand;
            }

            IHsCommMessage input = curSession.CreateMessage(3, 3011, 0);
            input.GetItem(48).SetString(prodCode);
            input.GetItem(167).SetString(marketCode);
            input.GetItem(20353).SetInt32(Convert.ToUInt32(start));
            input.GetItem(20354).SetInt32(Convert.ToUInt32(end));
            // Direction is written as an unsigned integer, unlike the single byte used in
            // GetThousandLevelEntrustDetail.
            input.GetItem(20356).SetInt32((uint)direction);

            IHsCommMessage output = null;
            try
            {
                output = curSession.SyncCall(input, 10000);

                // Group 55111 holds one record per price level. Each record has its own nested
                // group 73 of order amounts.
                IGroup entrustInfoGroups = output.GetBody().GetGroup(55111);
                if (entrustInfoGroups != null)
                {
                    for (int i = 0; i < entrustInfoGroups.RecordCount; i++)
                    {
                        ThousandLevelEntrustDetailInfo entrustInfo = new ThousandLevelEntrustDetailInfo();
                        // The entry is added to the list before it is filled. The later
                        // assignments still show up, because the list holds a reference to the
                        // same object.
                        entrustDetailInfos.Add(entrustInfo);

                        var record = entrustInfoGroups.GetRecord(i);
                        //委托价格
                        entrustInfo.EntrustPrice = Convert.ToDecimal(record.GetItem(20067).GetInt64()) / priceScale;
                        //委托总量
                        entrustInfo.TotalEntrustAmount = Convert.ToDecimal(record.GetItem(39).GetInt64()) / pecsPerHand;

                        var ccmpGroup = record.GetGroup(73);
                        // A missing nested group leaves the detail list of this entry empty.
                        for (int j = 0; ccmpGroup != null && j < ccmpGroup.RecordCount; j++)
                        {
                            EntrustDetailInfo info = new EntrustDetailInfo();

                            var detailRecord = ccmpGroup.GetRecord(j);
                            info.EntrustAmount = Convert.ToDecimal(detailRecord.GetItem(38).GetInt64()) / pecsPerHand;
                            entrustInfo.EntrustDetailInfoGroup.Add(info);
                        }
                    }
                }
            }
            catch (H5SessionException ex)
            {
                string errorMsg = string.Format(ConfigRes.SdkError, ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMsg, functionStr);
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            finally
            {
                if (input != null)
                    input.Dispose();
                input = null;

                if (output != null)
                    output.Dispose();
                output = null;
            }
            return entrustDetailInfos;
        }
    }
}
