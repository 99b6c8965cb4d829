using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// 预登录所用的协议
    /// </summary>
    internal enum ProtocolType
    {
        TCP,
        UDP
    }

    /// <summary>
    /// 代码表中行情类别的种类
    /// </summary>
    internal enum MarketType
    {
        /// <summary> 未知 </summary>
        Unknown,
        /// <summary> 交易所（市场） </summary>
        Market,
        /// <summary> 交易所下的品种类别 </summary>
        Product
    }

    /// <summary>
    /// 全部品种的排序字段
    /// </summary>
    internal static class QueryCondition
    {
        public const string ALLPROD = "prod_code";
    }

    /// <summary>
    /// 缓存键的分隔标记
    /// </summary>
    internal static class Consts
    {
        public const string __TAG_QuoteAdapter = "#QuoteAdapter#";
    }

    /// <summary>
    /// 交易相关配置（键盘精灵的期权行权价范围）
    /// </summary>
    internal class TradeConfigProvider
    {
        public static TradeConfigProvider Instance { get; } = new TradeConfigProvider();

        /// <summary>
        /// 期权行权价相对标的最新价的上下浮动比例，配置键 PercentageOfKeyBoardWizard，默认0.1
        /// </summary>
        public decimal GetPercentageOfKeyBoardWizard { get; set; }

        private TradeConfigProvider()
        {
            decimal percentage;
            GetPercentageOfKeyBoardWizard = decimal.TryParse(ConfigurationManager.AppSettings["PercentageOfKeyBoardWizard"], out percentage) ? percentage : 0.1m;
        }
    }

    public partial class SdkQuoteAdapter
    {
        private const string OPTION_CALL_PUT_CALL = "C";
        private const string OPTION_CALL_PUT_PUT = "P";

        /// <summary> 需要二级行情会话的请求（逐笔、委托）查找会话用的功能名 </summary>
        private const string FuncStr = "L2Quote";

        /// <summary> 行情初始化通知的锁 </summary>
        private object dN3tX6Vinc;

        /// <summary>
        /// 本适配器在配置中的编号（初始化时取配置中类名为本类型的适配器）
        /// </summary>
        public string AdapterId { get; set; }

        /// <summary>
        /// 行情类别代码的种类：带板块的为品种类别，已登记的交易所为市场，其余未知
        /// </summary>
        internal static MarketType GetMarketType(string typeCode)
        {
            if (string.IsNullOrEmpty(typeCode))
            {
                return MarketType.Unknown;
            }
            return typeCode.Contains(".") ? MarketType.Product : MarketType.Market;
        }

        /// <summary>
        /// 取出逐笔记录队列中的全部记录，解析成逐笔快照并按功能号分发（3003为二级，其余一级），总是返回false
        /// </summary>
        private bool HandleSnapTimerCallback()
        {
            while (recordQueue.Count > 0)
            {
                IRecord record = recordQueue.Dequeue();
                string productCode = record.GetItem(48).GetString(0);
                string marketCode = record.GetItem(167).GetString(0);
                int priceTick = 1000;
                int sharesPerHand = 100;
                QuoteSnapshot quoteSnapshot = CachedData.GetQuoteSnapshot(marketCode, productCode) ?? GetSnapshot(productCode, marketCode, null, null);
                quoteSnapshot.UpdateMarketInfo();
                if (quoteSnapshot == null || quoteSnapshot.MarketInfo == null)
                {
                    QuoteAdapterLogger.Logger.LogError(string.Format("合约中没有查到市场信息:code={0},mic={1}", productCode, marketCode), string.Join("", from frame in new StackTrace().GetFrames() select frame.GetMethod().Name));
                }
                else
                {
                    priceTick = quoteSnapshot.MarketInfo.PriceScale;
                    if (quoteSnapshot.SharesPerHand != 0)
                    {
                        sharesPerHand = quoteSnapshot.SharesPerHand;
                    }
                }
                var info = new TranscationSnap(productCode, marketCode);
                IGroup group = record.GetGroup(20134);
                for (int i = 0; group != null && i < group.RecordCount; i++)
                {
                    info.Transcations.Add(HandleTransationInfo(group.GetRecord(i), priceTick, sharesPerHand));
                }
                if (IsL2Transcation(record))
                {
                    RaiseOnL2TranscationPublish(this, info);
                }
                else
                {
                    RaiseOnL1TranscationPublish(this, info);
                }
            }
            return false;
        }

        private bool IsL2Transcation(IRecord record)
        {
            return FindSession(record.GetItem(167).GetString(0), FuncStr)?.QuoteLevelTag == (int)ConnectType.Level2;
        }

        /// <summary>
        /// 预登录：以协议连接服务器地址，最多尝试retries次，结果记入服务器的IsAlive
        /// </summary>
        private void PredictLogin(ServerInfo serverInfo, ProtocolType protocol, int retries)
        {
            serverInfo.IsAlive = false;
            for (int i = 0; i < retries && !serverInfo.IsAlive && protocol == ProtocolType.TCP; i++)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(serverInfo.IP, serverInfo.Port);
                        serverInfo.IsAlive = true;
                    }
                }
                catch (SocketException ex)
                {
                    QuoteAdapterLogger.Logger.LogDebug($"[重連{serverInfo.IP}]预登录失败：{ex.Message}");
                }
            }
        }

        /// <summary>
        /// 等待市场所在会话连接并登录，最多等待timeout毫秒；就绪返回true
        /// </summary>
        private bool RestWhileServerLoginInOrConnect(ServerInfo serverInfo, string mic, int timeout)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                ISession session = FindSession(mic, string.Empty);
                if (session != null && session.Connected && session.Logon)
                {
                    return true;
                }
                if (watch.ElapsedMilliseconds >= timeout)
                {
                    return false;
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// 进入市场：载入交易所信息与品种列表，标记市场在用并通知市场已初始化
        /// </summary>
        private void TryEnterMarketAtServer(string mic, ServerInfo serverInfo)
        {
            LoadMarketInfo(mic);
            LoadProductList(new QuoteCode() { MarketCode = mic }, true, true);
            MarketInfo marketInfo = null;
            if (serverInfo.ExchangesDic != null && serverInfo.ExchangesDic.TryGetValue(mic, out marketInfo))
            {
                marketInfo.IsInUse = true;
            }
            RaiseOnMarketInitialized(this, serverInfo, marketInfo ?? serverInfo.Exchanges?.FirstOrDefault(x => x.Mic == mic));
        }

        /// <summary>
        /// 重连时预订阅：重新载入该交易所下已取过品种列表的市场
        /// </summary>
        private void TryPreSubscribeWhileReconnect(string mic, ServerInfo serverInfo)
        {
            SubscribeAllMarkets(mic);
        }

        /// <summary>
        /// 退订该交易所下已订阅的品种
        /// </summary>
        private void UnSubscribeAlreadySubExchangeNewMarket(string mic)
        {
            IList<QuoteCode> codes = CachedData.GetAlreadyExistSubscribe(new MarketInfo { Mic = mic });
            if (codes != null && codes.Count > 0)
            {
                Subscribe(codes, null, SubscribeType.Cancel);
            }
        }

        /// <summary>
        /// 在重连后的会话上重新订阅该交易所下已订阅的品种
        /// </summary>
        private void SubscribeAlreadySubExchangeNewMarket(string mic)
        {
            IList<QuoteCode> codes = CachedData.GetAlreadyExistSubscribe(new MarketInfo { Mic = mic });
            if (codes != null && codes.Count > 0)
            {
                Subscribe(codes, null, SubscribeType.Add);
            }
        }

        /// <summary>
        /// 放弃进入市场：标记市场不在用并通知会话断开
        /// </summary>
        private void CancelEnterMarketAtServe(string mic, ServerInfo serverInfo)
        {
            MarketInfo marketInfo;
            if (serverInfo.ExchangesDic != null && serverInfo.ExchangesDic.TryGetValue(mic, out marketInfo))
            {
                marketInfo.IsInUse = false;
                RaiseOnSessionStatusChanged(this, serverInfo, marketInfo, SessionStatus.Disconnected);
            }
        }
    }
}
