/*
 * Builds the protobuf file descriptor for one message type, UserBatchOrderModelproto. The static
 * constructor joins eight strings from StringLookup.StringTable.KHaOy7hMPs, decodes the result as
 * Base64 and passes it to FileDescriptor.FromGeneratedCode with no dependency files. First use of
 * Descriptor runs that constructor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public static class BatchOrderModelReflection {

  #region Descriptor
  /// <summary>
  /// Set once by the static constructor, so Descriptor never sees it unassigned.
  /// </summary>
  private static pbr::FileDescriptor descriptor;
  public static pbr::FileDescriptor Descriptor {
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
  }
  /// <summary>
  /// Only the joined string is Base64-decoded, so the eight pieces must stay in this order and none
  /// has to be valid Base64 alone.
  /// </summary>
  [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  static BatchOrderModelReflection() {
    // The fifteen strings name the message's generated properties in field order, and the three
    // trailing nulls mean no oneofs, nested enums or nested types. The outer null means the file
    // declares no top-level enums.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(
      StringLookup.StringTable.KHaOy7hMPs(0) +
      StringLookup.StringTable.KHaOy7hMPs(124) +
      StringLookup.StringTable.KHaOy7hMPs(248) +
      StringLookup.StringTable.KHaOy7hMPs(372) +
      StringLookup.StringTable.KHaOy7hMPs(496) +
      StringLookup.StringTable.KHaOy7hMPs(620) +
      StringLookup.StringTable.KHaOy7hMPs(744) +
      StringLookup.StringTable.KHaOy7hMPs(868)),
      new pbr::FileDescriptor[] { },
      new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
        new pbr::GeneratedClrTypeInfo(typeof(global::UserBatchOrderModelproto), global::UserBatchOrderModelproto.Parser, new string[] {
          StringLookup.StringTable.KHaOy7hMPs(992),
          StringLookup.StringTable.KHaOy7hMPs(1016),
          StringLookup.StringTable.KHaOy7hMPs(1040),
          StringLookup.StringTable.KHaOy7hMPs(1064),
          StringLookup.StringTable.KHaOy7hMPs(1084),
          StringLookup.StringTable.KHaOy7hMPs(1110),
          StringLookup.StringTable.KHaOy7hMPs(1138),
          StringLookup.StringTable.KHaOy7hMPs(1158),
          StringLookup.StringTable.KHaOy7hMPs(1180),
          StringLookup.StringTable.KHaOy7hMPs(1196),
          StringLookup.StringTable.KHaOy7hMPs(1224),
          StringLookup.StringTable.KHaOy7hMPs(1254),
          StringLookup.StringTable.KHaOy7hMPs(1276),
          StringLookup.StringTable.KHaOy7hMPs(1302),
          StringLookup.StringTable.KHaOy7hMPs(1318) }, null, null, null)
      }));
  }
  #endregion
}
#endregion

#pragma warning restore 1591, 0612, 3021
