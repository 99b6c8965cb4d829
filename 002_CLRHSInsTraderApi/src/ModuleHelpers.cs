using System;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    // C runtime and Win32 entries the helpers call; handles are 32-bit values as in the native
    // module.
    [DllImport("ucrtbase.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strncpy(sbyte* dest, sbyte* src, uint count);

    [DllImport("ucrtbase.dll", EntryPoint = "_strdup", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strdup(sbyte* src);

    [DllImport("ucrtbase.dll", EntryPoint = "_mkdir", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int mkdir(sbyte* path);

    [DllImport("ucrtbase.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* block);

    [DllImport("ucrtbase.dll", EntryPoint = "isalnum", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int c);

    [DllImport("vcruntime140.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* dest, void* src, uint count);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId"), SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentProcessId();

    [DllImport("KERNEL32.dll", EntryPoint = "CreateEventW"), SuppressUnmanagedCodeSecurity]
    internal static extern int CreateEventW(int attributes, int manualReset, int initialState, int name);

    [DllImport("KERNEL32.dll", EntryPoint = "SetEvent"), SuppressUnmanagedCodeSecurity]
    internal static extern int SetEvent(int handle);

    [DllImport("KERNEL32.dll", EntryPoint = "ResetEvent"), SuppressUnmanagedCodeSecurity]
    internal static extern int ResetEvent(int handle);

    [DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject"), SuppressUnmanagedCodeSecurity]
    internal static extern uint WaitForSingleObject(int handle, uint milliseconds);

    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle"), SuppressUnmanagedCodeSecurity]
    internal static extern int CloseHandle(int handle);

    /// <summary>
    /// The managed callbacks behind a callback object's handle slot.
    /// </summary>
    internal static unsafe CLRHSInsTraderApi.CCLRHSInsTraderSpi yj(hd* c)
    {
        return SpiRoot_Get(c);
    }

    /// <summary>
    /// Destructor of the callback object: frees the handle of the managed callbacks.
    /// </summary>
    internal static unsafe void ur(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c)
    {
        SpiRoot_Free((hd*)((byte*)c + 4));
    }

    /// <summary>
    /// Frees a block the native side allocated, given as its 32-bit address.
    /// </summary>
    internal static unsafe void aaq(uint block)
    {
        free((void*)block);
    }

    /// <summary>
    /// Frees an object of the given size.
    /// </summary>
    internal static unsafe void delete(void* block, uint size)
    {
        free(block);
    }

    // String operations on the standard library layout: the characters live inline until the
    // capacity (offset 20) reaches 16, then in the heap block whose pointer takes the first word;
    // the size is at offset 16.

    internal static unsafe sbyte* StringChars(std.bn* c)
    {
        return 16u <= *(uint*)((byte*)c + 20) ? *(sbyte**)c : (sbyte*)c;
    }

    /// <summary>
    /// Gives the string room for capacity characters, keeping its current text.
    /// </summary>
    internal static unsafe void StringReserve(std.bn* c, uint capacity)
    {
        uint reserve = *(uint*)((byte*)c + 20);
        if (capacity <= reserve)
        {
            return;
        }
        uint size = *(uint*)((byte*)c + 16);
        sbyte* block = (sbyte*)Marshal.AllocHGlobal((int)capacity + 1);
        Buffer.MemoryCopy(StringChars(c), block, capacity + 1u, size + 1u);
        if (16u <= reserve)
        {
            Marshal.FreeHGlobal((IntPtr)(*(sbyte**)c));
        }
        *(sbyte**)c = block;
        *(uint*)((byte*)c + 20) = capacity;
    }

    internal static unsafe void StringSetSize(std.bn* c, uint size)
    {
        *(uint*)((byte*)c + 16) = size;
        StringChars(c)[size] = 0;
    }

    /// <summary>
    /// Releases the heap block when the string was built and owns one, keeping the first newSize
    /// characters inline; the string is left with capacity 15 and size newSize.
    /// </summary>
    internal static unsafe void ny(std.bn* c, bool built, uint newSize)
    {
        uint reserve = *(uint*)((byte*)c + 20);
        if (built && 16u <= reserve)
        {
            sbyte* block = *(sbyte**)c;
            Buffer.MemoryCopy(block, c, 16, Math.Min(newSize, 15u));
            Marshal.FreeHGlobal((IntPtr)block);
        }
        *(uint*)((byte*)c + 20) = 15u;
        StringSetSize(c, newSize);
    }

    /// <summary>
    /// Assigns count characters from ptr.
    /// </summary>
    internal static unsafe std.bn* oa(std.bn* c, sbyte* ptr, uint count)
    {
        StringReserve(c, count);
        Buffer.MemoryCopy(ptr, StringChars(c), count, count);
        StringSetSize(c, count);
        return c;
    }

    /// <summary>
    /// Assigns count copies of ch.
    /// </summary>
    internal static unsafe std.bn* oa(std.bn* c, uint count, sbyte ch)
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
    internal static unsafe std.bn* qv(std.bn* c, uint count, sbyte ch)
    {
        uint size = *(uint*)((byte*)c + 16);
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
    internal static unsafe std.bn* qr(std.bn* c, uint off, uint n0, std.bn* right, uint roff, uint count)
    {
        uint size = *(uint*)((byte*)c + 16);
        uint rightSize = *(uint*)((byte*)right + 16);
        if (size < off || rightSize < roff)
        {
            throw new ArgumentOutOfRangeException(size < off ? nameof(off) : nameof(roff));
        }
        n0 = Math.Min(n0, size - off);
        count = Math.Min(count, rightSize - roff);
        sbyte[] inserted = new sbyte[count];
        Marshal.Copy((IntPtr)(StringChars(right) + roff), (byte[])(Array)inserted, 0, (int)count);
        uint newSize = size - n0 + count;
        StringReserve(c, newSize);
        sbyte* chars = StringChars(c);
        Buffer.MemoryCopy(chars + off + n0, chars + off + count, size - off - n0, size - off - n0);
        for (uint i = 0u; i < count; i++)
        {
            chars[off + i] = inserted[i];
        }
        StringSetSize(c, newSize);
        return c;
    }
}

namespace CLRHSInsTraderApi
{
    internal partial class Module1
    {
        /// <summary>
        /// The managed callbacks behind a callback object's handle slot.
        /// </summary>
        internal static unsafe CCLRHSInsTraderSpi yj(hd* c)
        {
            return global::Module1.yj(c);
        }
    }
}
