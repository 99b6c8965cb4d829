/*
 * Builds the protobuf file descriptor once, when the class is first used, and exposes it through a
 * static property. The static constructor decodes an embedded base64 string into descriptor bytes.
 * It then passes them to FileDescriptor.FromGeneratedCode with no dependencies and a type map that
 * ties UfxOrderModel, its parser and its property names to the message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {
/// <summary>Holder for reflection information generated from HsUfx.proto</summary>
public static class HsUfxReflection {

  #region Descriptor
  /// <summary>
  /// The runtime runs the static constructor before this getter's first access, so callers never
  /// see it unset.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;
  static HsUfxReflection() {
    // Malformed base64 here would throw during type initialization, which makes the class
    // unusable.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg1Ic1VmeC5wcm90bxIFcHJvdG8aEVNoYXJlZE1vZGVsLnByb3RvIrsBCg5V",
          "Znhfb3JkZXJNb2RlbBIOCgZpZXRtczMBIAMoDRIVCgthY2NvdW50VHlwZTQC",
          "IAMoBRIXCg9tYXhCb251c0luVWZ4OiADKAMSFAoKYm9udXNJblVmeDsgAygD",
          "EhMKCWJvbnVzSW5EeTtvIAMoCRIUCgpkeXByb21vdGlvbjtwIAMoDRIZCg1z",
          "YXZlX2FjY291bnQ7jAEgAygNEhMKCXRvdGFsQm9udXM7nQEgAygDEhEKB3V0",
          "Qm9udXM7nQEgAygDEhMKCXRvdGFsQ29zdDufASADKAMSEQoHdXRzQ29zdDuh",
          "ASADKAMSFwoNc2F2ZUFjY291bnRTdW07rAEgAygEEg8KBXV0U3VtO6wBIAMo",
          "BCoeChBIc1ByaWNpbmdNb2RlVHlwZRIKCgZTVE9DS1MQAWIGcHJvdG8z"));
    // The empty array declares no imported files; the property names are paired with the message's
    // fields by position.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel), global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel.Parser, new[]{ "Ietms", "AccountType", "MaxBonusInUfx", "BonusInUfx", "BonusInDy", "Dypromotion", "SaveAccount", "TotalBonus", "UtBonus", "TotalCost", "UtsCost", "SaveAccountSum", "UtSum" }, null, null, null)
          }));
  }
  #endregion

}
}

#endregion Designer generated code
