/*
 * Plain data holders for backtesting with no logic beyond one constructor default. OrderInfo
 * describes a single order: its strategy, direction, amount, price, commission and an integer
 * status. PositionInfo describes a holding of one stock code on one date, with its share counts,
 * cost bases, last price, side and contract multiplier.
 */
using Newtonsoft.Json;
using System;

namespace QUABERIX.Engine.BackTesting
{
    public class OrderInfo
    {

        public virtual string StrategyId { get; set; }

        public virtual string OrderId { get; set; }

        public virtual DateTime CreateTime { get; set; }

        public virtual string OrderDirection { get; set; }

        public virtual double OrderAmount { get; set; }

        public virtual double OrderPrice { get; set; }

        public virtual double Commission { get; set; }

        public virtual int OrderStatus { get; set; }

    }


    public class PositionInfo
    {

        public PositionInfo()
        {

            // The multiplier starts at 1, so a position that never sets it counts each unit once;
            // callers may overwrite it.
            ContractMultiplier = 1;

        }

        public virtual DateTime Date { get; set; }

        public virtual string StockCode { get; set; }

        public virtual long EnableAmount { get; set; }

        public virtual long HoldAmount { get; set; }

        public virtual long FrozeAmount { get; set; }

        public virtual double CostBasis { get; set; }

        public virtual double LongCostBasis { get; set; }

        public virtual double ShortCostBasis { get; set; }

        public virtual double LastPrice { get; set; }

        public virtual string Side { get; set; }

        public virtual double ContractMultiplier { get; set; }

    }
}
