/*
 * Groups a timestamped answer with separate bid and offer lists, where each entry holds only a
 * price and a size.
 */
using System;
using System.Collections.Generic;




namespace QUABERIX.Common.Models
{
    [Serializable]
    public class NEEQInvestorQuote
    {
        public int Timestamp { get; set; }

        public int Times { get; set; }

        public int Second { get; set; }

        /// <summary>
        /// Nothing keeps Levels equal to the lengths of Bids or Offers, and both lists stay null
        /// until assigned.
        /// </summary>
        public int Levels { get; set; }

        public List<NEEQInvestor> Bids { get; set; }

        public List<NEEQInvestor> Offers { get; set; }
    }

    public class NEEQInvestor
    {


        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 订单量
        /// </summary>
        public Int64 Size { get; set; }
    }
}
