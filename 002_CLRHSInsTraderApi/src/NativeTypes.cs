using System.Runtime.InteropServices;

// Native helper objects of the trader module, handled by Module1 through pointers.

/// <summary>The vendor trader API object (CHSInsTraderApi).</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsTraderApi { }

/// <summary>Win32 event: the handle is the first word.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CEvent
{
    internal enum EventWaitState
    {
        Signaled,
        Timeout,
        Failed
    }
}

/// <summary>gcroot&lt;CCLRHSInsTraderSpi&gt;: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct hd { }

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Native callback object handed to the vendor API: a vtable pointer, then the GCHandle of the
    /// managed CCLRHSInsTraderSpi in the second pointer slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct CCLRHSInsTraderSpi_impl
    {
        /// <summary>The managed callbacks this object forwards to; the handle sits at offset 4.</summary>
        internal CCLRHSInsTraderSpi CLRCallEvent
        {
            get
            {
                fixed (CCLRHSInsTraderSpi_impl* self = &this)
                {
                    return global::Module1.yj((hd*)((byte*)self + 4));
                }
            }
        }

        /// <summary>The same callbacks under the name some forwarders use.</summary>
        internal CCLRHSInsTraderSpi m_pISpi
        {
            get
            {
                return CLRCallEvent;
            }
        }
    }
}

namespace std
{
    // The standard library string as Module1 handles it: a 16-byte buffer (or the heap pointer
    // once the capacity reaches 16), the size at offset 16 and the capacity at 20.

    /// <summary>std::string.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct bn { }

    /// <summary>The string's allocator.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct dg { }

    /// <summary>The string's allocator and value pair.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct du { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct df { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct dd { }
}
