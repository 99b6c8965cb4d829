/*
 * Small task objects let ApiQuoteAdapter run a deferred piece of quote work: the caller fills the
 * public fields, then invokes the single method. Subscription tasks either publish a spot snapshot
 * and raise a subscribe-result event carrying the error number, or check that the market is
 * initialized and forward an H5 subscription. Data tasks fetch K-lines or a bond snapshot from the
 * adapter and hand them to a caller-supplied callback. Every field, Adapter included, must be set
 * before the method runs, or the call fails on a null reference.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Alnonex.Framework.Communication;
using MarketCatalog;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    /// <summary>
    /// 手机版适配器
    /// </summary>
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// 异步增加或移除品种的订阅，结果回报模式
        /// </summary>
        private sealed partial class ProductSubscribeClosure
        {
            internal void ReportProductSubscribe()
            {
                // The error number from publishing is not checked here; it is passed through in
                // the result so the event handler decides what a failure means.
                var errorNo = Adapter.PublishSpotSnapshot(productKey.ProdCode, productKey.MarketCode, subType);
                var info = new SubscribeResultInfo
                            {
                                ProdGroups = new List<SubscribeResultInfo.ProdInfo>
                                    {
                                        new SubscribeResultInfo.ProdInfo
                                            {
                                                ProdCode = productKey.ProdCode,
                                                MarketCode = productKey.MarketCode,
                                                ErrorNo = errorNo
                                            }
                                    },
                                SubscribeType = subType,
                                TargetObj = targetObj
                            };
                // targetObj travels back untouched, so the handler can match this result to
                // whoever asked for the subscription, and the adapter itself is the event sender.
                Adapter.RaiseOnReceiveSubscribeResult(Adapter, info);
            }
        }

        /// <summary>
        /// 取K线数据
        /// </summary>
        private sealed class GetKLineByRangeContext
        {
            public Action<string, string, IList<KLineInfo>> callback;
            public string prodCode;
            public string typeCode;
            public ApiQuoteAdapter Adapter;
            public KLinePeriod period;
            public RightRecoveryMode mode;
            public long startDateTime;
            public long endDateTime;

            /// <summary>
            /// The fetch runs synchronously inside this call and its result goes straight to the
            /// callback, together with prodCode and typeCode so one callback can serve several
            /// requests.
            /// </summary>
            internal void DeliverKLines()
            {
                callback(prodCode, typeCode,
                         Adapter.GetKLineInfosInRange(prodCode, typeCode, period, mode,
                                                      startDateTime, endDateTime, null));
            }
        }

        /// <summary>
        /// 异步增加或移除品种的订阅，结果回报模式
        /// </summary>
        private sealed class CodeSubscribeTask
        {
            public ApiQuoteAdapter Adapter;
            public string prodCode;
            public string marketCode;
            public SubscribeType subType;
            public object targetObj;

            /// <summary>
            /// Same flow as ReportProductSubscribe, but it reads plain prodCode and marketCode
            /// fields instead of a product key; the result always holds exactly one ProdInfo.
            /// </summary>
            internal void ReportMarketSubscribe()
            {
                var errorNo = Adapter.PublishSpotSnapshot(prodCode, marketCode, subType);
                var info = new SubscribeResultInfo
                            {
                                ProdGroups = new List<SubscribeResultInfo.ProdInfo>
                                    {
                                        new SubscribeResultInfo.ProdInfo
                                            {
                                                ProdCode = prodCode,
                                                MarketCode = marketCode,
                                                ErrorNo = errorNo
                                            }
                                    },
                                SubscribeType = subType,
                                TargetObj = targetObj
                            };
                Adapter.RaiseOnReceiveSubscribeResult(Adapter, info);
            }
        }

        /// <summary>
        /// 批量订阅品种
        /// </summary>
        private sealed class BankHQSubscribeTask
        {
            public string marketCode;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
            public BankSubscribeThemeType themeType;

            internal void SubscribeBankTheme()
            {
                // When the market is not yet initialized the request is only logged and dropped:
                // no H5 subscription is sent and no result event is raised.
                if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("批量订阅品种行情: 对象的市场" + marketCode + "尚未初始化成功");
                    return;
                }
                //订阅主推  subscribeType :   SUB_ADD  订阅， SUB_CANCEL 取消订阅    ， SUB_OVER 清除所有的订阅信息
                int subscribeType = MarketRegistry.GetInstrumentId(marketCode);
                // The themeType enum is sent as its underlying int.
                Adapter.SubscribeH5Quote(subType, subscribeType, (int)themeType);
            }
        }

        /// <summary>
        /// 针对一个对象订阅主推数据。 添加某些品种主推
        /// </summary>
        private sealed class BankHQCodeSubscribeTask
        {
            public string marketCode;
            public string prodCode;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
            public BankSubscribeThemeType themeType;

            internal void SubscribeBankThemeDetail()
            {
                // Same readiness gate as the batch task; a single product on an uninitialized
                // market is skipped with a log line naming both codes.
                if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("单对象订阅品种行情: 对象的市场" + marketCode + "尚未初始化成功, " + "品种" + prodCode + "行情未订阅");
                    return;
                }

                int subscribeType = MarketRegistry.GetInstrumentId(marketCode);
                Adapter.SubscribeH5QuoteByCode(subType, prodCode, subscribeType, (int)themeType);
            }
        }

        /// <summary>
        /// 获取境外债券 国际码表 snapshot
        /// </summary>
        private sealed class BondSnapshotClosure
        {
            public Action<string, string, BondGSCJSnapshot> callback;
            public string prodCode;
            public string marketCode;
            public ApiQuoteAdapter Adapter;

            /// <summary>
            /// The callback gets whatever GetBondSnapshot returns, including null, with no error
            /// path of its own.
            /// </summary>
            internal void DeliverBondSnapshot()
            {
                callback(prodCode, marketCode, Adapter.GetBondSnapshot(prodCode, marketCode));
            }
        }
    }
}
