/*
 * Connects a backtesting trade handler to dynamically typed event objects, using Python.Runtime to
 * build Python values. SetTradeHandler must run before either query or entrust call, because both
 * go through the single stored handler. OnAccountQuery reads the handler's portfolio and replaces
 * the event's Data with a nested Python dictionary of accounts and positions. OnSecurityEntrust
 * goes the other way, copying fields from the event's Data into a new Order and passing it to the
 * handler.
 */
using QUABERIX.Engine.BackTesting.Common;
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class TradeWrapper
    {
        /// <summary>
        /// The one handler shared by all methods. It stays null until SetTradeHandler is called, so
        /// the query and entrust methods throw if called earlier.
        /// </summary>
        private BaseTradeHandler tradeHandler;

        /// <summary>
        /// Detaches both event subscriptions from the previous handler before attaching to the new
        /// one, so a replaced handler no longer calls into this wrapper. Passing the same handler
        /// twice leaves exactly one subscription per event rather than two. A null argument is
        /// stored first and then throws at the first subscription line.
        /// </summary>
        public void SetTradeHandler(BaseTradeHandler tradeHandler)
        {
            if (this.tradeHandler != null)
            {
                this.tradeHandler.EntrustResponse -= TradeHandler_EntrustResponse;
                this.tradeHandler.BusinessResponse -= TradeHandler_BusinessResponse;
            }
            this.tradeHandler = tradeHandler;
            this.tradeHandler.EntrustResponse += TradeHandler_EntrustResponse;
            this.tradeHandler.BusinessResponse += TradeHandler_BusinessResponse;
        }

        private void TradeHandler_BusinessResponse(Object o, TradeEventArgs e)
        {
        }

        private void TradeHandler_EntrustResponse(Object o, OrderEventArgs e)
        {
        }

        /// <summary>
        /// The result has one entry per account name, holding TotalCash, FrozenCash,
        /// TransactionCost and a Positions dictionary keyed by symbol. For example, an account "A"
        /// with a stock position "X" of amount 100 yields dict["A"]["Positions"]["X"]["Amount"] ==
        /// 100.0. Every numeric field is exported as a Python float.
        /// </summary>
        public void OnAccountQuery(dynamic @event)
        {
            var portfolio = tradeHandler.GetPortfolio();

            // A fresh dictionary is built on every query, so nothing from an earlier call carries
            // over.
            Python.Runtime.PyDict dict = new Python.Runtime.PyDict();
            foreach (var account in portfolio.Accounts)
            {
                // Assigning a new dictionary replaces any earlier entry, so if two accounts share
                // a name, only the last one survives. The nested writes that follow work because
                // indexing returns a reference to the stored Python object, not a copy.
                dict[account.AccountName] = new Python.Runtime.PyDict();
                dict[account.AccountName]["TotalCash"] = new Python.Runtime.PyFloat(account.TotalCash);
                dict[account.AccountName]["FrozenCash"] = new Python.Runtime.PyFloat(account.FrozenCash);
                dict[account.AccountName]["TransactionCost"] = new Python.Runtime.PyFloat(account.TransactionCost);
                dict[account.AccountName]["Positions"] = new Python.Runtime.PyDict();
                foreach (Position position in account.Positions)
                {
                    // Duplicate symbols within one account overwrite each other the same way. A
                    // position that matches none of the three type checks below keeps this empty
                    // dictionary.
                    dict[account.AccountName]["Positions"][position.Symbol] = new Python.Runtime.PyDict();

                    // The type checks run in order and the first match wins. Each branch exports a
                    // different set of keys, so Python callers must look at which keys are
                    // present.
                    if (position is StockPosition)
                    {
                        StockPosition sp = position as StockPosition;
                        dict[account.AccountName]["Positions"][position.Symbol]["Amount"] = new Python.Runtime.PyFloat(sp.Amount);
                        dict[account.AccountName]["Positions"][position.Symbol]["AvgPrice"] = new Python.Runtime.PyFloat(sp.AvgPrice);
                        dict[account.AccountName]["Positions"][position.Symbol]["TodayAmount"] = new Python.Runtime.PyFloat(sp.TodayAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["FrozenAmount"] = new Python.Runtime.PyFloat(sp.FrozenAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["TransactionCost"] = new Python.Runtime.PyFloat(sp.TransactionCost);
                    }
                    else if (position is FuturePosition)
                    {
                        FuturePosition fp = position as FuturePosition;
                        dict[account.AccountName]["Positions"][position.Symbol]["TodayBuyAmount"] = new Python.Runtime.PyFloat(fp.TodayBuyAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["TodaySellAmount"] = new Python.Runtime.PyFloat(fp.TodaySellAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["OldBuyAmount"] = new Python.Runtime.PyFloat(fp.OldBuyAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["OldSellAmount"] = new Python.Runtime.PyFloat(fp.OldSellAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyTransactionCost"] = new Python.Runtime.PyFloat(fp.BuyTransactionCost);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellTransactionCost"] = new Python.Runtime.PyFloat(fp.sellTransactionCost);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyRealizedPnl"] = new Python.Runtime.PyFloat(fp.BuyRealizedPnl);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellRealizedPnl"] = new Python.Runtime.PyFloat(fp.SellRealizedPnl);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyAvgPrice"] = new Python.Runtime.PyFloat(fp.BuyAvgPrice);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellAvgPrice"] = new Python.Runtime.PyFloat(fp.SellAvgPrice);
                        dict[account.AccountName]["Positions"][position.Symbol]["HoldMargin"] = new Python.Runtime.PyFloat(fp.HoldMargin);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyFrozeAmount"] = new Python.Runtime.PyFloat(fp.BuyFrozeAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellFrozeAmount"] = new Python.Runtime.PyFloat(fp.SellFrozeAmount);
                        // PositionType is converted to a float like every other field, so the
                        // Python side sees it as a number.
                        dict[account.AccountName]["Positions"][position.Symbol]["PositionType"] = new Python.Runtime.PyFloat(fp.PositionType);
                        dict[account.AccountName]["Positions"][position.Symbol]["LastPrice"] = new Python.Runtime.PyFloat(fp.LastPrice);
                    }
                    else if (position is OptionPosition)
                    {
                        OptionPosition op = position as OptionPosition;
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyAmount"] = new Python.Runtime.PyFloat(op.BuyAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellAmount"] = new Python.Runtime.PyFloat(op.SellAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["HoldMargin"] = new Python.Runtime.PyFloat(op.HoldMargin);
                        dict[account.AccountName]["Positions"][position.Symbol]["HoldPremium"] = new Python.Runtime.PyFloat(op.HoldPremium);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyFrozeAmount"] = new Python.Runtime.PyFloat(op.BuyFrozeAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellFrozeAmount"] = new Python.Runtime.PyFloat(op.SellFrozeAmount);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyTransactionCost"] = new Python.Runtime.PyFloat(op.BuyTransactionCost);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellTransactionCost"] = new Python.Runtime.PyFloat(op.SellTransactionCost);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyRealizedPnl"] = new Python.Runtime.PyFloat(op.BuyRealizedPnl);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellRealizedPnl"] = new Python.Runtime.PyFloat(op.SellRealizedPnl);
                        dict[account.AccountName]["Positions"][position.Symbol]["BuyAvgPrice"] = new Python.Runtime.PyFloat(op.BuyAvgPrice);
                        dict[account.AccountName]["Positions"][position.Symbol]["SellAvgPrice"] = new Python.Runtime.PyFloat(op.SellAvgPrice);
                        dict[account.AccountName]["Positions"][position.Symbol]["PositionType"] = new Python.Runtime.PyFloat(op.PositionType);
                        dict[account.AccountName]["Positions"][position.Symbol]["LastPrice"] = new Python.Runtime.PyFloat(op.LastPrice);
                    }
                }
            }
            // The event is dynamic, so this needs a settable Data member at run time. Any earlier
            // contents of Data are replaced.
            @event.Data = dict;
        }

        /// <summary>
        /// Every field is read through dynamic binding, so a missing attribute or a value that
        /// cannot be converted to the Order property's type fails at run time. The failure happens
        /// partway through, before the order is submitted. No values are checked here; whatever
        /// Data holds is passed through as is.
        /// </summary>
        public void OnSecurityEntrust(dynamic @event)
        {
            Order order = new Order();
            order.OrderId = @event.Data.OrderId;
            order.EntrustNo = @event.Data.EntrustNo;
            order.TradingDatetime = @event.Data.TradingDatetime;
            order.Amount = @event.Data.Amount;
            order.Asset = @event.Data.Asset;
            order.EntrustDirection = @event.Data.EntrustDirection;
            order.FuturesDirection = @event.Data.FuturesDirection;
            order.Message = @event.Data.Message;
            order.FilledAmount = @event.Data.FilledAmount;
            order.Status = @event.Data.Status;
            order.FrozenPrice = @event.Data.FrozenPrice;
            order.Type = @event.Data.Type;
            order.AvgPrice = @event.Data.AvgPrice;
            order.TransactionCost = @event.Data.TransactionCost;
            order.HedgeType = @event.Data.HedgeType;
            order.OrderProperty = @event.Data.OrderProperty;

            // The order goes to whichever handler SetTradeHandler last stored.
            tradeHandler.SubmitOrder(order);
        }
    }
}
