/*
 * Builds a snapshot of the trade handler's portfolio as nested Python dictionaries, for code
 * running in the embedded Python runtime. OnAccountQuery holds the Python GIL for the whole build
 * and reads the portfolio once. It writes one entry per account, keyed by account name, holding
 * cash figures and a positions dict keyed by symbol. Each position's fields depend on whether it
 * is a stock, future or option position. The result wraps these entries together with the runner's
 * task id.
 */
using QUABERIX.Engine.BackTesting.Common;
using Newtonsoft.Json;
using Python.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public partial class IQEContext : IDisposable
    {
        /// <summary>
        /// Stops the JIT from inlining this method, so it always runs as its own stack frame. The
        /// message argument is not read; the reply depends only on the current portfolio and task
        /// id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PyObject OnAccountQuery(PyObject message)
        {
            // Every PyDict, PyFloat and PyString below is a Python object, so the GIL must be held
            // while they are created and assigned. It stays held until the returned dict is built.
            using (Py.GIL())
            {
                // The portfolio is read once, so all accounts in the reply come from this one
                // call.
                var portfolio = _TradeHandler.GetPortfolio();

                var portfolioObj = new PyDict();
                // Maps each account name to its summary dict. If there are no accounts, this dict
                // stays empty and childTradeSrvs becomes {}.
                var pytotalPosition = new PyDict();

                foreach (var account in portfolio.Accounts)
                {
                    // Entries are keyed by AccountName, so a later account with the same name
                    // replaces the earlier one. Indexing pytotalPosition[...] returns the same
                    // Python dict, so the nested assignments below change it in place.
                    pytotalPosition[account.AccountName] = new PyDict();
                    pytotalPosition[account.AccountName]["total_cash"] = new PyFloat(account.TotalCash);
                    pytotalPosition[account.AccountName]["frozen_cash"] = new PyFloat(account.FrozenCash);
                    pytotalPosition[account.AccountName]["transaction_cost"] = new PyFloat(account.TransactionCost);
                    // For example, account "A" holding 100 shares of "X" ends up as {"A":
                    // {"total_cash": ..., "frozen_cash": ..., "transaction_cost": ...,
                    // "positions": {"X": {"amount": 100.0, ...}}}}.
                    pytotalPosition[account.AccountName]["positions"] = new PyDict();
                    foreach (var position in account.Positions)
                    {
                        // The symbol's dict is created before the type checks. A position that is
                        // not a stock, future or option still appears, but as an empty dict. A
                        // repeated symbol in the same account replaces the earlier entry.
                        pytotalPosition[account.AccountName]["positions"][position.Symbol] = new PyDict();
                        // The checks run in order and only the first matching type is written, so
                        // each position gets one field set.
                        if (position is StockPosition)
                        {
                            var stockPos = position as StockPosition;
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["amount"] = new PyFloat(stockPos.Amount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["avg_price"] = new PyFloat(stockPos.AvgPrice);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["today_amount"] = new PyFloat(stockPos.TodayAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["frozen_amount"] = new PyFloat(stockPos.FrozenAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["transaction_cost"] = new PyFloat(stockPos.TransactionCost);
                        }
                        else if (position is FuturePosition)
                        {
                            // Futures report the buy and sell sides separately, along with today's
                            // and older amounts, margin and the last price.
                            var StockPos = position as FuturePosition;
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["today_buy_amount"] = new PyFloat(StockPos.TodayBuyAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["today_sell_amount"] = new PyFloat(StockPos.TodaySellAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["old_buy_amount"] = new PyFloat(StockPos.OldBuyAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["old_sell_amount"] = new PyFloat(StockPos.OldSellAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_transaction_cost"] = new PyFloat(StockPos.BuyTransactionCost);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_transaction_cost"] = new PyFloat(StockPos.sellTransactionCost);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_realized_pnl"] = new PyFloat(StockPos.BuyRealizedPnl);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_realized_pnl"] = new PyFloat(StockPos.SellRealizedPnl);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_avg_price"] = new PyFloat(StockPos.BuyAvgPrice);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_avg_price"] = new PyFloat(StockPos.SellAvgPrice);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["hold_margin"] = new PyFloat(StockPos.HoldMargin);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_froze_amount"] = new PyFloat(StockPos.BuyFrozeAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_froze_amount"] = new PyFloat(StockPos.SellFrozeAmount);
                            // position_type is written as a Python string here. The other fields
                            // in this branch are floats.
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["position_type"] = new PyString(StockPos.PositionType);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["last_price"] = new PyFloat(StockPos.LastPrice);
                        }
                        else if (position is OptionPosition)
                        {
                            // Options report buy and sell amounts, held margin and premium, and
                            // per-side cost, P&L and average price.
                            var StockPos = position as OptionPosition;
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_Amount"] = new PyFloat(StockPos.BuyAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_Amount"] = new PyFloat(StockPos.SellAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["hold_margin"] = new PyFloat(StockPos.HoldMargin);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["hold_premium"] = new PyFloat(StockPos.HoldPremium);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_froze_amount"] = new PyFloat(StockPos.BuyFrozeAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_froze_amount"] = new PyFloat(StockPos.SellFrozeAmount);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_transaction_cost"] = new PyFloat(StockPos.BuyTransactionCost);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_transaction_cost"] = new PyFloat(StockPos.SellTransactionCost);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_realized_pnl"] = new PyFloat(StockPos.BuyRealizedPnl);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_realized_pnl"] = new PyFloat(StockPos.SellRealizedPnl);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["buy_avg_price"] = new PyFloat(StockPos.BuyAvgPrice);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["sell_avg_price"] = new PyFloat(StockPos.SellAvgPrice);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["position_type"] = new PyFloat(StockPos.PositionType);
                            pytotalPosition[account.AccountName]["positions"][position.Symbol]["last_price"] = new PyFloat(StockPos.LastPrice);
                        }
                    }
                }
                // TaskId comes from _IQETradeRunner, not from the portfolio. This lets the caller
                // match the snapshot to the running task.
                portfolioObj["TaskId"] = new PyString(_IQETradeRunner.TaskId);
                // The per-account dict is stored under childTradeSrvs, so Python code reads
                // accounts as result["childTradeSrvs"][name].
                portfolioObj["childTradeSrvs"] = pytotalPosition;
                return portfolioObj;
            }
        }
    }
}
