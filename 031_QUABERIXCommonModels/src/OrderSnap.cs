/*
 * Order-queue snapshot for one product and market; both constructors leave Orders as an empty
 * list.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 委托队列快照
    /// </summary>
    public class OrderSnap : QuoteCode
    {
        /// <summary>
        /// Passes null for both codes to the base constructor.
        /// </summary>
        public OrderSnap() : this(null, null) { }

        public OrderSnap(string prodCode, string marketCode) : base(prodCode, marketCode)
        {
            Orders = new List<OrderInfo>();
        }

        public List<OrderInfo> Orders { get; set; }
    }
}
