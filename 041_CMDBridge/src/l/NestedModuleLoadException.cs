/*
 * Exception that keeps a second, nested exception beside the usual inner one and carries it
 * through serialization under the key "NestedException". ToString lays out the type, message,
 * inner and nested texts in marked sections, and uses empty text for any missing part.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace l
{
  [Serializable]
  internal class NestedModuleLoadException : ModuleLoadException
  {
    private const string MessageFormat = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
    private Exception nestedException;

    protected NestedModuleLoadException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // This reads back the value that GetObjectData stores, so both must use the same key and
      // type.
      this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
    }

    public NestedModuleLoadException(string message, Exception innerException, Exception nestedException)
      : base(message, innerException)
    {
      this.NestedException = nestedException;
    }

    public Exception NestedException
    {
      get
      {
        return this.nestedException;
      }
      set
      {
        this.nestedException = value;
      }
    }

    public override string ToString()
    {
      string inner = this.InnerException != null ? this.InnerException.ToString() : string.Empty;
      string nested = this.NestedException != null ? this.NestedException.ToString() : string.Empty;
      // Example: with message "m" and no inner or nested exception, the result shows the type name
      // and "m", followed by both marked sections with empty bodies.
      return string.Format(MessageFormat, this.GetType(), this.Message ?? string.Empty, inner ?? string.Empty, nested ?? string.Empty);
    }

    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("NestedException", this.NestedException, typeof(Exception));
    }
  }
}
