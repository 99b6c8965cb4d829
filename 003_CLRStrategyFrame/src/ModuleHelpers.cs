using System;
using System.Runtime.InteropServices;
using b;

internal unsafe partial class Module1
{
    // Start-up state of the module: how many AppDomains have loaded it, and what the default
    // domain has set up.
    internal static int og;
    internal static bool od;
    internal static bool of;
    internal static bool oj;
    internal static bool om;
    internal static uint __scrt_native_dllmain_reason;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    // Process-wide exit list: encoded begin and end pointers and its capacity in entries.
    internal static delegate*<void>* oy;
    internal static delegate*<void>* pc;
    internal static uint oz;

    /// <summary>
    /// This module carries no per-process initializer table.
    /// </summary>
    internal static bool wd()
    {
        return false;
    }

    /// <summary>
    /// This module carries no native initializer table.
    /// </summary>
    internal static bool we()
    {
        return false;
    }

    /// <summary>
    /// Default-domain set-up: marks what was initialized so that the last domain to leave tears it
    /// down again.
    /// </summary>
    internal static void wh()
    {
        of = wd();
        om = we();
        od = true;
    }

    /// <summary>
    /// Default-domain teardown, run once when the last domain leaves.
    /// </summary>
    internal static void wy()
    {
        if (od)
        {
            NativeExitCallback(null);
            od = false;
        }
    }

    /// <summary>
    /// Runs the start-up stages for this domain in order, each recorded as finished.
    /// </summary>
    internal static void wv(LanguageSupport* self)
    {
        nativeFlag = AppDomain.CurrentDomain.IsDefaultAppDomain();
        initProgress1 = Progress.Finished;
        if (ShouldInitializeNative())
        {
            InitializeDefaultDomain(self);
        }
        initProgress2 = Progress.Finished;
        initProgress3 = Progress.Finished;
        initProgress4 = Progress.Finished;
        InitializeUninitializer(self);
        initialized = 1;
    }

    /// <summary>
    /// Runs this domain's exit list, last registered first.
    /// </summary>
    internal static void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    /// <summary>
    /// Runs the process exit list, last registered first.
    /// </summary>
    internal static void _exit_callback()
    {
        RunExitList(ref oy, ref pc);
    }

    /// <summary>
    /// Calls each entry from the end back to the beginning, then frees the list.
    /// </summary>
    internal static void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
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
    /// Stores the lock object behind a GCHandle.
    /// </summary>
    internal static void xl(object value)
    {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when none exists.
    /// </summary>
    internal static object xm()
    {
        return lockHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(lockHandle)).Target;
    }

    /// <summary>
    /// Releases the lock object.
    /// </summary>
    internal static void xn()
    {
        if (lockHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
            lockHandle = null;
        }
    }

    /// <summary>
    /// Destroys count elements of size bytes each, the last one first.
    /// </summary>
    internal static void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        byte* element = (byte*)ptr + size * count;
        while (count-- > 0u)
        {
            element -= size;
            destructor(element);
        }
    }

    /// <summary>
    /// Destructor of the trade adapter bridge: frees the handle of the managed adapter.
    /// </summary>
    internal static void vd(CCLRTradeAdapterApi_impl* self)
    {
        FreeTradeAdapterHandle((hx*)((nint)self + 4));
    }

    /// <summary>
    /// Destructor of the market data adapter bridge: frees the handle of the managed adapter.
    /// </summary>
    internal static void vg(CCLRMdAdapterApi_impl* self)
    {
        FreeMdAdapterHandle((hh*)((nint)self + 4));
    }

    // String operations on the standard library layout: the characters live inline until the
    // capacity (offset 20) reaches 16, then in the heap block whose pointer takes the first word;
    // the size is at offset 16.

    internal static sbyte* StringChars(std.bl* self)
    {
        return 16u <= *(uint*)((nint)self + 20) ? (sbyte*)(*(nint*)self) : (sbyte*)self;
    }

    /// <summary>
    /// Releases the heap block when self was built and owns one, keeping the first newSize
    /// characters inline; the string is left with capacity 15 and size newSize.
    /// </summary>
    internal static void rj(std.bl* self, bool built, uint newSize)
    {
        uint capacity = *(uint*)((nint)self + 20);
        if (built && 16u <= capacity)
        {
            sbyte* block = (sbyte*)(*(nint*)self);
            if (newSize != 0u)
            {
                CharTraitsMove((sbyte*)self, block, newSize);
            }
            Deallocate(block, capacity + 1u, 1u);
        }
        *(uint*)((nint)self + 20) = 15u;
        *(uint*)((nint)self + 16) = newSize;
        ((sbyte*)self)[newSize] = 0;
    }

    /// <summary>
    /// Assigns at most count characters of right, starting at offset, to self; uint.MaxValue takes
    /// the rest of right. A heap block is taken when the text does not fit.
    /// </summary>
    internal static void rl(std.bl* self, std.bl* right, uint offset, uint count)
    {
        uint size = *(uint*)((nint)right + 16);
        if (size < offset)
        {
            throw new ArgumentOutOfRangeException(nameof(offset));
        }
        uint length = Math.Min(size - offset, count);
        sbyte* source = StringChars(right) + offset;
        if (*(uint*)((nint)self + 20) < length)
        {
            sbyte* block = (sbyte*)Allocate(length + 1u, 1u, true);
            CharTraitsMove(block, source, length);
            rj(self, true, 0u);
            *(nint*)self = (nint)block;
            *(uint*)((nint)self + 20) = length;
            source = block;
        }
        sbyte* target = StringChars(self);
        CharTraitsMove(target, source, length);
        *(uint*)((nint)self + 16) = length;
        target[length] = 0;
    }
}
