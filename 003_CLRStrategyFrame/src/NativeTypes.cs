using System.Runtime.InteropServices;

// Native types of the strategy frame module, handled by Module1 through pointers. The records are
// read at fixed byte offsets, so only their size matters here. The order record and the adapter
// callback objects are the command-frame bridge's own types (see GlobalUsings.cs).

/// <summary>Command record; the forwarders read it at fixed byte offsets.</summary>
[StructLayout(LayoutKind.Sequential, Size = 1312)]
internal struct CSTCmdField { }

[StructLayout(LayoutKind.Sequential, Size = 920)]
internal struct CSTRspCmdInsertField { }

[StructLayout(LayoutKind.Sequential, Size = 840)]
internal struct CSTRspCmdActionField { }

[StructLayout(LayoutKind.Sequential, Size = 208)]
internal struct CSTCmdDBField { }

[StructLayout(LayoutKind.Sequential, Size = 260)]
internal struct CSTRspInfoField { }

[StructLayout(LayoutKind.Sequential, Size = 264)]
internal struct CSTCmdRiskField { }

[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct CSTUserInfoField { }

[StructLayout(LayoutKind.Sequential, Size = 38)]
internal struct CSTReqDepthMarketDataField { }

[StructLayout(LayoutKind.Sequential, Size = 38)]
internal struct CSTReqQryDepthMarketDataField { }

[StructLayout(LayoutKind.Sequential, Size = 304)]
internal struct CSTCmdInsertField { }

[StructLayout(LayoutKind.Sequential, Size = 376)]
internal struct CSTCmdActionField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CSTCmdStatusField { }

/// <summary>The trade command frame handed out by GetTradeCmdFrm.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CTradeCmdFrm { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CTradeCmdFrmSpi { }

/// <summary>Command callback bridge: vtable, then the GCHandle of the managed CSCMDSpi at offset 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCLRTradeCmdFrmSpi { }

/// <summary>Database operator bridge: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCLRDBOperator { }

/// <summary>Trade adapter bridge: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCLRTradeAdapterApi_impl { }

/// <summary>Market data adapter bridge: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCLRMdAdapterApi_impl { }

/// <summary>gcroot of the database adapter: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gw { }

/// <summary>gcroot of the market data adapter.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct hh { }

/// <summary>gcroot of the trade adapter.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct hx { }

/// <summary>gcroot of the command callbacks.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct iq { }

/// <summary>gcroot of the load error message.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jl { }

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct tm { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _SYSTEMTIME { }

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct _SECURITY_ATTRIBUTES { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _EXCEPTION_POINTERS { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct __std_exception_data { }

/// <summary>Module start-up helper: holds the GCHandle of its error message.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LanguageSupport { }

/// <summary>Date and time: year, month, day, hour, minute, second and millisecond as ints.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDate { }

/// <summary>Win32 event: the handle is the first word.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CEvent
{
    internal enum EventWaitState
    {
        Signalled,
        TimedOut,
        Error
    }
}

/// <summary>Win32 thread: the handle is the first word, the running flag the byte at offset 12.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CThread { }

/// <summary>State of the native start-up of the module.</summary>
internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

namespace std
{
    // Standard library helper types: strings (a 16-byte buffer or heap pointer, the size at offset
    // 16, the capacity at 20), allocators, container bases and tag arguments.

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct du
    {
        /// <summary>The inline buffer or the heap pointer.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct _Bxty { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct dc { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct db { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct dt { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct df { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct de { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct cx { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct cz { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bk { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bu { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct al { }

    /// <summary>std::string.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct bl { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct exception_ptr { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _Container_base12 { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Iterator_base12 { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Nil { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _One_then_variadic_args_t { }
}
