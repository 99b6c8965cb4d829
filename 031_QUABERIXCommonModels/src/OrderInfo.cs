/*
 * Plain data holder for one order record: when it happened, price, amount and count, order number,
 * direction, transaction and bond trade kinds, quote, member, investor and trade identifiers, and
 * settlement fields.
 */
using System;

namespace QUABERIX.Common.Models
{
    public class OrderInfo
    {
        public DateTime BusinessTime { get; set; }

        public decimal Price { get; set; }

        public ulong BusinessAmount { get; set; }

        public uint BusinessCount { get; set; }

        public uint OrderNo { get; set; }

        public DealDirection BusinessDirection { get; set; }

        public TranscationKind TransKind { get; set; }

        public BondTradeType BondTradeType { get; set; }

        public string QuoteId { get; set; }

        public string MemberId { get; set; }

        public string InvestorType { get; set; }

        public string InvestorId { get; set; }

        public string InvestorName { get; set; }

        public string TradeCode { get; set; }

        public int SettlePeriod { get; set; }

        public int SettleType { get; set; }

        /// <summary>
        /// Sets nothing, so the string properties start null and the enum properties start at their
        /// zero value.
        /// </summary>
        public OrderInfo()
        {

        }
    }
}
