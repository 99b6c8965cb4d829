using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 行情报价(QryHQVM)使用的服务接口: its watchlist is the SelfHqConfig list, and its quotes are
    /// subscribed under one subscriber of its own.
    /// </summary>
    public static class QryHQServiceEx
    {
        /// <summary>
        /// 报价界面的行情订阅者
        /// </summary>
        public static readonly QuoteSubscriber Subscriber = new QuoteSubscriber { Subscriber = "行情报价" };

        /// <summary>
        /// 自选行情加入通知
        /// </summary>
        public static event Action<RspQryHQSnapshot> SelfHQAdded;

        /// <summary>
        /// 自选行情: the saved codes that have a quote, in the saved order.
        /// </summary>
        public static List<RspQryHQSnapshot> GetSelfHQ(this ClientService service, bool withOrderAdd, bool withComb)
        {
            return ConfigManager.GetInstance().SelfHqConfig.SelfHqList
                .Select(i => PublicDataService.GetInstance().GetLastHQ(i.Code, i.ExchangeType))
                .Where(hq => hq != null).ToList();
        }

        /// <summary>
        /// Adds the code to the saved watchlist (once) and tells SelfHQAdded.
        /// </summary>
        public static void AddSelfHQ(this ClientService service, string code, string exchange, bool bLocal)
        {
            SelfHqConfig config = ConfigManager.GetInstance().SelfHqConfig;
            if (!config.SelfHqList.Any(i => i.Code == code && i.ExchangeType == exchange))
            {
                config.SelfHqList.Add(new SelfHqInfo { Code = code, ExchangeType = exchange });
                ConfigManager.GetInstance().Save<SelfHqConfig>();
            }
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (hq != null)
            {
                SelfHQAdded?.Invoke(hq);
            }
        }

        public static void RemoveSelfHQ(this ClientService service, string code, string exchange, bool bLocal)
        {
            SelfHqConfig config = ConfigManager.GetInstance().SelfHqConfig;
            if (config.SelfHqList.RemoveAll(i => i.Code == code && i.ExchangeType == exchange) > 0)
            {
                ConfigManager.GetInstance().Save<SelfHqConfig>();
            }
        }

        /// <summary>
        /// 查询一次行情快照
        /// </summary>
        public static void ReqQuotaQry(this ClientService service, string code, string exchange)
        {
            service.ReqQuoteQry(code, exchange);
        }

        public static void ReqSubHq(this ClientService service, List<RspQryHQSnapshot> codes)
        {
            service.ReqSubHqList(Subscriber, codes.ToList());
        }

        public static void ReqSubHq(this ClientService service, string exchange, string code)
        {
            service.ReqSubHq(Subscriber, code, exchange);
        }

        public static void ReqCancelSubHq(this ClientService service, List<RspQryHQSnapshot> codes)
        {
            foreach (RspQryHQSnapshot code in codes.ToList())
            {
                service.ReqCancelSubHq(Subscriber, code);
            }
        }

        /// <summary>
        /// 某标的某月份的看涨期权
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<RspQryHQSnapshot> GetOneMUpOption(this PublicDataService service, string type, string month, string underlyingCode)
        {
            return service.GetOneMUpOption(FindMonth(service, month, underlyingCode));
        }

        /// <summary>
        /// 某标的某月份的看跌期权
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<RspQryHQSnapshot> GetOneMDownOption(this PublicDataService service, string type, string month, string underlyingCode)
        {
            return service.GetOneMDownOption(FindMonth(service, month, underlyingCode));
        }

        private static OptionMonth FindMonth(PublicDataService service, string month, string underlyingCode)
        {
            return service.GetOptionMonth(underlyingCode).FirstOrDefault(m => m.month == month);
        }
    }
}
