/*
 * Builds the protobuf file descriptor for a single message type once per process and exposes it
 * read-only. The static constructor decodes a serialized descriptor from base64. It then passes
 * the bytes to the Protobuf reflection API along with the CLR type, its parser and its property
 * names, so reflection over UserIcebergOrderModelproto can map descriptor fields to C# properties.
 */
namespace Prironor.Business.Cmd.Services.Proto
{
  public static class UserIcebergOrderModelReflection
  {
    /// <summary>
    /// Assigned only in the static constructor, so it is set before any read through Descriptor.
    /// </summary>
    private static Google.Protobuf.Reflection.FileDescriptor descriptor;

    public static Google.Protobuf.Reflection.FileDescriptor Descriptor
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
    }

    /// <summary>
    /// Runs once, before the first access to Descriptor or any other static member of this class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static UserIcebergOrderModelReflection()
    {
      // The chunks are joined in order before decoding, and editing or reordering any of them
      // changes the bytes. If the descriptor is malformed, FromGeneratedCode throws, and callers
      // see that as a TypeInitializationException on first use.
      byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
            "CiJVc2VySWNlYmVyZ09yZGVyTW9kZWwucHJvdG8SOk10LkJ1c2luZXNzLkNt",
            "ZC5TZXJ2aWNlcy5Qcm90by5Vc2VySWNlYmVyZ09yZGVyTW9kZWwucHJvdG8a",
            "LVVzZXJJY2ViZXJnT3JkZXJNb2RlbC9Vc2VySWNlYmVyZ09yZGVyTW9kZWwu",
            "cHJvdG8aKFVzZXJJY2ViZXJnTW9kZWwvVXNlckljZWJlcmdNb2RlbC5wcm90",
            "byL3BwogUcmlzazIwNDVSZXNwb25zZUZJZWxkU2VydmljZV9jaGFyZ2ULEjQK",
            "DHJpc2syMDQ1X2luZm8YASADKAsyHi5NdC5SaXNrLkRhdGEuQmFjay5SaXNr",
            "MjA0NRI1CgtzdWNjZXNzX2luZm8YAiADKAsyIC5XZWJIYW5kbGVDb3JlLk1v",
            "ZGVsLlN1Y2Nlc3NJbmZvEj0KCnVuc3VjY2Vzcxg8IAEoCzIpLldlYkhhbmRs",
            "ZUNvcmUuTW9kZWwuVW5TdWNjZXNzQ29kZXNGaWVsZFNlcnZpY2USPQoKb3Ji",
            "dGluZm8YZCABKAsyKS5NdC5Vc2VySWNlYmVyZ09yZGVyLk1vZGVsLlVzZXJJ",
            "Y2ViZXJnT3JkZXISOwoJY29zdGluZm8YZSABKAsyKC5NdC5Vc2VySWNlYmVy",
            "Z09yZGVyLk1vZGVsLkNvc3RpbmZvQgU4AfgGA2IGcHJvdG8z"
        ));
      // Registers one top-level message with no file-level enums. The property names are matched
      // to the descriptor's fields by position, so all fifteen must keep the fields' order. The
      // trailing nulls declare no oneofs, nested enums or nested messages.
      descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(
          descriptorData,
          new Google.Protobuf.Reflection.FileDescriptor[] { },
          new Google.Protobuf.Reflection.GeneratedClrTypeInfo(null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(
                typeof(UserIcebergOrderModelproto),
                UserIcebergOrderModelproto.Parser,
                new string[] {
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
                  StringLookup.StringTable.KHaOy7hMPs(18514),
                  StringLookup.StringTable.KHaOy7hMPs(18536),
                  StringLookup.StringTable.KHaOy7hMPs(1318)
                },
                null,
                null,
                null)
          }));
    }
  }
}
