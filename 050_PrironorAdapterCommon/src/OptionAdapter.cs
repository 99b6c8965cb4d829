using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Adapter.Common;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Adapter
{
    /// <summary>
    /// 期权策略组件的数据接口实现，每个窗口为当前登录用户创建一个
    /// </summary>
    /// <remarks>
    /// Quotes, subscriptions, orders, withdrawals and the order, trade and hold lists go through the
    /// client's services; Entrust and Withdraw give 0 when the request was sent, -1 when not.
    /// </remarks>
    public class OptionAdapter : IDataApi, IQuoteAdater, ITradeAdapter
    {
        /// <summary>
        /// One subscriber per source and code, so each subscription keeps its own callback.
        /// </summary>
        private readonly Dictionary<string, QuoteSubscriber> subscribers = new Dictionary<string, QuoteSubscriber>();

        public OptionAdapter(UserBase user)
        {
            User = user;
        }

        public UserBase User { get; }

        public List<RspQryHQSnapshot> GetCodes(string exchange)
        {
            return PublicDataService.GetInstance().GetMarket(exchange)?.ToList() ?? new List<RspQryHQSnapshot>();
        }

        public int Subscribe(string source, string code, string exchange, Action<RspQryHQSnapshot> QuotePush)
        {
            RspQryHQSnapshot hq = GetLatestQuote(code, exchange);
            if (hq == null)
            {
                return -1;
            }
            QuoteSubscriber subscriber;
            lock (subscribers)
            {
                if (!subscribers.TryGetValue(source + "|" + code, out subscriber))
                {
                    subscribers[source + "|" + code] = subscriber = new QuoteSubscriber { Subscriber = source };
                }
            }
            subscriber.QuoteReceived = QuotePush;
            ClientService.GetInstance().ReqSubHq(subscriber, hq);
            return 0;
        }

        public int UnSubscribe(string source, string code, string exchange)
        {
            QuoteSubscriber subscriber;
            lock (subscribers)
            {
                if (!subscribers.TryGetValue(source + "|" + code, out subscriber))
                {
                    return -1;
                }
                subscribers.Remove(source + "|" + code);
            }
            ClientService.GetInstance().ReqCancelSubHq(subscriber, code, exchange);
            return 0;
        }

        public RspQryHQSnapshot GetLatestQuote(string code, string exchange = "")
        {
            return PublicDataService.GetInstance().GetLastHQ(code, exchange);
        }

        public int Entrust(ReqEntrustField req, UserBase user)
        {
            return ClientService.GetInstance().Entrust(req, user) ? 0 : -1;
        }

        public int Withdraw(ReqWithdrawField req, UserBase user)
        {
            return ClientService.GetInstance().Withdraw(req, user) ? 0 : -1;
        }

        public List<RspQryOrder> GetOrders(UserBase user)
        {
            return ClientService.GetInstance().GetOrderByUserBase(user);
        }

        public List<RspQryBusiness> GetBusinesses(UserBase user)
        {
            return ClientService.GetInstance().GetBusByUserBase(user);
        }

        public List<RspQryHold> GetHolds(UserBase user)
        {
            return ClientService.GetInstance().GetHoldByUserBase(user);
        }

        public event Action<RspQryBusiness> BusinessReceieved
        {
            add { ClientService.GetInstance().RspFillNofity += value; }
            remove { ClientService.GetInstance().RspFillNofity -= value; }
        }

        public event Action<RspQryOrder> OrderReceieved
        {
            add { ClientService.GetInstance().RspOrderNotify += value; }
            remove { ClientService.GetInstance().RspOrderNotify -= value; }
        }
    }
}
