/*
 * Plain data holders for a backtest portfolio: a Portfolio holds a list of Account objects, each
 * carrying cash figures, a transaction cost and a list of Position entries identified by symbol.
 */
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting.Common
{
    public class Portfolio
    {
        #region Constructors

        public Portfolio()
        {
            // Starts with an empty list, so accounts can be added right after construction without
            // a null check.
            Accounts = new List<Account>();
        }

        #endregion

        #region Properties

        public List<Account> Accounts { get; set; }

        #endregion
    }

    public class Account
    {
        #region Properties

        public List<Position> Positions { get; set; }

        public string AccountName { get; set; }

        public double TotalCash { get; set; }

        public double FrozenCash { get; set; }

        public double TransactionCost { get; set; }

        #endregion
    }

    public class Position
    {
        #region Properties

        public string Symbol { get; set; }

        #endregion
    }
}
