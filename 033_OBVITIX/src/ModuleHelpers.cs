using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using NativeInterop;
using OBVITIX;

internal partial class Module1
{
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* EncodePointer(void* _Ptr);

    [DllImport("ucrtbase.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    // Start-up state of the module: how many AppDomains have loaded it, and what the default
    // domain has set up.
    internal static int ol;
    internal static bool oi;
    internal static bool ok;
    internal static bool op;
    internal static bool ot;
    internal static int initialized;
    internal static int exitFlag;
    internal static bool isShutdown;
    internal static uint __scrt_native_dllmain_reason;
    internal static StartupState __scrt_current_native_startup_state;
    internal static NativeHandle pendingHandleA;
    internal static NativeHandle pendingHandleB;
    internal static NativeHandle pendingHandleC;
    internal static NativeHandle pendingHandleD;

    // The lock object of the exit lists (behind a GCHandle) and how often it is taken.
    internal static unsafe void* tlsValue;
    internal static int refCount;

    // Process-wide and per-domain exit lists: encoded begin and end pointers and capacity.
    internal static unsafe delegate*<void>* pg;
    internal static unsafe delegate*<void>* pm;
    internal static uint pi;
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// The managed callbacks behind a callback object's handle slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe TALBERIATradeSpi xc(dk* holder)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
        return (TALBERIATradeSpi)handle.Target;
    }

    internal static unsafe TALBERIATradeSpi execthis(c.s4* a)
    {
        return xc((dk*)((byte*)a + 4));
    }

    internal static unsafe TALBERIATradeSpi SpiImpl(c.s4* pThis)
    {
        return execthis(pThis);
    }

    /// <summary>
    /// A new callback object: the virtual table, then a handle of spi at offset 4; the rest is
    /// zeroed.
    /// </summary>
    internal static unsafe NativeBlock* NewSpiObject(IntPtr vtable, TALBERIATradeSpi spi)
    {
        NativeBlock* block = (NativeBlock*)Marshal.AllocHGlobal(24);
        for (int i = 0; i < 24; i++)
        {
            ((byte*)block)[i] = 0;
        }
        *(IntPtr*)block = vtable;
        InitGcHandle((NativeGcHandlePtr*)((byte*)block + 4));
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)block + 4)));
        handle.Target = spi;
        return block;
    }

    /// <summary>
    /// Destructor of the callback object: drops its order and trade state and frees the handle of
    /// the managed callbacks.
    /// </summary>
    internal static unsafe void te(NativeBlock* block)
    {
        lock (OrderBooks)
        {
            OrderBooks.Remove((IntPtr)block);
        }
        FreeNativeHandle((NativeGcHandleSlot*)((byte*)block + 4));
    }

    /// <summary>
    /// Frees an object this module allocated.
    /// </summary>
    internal static unsafe void delete(void* block, uint size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal static unsafe TALBERIAClientNoticeField GetClientNotice(c.s4* pThis, CLR_Inter.TALBERIAStruct.TALBERIARspQryClientNoticeField* pClientNoticeField)
    {
        return vr(pThis, (c.sF*)pClientNoticeField);
    }

    /// <summary>
    /// What a callback object knows of its orders: the last order record of each OrderSysID, and
    /// the volume of the distinct trades seen for it. The native trade record carries no order
    /// price, volume or status and no total, so trade pushes take them from here.
    /// </summary>
    private sealed class OrderBook
    {
        internal struct Order
        {
            internal double Price;
            internal double Volume;
            internal char Status;
        }

        internal readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        internal readonly Dictionary<string, double> Traded = new Dictionary<string, double>();
        internal readonly HashSet<string> Trades = new HashSet<string>();
    }

    private static readonly Dictionary<IntPtr, OrderBook> OrderBooks = new Dictionary<IntPtr, OrderBook>();

    private static unsafe OrderBook BookOf(c.s4* self)
    {
        OrderBook book;
        if (!OrderBooks.TryGetValue((IntPtr)self, out book))
        {
            book = new OrderBook();
            OrderBooks[(IntPtr)self] = book;
        }
        return book;
    }

    /// <summary>
    /// Keeps the price (164), volume (172) and status (180) of the order record under its
    /// OrderSysID (19).
    /// </summary>
    internal static unsafe void vo(c.s4* self, c.s0* pOrder)
    {
        byte* p = (byte*)pOrder;
        lock (OrderBooks)
        {
            OrderBook.Order order;
            order.Price = *(double*)(p + 164);
            order.Volume = *(double*)(p + 172);
            order.Status = (char)*(sbyte*)(p + 180);
            BookOf(self).Orders[ToManagedString((sbyte*)(p + 19))] = order;
        }
    }

    /// <summary>
    /// Adds the volume (196) of the trade record to its order's (OrderSysID at 51) total, once per
    /// TradeID (19).
    /// </summary>
    internal static unsafe void vp(c.s4* self, c.sS* pTrade)
    {
        byte* p = (byte*)pTrade;
        string orderSysId = ToManagedString((sbyte*)(p + 51));
        lock (OrderBooks)
        {
            OrderBook book = BookOf(self);
            if (book.Trades.Add(orderSysId + "\0" + ToManagedString((sbyte*)(p + 19))))
            {
                double traded;
                book.Traded.TryGetValue(orderSysId, out traded);
                book.Traded[orderSysId] = traded + *(double*)(p + 196);
            }
        }
    }

    /// <summary>
    /// Trade push: the trade record as the trade query reads it, with the order's price, volume
    /// and status and the total traded volume of the order.
    /// </summary>
    internal static unsafe void ve(c.s4* self, c.sS* pRtnTrade)
    {
        TALBERIATradeField field;
        if (pRtnTrade == null)
        {
            field = null;
        }
        else
        {
            vp(self, pRtnTrade);
            field = new TALBERIATradeField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRtnTrade);
            field.TradeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 19));
            field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 51));
            field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 83));
            field.SessionID = *(int*)((byte*)pRtnTrade + 116);
            field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 120));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 153));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 158));
            field.Direction = (char)*(sbyte*)((byte*)pRtnTrade + 190);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pRtnTrade + 191);
            field.HedgeType = (char)*(sbyte*)((byte*)pRtnTrade + 192);
            field.TradeVolume = *(double*)((byte*)pRtnTrade + 196);
            field.TradePrice = *(double*)((byte*)pRtnTrade + 204);
            field.TradingDay = *(int*)((byte*)pRtnTrade + 212);
            field.TradeTime = *(int*)((byte*)pRtnTrade + 216);
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 220));
            field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnTrade + 252));
            lock (OrderBooks)
            {
                OrderBook book = BookOf(self);
                OrderBook.Order order;
                if (book.Orders.TryGetValue(field.OrderSysID, out order))
                {
                    field.OrderPrice = order.Price;
                    field.OrderVolume = order.Volume;
                    field.OrderStatus = order.Status;
                }
                field.TotalTradeVolume = book.Traded[field.OrderSysID];
            }
        }
        xc((dk*)((byte*)self + 4)).OnRtnTrade(field);
    }

    /// <summary>
    /// Releases the heap block of a std::string when it was built and owns one, keeping the first
    /// newSize characters inline; the string is left with capacity 15 and size newSize.
    /// </summary>
    internal static unsafe void zq(std.cs* value, bool built, uint newSize)
    {
        byte* s = (byte*)value;
        if (built && 16u <= *(uint*)(s + 20))
        {
            sbyte* block = (sbyte*)*(int*)s;
            Buffer.MemoryCopy(block, s, 16, Math.Min(newSize, 15u));
            Marshal.FreeHGlobal((IntPtr)block);
        }
        *(uint*)(s + 20) = 15u;
        *(uint*)(s + 16) = newSize;
        s[newSize] = 0;
    }

    /// <summary>
    /// The head node of an empty std::map: its links point at itself, it is black and nil.
    /// </summary>
    internal static unsafe int NewMapHead()
    {
        byte* node = (byte*)Marshal.AllocHGlobal(16);
        *(int*)node = (int)node;
        *(int*)(node + 4) = (int)node;
        *(int*)(node + 8) = (int)node;
        node[12] = 1;
        node[13] = 1;
        node[14] = 0;
        node[15] = 0;
        return (int)node;
    }

    internal static unsafe int adm(std.ek* map)
    {
        return NewMapHead();
    }

    internal static unsafe int apj(std.StdStringProxy* map)
    {
        return NewMapHead();
    }

    internal static unsafe int apk(std.StdStringProxyB* map)
    {
        return NewMapHead();
    }

    /// <summary>
    /// Stores the lock object behind a GCHandle.
    /// </summary>
    internal static unsafe void arm(object value)
    {
        tlsValue = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when none exists.
    /// </summary>
    internal static unsafe object arn()
    {
        return tlsValue == null ? null : GCHandle.FromIntPtr(new IntPtr(tlsValue)).Target;
    }

    /// <summary>
    /// Releases the lock object.
    /// </summary>
    internal static unsafe void aro()
    {
        if (tlsValue != null)
        {
            GCHandle.FromIntPtr(new IntPtr(tlsValue)).Free();
            tlsValue = null;
        }
    }

    /// <summary>
    /// This module carries no per-process initializer table.
    /// </summary>
    internal static bool aqe()
    {
        return false;
    }

    /// <summary>
    /// This module carries no native initializer table.
    /// </summary>
    internal static bool aqf()
    {
        return false;
    }

    /// <summary>
    /// Default-domain set-up: marks what was initialized so that the last domain to leave tears it
    /// down again.
    /// </summary>
    internal static void aqi()
    {
        ok = aqe();
        ot = aqf();
        oi = true;
    }

    /// <summary>
    /// Default-domain teardown, run once when the last domain leaves.
    /// </summary>
    internal static unsafe void aqz()
    {
        if (oi)
        {
            OnProcessExit(null);
            oi = false;
        }
    }

    /// <summary>
    /// Runs the start-up stages for this domain: the default-domain set-up when it is due, then the
    /// registration for the unload events.
    /// </summary>
    internal static unsafe void aqw(ModuleContext* context)
    {
        if (ShouldRunNativeExit())
        {
            ReportAppDomainLoadFailure(context);
        }
        ReportUnloadRegistrationFailure(context);
        initialized = 1;
    }

    /// <summary>
    /// Runs this domain's exit list, last registered first.
    /// </summary>
    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    /// <summary>
    /// Runs the process exit list, last registered first.
    /// </summary>
    internal static unsafe void _exit_callback()
    {
        RunExitList(ref pg, ref pm);
    }

    /// <summary>
    /// Calls each entry from the end back to the beginning, then frees the list.
    /// </summary>
    internal static unsafe void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
    {
        if (encodedBegin == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(encodedBegin);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(encodedEnd);
        while (end > begin)
        {
            end--;
            if (*end != null)
            {
                (*end)();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        encodedBegin = null;
        encodedEnd = null;
    }

    /// <summary>
    /// Destroys count elements of size bytes each, the last one first.
    /// </summary>
    internal static unsafe void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        byte* element = (byte*)ptr + size * count;
        while (count-- > 0u)
        {
            element -= size;
            destructor(element);
        }
    }
}

namespace NativeInterop
{
    /// <summary>
    /// Handlers run when the AppDomain unloads or the process exits, the last added first.
    /// </summary>
    internal class UnloadEventSource : Stack
    {
        private static readonly object Lock = new object();
        internal static UnloadEventSource Z = new UnloadEventSource();

        private UnloadEventSource()
        {
            EventHandler handler = OnUnload;
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        internal void axm(EventHandler handler)
        {
            lock (Lock)
            {
                Push(handler);
            }
        }

        private void OnUnload(object sender, EventArgs e)
        {
            lock (Lock)
            {
                while (Count > 0)
                {
                    ((EventHandler)Pop())(sender, e);
                }
            }
        }
    }

    /// <summary>
    /// Raised when cleaning up after a failed load fails too; it keeps the second exception beside
    /// the first.
    /// </summary>
    [Serializable]
    internal class NestedExceptionError : NativeModuleNestedException
    {
        public NestedExceptionError(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; }
    }
}
