/*
 * Bridges JSON order text and order-status pushes to a BaseTradeHandler. SetTradeHandler must be
 * called first, since submitting, listing open orders and reading the portfolio all go straight to
 * the stored handler. UpdateOrder raises OrderUpdated synchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using QUABERIX.Engine.BackTesting.Common;

namespace QUABERIX.Engine.BackTesting
{
    public class TradeWrapper
    {
        private BaseTradeHandler _tradeHandler;

        public event EventHandler<OrderConvert> OrderUpdated;

        protected virtual void OnOrderUpdated(OrderConvert order)
        {
            OrderUpdated?.Invoke(this, order);
        }

        public void SetTradeHandler(BaseTradeHandler handler)
        {
            _tradeHandler = handler;
        }

        public void SubmitOrder(string order)
        {
            // The text is deserialized as JSON into an Order before the handler sees it.
            Order ord = JsonConvert.DeserializeObject<Order>(order);
            _tradeHandler.SubmitOrder(ord);
        }

        /// <summary>
        /// 获取当前所有未成交订单
        /// </summary>
        /// <returns></returns>
        public List<Order> GetOpenOrders()
        {
            return _tradeHandler.GetOpenOrders();
        }

        public void CancelOrder(string order)
        {
        }

        public Portfolio GetPortfolio()
        {
            Portfolio portfolio = _tradeHandler.GetPortfolio();
            // When the handler returns null, a single STOCK account is returned with no positions,
            // no frozen cash, no transaction cost and 1000000 total cash.
            if(portfolio == null)
            {
                portfolio = new Portfolio();
                portfolio.Accounts.Add(new Account { Positions = new List<StockPosition>().Cast<Position>().ToList(), AccountName = "STOCK", FrozenCash = 0, TotalCash = 1000000, TransactionCost = 0 });
            }
            return portfolio;
        }

        /// <summary>
        /// 算法引擎推送订单状态（成交，部分成交，下单）
        /// </summary>
        /// <param name="order"></param>
        public void UpdateOrder(OrderConvert order)
        {
            this.OnOrderUpdated(order);
        }

    }
}
