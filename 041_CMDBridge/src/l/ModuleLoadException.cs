using System;
using System.Runtime.Serialization;

namespace l
{
  /// <summary>
  /// Raised when the module fails to load; NestedModuleLoadException builds on it.
  /// </summary>
  [Serializable]
  internal class ModuleLoadException : Exception
  {
    protected ModuleLoadException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public ModuleLoadException(string message)
      : base(message)
    {
    }

    public ModuleLoadException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
