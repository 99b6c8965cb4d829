using System.Runtime.InteropServices;

// Native types of the market data module, handled by Module1 through pointers. The vendor records
// are read at fixed byte offsets, so only their size matters here.

/// <summary>The vendor market data API object (CHSInsMdApi).</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsMdApi { }

/// <summary>The vendor callback interface (CHSInsMdSpi): a vtable pointer.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsMdSpi { }

/// <summary>Error code (offset 0) and message (offset 4) of a reply.</summary>
[StructLayout(LayoutKind.Sequential, Size = 260)]
internal struct CHSInsRspInfoField { }

[StructLayout(LayoutKind.Sequential, Size = 264)]
internal struct CHSInsRspOperLoginField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspOperLogoutField { }

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct CHSInsRspQryAccountField { }

[StructLayout(LayoutKind.Sequential, Size = 512)]
internal struct CHSInsRspQryInstrumentField { }

[StructLayout(LayoutKind.Sequential, Size = 512)]
internal struct CHSInsDepthMarketDataField { }

/// <summary>gcroot&lt;CCLRHSInsMdSpi&gt;: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct GcRootSpi { }

/// <summary>gcroot&lt;String&gt;: one word holding the GCHandle of the load error message.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct GcRootString { }

/// <summary>Module start-up helper: holds the GCHandle of its error message.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LanguageSupport { }

/// <summary>Date and time: year, month, day, hour, minute, second and millisecond as ints.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDate { }

/// <summary>Win32 event: the handle is the first word.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CEvent
{
    internal enum EventWaitState
    {
        Wait_Singaled,
        Wait_Timeout,
        Wait_Abnormal
    }
}

/// <summary>Win32 thread: the handle is the first word, the running flag a byte after it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CThread { }

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct tm { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _SYSTEMTIME { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _SECURITY_ATTRIBUTES { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __std_exception_data { }

/// <summary>State of the native start-up of the module.</summary>
internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

namespace CLRHSInsMdApi
{
    /// <summary>
    /// Native callback object handed to the vendor API: a vtable pointer, then the GCHandle of the
    /// managed CCLRHSInsMdSpi in the second pointer slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct CCLRHSInsMdSpi_impl { }
}

namespace std
{
    // Layout of the standard library string as Module1 handles it: a 16-byte buffer (or the heap
    // pointer once the capacity reaches 16), the size at offset 16 and the capacity at 20.

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct basic_string { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct string_alloc { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct compressed_pair { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct string_val
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct _Bxty { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct allocator { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct wrap_alloc { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct allocator_base { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct proxy_allocator { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct proxy_wrap_alloc { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct char_traits { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct char_traits_base { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct exception_ptr { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _Container_base12 { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Iterator_base12 { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _One_then_variadic_args_t { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Nil { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Default_allocate_tag { }
}
