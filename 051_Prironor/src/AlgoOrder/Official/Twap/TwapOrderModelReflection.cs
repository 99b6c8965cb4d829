/*
 * Holds the protobuf file descriptor for the TWAP order model and maps its message to the
 * TwapOrderModelProto class. The static constructor builds the descriptor once from its serialized
 * form, and Descriptor returns that cached instance.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.AlgoOrder.Official.Twap {

  /// <summary>Holder for reflection information generated from TwapOrderModel.proto</summary>
  public static class TwapOrderModelReflection {
    #region Descriptor
    /// <summary>
    /// Set only by the static constructor, so any read through Descriptor sees the built
    /// descriptor.
    /// </summary>
    private static pbr::FileDescriptor twapOrderModelProto;
    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return twapOrderModelProto; }
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static TwapOrderModelReflection() {
     // Builds the descriptor from the embedded bytes with no dependency descriptors, and links the
     // message to TwapOrderModelProto and its Parser.
     twapOrderModelProto = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String("CgdraGVsbG8icQoQVHdhcE9yZGVyTW9kZWxQcm90" +
"bxIJVHdhcE9yZGVyIgIYASoKCgRsZWFuKBYqDAoIdHJhbnNpdGlvbikeMg4KD1Jld3JpdGVUb0J5dGVzKj1CEFRNLkNBLkFsZ29PcmRl" +
"ci5Ud2FwQiswqgIoTXQuQWxnb09yZGVyLk9mZmljaWFsLlR3YXAuVHdhcE9yZGVyTW9kZWxiBnByb3RvMw=="),
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.AlgoOrder.Official.Twap.TwapOrderModelProto), global::Prironor.AlgoOrder.Official.Twap.TwapOrderModelProto.Parser, new[]{ "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
