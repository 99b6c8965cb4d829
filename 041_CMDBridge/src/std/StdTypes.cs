using System.Runtime.InteropServices;

namespace std
{
  // Layout of the standard library string as Module1 handles it: a 16-byte buffer (or a pointer
  // to the heap block once the capacity reaches 16), the size at offset 16 and the capacity at 20.

  /// <summary>std::string.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct dv { }

  /// <summary>The string's value part (_String_val).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct ex { }

  /// <summary>The string's allocator and value pair.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct fj { }

  /// <summary>The string's value part as seen through the pair.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct fk
  {
    /// <summary>The inline buffer or the heap pointer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct _Bxty { }
  }

  /// <summary>std::allocator&lt;char&gt; as rebound inside the string.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 1)]
  internal struct ev { }

  /// <summary>Tag argument of the pointer helpers.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 1)]
  internal struct bl { }
}
