/*
 * Protobuf enum for the grid trigger type. The OriginalName attributes keep the protobuf names for
 * reflection.
 */
#pragma warning disable 1591, 0612, CS8981, CS8632
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {
#region Messages
/// <summary>网格触发类型</summary>
public enum TriggerType {
  /// <summary>
  /// Order is the zero value, so an unset field reads as Order.
  /// </summary>
  [pbr::OriginalName("Order")] Order = 0,
  [pbr::OriginalName("Traded")] Traded = 1,
}

#endregion
}


#endregion Designer generated code
