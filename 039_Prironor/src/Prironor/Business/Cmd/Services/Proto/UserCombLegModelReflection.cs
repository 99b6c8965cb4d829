#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {
  /// <summary>Holder for reflection information generated from UserCombLegModel.proto</summary>
  public static class UserCombLegModelReflection {

    #region Descriptor
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static UserCombLegModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          StringLookup.StringTable.Get(15038) +
          StringLookup.StringTable.Get(15162) +
          StringLookup.StringTable.Get(15286) +
          StringLookup.StringTable.Get(15410) +
          StringLookup.StringTable.Get(15534) +
          StringLookup.StringTable.Get(15658) +
          StringLookup.StringTable.Get(15782) +
          StringLookup.StringTable.Get(15906) +
          StringLookup.StringTable.Get(16030) +
          StringLookup.StringTable.Get(16154) +
          StringLookup.StringTable.Get(16278) +
          StringLookup.StringTable.Get(16402) +
          StringLookup.StringTable.Get(16526) +
          StringLookup.StringTable.Get(16650) +
          StringLookup.StringTable.Get(16774) +
          StringLookup.StringTable.Get(16898));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto), global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto.Parser, new[]{
              StringLookup.StringTable.Get(14616), StringLookup.StringTable.Get(992), StringLookup.StringTable.Get(1016), StringLookup.StringTable.Get(1040),
              StringLookup.StringTable.Get(1064), StringLookup.StringTable.Get(1084), StringLookup.StringTable.Get(16966), StringLookup.StringTable.Get(1110),
              StringLookup.StringTable.Get(14666), StringLookup.StringTable.Get(1138), StringLookup.StringTable.Get(4942), StringLookup.StringTable.Get(6724),
              StringLookup.StringTable.Get(1158), StringLookup.StringTable.Get(1180), StringLookup.StringTable.Get(16990), StringLookup.StringTable.Get(17010),
              StringLookup.StringTable.Get(17042), StringLookup.StringTable.Get(17072), StringLookup.StringTable.Get(17106), StringLookup.StringTable.Get(17130),
              StringLookup.StringTable.Get(17156), StringLookup.StringTable.Get(17184), StringLookup.StringTable.Get(17222), StringLookup.StringTable.Get(17250),
              StringLookup.StringTable.Get(17280), StringLookup.StringTable.Get(17300), StringLookup.StringTable.Get(17330), StringLookup.StringTable.Get(17364),
              StringLookup.StringTable.Get(4988) }, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion
#pragma warning restore 1591, 0612, 3021
