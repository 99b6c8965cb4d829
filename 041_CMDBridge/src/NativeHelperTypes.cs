using System.Runtime.InteropServices;

// Native helper objects of the module, handled by Module1 through pointers.

/// <summary>gcroot&lt;CSDBAdapter&gt;: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct mv { }

/// <summary>gcroot&lt;CCLRMdAdapterApi&gt;.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct mw { }

/// <summary>gcroot&lt;CCLRTradeAdapterApi&gt;.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct mx { }

/// <summary>gcroot&lt;CSCMDSpi&gt;.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct my { }

/// <summary>Date and time: year, month, day, hour, minute, second and millisecond as ints.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDate { }

/// <summary>Win32 event: the handle is the first word.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CEvent
{
  /// <summary>Result of a wait on the event.</summary>
  internal enum Cb
  {
    Signaled,
    Timeout,
    Failed
  }
}

/// <summary>Win32 thread: the handle is the first word, the running flag the byte at offset 12.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CThread { }
