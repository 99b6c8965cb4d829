/*
 * Builds the protobuf file descriptor for the UserCombContractModelProto message once per process
 * and exposes it through a static property. The static constructor joins looked-up text pieces,
 * decodes them from Base64 into serialized descriptor bytes, and passes these to FromGeneratedCode
 * together with the UserCombLegModelReflection descriptor as a dependency. Reading Descriptor runs
 * that constructor first, so callers never see it unset.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  #region Messages
  /// <summary>
  /// 用戶組合合約
  /// </summary>
  public static class UserCombContractModelReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only in the static constructor, which runs before the getter can return.
    /// </summary>
    private static pbr::FileDescriptor rawDescriptor;
    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return rawDescriptor; }
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static UserCombContractModelReflection() {
      // The pieces must stay in this order. Base64 is decoded over the joined string, so
      // reordering or dropping one gives different bytes or a FormatException, and the type
      // initializer then fails.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            StringLookup.StringTable.Get(13224),
            StringLookup.StringTable.Get(13348),
            StringLookup.StringTable.Get(13472),
            StringLookup.StringTable.Get(13596),
            StringLookup.StringTable.Get(13720),
            StringLookup.StringTable.Get(13844),
            StringLookup.StringTable.Get(13968),
            StringLookup.StringTable.Get(14092),
            StringLookup.StringTable.Get(14216),
            StringLookup.StringTable.Get(14340),
            StringLookup.StringTable.Get(14464),
            StringLookup.StringTable.Get(14588)));
      // The dependency array holds the imported leg model descriptor, and reading it first runs
      // that class's initializer. The string array maps message fields, in field order, to
      // generated property names. The trailing nulls declare no oneofs, nested enums or nested
      // types.
      rawDescriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelProto), global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelProto.Parser, new[]{
              StringLookup.StringTable.Get(14616),
              StringLookup.StringTable.Get(14634),
              StringLookup.StringTable.Get(1110),
              StringLookup.StringTable.Get(14654),
              StringLookup.StringTable.Get(14666),
              StringLookup.StringTable.Get(14688),
              StringLookup.StringTable.Get(14712),
              StringLookup.StringTable.Get(14742),
              StringLookup.StringTable.Get(14770),
              StringLookup.StringTable.Get(14796),
              StringLookup.StringTable.Get(14822),
              StringLookup.StringTable.Get(14866),
              StringLookup.StringTable.Get(14906),
              StringLookup.StringTable.Get(14950),
              StringLookup.StringTable.Get(14990),
              StringLookup.StringTable.Get(15018) }, null, null, null)
          }));
    }
    #endregion

  }

  #endregion
  
}
#endregion Designer generated code
