/*
 * Builds the protobuf file descriptor for the UserPositionSyncModel message once, in the static
 * constructor, so Descriptor is ready before any code reads it. The descriptor bytes are decoded
 * from the concatenated base64 text and registered with no dependency files and one generated
 * type. That type's parser and five property names are bound to the descriptor's fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from Prironor.Business.Cmd/Services/Proto/UserPositionSyncModel.proto</summary>
  public static class UserPositionSyncModelReflection {
    #region Descriptor
    /// <summary>File descriptor for Prironor.Business.Cmd/Services/Proto/UserPositionSyncModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static UserPositionSyncModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjpNdC5CdXNpbmVzcy5DbWQvU2VydmljZXMvUHJvdG8vVXNlclBvc2l0aW9u",
            "U3luY01vZGVsLnByb3RvIoEBChVVc2VyUG9zaXRpb25TeW5jTW9kZWwSEgoK",
            "RXhjaGFuZ2VJRBgBIAEoCRIUCgxJbnN0cnVtZW50SUQYAiABKAkSEQoJSGVk",
            "Z2VGbGFnGAMgASgJEhMKC05ldFBvc2l0aW9uGAQgASgFEhYKDlRhcmdldFBv",
            "c2l0aW9uGAUgASgFQgJIAWIGcHJvdG8z"));
      // The property-name array must list the message's fields in the order the descriptor
      // declares them, because reflection pairs each descriptor field with the name at the same
      // position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel), global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel.Parser, new[]{ "ExchangeID", "InstrumentID", "HedgeFlag", "NetPosition", "TargetPosition" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
