/*
 * Builds and exposes the protobuf file descriptor for LossprofitModel.proto. The static
 * constructor decodes an embedded base64 block into descriptor bytes, then registers
 * LossProfitModel with its parser and property names. That work runs once, before the class is
 * first used, and Descriptor returns the same instance afterwards.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Prironor.Business.Cmd.Services.Proto {
  /// <summary>Holder for reflection information generated from LossprofitModel.proto</summary>
  public static class LossprofitModelReflection {
    #region Descriptor
    /// <summary>File descriptor for LossprofitModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only by the static constructor, which runs before Descriptor can be read, so the
    /// getter never returns an unset value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static LossprofitModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZMb3NzcHJvZml0TW9kZWwucHJvdG8iVgoPQ29uaWRpdGlvbk1vZGVsEh8K",
            "F0NvbnRpbmdlbnRDb25kaXRpb25UeXBlGAEgASgMEhsKE0NvbnRpbmdlbnRQ",
            "cmljZVR5cGUYAiABKAwSFQoNQ29udGluZ2VudFR5cGUYAyABKAwiqwMKEUxv",
            "c3NQcm9maXRNb2RlbBIfChdDb250aW5nZW50Q29uZGl0aW9uVHlwZRgBIAEo",
            "DBIbChNDb250aW5nZW50UHJpY2VUeXBlGAIgASgMEhUKDUNvbnRpbmdlbnRU",
            "eXBlGAMgASgMEhYKDkNvbnRpbmdlbnRQcmljZRgEIAEoARIXCg9Db250aW5n",
            "ZW50VGltZXMYBSABKAUSIQoZRnV0dUVudHJ1c3RQcmljZVR5cGVDb2RlGAYg",
            "ASgMEhkKEVB1c2hQaXJjZUZsb2F0VGlja3MYByABKAESFAoMQWN0aXZlRGF0",
            "ZUNvZGUYCCABKAUSHAoUU3RyYXRlZ3lFbnRydXN0RGF0ZRgJIAEoBRIcChRT",
            "dHJhdGVneUVudHJ1c3RUaW1lU2VjGAogASgFEhcKD0NvbnRpbmdlbnREYXRl",
            "Q29kZRgLIAEoBRIXCg9Db250aW5nZW50VGltZVNlYxgMIAEoBRIUCgxFcnJv",
            "ck1lc3NhZ2UYDSABKAxiBnByb3RvMw=="));
      // Parses the descriptor bytes with an empty dependency list and binds the message to
      // LossProfitModel and its Parser. The property-name list must follow that class's fields in
      // field-number order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.LossProfitModel), global::Prironor.Business.Cmd.Services.Proto.LossProfitModel.Parser, new[]{ "ContingentConditionType", "ContingentPriceType", "ContingentType", "ContingentPrice", "ContingentTimes", "FutuEntrustPriceTypeCode", "PushPirceFloatTicks", "ActiveDateCode", "StrategyEntrustDate", "StrategyEntrustTimeSec", "ContingentDateCode", "ContingentTimeSec", "ErrorMessage" }, null, null, null)
          }));
    }
    #endregion
    
  }
}
#endregion Designer generated code
