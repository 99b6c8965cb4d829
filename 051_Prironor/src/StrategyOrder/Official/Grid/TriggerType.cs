/*
 * Declares a protobuf enum of four trigger kinds, with each OriginalName attribute keeping the
 * proto-side name that Google.Protobuf reflection uses.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {

  #region Enums
  public enum TriggerType {
    /// <summary>
    /// Order is zero, so an unset field of this enum reads as Order.
    /// </summary>
    [pbr::OriginalName("Order")] Order = 0,
    [pbr::OriginalName("Traded")] Traded = 1,
    /// <summary>
    /// 触发基准: 盘口价 / 最新价高低 (循环单)
    /// </summary>
    [pbr::OriginalName("BidAskPrice")] BidAskPrice = 2,
    [pbr::OriginalName("LatestHighAndLowPrice")] LatestHighAndLowPrice = 3,
  }

  #endregion

}

#endregion Designer generated code
