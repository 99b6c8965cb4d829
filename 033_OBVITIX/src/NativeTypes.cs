using System.Runtime.InteropServices;

// Native types of the trade and market data module, handled by Module1 through pointers. Layouts
// are those of the 32-bit native module; records read at fixed byte offsets only carry their size.

/// <summary>gcroot&lt;TALBERIAMdSpi&gt;: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ck { }

/// <summary>gcroot&lt;TALBERIATradeSpi&gt;: one word holding the GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dk { }

namespace c
{
    /// <summary>The vendor market data API object.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Zl { }

    /// <summary>The vendor trade API object.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct qP { }

    /// <summary>Market data callback object: vtable pointer, then the gcroot at offset 4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ZS { }

    /// <summary>
    /// Trade callback object: vtable pointer, the gcroot at offset 4; 24 bytes in all, as its
    /// deleting destructor (Module1.DisposeNativeBlock) frees.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct s4 { }

    /// <summary>Callback object of the user system information reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct iF { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct iA { }

    /// <summary>Authentication reply: AccountID 0, AppID 19, AuthCode 51, AppIDType 179.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 180)]
    internal struct si { }

    /// <summary>Login reply, read at the offsets of Module1.OnTradeRspUserLogin.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 232)]
    internal struct sn { }

    /// <summary>Password update reply: no fields are read.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ss { }

    /// <summary>Depth market data, laid out as CLR_Inter.TALBERIAStruct.TALBERIADepthMarketDataField.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 380)]
    internal struct Zr { }

    /// <summary>Order: AccountID 0, OrderSysID 19, ..., CombPositionID 535.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 568)]
    internal struct s0 { }

    /// <summary>Trade: AccountID 0, TradeID 19, OrderSysID 51, ..., CombPositionID 252.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 284)]
    internal struct sS { }

    /// <summary>Exercise order.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 440)]
    internal struct s7 { }

    /// <summary>Lock order.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 372)]
    internal struct sr { }

    /// <summary>Combination order.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 416)]
    internal struct sy { }

    /// <summary>Combination volume reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 108)]
    internal struct sG { }

    /// <summary>Combined position detail reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 144)]
    internal struct so { }

    /// <summary>Instrument reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 228)]
    internal struct s6 { }

    /// <summary>Covered short reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 336)]
    internal struct sU { }

    /// <summary>Exercise assignment reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 132)]
    internal struct sR { }

    /// <summary>Bank transfer reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)]
    internal struct sL { }

    /// <summary>Option underlying reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 168)]
    internal struct sA { }

    /// <summary>Underlying depth quote reply.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 288)]
    internal struct su { }

    /// <summary>Order action (cancel) record.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 520)]
    internal struct s2 { }

    /// <summary>Client notice: AccountID 0, MsgContent 19, MsgTitle 4019, MsgType 4275, MsgDate 4276, MsgTime 4280.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4284)]
    internal struct sF { }
}

namespace NativeInterop
{
    /// <summary>The vendor market data API object, as TALBERIAMdApi holds it.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct MdContext { }

    /// <summary>The market data callback object, as TALBERIAMdApi holds it.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MdSession { }

    /// <summary>The vendor trade API object, as TALBERIATradeApi holds it.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct TradeContext { }

    /// <summary>The trade callback object (c.s4), as TALBERIATradeApi holds it.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBlock { }

    /// <summary>Module start-up helper: holds the GCHandle of its error message.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ModuleContext { }

    /// <summary>gcroot&lt;String&gt;: one word holding the GCHandle.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NativeGcHandleSlot { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NativeGcHandlePtr { }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct NativeGuid { }

    /// <summary>A Win32 handle of the start-up code.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NativeHandle { }

    /// <summary>How far the native C runtime start-up has got.</summary>
    internal enum StartupState
    {
        _uninitialized,
        _initializing,
        _initialized
    }

    /// <summary>Marks this module, so its handle can be found from a type in it.</summary>
    internal class CrtModuleMarker
    {
    }
}

namespace std
{
    // Standard library objects of the callback object, 32-bit layouts: std::string is a 16-byte
    // buffer (or the heap pointer once the capacity at offset 20 reaches 16) and its size at 16;
    // std::map is the head node pointer and the size; a map iterator is the node pointer, and a
    // node holds left, parent and right links, colour and nil flags, then the value at offset 16.

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct cs { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct da { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct db { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct dc { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct dd { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct de { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct df { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct dg { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct dh { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct di { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct cl { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct cm { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct cp { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct cz { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ek { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringProxy { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringProxyB { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringHandle { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringHandleB { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdWStringHandle { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MapHead { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringIterCtor { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdWStringIterCtor { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringFillCtor { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdWStringFillCtor { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringEmptyA { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StdStringEmptyB { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MapEo { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct MapEq { }

    /// <summary>The map's allocator and its rebinds (empty).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct StdAllocatorA { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct StdAllocatorB { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct StdAllocatorTag { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StdAllocatorRefA { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StdAllocatorRefB { }

    /// <summary>Tag argument of the pair constructors (empty).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct AllocatorFlag { }
}
