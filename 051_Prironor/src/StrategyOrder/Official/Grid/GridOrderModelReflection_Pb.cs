/*
 * Builds the protobuf file descriptor for the grid order model once per process and exposes it
 * through a static property. The static constructor joins fifteen string-table fragments and
 * decodes the result as Base64 into the serialized descriptor bytes. It then passes those bytes to
 * FileDescriptor.FromGeneratedCode together with the CLR types to bind: the TriggerType enum and
 * the GridOrderModelProto message with its parser and property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {

  public static partial class GridOrderModelReflection {

    /// <summary>
    /// Assigned only in the static constructor, which the runtime completes before any caller can
    /// read Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
    }

    /// <summary>
    /// The runtime runs a static constructor once per type, and thread-safely, so the descriptor is
    /// built a single time however many threads touch this class.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static GridOrderModelReflection() {
      // The fragments must be concatenated in exactly this order, because Base64 is decoded from
      // the joined text; reordering them yields different bytes or a FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            global::StringTable.Decoder.Get(0),
            global::StringTable.Decoder.Get(124),
            global::StringTable.Decoder.Get(248),
            global::StringTable.Decoder.Get(372),
            global::StringTable.Decoder.Get(496),
            global::StringTable.Decoder.Get(620),
            global::StringTable.Decoder.Get(744),
            global::StringTable.Decoder.Get(868),
            global::StringTable.Decoder.Get(992),
            global::StringTable.Decoder.Get(1116),
            global::StringTable.Decoder.Get(1240),
            global::StringTable.Decoder.Get(1364),
            global::StringTable.Decoder.Get(1488),
            global::StringTable.Decoder.Get(1612),
            global::StringTable.Decoder.Get(1736)));
      // The empty array means no imported proto files. The 26 strings name the message's CLR
      // properties in field order, and the three nulls mean no oneofs, nested enums or nested
      // messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Prironor.StrategyOrder.Official.Grid.TriggerType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.StrategyOrder.Official.Grid.GridOrderModelProto), global::Prironor.StrategyOrder.Official.Grid.GridOrderModelProto.Parser, new[]{
              global::StringTable.Decoder.Get(1772),
              global::StringTable.Decoder.Get(1796),
              global::StringTable.Decoder.Get(1820),
              global::StringTable.Decoder.Get(1844),
              global::StringTable.Decoder.Get(1864),
              global::StringTable.Decoder.Get(1890),
              global::StringTable.Decoder.Get(1918),
              global::StringTable.Decoder.Get(1938),
              global::StringTable.Decoder.Get(1960),
              global::StringTable.Decoder.Get(1976),
              global::StringTable.Decoder.Get(1990),
              global::StringTable.Decoder.Get(2020),
              global::StringTable.Decoder.Get(2042),
              global::StringTable.Decoder.Get(2064),
              global::StringTable.Decoder.Get(2084),
              global::StringTable.Decoder.Get(2106),
              global::StringTable.Decoder.Get(2124),
              global::StringTable.Decoder.Get(2146),
              global::StringTable.Decoder.Get(2166),
              global::StringTable.Decoder.Get(2188),
              global::StringTable.Decoder.Get(2210),
              global::StringTable.Decoder.Get(2228),
              global::StringTable.Decoder.Get(2250),
              global::StringTable.Decoder.Get(2268),
              global::StringTable.Decoder.Get(2304),
              global::StringTable.Decoder.Get(2328) }, null, null, null)
          }));
    }
  }
}

#endregion Designer generated code
