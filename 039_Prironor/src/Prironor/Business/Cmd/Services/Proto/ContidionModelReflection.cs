/*
 * Builds the protobuf file descriptor for the ContidionModel message once, in the static
 * constructor, from a serialized descriptor embedded as Base64 text, and exposes it through
 * Descriptor. The descriptor is created with no dependency descriptors and maps the ContidionModel
 * type and its Parser to the properties Content and Others.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.Business.Cmd.Services.Proto {
    /// <summary>Holder for reflection information generated from ContidionModel.proto</summary>
    public static class ContidionModelReflection {

      #region Descriptor
      /// <summary>File descriptor for ContidionModel.proto</summary>
      public static pbr::FileDescriptor Descriptor {
        get { return descriptor; }
      }
      /// <summary>
      /// Set only by the static constructor, which runs before Descriptor can be read, so the
      /// getter does not return null.
      /// </summary>
      private static pbr::FileDescriptor descriptor;

      static ContidionModelReflection() {
        byte[] descriptorData = global::System.Convert.FromBase64String(
            string.Concat(
              "ChVDb250aWRpb25Nb2RlbC5wcm90bxJac3RyYXRlZ3lwaWIudHJhZGVjb21t",
              "YW5kLmJ1aW5lc3Mud3JhcHBlci5wcm90bxIaZ29vZ2xlL3Byb3RvYnVmL3dy",
              "YXBwZXJzLnByb3RvIjQKDENvbnRpZGlvbk1vZGwSDgoGY29udGVudBgBIAEo",
              "CRIOCgZvdGhlcnMYAiABKAlCV0JGQ29udGlkaW9uTW9kZWxOc0gB+AEBqgIq",
              "TXQuQnVzaW5lc3MuQ21kLlNlcnZpY2VzLlByb3RvLkNvbnRpZGlvbk1vZGVs",
              "TnNiBnByb3RvMw=="));
        // FromGeneratedCode parses the decoded bytes and binds ContidionModel and its Parser to
        // the properties Content and Others; the empty array means no other descriptors are
        // imported.
        descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
            new pbr::FileDescriptor[] { },
            new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.ContidionModel), global::Prironor.Business.Cmd.Services.Proto.ContidionModel.Parser, new[]{ "Content", "Others" }, null, null, null)
            }));
      }
      #endregion

    }
}
