/*
 * Turns query replies from the CLRHSInsTraderApi interface, from margin and commission rates
 * through market snapshots to historical orders, trades and transfers, into the program's response
 * models and hands them to registered callbacks. Most handlers follow the same path. They look up
 * the callback in delegateContainer by the request ID as a string, build one model, copy the error
 * number and message from pRspInfo and the request ID from callback.param, fill the rest from the
 * payload when it is not null, and invoke the callback with the bIsLast flag. The handlers share
 * class state kept elsewhere: delegateContainer for callbacks, loginUser for the broker ID and
 * productCodeMap for product codes. Margin and commission rows each become two records, one per
 * trade side, and three handlers ignore their replies.
 */
using System;

namespace Prironor.Api.TradeApi.FutuImpl
{
    using Prironor.Api.TradeApi.Extend;
    using Prironor.Common.Extend;
    using Prironor.DataModel;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using CLRHSInsTraderApi;//恒生飞马接口命名空间
    using System.Collections.Concurrent;

    /// <summary>
    /// 飞马接口的事件实现
    /// </summary>
    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        /// <summary>
        /// Answers a margin-rate query. When pRspQryMargin is null, both records are still built
        /// and sent, carrying only the error fields and the request ID.
        /// </summary>
        public void OnRspQryMargin(TALBERIAInsRspQryMarginField pRspQryMargin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The callback is looked up by the request ID as a string, and the lookup also
            // receives bIsLast; a null delegateContainer gives a null callback, and the reply is
            // then dropped with nothing sent.
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);

            if (callback != null)
            {
                RspFutuQryMarginInfo field = new RspFutuQryMarginInfo();
                if (pRspQryMargin != null)
                {
                    field.TradeUnit = pRspQryMargin.AccountID; //资金账户
                    // The interface's exchange ID is mapped to the local exchange code by
                    // Util.ExchangeIdToLocal before it is stored.
                    field.ExchangeType = Util.ExchangeIdToLocal(pRspQryMargin.ExchangeID); //交易所
                    field.FutuCode = pRspQryMargin.InstrumentID; //期货合约
                    // This first record is the buy side, marked '1', and takes the long margin and
                    // long margin ratio below.
                    field.EntrustBs = '1'; //买卖方向
                    field.HedgeType = (char)pRspQryMargin.HedgeType; //投机套保标志
                    field.OpenMargin = pRspQryMargin.LongMargin; //保证金占用
                    field.OpenRatio = pRspQryMargin.LongMarginRatio; //保证金比例
                }
                // pRspInfo may be null in this handler and the ones below, and then the error
                // fields keep their defaults.
                field.ErrorNo = pRspInfo?.ErrorID ?? 0; //请求错误号
                field.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                // callback.param holds the value stored with the callback and is unboxed to Int32,
                // so a boxed value of any other type, such as a long, throws InvalidCastException
                // here instead of reaching the callback.
                field.RequestID = (Int32)callback.param;//请求ID              
                //返回多个请求结果
                (callback.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(field, false);

                // One margin row from the interface carries both the long and the short side, so
                // it is split into two records: '1' with the long margin figures, '2' with the
                // short ones. The callback is therefore invoked twice, and only the second record
                // carries bIsLast, so the final row signals "last" once, after both records.
                var field1 = new RspFutuQryMarginInfo();
                if (pRspQryMargin != null)
                {
                    field1.TradeUnit = pRspQryMargin.AccountID; //资金账户
                    field1.ExchangeType = Util.ExchangeIdToLocal(pRspQryMargin.ExchangeID); //交易所
                    field1.FutuCode = pRspQryMargin.InstrumentID; //期货合约
                    field1.EntrustBs = '2'; //买卖方向
                    field1.HedgeType = (char)pRspQryMargin.HedgeType; //投机套保标志
                    // The short record takes the short margin and ratio, while account, exchange,
                    // instrument and hedge flag repeat what the first record holds.
                    field1.OpenMargin = pRspQryMargin.ShortMargin; //保证金占用
                    field1.OpenRatio = pRspQryMargin.ShortMarginRatio; //保证金比例
                }
                field1.ErrorNo = pRspInfo?.ErrorID ?? 0; //请求错误号
                field1.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                // If the registered delegate is not an Action<RspFutuQryMarginInfo, bool>, the as
                // cast yields null and ?.Invoke sends nothing, for this record and the one above
                // alike.
                field1.RequestID = (Int32)callback.param;//请求ID              
                //返回多个请求结果
                (callback.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(field1, bIsLast);
            }
        }

        /// <summary>
        /// Answers a commission-rate query. Unlike the margin records, these carry no trade-side
        /// marker of their own, so the two records for one row differ only in their fee figures and
        /// in their order: long side first, short side second.
        /// </summary>
        public void OnRspQryCommission(TALBERIAInsRspQryCommissionField pRspQryCommission, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // As in the margin handler, a missing callback or a null container drops the reply
            // without building any record.
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                RspFutuAccountFares field = new RspFutuAccountFares();
                if (pRspQryCommission != null)
                {
                    field.FundAccount = pRspQryCommission.AccountID; //资金帐号
                    field.ExchangeType = Util.ExchangeIdToLocal(pRspQryCommission.ExchangeID); //交易市场类型
                    field.FutuProductType = (char)pRspQryCommission.ProductType; //期货品种类型
                    field.FutuCode = pRspQryCommission.InstrumentID; //标的证券代码
                    // Each of the three fee kinds, opening, closing and closing today's positions,
                    // comes as a ratio and a fixed amount, all taken from the long-side fields in
                    // this record.
                    field.OpenRatio = pRspQryCommission.LongOpenCommissionRatio; //开仓费率
                    field.OpenFare = pRspQryCommission.LongOpenCommission; //开仓手续费
                    field.DropRatio = pRspQryCommission.LongCloseCommissionRatio; //平仓费率
                    field.DropFare = pRspQryCommission.LongCloseCommission; //平仓手续费
                    field.DropTodayRatio = pRspQryCommission.LongCloseTodayCommissionRatio; //平今费率
                    field.DropTodayFare = pRspQryCommission.LongCloseTodayCommission; //平今手续费
                }
                field.ErrorNo = pRspInfo?.ErrorID ?? 0; //请求错误号
                field.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                field.RequestID = (Int32)callback.param;//请求ID              
                //返回多个请求结果
                (callback.callback as Action<RspFutuAccountFares, bool>)?.Invoke(field, false);

                // As with margin, each commission row is split into a long-side record and a
                // short-side record that share account, exchange and instrument. Only the
                // short-side record is passed with the bIsLast flag, so on the final row the
                // receiver gets the last mark once, after both records.
                var field1 = new RspFutuAccountFares();
                if (pRspQryCommission != null)
                {
                    field1.FundAccount = pRspQryCommission.AccountID; //资金帐号
                    field1.ExchangeType = Util.ExchangeIdToLocal(pRspQryCommission.ExchangeID); //交易市场类型
                    field1.FutuProductType = (char)pRspQryCommission.ProductType; //期货品种类型
                    field1.FutuCode = pRspQryCommission.InstrumentID; //标的证券代码
                    field1.OpenRatio = pRspQryCommission.ShortOpenCommissionRatio; //开仓费率
                    field1.OpenFare = pRspQryCommission.ShortOpenCommission; //开仓手续费
                    field1.DropRatio = pRspQryCommission.ShortCloseCommissionRatio; //平仓费率
                    field1.DropFare = pRspQryCommission.ShortCloseCommission; //平仓手续费
                    field1.DropTodayRatio = pRspQryCommission.ShortCloseTodayCommissionRatio; //平今费率
                    field1.DropTodayFare = pRspQryCommission.ShortCloseTodayCommission; //平今手续费
                }
                field1.ErrorNo = pRspInfo?.ErrorID ?? 0; //请求错误号
                field1.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                field1.RequestID = (Int32)callback.param;//请求ID              
                //返回多个请求结果
                (callback.callback as Action<RspFutuAccountFares, bool>)?.Invoke(field1, bIsLast);
            }
        }

        /// <summary>
        /// Answers a depth market snapshot query with one RspQryHQSnapshot per reply, holding the
        /// best bid and ask, five price levels per side, and the day's prices, volume and open
        /// interest.
        /// </summary>
        public void OnRspQryDepthMarketData(TALBERIAInsDepthMarketDataField pRspQryDepthMarketData, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                // A failed snapshot query is logged and reaches the callback as a record that
                // carries only the error number, message and request ID, with the last flag.
                if (pRspInfo != null && pRspInfo.ErrorID != 0)
                {
                    // The log text is the error number followed directly by the message, with no
                    // separator between them.
                    NLogger.LogSysError(pRspInfo.ErrorID + pRspInfo.ErrorMsg, "请求飞马期货实时行情出错:");
                    (callback.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(new RspQryHQSnapshot { ErrorNo = pRspInfo.ErrorID, ErrorInfo = pRspInfo.ErrorMsg, RequestID = (Int32)callback.param }, bIsLast);
                    return;
                }

                // Reached when pRspInfo is null or its ErrorID is 0. Unlike the other handlers,
                // this path sets no error fields or request ID on the record, and a null payload
                // still yields an empty snapshot sent with the last flag.
                RspQryHQSnapshot field = new RspQryHQSnapshot();
                if (pRspQryDepthMarketData != null)
                {
                    // [期货.买盘一档委托数量]  1  0  buyAmount   买盘一档委托数量
                    field.BuyAmount = pRspQryDepthMarketData.BidVolume1;

                    // [期货.买盘一档价格]  1  0  buyPx   买盘一档价格
                    field.BuyPx = pRspQryDepthMarketData.BidPrice1;

                    // [期货.卖盘一档委托数量]  1  0  saleAmount   卖盘一档委托数量
                    field.SaleAmount = pRspQryDepthMarketData.AskVolume1;

                    // [期货.卖盘一档价格]  1  0  salePx   卖盘一档价格
                    field.SalePx = pRspQryDepthMarketData.AskPrice1;

                    // 买盘
                    //买盘一档委托价格
                    {
                        // Each level becomes one FiveRangeHQ appended in order, so BidGrd index 0
                        // is level 1 and index 4 is level 5; all five are added even when a
                        // level's price and volume are zero.
                        FiveRangeHQ bidGrd = new FiveRangeHQ();
                        bidGrd.EntrustPx = pRspQryDepthMarketData.BidPrice1; //买盘一档委托价格
                        bidGrd.EntrustCount = (uint)pRspQryDepthMarketData.BidVolume1; //买盘一档委托量
                        // EntrustCount and TotalEntrustAmount both take the level's own volume
                        // cast to uint, with nothing summed across levels: for volumes 3 and 5 at
                        // levels 1 and 2, the second entry's total is 5.
                        bidGrd.TotalEntrustAmount = (uint)pRspQryDepthMarketData.BidVolume1; //买盘累计委托数量
                        field.BidGrd.Add(bidGrd);
                    }
                    //买盘二档委托价格
                    {
                        FiveRangeHQ bidGrd = new FiveRangeHQ();
                        bidGrd.TotalEntrustAmount = (uint)pRspQryDepthMarketData.BidVolume2; //买盘累计委托数量
                        bidGrd.EntrustCount = (uint)pRspQryDepthMarketData.BidVolume2; //买盘二档委托量
                        bidGrd.EntrustPx = pRspQryDepthMarketData.BidPrice2; //买盘二档委托价格
                        field.BidGrd.Add(bidGrd);
                    }
                    //买盘三档委托价格
                    {
                        FiveRangeHQ bidGrd = new FiveRangeHQ();
                        bidGrd.TotalEntrustAmount = (uint)pRspQryDepthMarketData.BidVolume3; //买盘累计委托数量
                        bidGrd.EntrustCount = (uint)pRspQryDepthMarketData.BidVolume3; //买盘三档委托量
                        bidGrd.EntrustPx = pRspQryDepthMarketData.BidPrice3; //买盘三档委托价格
                        field.BidGrd.Add(bidGrd);
                    }
                    //买盘四档委托价格
                    {
                        FiveRangeHQ bidGrd = new FiveRangeHQ();
                        bidGrd.TotalEntrustAmount = (uint)pRspQryDepthMarketData.BidVolume4; //买盘累计委托数量
                        bidGrd.EntrustCount = (uint)pRspQryDepthMarketData.BidVolume4; //买盘四档委托量
                        bidGrd.EntrustPx = pRspQryDepthMarketData.BidPrice4; //买盘四档委托价格
                        field.BidGrd.Add(bidGrd);
                    }
                    //买盘五档委托价格
                    {
                        FiveRangeHQ bidGrd = new FiveRangeHQ();
                        bidGrd.TotalEntrustAmount = (uint)pRspQryDepthMarketData.BidVolume5; //买盘累计委托数量
                        bidGrd.EntrustCount = (uint)pRspQryDepthMarketData.BidVolume5; //买盘五档委托量
                        bidGrd.EntrustPx = pRspQryDepthMarketData.BidPrice5; //买盘五档委托价格
                        field.BidGrd.Add(bidGrd);
                    }

                    // 卖盘
                    //卖盘一档委托价格
                    {
                        // The ask side is built the same way into OfferGrp, level 1 first, with
                        // the same level volume placed in both the count and the total.
                        FiveRangeHQ offerGrp = new FiveRangeHQ();
                        offerGrp.TotalEntrustAmount = (uint)pRspQryDepthMarketData.AskVolume1; //累计委托数量
                        offerGrp.EntrustCount = (uint)pRspQryDepthMarketData.AskVolume1; //卖盘一档委托量
                        offerGrp.EntrustPx = pRspQryDepthMarketData.AskPrice1;//卖盘一档委托价格
                        field.OfferGrp.Add(offerGrp);
                    }
                    //卖盘二档委托价格
                    {
                        FiveRangeHQ offerGrp = new FiveRangeHQ();
                        offerGrp.TotalEntrustAmount = (uint)pRspQryDepthMarketData.AskVolume2; //卖盘累计委托数量
                        offerGrp.EntrustCount = (uint)pRspQryDepthMarketData.AskVolume2; //卖盘二档委托量
                        offerGrp.EntrustPx = pRspQryDepthMarketData.AskPrice2; //卖盘二档委托价格
                        field.OfferGrp.Add(offerGrp);
                    }
                    //卖盘三档委托价格
                    {
                        FiveRangeHQ offerGrp = new FiveRangeHQ();
                        offerGrp.TotalEntrustAmount = (uint)pRspQryDepthMarketData.AskVolume3; //卖盘累计委托数量
                        offerGrp.EntrustCount = (uint)pRspQryDepthMarketData.AskVolume3; //卖盘三档委托量
                        offerGrp.EntrustPx = pRspQryDepthMarketData.AskPrice3; //卖盘三档委托价格
                        field.OfferGrp.Add(offerGrp);
                    }
                    //卖盘四档委托价格
                    {
                        FiveRangeHQ offerGrp = new FiveRangeHQ();
                        offerGrp.TotalEntrustAmount = (uint)pRspQryDepthMarketData.AskVolume4; //卖盘累计委托数量
                        offerGrp.EntrustCount = (uint)pRspQryDepthMarketData.AskVolume4; //卖盘四档委托量
                        offerGrp.EntrustPx = pRspQryDepthMarketData.AskPrice4; //卖盘四档委托价格
                        field.OfferGrp.Add(offerGrp);
                    }
                    //卖盘五档委托价格
                    {
                        FiveRangeHQ offerGrp = new FiveRangeHQ();
                        offerGrp.TotalEntrustAmount = (uint)pRspQryDepthMarketData.AskVolume5; //卖盘累计委托数量
                        offerGrp.EntrustCount = (uint)pRspQryDepthMarketData.AskVolume5; //卖盘五档委托量
                        offerGrp.EntrustPx = pRspQryDepthMarketData.AskPrice5;//卖盘五档委托价格
                        field.OfferGrp.Add(offerGrp);
                    }

                    // UpdateTime is copied twice: cast to uint as DataTimestamp here, and
                    // unchanged as UpdateTime further down.
                    field.DataTimestamp = (uint)pRspQryDepthMarketData.UpdateTime; //行情时间(按时分秒拼接而成的整型值)
                    field.Code = pRspQryDepthMarketData.InstrumentID; //标的代码
                    // The exchange ID is converted to the local code first, and then two results
                    // are replaced: 'd' becomes 'B' and '0' becomes 'Z'; every other converted
                    // value is kept as it is.
                    field.ExchangeType = Prironor.Common.Extend.Util.ExchangeIdToLocal(pRspQryDepthMarketData.ExchangeID);//交易市场 飞马的交易市场定义存本地的交易市场定义
                    if (field.ExchangeType == "d")
                        field.ExchangeType = "B";//大连商品交易所
                    if (field.ExchangeType == "0")
                        field.ExchangeType = "Z";
                    field.LastPx = pRspQryDepthMarketData.LastPrice; //最新价
                    field.PrevSettlement = pRspQryDepthMarketData.PreSettlementPrice; //昨结算
                    field.PreClosePx = pRspQryDepthMarketData.PreClosePrice; //昨收盘
                    field.OpenPx = pRspQryDepthMarketData.OpenPrice; //今开盘
                    field.HighPx = pRspQryDepthMarketData.HighestPrice; //最高价
                    field.LowPx = pRspQryDepthMarketData.LowestPrice; //最低价
                    field.BusinessAmount = pRspQryDepthMarketData.TradeVolume; //成交量
                    field.BusinessBalance = pRspQryDepthMarketData.TradeBalance; //成交额
                    field.HoldAmount = (long)pRspQryDepthMarketData.OpenInterest; //持仓量
                    field.ClosePx = pRspQryDepthMarketData.ClosePrice; //今收盘
                    field.Settlement = pRspQryDepthMarketData.SettlementPrice; //今结算
                    field.UpPx = pRspQryDepthMarketData.UpperLimitPrice; //涨停板价
                    field.DownPx = pRspQryDepthMarketData.LowerLimitPrice; //跌停板价
                    field.AvgPx = pRspQryDepthMarketData.AveragePrice; //成交均价
                    field.PrevAmount = (long)pRspQryDepthMarketData.PreOpenInterest; //昨持仓量
                    field.PreDelta = pRspQryDepthMarketData.PreDelta; //昨虚实度
                    field.CurrDelta = pRspQryDepthMarketData.CurrDelta; //今虚实度
                    field.UpdateTime = pRspQryDepthMarketData.UpdateTime; //最后修改时间
                    // InstrumentTradeStatus passes through Convert.ToChar and is stored as a
                    // one-character string, while the instrument status handler below keeps the
                    // same kind of code as a char.
                    field.TradeStatus = Convert.ToChar(pRspQryDepthMarketData.InstrumentTradeStatus).ToString(); //合约交易状态
                    field.OpenRestriction = pRspQryDepthMarketData.OpenRestriction;
                }
                //返回多个请求结果
                (callback.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Answers a fund transfer request. The record always carries the error fields and request
        /// ID, and it gets the transfer serial ID only when the payload is present, so a reply with
        /// a null payload arrives with just the error data.
        /// </summary>
        public void OnRspFundTrans(TALBERIAInsRspFundTransField pRspFundTrans, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);

            if (callback != null)
            {
                var filed = new RspFundTransField();
                filed.ErrorNo = pRspInfo?.ErrorID ?? 0;
                filed.ErrorInfo = pRspInfo?.ErrorMsg;
                filed.RequestID = (int)callback.param;

                if (pRspFundTrans != null)
                {
                    filed.FundTransSerialID = pRspFundTrans.FundTransSerialID;
                }
                //返回多个请求结果
                (callback.callback as Action<RspFundTransField, bool>)?.Invoke(filed, bIsLast);
            }
        }

        /// <summary>
        /// No callback is looked up or invoked for exchange query replies, so nothing is passed on
        /// from here.
        /// </summary>
        public void OnRspQryExchange(TALBERIAInsRspQryExchangeField pRspExchange, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //不做处理
        }

        /// <summary>
        /// Answers an instrument status query with one record per reply; the exchange ID is passed
        /// through as it comes, without ExchangeIdToLocal.
        /// </summary>
        public void OnRspQryInstrumentStatus(TALBERIAInsInstrumentStatusField pRspInstrumentStatus, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                var field = new RspFutuExchangeStatusQry();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0;
                field.ErrorInfo = pRspInfo?.ErrorMsg;
                field.RequestID = (int)callback.param;
                if (pRspInstrumentStatus != null)
                {
                    field.FutuExchType = pRspInstrumentStatus.ExchangeID; //交易所代码
                    field.FutuCodeType = pRspInstrumentStatus.ProductID; //品种代码
                    // A product ID found as a key in productCodeMap is replaced by its mapped
                    // code, and a null, blank or unmapped ID is kept unchanged; the blank check
                    // keeps a null key out of ContainsKey.
                    if (!string.IsNullOrWhiteSpace(field.FutuCodeType) && productCodeMap.ContainsKey(field.FutuCodeType))
                    {
                        field.FutuCodeType = productCodeMap[field.FutuCodeType];
                    }
                    field.ExchStatus = (char)pRspInstrumentStatus.InstrumentTradeStatus; //合约交易状态
                    field.EntradeFlag = (char)pRspInstrumentStatus.TradingFlag; //交易标志
                }
                //返回多个请求结果
                (callback.callback as Action<RspFutuExchangeStatusQry, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Answers an exchange time query by rebuilding the exchange clock as a local DateTime on
        /// today's date and then adding the reported time difference.
        /// </summary>
        public void OnRspQryExchangeTime(TALBERIAInsRspQryExchangeTimeField pRspQryExchangeTime, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                var field = new RspFutuExchangeTimeQry();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0;
                field.ErrorInfo = pRspInfo?.ErrorMsg;
                field.RequestID = (int)callback.param;
                if (pRspQryExchangeTime != null)
                {
                    field.FutuExchType = pRspQryExchangeTime.ExchangeID; //交易所代码
                    field.CurrTime = pRspQryExchangeTime.CurrTime; //交易所毫秒时间
                    field.DiffTime = pRspQryExchangeTime.DiffTime; //交易所时间差
                    // CurrTime is read as the decimal digits HHMMSSmmm. For 93015250 this gives ms
                    // 250, s 93015 % 100 = 15, mi 930 % 100 = 30 and h 9, which is 09:30:15.250.
                    int ms = field.CurrTime % 1000;
                    int s = (field.CurrTime / 1000) % 100;
                    int mi = (field.CurrTime / 100000) % 100;
                    int h = field.CurrTime / 10000000;
                    // The date part comes from the local machine's current date, not from the
                    // reply. Parts outside clock ranges, such as an hour of 24 or a second of 60,
                    // make the DateTime constructor throw.
                    var date = DateTime.Now;
                    field.ServerTime = new DateTime(date.Year, date.Month, date.Day, h, mi, s, ms, DateTimeKind.Local);//交易所时间
                    // DiffTime is added as milliseconds, so a DiffTime of -1500 moves 09:30:15.250
                    // back to 09:30:13.750, while ServerTime keeps the unshifted value.
                    field.ExchangeTime = field.ServerTime.AddMilliseconds(field.DiffTime); //加上时间差
                }
                //返回多个请求结果
                (callback.callback as Action<RspFutuExchangeTimeQry, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Replies to this query are ignored as well, with no callback looked up or invoked.
        /// </summary>
        public void OnRspQryOptUnderly(TALBERIAInsRspQryOptUnderlyField pRspQryOptUnderly, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //不做处理
        }

        /// <summary>
        /// Replies to this query are ignored too, so no record is built and no callback runs.
        /// </summary>
        public void OnRspQrySecuDepthMarket(TALBERIAInsRspQrySecuDepthMarketField pRspQrySecuDepthMarket, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //不做处理
        }

        /// <summary>
        /// Answers a combination instrument query. Exchange and instrument IDs are passed through
        /// unconverted, and the two direction codes, margin coefficient, priority and strategy
        /// fields are copied one to one.
        /// </summary>
        public void OnRspQryCombActionInstrument(TALBERIAInsRspQryCombActionInstrumentField pRspQryCombActionInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                RspQryCombActionInstrumentField field = new RspQryCombActionInstrumentField();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0;        //请求错误号
                field.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                field.RequestID = (Int32)callback.param;     //请求ID
                if (pRspQryCombActionInstrument != null)
                {
                    field.ExchangeID = pRspQryCombActionInstrument.ExchangeID; //交易所代码
                    field.InstrumentID = pRspQryCombActionInstrument.InstrumentID; //合约代码
                    field.Direction = (char)pRspQryCombActionInstrument.Direction; //买卖方向
                    field.SecondDirection = (char)pRspQryCombActionInstrument.SecondDirection; //第二合约方向
                    field.CombMarginCoeff = pRspQryCombActionInstrument.CombMarginCoeff; //组合保证金系数
                    field.PriorityLevel = pRspQryCombActionInstrument.PriorityLevel; //优先级
                    field.CombStrategyID = pRspQryCombActionInstrument.CombStrategyID; //组合策略分类

                }
                //返回多个请求结果
                (callback.callback as Action<RspQryCombActionInstrumentField, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Answers a historical order query with one RspHisOrder per reply; the broker ID is taken
        /// from loginUser, not from the reply.
        /// </summary>
        public void OnRspQryHisOrder(TALBERIAInsRspQryHisOrderField pRspQryHisOrder, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                RspHisOrder field = new RspHisOrder();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0;
                field.ErrorInfo = pRspInfo?.ErrorMsg;
                field.RequestID = (Int32)callback.param;

                if (pRspQryHisOrder != null)
                {
                    field.BrokerId = loginUser.BrokerID;
                    field.FundAccount = pRspQryHisOrder.AccountID;                                   //资金帐号
                    field.ConfirmId = pRspQryHisOrder.OrderSysID;                                    //委托合同序号
                    int tmpEntrustNo = 0;
                    // A BrokerOrderID that is null, empty or not an int leaves EntrustNo at 0,
                    // since TryParse sets its out value to 0 whenever parsing fails.
                    int.TryParse(pRspQryHisOrder.BrokerOrderID, out tmpEntrustNo);
                    field.EntrustNo = tmpEntrustNo;                                                  //委托号
                    field.ExchageType = Util.ExchangeIdToLocal(pRspQryHisOrder.ExchangeID);        //交易市场类型
                    field.Code = pRspQryHisOrder.InstrumentID;                                       //期货代码
                    field.EntrustBs = (char)pRspQryHisOrder.Direction;                               //买卖标志
                    field.FuturesDirection = (char)pRspQryHisOrder.OffsetFlag;                       //开平标志
                    // A HedgeType code of '\0' is reported as '-', so an unset flag shows as a
                    // dash, and any other code is cast to char unchanged.
                    field.HedgeType = ((char)pRspQryHisOrder.HedgeType == '\0') ? '-' : (char)pRspQryHisOrder.HedgeType;                       //套保标志                     
                    field.EntrustPrice = pRspQryHisOrder.OrderPrice;                                      //委托价格
                    field.EntrustAmount = (int)pRspQryHisOrder.OrderVolume;             //委托数量
                    field.EntrustStatus = (char)pRspQryHisOrder.OrderStatus;                         //委托状态
                    field.BusinessAmount = (int)pRspQryHisOrder.TradeVolume;            //成交数量
                    field.WithdrawAmount = (int)pRspQryHisOrder.CancelVolume;           //撤单数量
                    // TradingDay and InsertTime go through Convert.ToInt32 directly, with no
                    // fallback like the TryParse used for the order number above.
                    field.InitDate = Convert.ToInt32(pRspQryHisOrder.TradingDay);                    //交易日
                    field.EntrustTime = Convert.ToInt32(pRspQryHisOrder.InsertTime);                 //委托时间
                    field.FexMinVolume = (int)pRspQryHisOrder.MinVolume;                       //期货最小成交量
                    field.SpringPrice = pRspQryHisOrder.SpringPrice;                                      //期货触发价格
                    field.ForcedropReason = (char)pRspQryHisOrder.ForceCloseReason;                  //强平原因
                    field.UnderlyingCode = pRspQryHisOrder.UnderlyingInstrID;                        //标的代码
                    field.WeaveType = pRspQryHisOrder.SwapOrderFlag == '1' ? '6' : '0';//套利委托 0:普通申报 6:套利委托
                    field.CombPositionID = pRspQryHisOrder.CombPositionID;
                }

                //返回多个请求结果
                (callback.callback as Action<RspHisOrder, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Answers a historical trade query in the same way as the order handler, with the broker
        /// ID from loginUser and the same TryParse handling of BrokerOrderID.
        /// </summary>
        public void OnRspQryHisTrade(TALBERIAInsRspQryHisTradeField pRspQryHisTrade, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                RspHisTrade field = new RspHisTrade();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0;
                field.ErrorInfo = pRspInfo?.ErrorMsg;
                field.RequestID = (Int32)callback.param;

                if (pRspQryHisTrade != null)
                {
                    field.BrokerId = loginUser.BrokerID; //经纪号
                    field.FundAccount = pRspQryHisTrade.AccountID; //资金帐号
                    field.BusinessId = pRspQryHisTrade.TradeID; //成交号
                    int tmpEntrustNo = 0;
                    int.TryParse(pRspQryHisTrade.BrokerOrderID, out tmpEntrustNo);
                    field.EntrustNo = tmpEntrustNo; //委托号
                    field.ExchangeType = Util.ExchangeIdToLocal(pRspQryHisTrade.ExchangeID); //交易市场类型
                    field.Code = pRspQryHisTrade.InstrumentID; //期货代码
                    field.EntrustBs = (char)pRspQryHisTrade.Direction; //买卖标志
                    field.FuturesDirection = (char)pRspQryHisTrade.OffsetFlag; //开平标志
                    // Here HedgeType is cast as it comes, so an unset code stays '\0', unlike the
                    // dash mapping in the order handler.
                    field.HedgeType = (char)pRspQryHisTrade.HedgeType; //套保标志
                    field.BusinessAmount = (int)pRspQryHisTrade.TradeVolume; //成交数量
                    field.BusinessPrice = pRspQryHisTrade.TradePrice; //成交价格
                    field.InitDate = Convert.ToInt32(pRspQryHisTrade.TradingDay); //交易日
                    field.BusinessTime = Convert.ToInt32(pRspQryHisTrade.TradeTime); //成交时间
                    field.BusinessFare = pRspQryHisTrade.Commission; //成交费用
                    field.CombPositionID = pRspQryHisTrade.CombPositionID;
                }

                //返回多个请求结果
                (callback.callback as Action<RspHisTrade, bool>)?.Invoke(field, bIsLast);
            }
        }

        /// <summary>
        /// Answers a historical bank-futures transfer query; trading day, source date and transfer
        /// time are copied as they come, without the int conversion the order and trade handlers
        /// apply.
        /// </summary>
        public void OnRspQryHisTransfer(TALBERIAInsRspQryHisTransferField pRspQryHisTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var callback = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callback != null)
            {
                // A null pRspQryHisTransfer still yields a record that carries the error fields
                // and request ID.
                RspHisTransfer field = new RspHisTransfer();
                field.ErrorNo = pRspInfo?.ErrorID ?? 0; //请求错误号
                field.ErrorInfo = pRspInfo?.ErrorMsg; //请求错误提示信息
                field.RequestID = (Int32)callback.param; //请求ID  
                if (pRspQryHisTransfer != null)
                {
                    field.EntrustNo = pRspQryHisTransfer.TransferSerialID; //银期转账流水序号
                    field.BankNo = pRspQryHisTransfer.BankID;   //银行代码
                    field.BankName = pRspQryHisTransfer.BankName;   //银行名称
                    field.OccurBalance = pRspQryHisTransfer.OccurBalance;   //转账金额
                    field.InitDate = pRspQryHisTransfer.TradingDay;   //发生日期
                    field.CurrDate = pRspQryHisTransfer.OrderSourceDate;  //当前日期
                    field.EntrustTime = pRspQryHisTransfer.TransferTime; //当前时间
                    field.BktransStatus = (char)pRspQryHisTransfer.TransferStatus;  //银期转账状态
                    field.SourceFlag = (char)pRspQryHisTransfer.TransferSource;  //出入金来源方式
                    // CurrencyID is cast to char and then stored as a one-character string.
                    field.MoneyType = ((char)pRspQryHisTransfer.CurrencyID).ToString();    //币种代码
                    field.BankErrorInfo = pRspQryHisTransfer.Remarks; //备注
                }
                //返回多个请求结果
                (callback.callback as Action<RspHisTransfer, bool>)?.Invoke(field, bIsLast);
            }
        }

    }
}
