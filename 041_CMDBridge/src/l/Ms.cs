using System;
using System.Runtime.Serialization;

namespace l
{
  /// <summary>
  /// Raised when the module fails to load; NestedModuleLoadException builds on it.
  /// </summary>
  [Serializable]
  internal class Ms : Exception
  {
    protected Ms(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public Ms(string message)
      : base(message)
    {
    }

    public Ms(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
