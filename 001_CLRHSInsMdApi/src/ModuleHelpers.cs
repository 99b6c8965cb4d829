using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

internal partial class Module1
{
    // Start-up state of the module: how many AppDomains have loaded it, and what the default
    // domain has set up.
    internal static int lr;
    internal static bool lo;
    internal static bool lq;
    internal static bool lu;
    internal static bool lx;
    internal static uint __scrt_native_dllmain_reason;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    // Process-wide exit list: encoded begin and end pointers and its capacity in entries.
    internal static unsafe delegate*<void>* mh;
    internal static unsafe delegate*<void>* ml;
    internal static uint mi;

    /// <summary>
    /// This module carries no per-process initializer table.
    /// </summary>
    internal static bool sq()
    {
        return false;
    }

    /// <summary>
    /// This module carries no native initializer table.
    /// </summary>
    internal static bool sr()
    {
        return false;
    }

    /// <summary>
    /// Default-domain set-up: marks what was initialized so that the last domain to leave tears it
    /// down again.
    /// </summary>
    internal static void su()
    {
        lq = sq();
        lx = sr();
        lo = true;
    }

    /// <summary>
    /// Default-domain teardown, run once when the last domain leaves.
    /// </summary>
    internal static unsafe void tl()
    {
        if (lo)
        {
            UninitializeDefaultDomain(null);
            lo = false;
        }
    }

    /// <summary>
    /// Runs the start-up stages for this domain in order, each recorded as finished.
    /// </summary>
    internal static unsafe void ti(LanguageSupport* c)
    {
        IsDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
        InitializedVtables = Progress.Finished;
        if (NeedsInitialization())
        {
            InitializeDefaultAppDomain(c);
        }
        InitializedNative = Progress.Finished;
        InitializedPerProcess = Progress.Finished;
        InitializedPerAppDomain = Progress.Finished;
        InitializeUninitializer(c);
        Initialized = 1;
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
        RunExitList(ref mh, ref ml);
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
    /// Stores the lock object behind a GCHandle.
    /// </summary>
    internal static unsafe void tz(object value)
    {
        LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when none exists.
    /// </summary>
    internal static unsafe object ua()
    {
        return LockHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(LockHandle)).Target;
    }

    /// <summary>
    /// Releases the lock object.
    /// </summary>
    internal static unsafe void ub()
    {
        if (LockHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(LockHandle)).Free();
            LockHandle = null;
        }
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

    /// <summary>
    /// Destructor of the callback object: frees the handle of the managed callbacks.
    /// </summary>
    internal static unsafe void rq(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c)
    {
        FreeSpiRoot((GcRootSpi*)((nint*)c + 1));
    }

    // String operations on the standard library layout: the characters live inline until the
    // capacity (offset 20) reaches 16, then in the heap block whose pointer takes the first word;
    // the size is at offset 16.

    internal static unsafe sbyte* StringChars(std.basic_string* c)
    {
        return 16u <= *(uint*)((sbyte*)c + 20) ? *(sbyte**)c : (sbyte*)c;
    }

    /// <summary>
    /// Gives the string room for capacity characters, keeping its current text.
    /// </summary>
    internal static unsafe void StringReserve(std.basic_string* c, uint capacity)
    {
        uint reserve = *(uint*)((sbyte*)c + 20);
        if (capacity <= reserve)
        {
            return;
        }
        uint size = *(uint*)((sbyte*)c + 16);
        sbyte* block = AllocateBytes(capacity + 1u, null, true);
        MoveChars(block, StringChars(c), size + 1u);
        if (16u <= reserve)
        {
            DeallocateBytes(*(sbyte**)c, reserve + 1u);
        }
        *(sbyte**)c = block;
        *(uint*)((sbyte*)c + 20) = capacity;
    }

    internal static unsafe void StringSetSize(std.basic_string* c, uint size)
    {
        *(uint*)((sbyte*)c + 16) = size;
        StringChars(c)[size] = 0;
    }

    /// <summary>
    /// Releases the heap block when the string was built and owns one, keeping the first newSize
    /// characters inline; the string is left with capacity 15 and size newSize.
    /// </summary>
    internal static unsafe void ny(std.basic_string* c, bool built, uint newSize)
    {
        uint reserve = *(uint*)((sbyte*)c + 20);
        if (built && 16u <= reserve)
        {
            sbyte* block = *(sbyte**)c;
            if (newSize != 0u)
            {
                MoveChars((sbyte*)c, block, newSize);
            }
            DeallocateBytes(block, reserve + 1u);
        }
        *(uint*)((sbyte*)c + 20) = 15u;
        StringSetSize(c, newSize);
    }

    /// <summary>
    /// Assigns count characters from ptr.
    /// </summary>
    internal static unsafe std.basic_string* oa(std.basic_string* c, sbyte* ptr, uint count)
    {
        StringReserve(c, count);
        MoveChars(StringChars(c), ptr, count);
        StringSetSize(c, count);
        return c;
    }

    /// <summary>
    /// Assigns at most count characters of right from roff; uint.MaxValue takes the rest.
    /// </summary>
    internal static unsafe std.basic_string* oa(std.basic_string* c, std.basic_string* right, uint roff, uint count)
    {
        uint size = *(uint*)((sbyte*)c + 16);
        return qr(c, 0u, size, right, roff, count);
    }

    /// <summary>
    /// Assigns count copies of ch.
    /// </summary>
    internal static unsafe std.basic_string* oa(std.basic_string* c, uint count, sbyte ch)
    {
        StringReserve(c, count);
        sbyte* chars = StringChars(c);
        for (uint i = 0u; i < count; i++)
        {
            chars[i] = ch;
        }
        StringSetSize(c, count);
        return c;
    }

    /// <summary>
    /// Appends count copies of ch.
    /// </summary>
    internal static unsafe std.basic_string* qv(std.basic_string* c, uint count, sbyte ch)
    {
        uint size = *(uint*)((sbyte*)c + 16);
        StringReserve(c, size + count);
        sbyte* chars = StringChars(c);
        for (uint i = 0u; i < count; i++)
        {
            chars[size + i] = ch;
        }
        StringSetSize(c, size + count);
        return c;
    }

    /// <summary>
    /// Replaces n0 characters at off with at most count characters of right from roff.
    /// </summary>
    internal static unsafe std.basic_string* qr(std.basic_string* c, uint off, uint n0, std.basic_string* right, uint roff, uint count)
    {
        uint size = *(uint*)((sbyte*)c + 16);
        uint rightSize = *(uint*)((sbyte*)right + 16);
        if (size < off || rightSize < roff)
        {
            throw new ArgumentOutOfRangeException(size < off ? nameof(off) : nameof(roff));
        }
        n0 = Math.Min(n0, size - off);
        count = Math.Min(count, rightSize - roff);
        sbyte[] inserted = new sbyte[count];
        sbyte* source = StringChars(right) + roff;
        for (uint i = 0u; i < count; i++)
        {
            inserted[i] = source[i];
        }
        uint newSize = size - n0 + count;
        StringReserve(c, newSize);
        sbyte* chars = StringChars(c);
        MoveChars(chars + off + count, chars + off + n0, size - off - n0);
        for (uint i = 0u; i < count; i++)
        {
            chars[off + i] = inserted[i];
        }
        StringSetSize(c, newSize);
        return c;
    }
}
