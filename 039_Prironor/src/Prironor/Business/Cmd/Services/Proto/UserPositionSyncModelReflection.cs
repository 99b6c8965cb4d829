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
    /// <summary>
    /// Set once in the static constructor and only read after that.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static UserPositionSyncModelReflection() {
      // The serialized schema must match the message type's members. If it is edited by hand,
      // descriptor building fails at type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjxNdC5CdXNpbmVzcy5DbWQvU2VydmljZXMvUHJvdG8vVXNlclBvc2l0aW9u",
            "U3luY01vZGVsLnByb3RvIqsECgxVc2VyUG9zaXRpb24SEgoKTVRTeXN0ZW1J",
            "RBgBIAEoCRISCgpNVEJyb2tlcklEGAIgASgJEhAKCEJyb2tlcklEGAMgASgJ",
            "EhMKC0V4Y2hhbmdlVHlwZRgEIAEoCRISCgpGdW5kQWNjb3VudBgFIAEoCRIO",
            "CgZDb250cmFjdBgGIAEoCRIUCgxwb3NpdGlvbl9udW0YByABKAMSGAoQdG90",
            "YWxfcG9zaXRpb25fbnVtGAggASgDEhUKDWNsb3NhYmxlX251bRgJIAEoAxIS",
            "CgpCdXlfcHJpY2UYCiABKAESFAoMU2VsbF9wcmljZRgLIAEoARIkChx3ZWln",
            "aHRlZF9hdmdfb3Blbl9wb3NpdGlvbhgMIAEoARIYChBEaXJlY3Rpb25mbGFn",
            "EhoKEmxhdGVzdF9tYXJrZXRfcHJpY2UYDiABKAESFwoPb3Blbl9jb3N0X3By",
            "aWNlGA8gASgBEhUKC2ZpbmFsX3Byb2ZpdBgQIAEoARIYCgxmbG9hdF9wcm9m",
            "aXQYESABKAFCAkgBYgZwcm90bzNKuAwKBhIEAAAuAQoICgEMEgMAABIKCAoC",
            "BAASAgEABQoKCgoCBAASAgEBEgoKCgoCBAASAgEDCgoKCgIEABICAQQKCgoK",
            "AgQAEgIBBQoKCgoCBAASAgEICgoKCgIEABICAQoKCgsKAgQAEgIBDAoKCgoC",
            "BAASAgIACgoKCgIEARICAgUKCgoKAgQBEgICBRIKCgoCBAESAgIGCgoKCgIE",
            "ARICAg8KCgoCBAESAgIQCgoKCgIEARICAhEKCgoCBAESAgISCgoKCgIEARIC",
            "AhQKCgoCBAESAgIVCgoKCgIEARICAhYKCgoCBAESAgIXCgoKCgIEARICAhkK",
            "CgoCBAESAgIaCgoKCgIEARICAhsKCgoCBAESAgIcCgoKCgIEARICAh4KCgoC",
            "BAESAgIfCgoKCgIEARICAiAKCgoCBAESAgIhCgoKCgIEARICAiIKCgoCBAES",
            "AgIjCgoLCgIEARICAiUKCgoKAgQBEgICKAoKCgIEARICAisKCgoKAgQBEgIC",
            "LAoKCgIEARICAi0KCgoCBAESAgIuCgoKCgIEARICAi8KCgoCBAESAgIwCgoK",
            "CgIEARICAjEKCggKAQgSAy8ABAoJCgIICxIDLwAECggKAQgSAzAABCoKCQoC",
            "CAESAzAABCkKCAoBCBIDMQAiCgkKAggIEgMxACIKCAoBCBIDMgAsCgkKAggB",
            "EgMyACxiBnByb3RvMw=="));
      // The string array must list this message's property names in descriptor field order;
      // reflection and JSON formatting depend on that order. The empty array means the schema
      // imports no other files.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel), global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel.Parser, new[]{ "MTSystemID", "MTBrokerID", "BrokerID", "ExchangeType", "FundAccount" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
