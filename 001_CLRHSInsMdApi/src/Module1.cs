/*
 * Bridges a native market-data API to managed code and carries the runtime support that bridge
 * needs. Native callbacks arrive at the Impl methods. Each one copies a native record field by
 * field from fixed byte offsets into a new managed field object, or passes null when the pointer
 * is null. It then forwards the result to the managed spi object, which it reaches through a
 * GCHandle stored one pointer into the native impl object. Around that sit string and allocator
 * helpers whose strings keep characters inline while the reserve word at offset 20 is below 16,
 * and allocation that aligns blocks of 4096 bytes or more to 32 bytes. Module startup and shutdown
 * share a reference-counted global lock and growable exit-callback lists held as encoded pointers,
 * and each startup step records its failure message before it runs.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module1 {
    /// <summary>
    /// The Progress fields are changed in this class only by the Reset methods, which each return
    /// exactly one of them to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress InitializedVtables;
    /// <summary>
    /// DomainUnload swaps this to 1 with Interlocked.Exchange, so only the first unload
    /// notification that finds it at 0 goes on to tear anything down.
    /// </summary>
    [FixedAddressValueType]
    internal static int Uninitialized;
    [FixedAddressValueType]
    internal static Progress InitializedNative;
    /// <summary>
    /// While this is 0, DomainUnload returns without doing anything; ResetInitialized puts it back
    /// to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int Initialized;
    [FixedAddressValueType]
    internal static Progress InitializedPerProcess;
    [FixedAddressValueType]
    internal static bool IsDefaultDomain;
    [FixedAddressValueType]
    internal static Progress InitializedPerAppDomain;
    /// <summary>
    /// Holds an EncodePointer-encoded address one slot past the last stored exit callback; equal to
    /// the begin pointer when the list is empty, as _initatexit_app_domain sets it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw value of a GCHandle to the lock object; GetLockObject treats null as "no lock" and
    /// returns null rather than a handle.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* LockHandle;
    /// <summary>
    /// Counts ConstructLock calls not yet matched by DestructLock; the lock object is released only
    /// when it drops back to zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int RefCount;
    /// <summary>
    /// Capacity of the app-domain exit list in entries, not bytes: 32 entries for the initial
    /// 128-byte block.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Pointers in the exit lists are stored encoded; they must pass through this before being
    /// dereferenced or compared.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Counterpart of DecodePointer, applied to the exit-list bounds each time they are written
    /// back.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Called by the allocation helpers when a pointer check fails; it does not return to the
    /// caller.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("vcruntime140.dll", EntryPoint = "_CxxThrowException", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxDetectRethrow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxExceptionFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("msvcp140.dll", EntryPoint = "__ExceptionPtrDestroy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_copy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Raises the standard library length_error with the given message.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xlength_error@std@@YAXPBD@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?_Xout_of_range@std@@YAXPBD@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    [DllImport("msvcp140.dll", EntryPoint = "__ExceptionPtrCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Raw allocation used by AllocateBytes; a zero result is treated as failure there.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* @new(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("vcruntime140.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_destroy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameA", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetComputerNameA(sbyte* p0, uint* p1);

    [DllImport("vcruntime140.dll", EntryPoint = "strchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strchr(sbyte* p0, int p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentProcessId();

    [DllImport("ucrtbase.dll", EntryPoint = "atoi", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atoi(sbyte* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);

    [DllImport("vcruntime140.dll", EntryPoint = "memchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memchr(void* p0, int p1, uint p2);

    [DllImport("ucrtbase.dll", EntryPoint = "_mkdir", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int mkdir(sbyte* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "ResetEvent", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ResetEvent(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "SetEvent", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetEvent(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbase.dll", EntryPoint = "isalnum", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbase.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("ucrtbase.dll", EntryPoint = "system", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int system(sbyte* p0);

    /// <summary>
    /// ConstructEvent passes 0 for manual reset and 0 for initial state, so events start unsignaled
    /// and reset themselves after releasing one waiter.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "CreateEventW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

    [DllImport("ucrtbase.dll", EntryPoint = "_mktime64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _mktime64(tm* p0);

    /// <summary>
    /// WaitEvent maps the raw result: 0 means signaled, 258 is WAIT_TIMEOUT, and any other value is
    /// reported as abnormal.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbase.dll", EntryPoint = "_strdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strdup(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DeleteArray(void* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);

    /// <summary>
    /// Factory exported by the native market-data library; the returned CHSInsMdApi pointer is the
    /// native API object.
    /// </summary>
    [DllImport("HSInsMdApi.dll", EntryPoint = "NewInsMdApi", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CHSInsMdApi* NewInsMdApi(sbyte* p0, sbyte* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("ucrtbase.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("ucrtbase.dll", EntryPoint = "abort", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", EntryPoint = "__FrameUnwindFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* c)
    {
        __ExceptionPtrDestroy(c);
    }

    /// <summary>
    /// Copies _Rhs into the storage at c and returns c, so the call can stand where a copy
    /// constructor result is expected.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* c, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(c, _Rhs);
        return c;
    }

    /// <summary>
    /// Placement form: no memory is obtained, _Size is ignored, and the caller's address comes back
    /// unchanged.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// memmove tolerates overlapping ranges; with a zero count it is skipped entirely and the
    /// destination pointer is returned as is.
    /// </summary>
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result;
        if (_Count == 0)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)memmove(_First1, _First2, _Count);
        }
        return result;
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// The new object's first pointer-sized word is cleared rather than copied, so it never shares
    /// whatever the source A_0 points to there.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base12* CopyContainerBase(std._Container_base12* c, std._Container_base12* A_0)
    {
        *(void**)c = null;
        return c;
    }

    /// <summary>
    /// Copies the parent's first word into the iterator; a null parent leaves the iterator's
    /// existing value untouched.
    /// </summary>
    internal static unsafe void AdoptContainer(std._Iterator_base12* c, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(void**)c = *(void**)_Parent;
        }
    }

    [SpecialName]
    internal static unsafe std.proxy_allocator* CopyProxyAllocator(std.proxy_allocator* c, std.proxy_allocator* A_0)
    {
        return c;
    }

    [SpecialName]
    internal static unsafe std.proxy_wrap_alloc* CopyProxyWrapAlloc(std.proxy_wrap_alloc* c, std.proxy_wrap_alloc* A_0)
    {
        return c;
    }

    /// <summary>
    /// Differs from the constructor path only in the first flag passed to ny: true here, false in
    /// every ConstructString overload.
    /// </summary>
    internal static unsafe void DestroyString(std.basic_string* c)
    {
        ny(c, true, 0u);
    }

    /// <summary>
    /// Length (offset 16) and reserve (offset 20) are zeroed before ny runs, so nothing stale is
    /// read from uninitialized memory.
    /// </summary>
    [SpecialName]
    internal static unsafe std.basic_string* ConstructString(std.basic_string* c, std.basic_string* _Right)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        ny(c, false, 0u);
        oa(c, _Right, 0u, uint.MaxValue);
        return c;
    }

    /// <summary>
    /// Returns the source allocator f, so a copied string keeps using the same allocator as the one
    /// it was copied from.
    /// </summary>
    internal static unsafe std.allocator* SelectOnCopy(std.allocator* c, std.allocator* f, std._Nil A_0)
    {
        return f;
    }

    /// <summary>
    /// String layout used throughout: bytes 0–15 hold either the characters inline or a pointer to
    /// heap characters, offset 16 holds the length and offset 20 the reserve.
    /// </summary>
    internal static unsafe uint* GetSizePtr(std.string_alloc* c)
    {
        return (uint*)((sbyte*)c + 16);
    }

    /// <summary>
    /// Allocator, string_val, buffer and compressed_pair all start at the same address, so these
    /// accessors return c reinterpreted without any offset.
    /// </summary>
    internal static unsafe std.allocator* GetAllocator(std.string_alloc* c)
    {
        return (std.allocator*)c;
    }

    internal static unsafe std.allocator* GetAllocatorConst(std.string_alloc* c)
    {
        return (std.allocator*)c;
    }

    internal static unsafe std.string_alloc* ConstructStringAlloc(std.string_alloc* c, std.wrap_alloc* _Al)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        return c;
    }

    internal static unsafe uint GetStringSize(std.basic_string* c)
    {
        return *(uint*)((sbyte*)c + 16);
    }

    internal static unsafe std.allocator* GetPairFirst(std.compressed_pair* c)
    {
        return (std.allocator*)c;
    }

    internal static unsafe std.allocator* GetPairFirstConst(std.compressed_pair* c)
    {
        return (std.allocator*)c;
    }

    internal static unsafe std.wrap_alloc* ConvertWrapAlloc(std.wrap_alloc* c, std.wrap_alloc* _Al)
    {
        return c;
    }

    internal static unsafe void Deallocate(std.allocator* c, sbyte* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count);
    }

    internal static unsafe std.allocator* ConstructAllocator(std.allocator* c, std.wrap_alloc* _Right)
    {
        return c;
    }

    internal static unsafe uint* GetReservePtr(std.string_alloc* c)
    {
        return (uint*)((sbyte*)c + 20);
    }

    internal static unsafe uint* GetSizePtrConst(std.string_alloc* c)
    {
        return (uint*)((sbyte*)c + 16);
    }

    internal static unsafe std.string_val._Bxty* GetBuffer(std.string_alloc* c)
    {
        return (std.string_val._Bxty*)c;
    }

    internal static unsafe std.string_val* GetStringVal(std.string_alloc* c)
    {
        return (std.string_val*)c;
    }

    internal static unsafe std.string_val* GetStringValConst(std.string_alloc* c)
    {
        return (std.string_val*)c;
    }

    internal static unsafe std.string_val* GetPairSecond(std.compressed_pair* c)
    {
        return (std.string_val*)c;
    }

    internal static unsafe std.string_val* GetPairSecondConst(std.compressed_pair* c)
    {
        return (std.string_val*)c;
    }

    /// <summary>
    /// Fixed at one less than uint.MaxValue regardless of c.
    /// </summary>
    internal static unsafe uint GetMaxSize(std.basic_string* c)
    {
        return 4294967294u;
    }

    [SpecialName]
    internal static unsafe std.allocator_base* CopyAllocatorBase(std.allocator_base* c, std.allocator_base* A_0)
    {
        return c;
    }

    internal static unsafe void Deallocate(std.wrap_alloc* c, sbyte* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count);
    }

    [SpecialName]
    internal static unsafe std.wrap_alloc* CopyWrapAlloc(std.wrap_alloc* c, std.wrap_alloc* A_0)
    {
        return c;
    }

    internal static unsafe uint GetAllocatorMaxSize(std.allocator* c, std._Nil A_0)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Aligned allocation is requested, so counts of 4096 and above get a 32-byte aligned block;
    /// the matching Deallocate must receive the same count for DeallocateBytes to find the raw
    /// block.
    /// </summary>
    internal static unsafe sbyte* Allocate(std.allocator* c, uint _Count)
    {
        return AllocateBytes(_Count, null, true);
    }

    internal static unsafe uint MaxSizeOf(std.wrap_alloc* _Al)
    {
        return uint.MaxValue;
    }

    internal static unsafe sbyte* Allocate(std.wrap_alloc* c, uint _Count)
    {
        return AllocateBytes(_Count, null, true);
    }

    internal static unsafe uint GetAllocatorMaxSize(std.wrap_alloc* c)
    {
        return uint.MaxValue;
    }

    internal static unsafe std.wrap_alloc* ForwardWrapAlloc(std.wrap_alloc* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Only length and reserve are zeroed; the inline buffer or pointer bytes at offsets 0–15 are
    /// left as they were.
    /// </summary>
    internal static unsafe std.compressed_pair* ConstructPair(std.compressed_pair* c, std._One_then_variadic_args_t __unnamed000, std.wrap_alloc* _Val1)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        return c;
    }

    /// <summary>
    /// Character pointers need no destruction, so this and the other DestroyPointer variants do
    /// nothing.
    /// </summary>
    internal static unsafe void DestroyPointer(std.allocator* c, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte* ForwardChars(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the pointer value *f into *_Ptr; a null destination skips the write instead of
    /// faulting.
    /// </summary>
    internal static unsafe void ConstructPointer(std.allocator* c, sbyte** _Ptr, sbyte** f)
    {
        if (_Ptr != null)
        {
            *_Ptr = *f;
        }
    }

    /// <summary>
    /// Reverses AllocateBytes: for counts of 4096 and more, the pointer handed out is not the start
    /// of the allocation. The raw start sits in the 4 bytes just below it and must be recovered
    /// before delete.
    /// </summary>
    internal static unsafe void DeallocateBytes(sbyte* _Ptr, uint _Count)
    {
        if (4096u <= _Count)
        {
            // A large block from AllocateBytes always lands on a 32-byte boundary, so any low five
            // bits set means the pointer did not come from that path.
            if (((uint)_Ptr & 0x1F) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Reads the raw block start that AllocateBytes stored just below the aligned pointer;
            // it must lie below the aligned address.
            uint num = (uint)(*(nint*)((nint)_Ptr - 4));
            if (!(num < (nuint)(nint)_Ptr))
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // The gap between the raw and aligned addresses is between 4 and 35 bytes. With raw
            // 0x1000, AllocateBytes returns 0x1020, a 32-byte gap that passes both checks.
            uint val = (uint)((nint)_Ptr - (nint)num);
            if (4u > val)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (val > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            _Ptr = (sbyte*)num;
        }
        // For small counts the pointer was returned by @new unchanged, so it is deleted directly;
        // a mismatched count would send an aligned pointer here.
        delete(_Ptr);
    }

    /// <summary>
    /// Zero bytes yields null without allocating. Large aligned requests over-allocate by 35 bytes:
    /// 31 for rounding up to 32 and 4 for storing the raw start.
    /// </summary>
    internal static unsafe sbyte* AllocateBytes(uint _Count, sbyte* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        if (_Count == 0)
        {
            return null;
        }
        void* ptr;
        if (_Try_aligned_allocation && 4096u <= _Count)
        {
            // If adding 35 wraps around, the sum is no larger than _Count, which signals an
            // overflow and raises bad_alloc. A request of 4096 bytes becomes 4131.
            uint val = _Count + 35;
            if (val <= _Count)
            {
                ThrowBadAlloc();
            }
            uint num = (uint)@new(val);
            if (num == 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Rounds raw+35 down to a multiple of 32, leaving 4 to 35 bytes below. Raw 0x201C
            // gives 0x2020, a 4-byte gap; raw 0x201D gives 0x2040, a 35-byte gap. The raw start is
            // then stored in the 4 bytes just below.
            ptr = (void*)((num + 35) & 0xFFFFFFE0u);
            *(nint*)((nint)ptr - 4) = (int)num;
        }
        else
        {
            ptr = @new(_Count);
            if (ptr == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return (sbyte*)ptr;
    }

    internal static unsafe std.string_val* ConstructStringVal(std.string_val* c)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        return c;
    }

    [SpecialName]
    internal static unsafe std.char_traits* CopyCharTraits(std.char_traits* c, std.char_traits* A_0)
    {
        return c;
    }

    [SpecialName]
    internal static unsafe std.char_traits_base* CopyCharTraitsBase(std.char_traits_base* c, std.char_traits_base* A_0)
    {
        return c;
    }

    internal static unsafe std.wrap_alloc* MoveWrapAlloc(std.wrap_alloc* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyPointerStatic(std.wrap_alloc* _Al, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte* ForwardChars(sbyte* _Val, std._Default_allocate_tag __unnamed001)
    {
        return _Val;
    }

    internal static unsafe sbyte** ForwardPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructPointerStatic(std.wrap_alloc* _Al, sbyte** _Ptr, sbyte** c)
    {
        if (_Ptr != null)
        {
            *_Ptr = *c;
        }
    }

    internal static unsafe void DestroyPointer(std.wrap_alloc* c, sbyte** _Ptr)
    {
    }

    internal static unsafe void ConstructPointer(std.wrap_alloc* c, sbyte** _Ptr, sbyte** f)
    {
        if (_Ptr != null)
        {
            *_Ptr = *f;
        }
    }

    /// <summary>
    /// Standard mktime semantics: normalizes the fields of *_Tm as local time and returns seconds
    /// since the epoch, or -1 when the time cannot be represented.
    /// </summary>
    internal static unsafe long MakeTime64(tm* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal static double fabsl(double _X)
    {
        return Math.Abs(_X);
    }

    internal static double floorl(double _X)
    {
        return Math.Floor(_X);
    }

    /// <summary>
    /// C# % on doubles keeps the sign of the dividend, as C fmod does: -7.5 % 2 gives -1.5.
    /// </summary>
    internal static double fmodl(double _X, double _Y)
    {
        return _X % _Y;
    }

    /// <summary>
    /// Integer exponents go through PowInt's repeated squaring rather than Math.Pow.
    /// </summary>
    internal static double pow(double _Xx, int _Yx)
    {
        return PowInt(_Xx, _Yx);
    }

    internal static double fabs(double _Xx)
    {
        return Math.Abs(_Xx);
    }

    internal static double floor(double _Xx)
    {
        return Math.Floor(_Xx);
    }

    internal static double fmod(double _Xx, double _Yx)
    {
        return _Xx % _Yx;
    }

    /// <summary>
    /// Bytes are compared as unsigned, so a byte of 0x80 or more sorts after every ASCII character.
    /// The result is -1, 0 or 1 from the first differing position, and a zero count gives 0.
    /// </summary>
    internal static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        for (uint i = 0; i < _Count; i++)
        {
            byte b = ((byte*)_First1)[i];
            byte b2 = ((byte*)_First2)[i];
            if (b < b2)
            {
                return -1;
            }
            if (b > b2)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Counts bytes up to the terminator, which must exist; the empty string is handled before the
    /// loop because the do-while would otherwise skip the first byte.
    /// </summary>
    internal static unsafe uint CharsLength(sbyte* _First)
    {
        uint result;
        if (*_First == 0)
        {
            result = 0u;
        }
        else
        {
            sbyte* ptr = _First;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            result = (uint)(int)((nint)ptr - (nint)_First);
        }
        return result;
    }

    /// <summary>
    /// Copies at most size-1 bytes and then forces a terminator at dest[size-1], so the result is
    /// always terminated even when src is longer. With size 4 and "ABCDEF", dest becomes "ABC".
    /// </summary>
    internal static unsafe sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
    {
        if (dest == null)
        {
            return null;
        }
        // A null source still empties the destination before returning null, so callers see an
        // empty string rather than stale text.
        if (src == null)
        {
            *dest = 0;
            return null;
        }
        if (size == 0)
        {
            return null;
        }
        // strncpy pads with zeros when src is shorter than size-1, so the whole range up to the
        // forced terminator is written.
        sbyte* result = strncpy(dest, src, size - 1);
        *(sbyte*)(size + (nint)dest - 1) = 0;
        return result;
    }

    /// <summary>
    /// Releases an array through DeleteArray and nulls the caller's pointer, so a second call finds
    /// 0 and does nothing.
    /// </summary>
    internal static unsafe void retDataRelease(void** pRetData)
    {
        uint num = (uint)(*(nint*)pRetData);
        if (num != 0)
        {
            DeleteArray((void*)num);
            *(nint*)pRetData = 0;
        }
    }

    /// <summary>
    /// Creates every directory along the path. Each '\' (92) or '/' (47) is briefly replaced by a
    /// terminator so the prefix up to it is passed to mkdir, then restored. For "a/b/c" the calls
    /// are mkdir("a"), mkdir("a/b") and mkdir("a/b/c").
    /// </summary>
    internal static unsafe void mkdirFullPath(sbyte* path)
    {
        sbyte* ptr = strdup(path);
        if (*ptr != 0)
        {
            sbyte* ptr2 = ptr;
            do
            {
                sbyte b = *ptr2;
                if (b == 92 || b == 47)
                {
                    sbyte b2 = b;
                    *ptr2 = 0;
                    // The mkdir result is ignored, so directories that already exist do not stop
                    // the walk.
                    mkdir(ptr);
                    *ptr2 = b2;
                }
                ptr2++;
            }
            while (*ptr2 != 0);
        }
        // The loop only covers prefixes ending before a separator; this call creates the full
        // path, including its last component.
        mkdir(ptr);
        free(ptr);
    }

    /// <summary>
    /// Removes every occurrence of c in place by copying kept bytes forward and re-terminating.
    /// "1,234,5" with ',' becomes "12345"; a zero c removes nothing, since the loop stops at the
    /// terminator first.
    /// </summary>
    internal static unsafe void DelChar(sbyte* src, sbyte c)
    {
        sbyte* ptr = src;
        for (sbyte b = *src; b != 0; b = *src)
        {
            if (b != c)
            {
                *ptr = b;
                ptr++;
            }
            src++;
        }
        *ptr = 0;
    }

    /// <summary>
    /// Maps a zero character to a space (32) and returns any other value unchanged.
    /// </summary>
    internal static sbyte IsCharNULL(sbyte val)
    {
        return (val != 0) ? val : ((sbyte)32);
    }

    /// <summary>
    /// Scales by 10^p, adds 0.5 and truncates through an int cast. 2.345 with p=2 gives
    /// 234.5+0.5=235, then 2.35. Truncation goes toward zero, so -2.345 gives -234.5+0.5=-234, then
    /// -2.34.
    /// </summary>
    internal static double round(double v, int p)
    {
        v = (int)(PowInt(10.0, p) * v + 0.5);
        return v / PowInt(10.0, p);
    }

    /// <summary>
    /// Returns 1 when the string is non-null and non-empty, and 0 for null or empty.
    /// </summary>
    internal static unsafe int isnull(sbyte* d_str)
    {
        if (d_str != null && *d_str != 0)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns -1 when either string is null or empty and 1 when the lengths differ, whichever is
    /// longer. Otherwise it returns the 8-bit signed difference at the first differing byte, or 0
    /// when equal: "abc" against "abd" gives -1.
    /// </summary>
    internal static unsafe int hs_strcmp(sbyte* d_str, sbyte* s_str)
    {
        if (d_str != null)
        {
            sbyte b = *d_str;
            if (b != 0 && s_str != null)
            {
                sbyte b2 = *s_str;
                if (b2 != 0)
                {
                    sbyte* ptr = d_str;
                    do
                    {
                        ptr++;
                    }
                    while (*ptr != 0);
                    int num = (int)((nint)ptr - (nint)d_str);
                    sbyte* ptr2 = s_str;
                    do
                    {
                        ptr2++;
                    }
                    while (*ptr2 != 0);
                    int num2 = (int)((nint)ptr2 - (nint)s_str);
                    if (num != num2)
                    {
                        return 1;
                    }
                    sbyte b3 = (sbyte)(b - b2);
                    if (b3 == 0)
                    {
                        // The fixed distance between the two strings lets one advancing pointer
                        // read matching positions in both.
                        int num3 = (int)((nint)s_str - (nint)d_str);
                        while (true)
                        {
                            // When the byte just compared was the terminator, both strings ended
                            // together with no difference, and b3 is still 0.
                            sbyte b4 = b;
                            d_str++;
                            if (b4 == 0)
                            {
                                break;
                            }
                            b = *d_str;
                            b3 = (sbyte)(b - *(sbyte*)(num3 + (nint)d_str));
                            if (b3 != 0)
                            {
                                break;
                            }
                        }
                    }
                    return b3;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Trims spaces (32) only, not tabs or other whitespace, in place, and returns the same
    /// pointer. "  ab  " first loses its trailing spaces to become "  ab", then shifts left by 2 to
    /// "ab".
    /// </summary>
    internal static unsafe sbyte* trim(sbyte* str)
    {
        if (str == null || *str == 0)
        {
            return str;
        }
        sbyte* ptr = str;
        do
        {
            ptr++;
        }
        while (*ptr != 0);
        int num = (int)((nint)ptr - (nint)str);
        // Walks num back while the preceding byte is a space; an all-space string reaches num 0
        // and is cut to empty.
        if (*(sbyte*)((nint)str + num - 1) == 32)
        {
            while (num > 0)
            {
                num -= 1;
                if (num == 0 || *(sbyte*)((nint)str + num - 1) != 32)
                {
                    break;
                }
            }
        }
        *(sbyte*)(num + (nint)str) = 0;
        int num2 = 0;
        if (*str == 32)
        {
            do
            {
                num2++;
            }
            while (*(sbyte*)(num2 + (nint)str) == 32);
            if (num2 > 0)
            {
                // Moves the remaining text plus its terminator left over the leading spaces:
                // num-num2 characters plus one byte for the terminator.
                memmove(str, str + num2, (uint)(num - num2 + 1));
            }
        }
        return str;
    }

    /// <summary>
    /// Rounds half away from zero to n decimals, working on the magnitude and restoring the sign at
    /// the end; a negative n returns f untouched.
    /// </summary>
    internal static double hs_round(double f, int n)
    {
        int num = 1;
        if (n < 0)
        {
            return f;
        }
        if (f < 0.0)
        {
            num = -1;
        }
        f = Math.Abs(f);
        double num2 = Math.Pow(10.0, n);
        // A tiny nudge, min(1/(10^n*100), 1e-8), pushes values stored just below a half up past
        // it. 2.675 is stored as 2.67499999…; adding 1e-8 and scaling by 100 gives 267.500001,
        // which rounds to 268, so 2.68.
        double num3 = 1.0 / (num2 * 100.0);
        if (num3 > 1E-08)
        {
            num3 = 1E-08;
        }
        f = num3 + f;
        double num4 = num2 * f;
        double num5 = num4 % 1.0;
        double num6 = num5 - 0.5;
        // For a non-negative magnitude the fraction is never below zero, so only the first branch
        // can change num4 before floor.
        if (num6 >= 0.0)
        {
            num4 += 1.0;
        }
        else if (num6 + 1.0 < 0.0)
        {
            num4 -= 1.0;
        }
        return Math.Floor(num4) / num2 * (double)num;
    }

    /// <summary>
    /// Accepts letters, digits, '+' (43) and '/' (47); the padding character '=' is not accepted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBase64Char(byte c)
    {
        return ((isalnum(c) != 0 || c == 43 || c == 47) ? 1u : 0u) switch
        {
            0u => false, 
            1u => true, 
            _ => true, 
        };
    }

    /// <summary>
    /// True if the string contains '&amp;' (38) anywhere; null or empty gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool isArbit(sbyte* contract)
    {
        if (contract == null)
        {
            return false;
        }
        for (sbyte* ptr = contract; *ptr != 0; ptr++)
        {
            if (*ptr == 38)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// CDate is read as consecutive ints: year, month and day at indexes 0–2, then hour, minute,
    /// second and millisecond at indexes 3–6 for the time methods.
    /// </summary>
    internal static unsafe CDate* ConstructDate(CDate* c, int year, int month, int day)
    {
        *(int*)c = year;
        *((int*)c + 1) = month;
        *((int*)c + 2) = day;
        return c;
    }

    /// <summary>
    /// Splits a YYYYMMDD number as year = date/10000, month = (date/100)%100 and day = date%100,
    /// with no range check: 123456 gives year 12, month 34, day 56.
    /// </summary>
    internal static unsafe CDate* ConstructDate(CDate* c, int date)
    {
        *(int*)c = date / 10000;
        int num = date / 100;
        *((int*)c + 1) = num % 100;
        *((int*)c + 2) = date - num * 100;
        return c;
    }

    /// <summary>
    /// Inverse of the integer constructor: year, month and day recombine as year*10000 + month*100
    /// + day.
    /// </summary>
    internal static unsafe int ToDateNumber(CDate* c)
    {
        return (*(int*)c * 100 + *((int*)c + 1)) * 100 + *((int*)c + 2);
    }

    /// <summary>
    /// Packs hour, minute and second as HHMMSS: 9, 30 and 5 give 93005.
    /// </summary>
    internal static unsafe int ToTimeNumber(CDate* c)
    {
        return (*((int*)c + 3) * 100 + *((int*)c + 4)) * 100 + *((int*)c + 5);
    }

    /// <summary>
    /// 9:30:05.250 gives ((9*60+30)*60+5)*1000+250 = 34205250 milliseconds since midnight.
    /// </summary>
    internal static unsafe int ToMillisecondOfDay(CDate* c)
    {
        return ((*((int*)c + 3) * 60 + *((int*)c + 4)) * 60 + *((int*)c + 5)) * 1000 + *((int*)c + 6);
    }

    internal static int GetProcessId()
    {
        return (int)GetCurrentProcessId();
    }

    /// <summary>
    /// The handle is stored in the first word of CEvent; a failed CreateEventW leaves null there,
    /// and the other event methods pass it on as is.
    /// </summary>
    internal static unsafe CEvent* ConstructEvent(CEvent* c)
    {
        *(void**)c = CreateEventW(null, 0, 0, null);
        return c;
    }

    internal static unsafe void SignalEvent(CEvent* c)
    {
        SetEvent(*(void**)c);
    }

    /// <summary>
    /// A negative timeout cast to uint becomes a huge wait; -1 becomes 0xFFFFFFFF, the INFINITE
    /// value for WaitForSingleObject.
    /// </summary>
    internal static unsafe CEvent.EventWaitState WaitEvent(CEvent* c, int timeout)
    {
        int num = (int)WaitForSingleObject(*(void**)c, (uint)timeout);
        return (num != 0) ? ((num != 258) ? CEvent.EventWaitState.Wait_Abnormal : CEvent.EventWaitState.Wait_Timeout) : CEvent.EventWaitState.Wait_Singaled;
    }

    internal static unsafe void ClearEvent(CEvent* c)
    {
        ResetEvent(*(void**)c);
    }

    internal static unsafe void CloseEvent(CEvent* c)
    {
        CloseHandle(*(void**)c);
    }

    /// <summary>
    /// When the byte at offset 12 equals 1, this blocks without timeout until the handle is
    /// signaled before closing it; otherwise it closes at once.
    /// </summary>
    internal static unsafe void CloseThread(CThread* c)
    {
        if (*((byte*)c + 12) == 1)
        {
            WaitForSingleObject(*(void**)c, uint.MaxValue);
        }
        CloseHandle(*(void**)c);
    }

    internal static unsafe std.basic_string* ReplaceString(std.basic_string* c, uint _Off, uint _N0, std.basic_string* _Right)
    {
        return qr(c, _Off, _N0, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.basic_string* AppendChar(std.basic_string* c, sbyte _Ch)
    {
        return qv(c, 1u, _Ch);
    }

    /// <summary>
    /// Starts from an empty string, then takes over _Right's contents through MoveAssignString.
    /// </summary>
    internal static unsafe std.basic_string* MoveConstructString(std.basic_string* c, std.basic_string* _Right)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        ny(c, false, 0u);
        MoveAssignString(c, _Right);
        return c;
    }

    internal static unsafe std.basic_string* ConstructString(std.basic_string* c, uint _Count, sbyte _Ch)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        ny(c, false, 0u);
        oa(c, _Count, _Ch);
        return c;
    }

    /// <summary>
    /// Measures _Ptr the same way CharsLength does, so _Ptr must be non-null and terminated.
    /// </summary>
    internal static unsafe std.basic_string* ConstructString(std.basic_string* c, sbyte* _Ptr)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        ny(c, false, 0u);
        uint num;
        if (*_Ptr == 0)
        {
            num = 0u;
        }
        else
        {
            sbyte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            num = (uint)(int)((nint)ptr - (nint)_Ptr);
        }
        oa(c, _Ptr, num);
        return c;
    }

    internal static unsafe std.basic_string* ConstructString(std.basic_string* c)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        ny(c, false, 0u);
        return c;
    }

    internal static unsafe std.string_alloc* ConstructStringAllocMove(std.string_alloc* c, std.wrap_alloc* _Al)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        return c;
    }

    internal static unsafe std.basic_string* AssignString(std.basic_string* c, sbyte* _Ptr)
    {
        uint num;
        if (*_Ptr == 0)
        {
            num = 0u;
        }
        else
        {
            sbyte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            num = (uint)(int)((nint)ptr - (nint)_Ptr);
        }
        return oa(c, _Ptr, num);
    }

    /// <summary>
    /// A reserve below 16 means _Right's characters are inline, so they are copied byte by byte,
    /// including the terminator (length+1 bytes).
    /// </summary>
    internal static unsafe void MoveAssignString(std.basic_string* c, std.basic_string* _Right)
    {
        if (*(uint*)((sbyte*)_Right + 20) < 16u)
        {
            uint num = *(uint*)((sbyte*)_Right + 16) + 1;
            // The check guards against length+1 wrapping to 0, which would ask memmove for
            // nothing.
            if (num != 0)
            {
                memmove(c, _Right, num);
            }
        }
        else
        {
            // For heap storage, ownership moves instead: the pointer is taken and _Right's is
            // cleared, so _Right no longer refers to the buffer.
            if (c != null)
            {
                *(void**)c = *(void**)_Right;
            }
            *(void**)_Right = null;
        }
        *(uint*)((sbyte*)c + 16) = *(uint*)((sbyte*)_Right + 16);
        *(uint*)((sbyte*)c + 20) = *(uint*)((sbyte*)_Right + 20);
        ny(_Right, false, 0u);
    }

    internal static unsafe std.wrap_alloc* ConstructWrapAlloc(std.wrap_alloc* c)
    {
        return c;
    }

    /// <summary>
    /// True when _Ptr lies within [data, data+length). For a 5-character string at D, D+4 is inside
    /// and D+5 is not. The data start is the object itself when reserve is below 16, otherwise the
    /// stored pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(std.basic_string* c, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            uint myres = *(uint*)((sbyte*)c + 20);
            sbyte* ptr = ((16u > myres) ? ((sbyte*)c) : *(sbyte**)c);
            if ((nuint)(nint)_Ptr >= (nuint)(nint)ptr)
            {
                sbyte* ptr2 = ((16u > myres) ? ((sbyte*)c) : *(sbyte**)c);
                if ((nuint)(*(int*)((sbyte*)c + 16) + (nint)ptr2) > (nuint)(nint)_Ptr)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Binary exponentiation over the absolute exponent. For 10^3: bit 1 gives r=10 and the base
    /// squares to 100; bit 1 again gives r=1000 and the loop stops. A negative exponent returns the
    /// reciprocal, and exponent 0 gives 1.
    /// </summary>
    internal static double PowInt(double _Xx, int _Yx)
    {
        uint num = ((_Yx < 0) ? ((uint)(-_Yx)) : ((uint)_Yx));
        double num2 = 1.0;
        while (true)
        {
            if ((num & 1) != 0)
            {
                num2 *= _Xx;
            }
            num >>= 1;
            if (num == 0)
            {
                break;
            }
            _Xx *= _Xx;
        }
        return _Yx switch
        {
            < 0 => 1.0 / num2, 
            _ => num2, 
        };
    }

    internal static void NoOperation()
    {
    }

    internal static double PowIntBase(int _Left, double _Right)
    {
        return Math.Pow(_Left, _Right);
    }

    internal static double ModInt(double _Left, int _Right)
    {
        return _Left % _Right;
    }

    internal static unsafe std.allocator* ForwardAllocator(std.allocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.basic_string* MoveString(std.basic_string* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.compressed_pair* ConstructPairFromAllocator(std.compressed_pair* c, std._One_then_variadic_args_t __unnamed000, std.wrap_alloc* _Val1)
    {
        *(uint*)((sbyte*)c + 16) = 0;
        *(uint*)((sbyte*)c + 20) = 0;
        return c;
    }

    internal static unsafe std.wrap_alloc* AddressOfWrapAlloc(std.wrap_alloc* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Default native callbacks: every Spi method here ignores its arguments and does nothing.
    /// </summary>
    internal static unsafe void SpiOnFrontConnected(CHSInsMdSpi* c)
    {
    }

    internal static unsafe void SpiOnFrontDisconnected(CHSInsMdSpi* c, int nReason)
    {
    }

    internal static unsafe void SpiOnRspOperLogin(CHSInsMdSpi* c, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspOperLogout(CHSInsMdSpi* c, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspQryAccount(CHSInsMdSpi* c, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspQryInstrument(CHSInsMdSpi* c, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspQryDepthMarketData(CHSInsMdSpi* c, CHSInsDepthMarketDataField* pRspQryDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspDepthMarketDataSubscribe(CHSInsMdSpi* c, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRspDepthMarketDataCancel(CHSInsMdSpi* c, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static unsafe void SpiOnRtnDepthMarketData(CHSInsMdSpi* c, CHSInsDepthMarketDataField* pDepthMarketData)
    {
    }

    /// <summary>
    /// Bit 0 of A_0 decides whether the object's memory is also released after rq runs; either way
    /// c is returned.
    /// </summary>
    internal static unsafe void* DeleteSpiImpl(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, uint A_0)
    {
        rq(c);
        if ((A_0 & 1) != 0)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// The first word of GcRootSpi is a GCHandle stored as an integer; converting it back and
    /// reading Target yields the managed spi. GetSpi does the same.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CLRHSInsMdApi.CCLRHSInsMdSpi GetSpiTarget(GcRootSpi* c)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        return (CLRHSInsMdApi.CCLRHSInsMdSpi)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe GcRootSpi* SetSpiTarget(GcRootSpi* c, CLRHSInsMdApi.CCLRHSInsMdSpi t)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return c;
    }

    /// <summary>
    /// Frees the handle and zeroes the stored word, so a later Get or Set on this root will fail
    /// instead of reaching a recycled handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeSpiRoot(GcRootSpi* c)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(nint*)c = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target. The expected order is AllocSpiRoot, then
    /// SetSpiTarget, then any number of gets, then FreeSpiRoot once.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe GcRootSpi* AllocSpiRoot(GcRootSpi* c)
    {
        IntPtr value = (nint)GCHandle.Alloc(null);
        *(nint*)c = (nint)value.ToPointer();
        return c;
    }

    /// <summary>
    /// The GcRootSpi sits at the second pointer-sized word of the impl object, which is why every
    /// Impl method offsets c by one nint.
    /// </summary>
    internal static unsafe void ImplOnFrontConnected(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c)
    {
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnFrontConnected();
    }

    internal static unsafe void ImplOnFrontDisconnected(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, int nReason)
    {
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnFrontDisconnected(nReason);
    }

    /// <summary>
    /// Native pointers may be null. A null info or data pointer reaches the managed handler as a
    /// null object, so handlers must accept nulls in either argument.
    /// </summary>
    internal static unsafe void ImplOnRspOperLogin(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspOperLoginField talbeRiaInsRspOperLoginField = null;
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            // The info record holds an int error id at offset 0 and a character string starting at
            // offset 4.
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        talbeRiaInsRspOperLoginField = null;
        // Every read uses a hard-coded byte offset; these offsets must match the native record
        // layout exactly, or fields will come from the wrong bytes.
        if (pRspOperLogin != null)
        {
            talbeRiaInsRspOperLoginField = new CLRHSInsMdApi.TALBERIAInsRspOperLoginField();
            talbeRiaInsRspOperLoginField.BrokerID = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin);
            talbeRiaInsRspOperLoginField.BranchID = *(int*)((sbyte*)pRspOperLogin + 12);
            talbeRiaInsRspOperLoginField.OperatorID = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 16);
            talbeRiaInsRspOperLoginField.UserName = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 35);
            talbeRiaInsRspOperLoginField.TradingDay = *(int*)((sbyte*)pRspOperLogin + 68);
            talbeRiaInsRspOperLoginField.PreTradingDay = *(int*)((sbyte*)pRspOperLogin + 72);
            talbeRiaInsRspOperLoginField.BillConfirmFlag = *((sbyte*)pRspOperLogin + 76);
            talbeRiaInsRspOperLoginField.FrontID = *(int*)((sbyte*)pRspOperLogin + 80);
            talbeRiaInsRspOperLoginField.SessionID = *(int*)((sbyte*)pRspOperLogin + 84);
            talbeRiaInsRspOperLoginField.MaxOrderRef = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 88);
            talbeRiaInsRspOperLoginField.UserApplicationInfo = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 121);
            talbeRiaInsRspOperLoginField.RiskLevel = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 153);
            talbeRiaInsRspOperLoginField.LastMacAddress = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 157);
            talbeRiaInsRspOperLoginField.LastIPAddress = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin + 189);
            talbeRiaInsRspOperLoginField.LastLoginTime = *(int*)((sbyte*)pRspOperLogin + 256);
            talbeRiaInsRspOperLoginField.PasswordRiskType = *((sbyte*)pRspOperLogin + 260);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspOperLogin(talbeRiaInsRspOperLoginField, talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    internal static unsafe void ImplOnRspOperLogout(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        CLRHSInsMdApi.TALBERIAInsRspOperLogoutField talbeRiaInsRspOperLogoutField = null;
        // No fields are copied from the logout record; the handler can only tell whether one was
        // supplied (non-null object) or not (null).
        if (pRspOperLogout != null)
        {
            talbeRiaInsRspOperLogoutField = new CLRHSInsMdApi.TALBERIAInsRspOperLogoutField();
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspOperLogout(talbeRiaInsRspOperLogoutField, talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    internal static unsafe void ImplOnRspQryAccount(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspQryAccountField talbeRiaInsRspQryAccountField = null;
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        talbeRiaInsRspQryAccountField = null;
        // Mixes one int, two strings and one single-byte field read as a signed char; the offsets
        // must track the native account record.
        if (pRspQryAccount != null)
        {
            talbeRiaInsRspQryAccountField = new CLRHSInsMdApi.TALBERIAInsRspQryAccountField();
            talbeRiaInsRspQryAccountField.BranchID = *(int*)pRspQryAccount;
            talbeRiaInsRspQryAccountField.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryAccount + 4);
            talbeRiaInsRspQryAccountField.UserName = CCLRTools.PtrCharToString((sbyte*)pRspQryAccount + 23);
            talbeRiaInsRspQryAccountField.AssetProperty = *((sbyte*)pRspQryAccount + 55);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspQryAccount(talbeRiaInsRspQryAccountField, talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    internal static unsafe void ImplOnRspQryInstrument(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspQryInstrumentField talbeRiaInsRspQryInstrumentField = null;
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        talbeRiaInsRspQryInstrumentField = null;
        // String fields are converted from their start offsets, and single-byte fields are copied
        // as raw signed bytes.
        if (pRspQryInstrument != null)
        {
            talbeRiaInsRspQryInstrumentField = new CLRHSInsMdApi.TALBERIAInsRspQryInstrumentField();
            talbeRiaInsRspQryInstrumentField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument);
            talbeRiaInsRspQryInstrumentField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument + 5);
            talbeRiaInsRspQryInstrumentField.InstrumentName = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument + 86);
            talbeRiaInsRspQryInstrumentField.InstrumentEngName = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument + 215);
            talbeRiaInsRspQryInstrumentField.ProductID = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument + 279);
            talbeRiaInsRspQryInstrumentField.ProductType = *((sbyte*)pRspQryInstrument + 284);
            // Double fields sit on 8-byte boundaries from offset 288 on, which is why some offsets
            // skip past padding bytes.
            talbeRiaInsRspQryInstrumentField.MaxMarketOrderVolume = *(double*)((sbyte*)pRspQryInstrument + 288);
            talbeRiaInsRspQryInstrumentField.MinMarketOrderVolume = *(double*)((sbyte*)pRspQryInstrument + 296);
            talbeRiaInsRspQryInstrumentField.MaxLimitOrderVolume = *(double*)((sbyte*)pRspQryInstrument + 304);
            talbeRiaInsRspQryInstrumentField.MinLimitOrderVolume = *(double*)((sbyte*)pRspQryInstrument + 312);
            talbeRiaInsRspQryInstrumentField.VolumeMultiple = *(double*)((sbyte*)pRspQryInstrument + 320);
            talbeRiaInsRspQryInstrumentField.PriceTick = *(double*)((sbyte*)pRspQryInstrument + 328);
            talbeRiaInsRspQryInstrumentField.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument + 336);
            talbeRiaInsRspQryInstrumentField.ExercisePrice = *(double*)((sbyte*)pRspQryInstrument + 424);
            talbeRiaInsRspQryInstrumentField.OptionsType = *((sbyte*)pRspQryInstrument + 432);
            talbeRiaInsRspQryInstrumentField.TradingFlag = *((sbyte*)pRspQryInstrument + 433);
            talbeRiaInsRspQryInstrumentField.MarketDate = *(int*)((sbyte*)pRspQryInstrument + 436);
            talbeRiaInsRspQryInstrumentField.ExpireDate = *(int*)((sbyte*)pRspQryInstrument + 440);
            talbeRiaInsRspQryInstrumentField.BeginExerciseDate = *(int*)((sbyte*)pRspQryInstrument + 444);
            talbeRiaInsRspQryInstrumentField.EndExerciseDate = *(int*)((sbyte*)pRspQryInstrument + 448);
            talbeRiaInsRspQryInstrumentField.BeginDeliveryDate = *(int*)((sbyte*)pRspQryInstrument + 452);
            talbeRiaInsRspQryInstrumentField.EndDeliveryDate = *(int*)((sbyte*)pRspQryInstrument + 456);
            talbeRiaInsRspQryInstrumentField.CurrencyID = *((sbyte*)pRspQryInstrument + 460);
            talbeRiaInsRspQryInstrumentField.CombType = *((sbyte*)pRspQryInstrument + 461);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspQryInstrument(talbeRiaInsRspQryInstrumentField, talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    internal static unsafe void ImplOnRspQryDepthMarketData(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsDepthMarketDataField* pRspQryDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsDepthMarketDataField talbeRiaInsDepthMarketDataField = null;
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        talbeRiaInsDepthMarketDataField = null;
        // Same offsets as ImplOnRtnDepthMarketData; a layout change has to be applied to both
        // copies.
        if (pRspQryDepthMarketData != null)
        {
            sbyte* p = (sbyte*)pRspQryDepthMarketData;
            talbeRiaInsDepthMarketDataField = new CLRHSInsMdApi.TALBERIAInsDepthMarketDataField();
            talbeRiaInsDepthMarketDataField.TradingDay = *(int*)p;
            talbeRiaInsDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString(p + 4);
            talbeRiaInsDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString(p + 85);
            talbeRiaInsDepthMarketDataField.LastPrice = *(double*)(p + 96);
            talbeRiaInsDepthMarketDataField.PreSettlementPrice = *(double*)(p + 104);
            talbeRiaInsDepthMarketDataField.PreClosePrice = *(double*)(p + 112);
            talbeRiaInsDepthMarketDataField.OpenPrice = *(double*)(p + 120);
            talbeRiaInsDepthMarketDataField.HighestPrice = *(double*)(p + 128);
            talbeRiaInsDepthMarketDataField.LowestPrice = *(double*)(p + 136);
            talbeRiaInsDepthMarketDataField.TradeVolume = *(double*)(p + 144);
            talbeRiaInsDepthMarketDataField.TradeBalance = *(double*)(p + 152);
            talbeRiaInsDepthMarketDataField.OpenInterest = *(double*)(p + 160);
            talbeRiaInsDepthMarketDataField.ClosePrice = *(double*)(p + 168);
            talbeRiaInsDepthMarketDataField.SettlementPrice = *(double*)(p + 176);
            talbeRiaInsDepthMarketDataField.UpperLimitPrice = *(double*)(p + 184);
            talbeRiaInsDepthMarketDataField.LowerLimitPrice = *(double*)(p + 192);
            talbeRiaInsDepthMarketDataField.PreDelta = *(double*)(p + 200);
            talbeRiaInsDepthMarketDataField.CurrDelta = *(double*)(p + 208);
            talbeRiaInsDepthMarketDataField.UpdateTime = *(int*)(p + 216);
            // Five price levels, each 32 bytes: bid price, bid volume, ask price and ask volume.
            // Level 1 starts at 224 and level 5 at 352.
            talbeRiaInsDepthMarketDataField.BidPrice1 = *(double*)(p + 224);
            talbeRiaInsDepthMarketDataField.BidVolume1 = *(double*)(p + 232);
            talbeRiaInsDepthMarketDataField.AskPrice1 = *(double*)(p + 240);
            talbeRiaInsDepthMarketDataField.AskVolume1 = *(double*)(p + 248);
            talbeRiaInsDepthMarketDataField.BidPrice2 = *(double*)(p + 256);
            talbeRiaInsDepthMarketDataField.BidVolume2 = *(double*)(p + 264);
            talbeRiaInsDepthMarketDataField.AskPrice2 = *(double*)(p + 272);
            talbeRiaInsDepthMarketDataField.AskVolume2 = *(double*)(p + 280);
            talbeRiaInsDepthMarketDataField.BidPrice3 = *(double*)(p + 288);
            talbeRiaInsDepthMarketDataField.BidVolume3 = *(double*)(p + 296);
            talbeRiaInsDepthMarketDataField.AskPrice3 = *(double*)(p + 304);
            talbeRiaInsDepthMarketDataField.AskVolume3 = *(double*)(p + 312);
            talbeRiaInsDepthMarketDataField.BidPrice4 = *(double*)(p + 320);
            talbeRiaInsDepthMarketDataField.BidVolume4 = *(double*)(p + 328);
            talbeRiaInsDepthMarketDataField.AskPrice4 = *(double*)(p + 336);
            talbeRiaInsDepthMarketDataField.AskVolume4 = *(double*)(p + 344);
            talbeRiaInsDepthMarketDataField.BidPrice5 = *(double*)(p + 352);
            talbeRiaInsDepthMarketDataField.BidVolume5 = *(double*)(p + 360);
            talbeRiaInsDepthMarketDataField.AskPrice5 = *(double*)(p + 368);
            talbeRiaInsDepthMarketDataField.AskVolume5 = *(double*)(p + 376);
            talbeRiaInsDepthMarketDataField.AveragePrice = *(double*)(p + 384);
            talbeRiaInsDepthMarketDataField.PreOpenInterest = *(double*)(p + 392);
            talbeRiaInsDepthMarketDataField.InstrumentTradeStatus = *(p + 400);
            talbeRiaInsDepthMarketDataField.OpenRestriction = CCLRTools.PtrCharToString(p + 401);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspQryDepthMarketData(talbeRiaInsDepthMarketDataField, talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Carries only the info record, request id and last flag; no instrument data reaches the
    /// handler here.
    /// </summary>
    internal static unsafe void ImplOnRspDepthMarketDataSubscribe(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspDepthMarketDataSubscribe(talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    internal static unsafe void ImplOnRspDepthMarketDataCancel(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsMdApi.TALBERIAInsRspInfoField talbeRiaInsRspInfoField = null;
        if (pRspInfo != null)
        {
            talbeRiaInsRspInfoField = new CLRHSInsMdApi.TALBERIAInsRspInfoField();
            talbeRiaInsRspInfoField.ErrorID = *(int*)pRspInfo;
            talbeRiaInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRspDepthMarketDataCancel(talbeRiaInsRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Pushed data carries no info record, request id or last flag, only the converted record or
    /// null.
    /// </summary>
    internal static unsafe void ImplOnRtnDepthMarketData(CLRHSInsMdApi.CCLRHSInsMdSpi_impl* c, CHSInsDepthMarketDataField* pDepthMarketData)
    {
        CLRHSInsMdApi.TALBERIAInsDepthMarketDataField talbeRiaInsDepthMarketDataField = null;
        if (pDepthMarketData != null)
        {
            sbyte* p = (sbyte*)pDepthMarketData;
            talbeRiaInsDepthMarketDataField = new CLRHSInsMdApi.TALBERIAInsDepthMarketDataField();
            talbeRiaInsDepthMarketDataField.TradingDay = *(int*)p;
            talbeRiaInsDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString(p + 4);
            talbeRiaInsDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString(p + 85);
            talbeRiaInsDepthMarketDataField.LastPrice = *(double*)(p + 96);
            talbeRiaInsDepthMarketDataField.PreSettlementPrice = *(double*)(p + 104);
            talbeRiaInsDepthMarketDataField.PreClosePrice = *(double*)(p + 112);
            talbeRiaInsDepthMarketDataField.OpenPrice = *(double*)(p + 120);
            talbeRiaInsDepthMarketDataField.HighestPrice = *(double*)(p + 128);
            talbeRiaInsDepthMarketDataField.LowestPrice = *(double*)(p + 136);
            talbeRiaInsDepthMarketDataField.TradeVolume = *(double*)(p + 144);
            talbeRiaInsDepthMarketDataField.TradeBalance = *(double*)(p + 152);
            talbeRiaInsDepthMarketDataField.OpenInterest = *(double*)(p + 160);
            talbeRiaInsDepthMarketDataField.ClosePrice = *(double*)(p + 168);
            talbeRiaInsDepthMarketDataField.SettlementPrice = *(double*)(p + 176);
            talbeRiaInsDepthMarketDataField.UpperLimitPrice = *(double*)(p + 184);
            talbeRiaInsDepthMarketDataField.LowerLimitPrice = *(double*)(p + 192);
            talbeRiaInsDepthMarketDataField.PreDelta = *(double*)(p + 200);
            talbeRiaInsDepthMarketDataField.CurrDelta = *(double*)(p + 208);
            talbeRiaInsDepthMarketDataField.UpdateTime = *(int*)(p + 216);
            talbeRiaInsDepthMarketDataField.BidPrice1 = *(double*)(p + 224);
            talbeRiaInsDepthMarketDataField.BidVolume1 = *(double*)(p + 232);
            talbeRiaInsDepthMarketDataField.AskPrice1 = *(double*)(p + 240);
            talbeRiaInsDepthMarketDataField.AskVolume1 = *(double*)(p + 248);
            talbeRiaInsDepthMarketDataField.BidPrice2 = *(double*)(p + 256);
            talbeRiaInsDepthMarketDataField.BidVolume2 = *(double*)(p + 264);
            talbeRiaInsDepthMarketDataField.AskPrice2 = *(double*)(p + 272);
            talbeRiaInsDepthMarketDataField.AskVolume2 = *(double*)(p + 280);
            talbeRiaInsDepthMarketDataField.BidPrice3 = *(double*)(p + 288);
            talbeRiaInsDepthMarketDataField.BidVolume3 = *(double*)(p + 296);
            talbeRiaInsDepthMarketDataField.AskPrice3 = *(double*)(p + 304);
            talbeRiaInsDepthMarketDataField.AskVolume3 = *(double*)(p + 312);
            talbeRiaInsDepthMarketDataField.BidPrice4 = *(double*)(p + 320);
            talbeRiaInsDepthMarketDataField.BidVolume4 = *(double*)(p + 328);
            talbeRiaInsDepthMarketDataField.AskPrice4 = *(double*)(p + 336);
            talbeRiaInsDepthMarketDataField.AskVolume4 = *(double*)(p + 344);
            talbeRiaInsDepthMarketDataField.BidPrice5 = *(double*)(p + 352);
            talbeRiaInsDepthMarketDataField.BidVolume5 = *(double*)(p + 360);
            talbeRiaInsDepthMarketDataField.AskPrice5 = *(double*)(p + 368);
            talbeRiaInsDepthMarketDataField.AskVolume5 = *(double*)(p + 376);
            talbeRiaInsDepthMarketDataField.AveragePrice = *(double*)(p + 384);
            talbeRiaInsDepthMarketDataField.PreOpenInterest = *(double*)(p + 392);
            talbeRiaInsDepthMarketDataField.InstrumentTradeStatus = *(p + 400);
            talbeRiaInsDepthMarketDataField.OpenRestriction = CCLRTools.PtrCharToString(p + 401);
        }
        GetSpi((GcRootSpi*)((nint*)c + 1)).OnRtnDepthMarketData(talbeRiaInsDepthMarketDataField);
    }

    /// <summary>
    /// Converting a zeroed handle word back to GCHandle throws, so this must not run after
    /// FreeSpiRoot, and the target is null until SetSpiTarget has run.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CLRHSInsMdApi.CCLRHSInsMdSpi GetSpi(GcRootSpi* c)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        return (CLRHSInsMdApi.CCLRHSInsMdSpi)gCHandle.Target;
    }

    /// <summary>
    /// Keeps both the original load failure and the failure raised during cleanup, so neither is
    /// lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the 16-byte native GUID as a uint, two ushorts and eight single bytes in the machine's
    /// byte order.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid FromGUID(_GUID* guid)
    {
        byte* p = (byte*)guid;
        return new Guid(*(uint*)p, *(ushort*)(p + 4), *(ushort*)(p + 6), *(p + 8), *(p + 9), *(p + 10), *(p + 11), *(p + 12), *(p + 13), *(p + 14), *(p + 15));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return (__scrt_native_dllmain_reason > 1) ? true : false;
    }

    /// <summary>
    /// The cookie is ignored, and the call only returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [SecuritySafeCritical]
    internal static bool NeedsInitialization()
    {
        return (((sq() && !lq) || (sr() && !lx && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)) ? 1u : 0u) switch
        {
            0u => false, 
            1u => true, 
            _ => true, 
        };
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return lo;
    }

    /// <summary>
    /// Each Reset method restores exactly one field to its default.
    /// </summary>
    internal static void ResetInitialized()
    {
        Initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        Uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        IsDefaultDomain = false;
    }

    internal static void ResetInitializedPerAppDomain()
    {
        InitializedPerAppDomain = Progress.NotStarted;
    }

    internal static void ResetInitializedPerProcess()
    {
        InitializedPerProcess = Progress.NotStarted;
    }

    internal static void ResetInitializedVtables()
    {
        InitializedVtables = Progress.NotStarted;
    }

    internal static void ResetInitializedNative()
    {
        InitializedNative = Progress.NotStarted;
    }

    /// <summary>
    /// The message is set before su runs, so if su throws, Initialize's handler reports this step's
    /// message.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* c)
    {
        SetMessage((GcRootString*)c, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        su();
    }

    /// <summary>
    /// DomainUnload is registered as the unload handler only after the message for this step is in
    /// place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void InitializeUninitializer(LanguageSupport* c)
    {
        SetMessage((GcRootString*)c, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback first. _cexit runs only while lu is set, and clearing lu afterwards
    /// keeps a second call from repeating it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        lq = false;
        if (lu)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            lu = false;
        }
        lx = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per set of flags: Initialized must be nonzero, and the
    /// Interlocked.Exchange lets only the caller that sees 0 proceed, even with concurrent
    /// notifications.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
        {
            // The lr decrement is taken before UninitializeAppDomain runs, but tl is called only
            // afterwards and only when that decrement reached zero.
            bool flag = Interlocked.Decrement(ref lr) == 0;
            UninitializeAppDomain();
            if (flag)
            {
                tl();
            }
        }
    }

    /// <summary>
    /// Same teardown as DomainUnload. Any exception, including non-Exception throws, is rethrown as
    /// the nested module-load exception paired with innerException.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(LanguageSupport* c, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref lr) == 0;
            UninitializeAppDomain();
            if (flag)
            {
                tl();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* c)
    {
        AllocMessageRoot((GcRootString*)c);
        return c;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* c)
    {
        FreeMessageRoot((GcRootString*)c);
    }

    /// <summary>
    /// Each step stores its own failure message in the GcRootString before running, so the catch
    /// blocks report the last step reached.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Initialize(LanguageSupport* c)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetMessage((GcRootString*)c, "The C++ module failed to load.\n");
            // The increment sits in a finally inside a constrained region so it cannot be cut off
            // halfway. flag records whether it happened, so Cleanup only undoes an increment that
            // was made.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref lr);
                flag = true;
            }
            ti(c);
        }
        catch (Exception nestedException)
        {
            // Cleanup runs before the load exception is thrown, and any cleanup failure replaces
            // it with the nested exception instead.
            if (flag)
            {
                Cleanup(c, nestedException);
            }
            ThrowModuleLoadException(GetMessage((GcRootString*)c), nestedException);
        }
        catch
        {
            if (flag)
            {
                Cleanup(c, null);
            }
            ThrowModuleLoadException(GetMessage((GcRootString*)c), (Exception)null);
        }
    }

    /// <summary>
    /// The first word of GcRootString is a GCHandle value; Target holds the message last set by
    /// SetMessage.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetMessage(GcRootString* c)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        return (string)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe GcRootString* SetMessage(GcRootString* c, string t)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return c;
    }

    /// <summary>
    /// Frees the handle and zeroes the word, so GetMessage must not be called afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeMessageRoot(GcRootString* c)
    {
        IntPtr value = new IntPtr(*(nint*)c);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(nint*)c = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target; ConstructLanguageSupport calls this before any
    /// SetMessage.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe GcRootString* AllocMessageRoot(GcRootString* c)
    {
        IntPtr value = (nint)GCHandle.Alloc(null);
        *(nint*)c = (nint)value.ToPointer();
        return c;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
    {
        __ehvec_dtor(ptr, size, (uint)count, destructor);
    }

    /// <summary>
    /// Returns the boxed GCHandle built from LockHandle, or null when no lock handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockObject()
    {
        if (LockHandle != null)
        {
            IntPtr ptr = new IntPtr(LockHandle);
            return (ValueType)GCHandle.FromIntPtr(ptr);
        }
        return null;
    }

    /// <summary>
    /// LockHandle is cleared first, and the new object is then passed to tz.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        LockHandle = null;
        tz(value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static bool IsLockValid()
    {
        return (ua() == null) ? false : true;
    }

    /// <summary>
    /// The first caller, finding no valid lock, creates the object and resets RefCount to 0; every
    /// call then adds one. Two constructs followed by two destructs reach ub on the second
    /// destruct.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ConstructLock()
    {
        if (!IsLockValid())
        {
            SetLockObject(new object());
            RefCount = 0;
        }
        RefCount++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void DestructLock()
    {
        // Only the call that brings the count to exactly zero calls ub.
        RefCount--;
        if (RefCount == 0)
        {
            ub();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(ua());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(ua());
    }

    /// <summary>
    /// Returns false without entering when no lock exists. Callers must call GlobalUnlock only
    /// after a true result, as _atexit_helper does by keeping its finally inside the success
    /// branch.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GlobalLock()
    {
        bool result = false;
        if (IsLockValid())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GlobalUnlock()
    {
        bool result = false;
        if (IsLockValid())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocGlobalLock()
    {
        ConstructLock();
        return IsLockValid();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DeallocGlobalLock()
    {
        DestructLock();
    }

    /// <summary>
    /// Appends func to an encoded exit list under the global lock. It returns 0 when the callback
    /// was stored and -1 for a null func, when the lock is unavailable or when memory runs out.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        bool flag = true;
        bool stored = false;
        delegate*<void>* ptr;
        delegate*<void>* ptr2;
        if (func == null)
        {
            return -1;
        }
        if (GlobalLock() == flag)
        {
            try
            {
                try
                {
                    ptr2 = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    ptr = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // num is the used size in bytes; entries are counted as 4 bytes each, so
                    // num>>2 is the number of callbacks stored.
                    int num = (int)((byte*)ptr - (byte*)ptr2);
                    // Grows only when full. With size 32 and 31 stored, 31<31 fails and slot 31 is
                    // used; with 32 stored the list grows first.
                    if ((*__pexit_list_size - 1) < (uint)(num >> 2))
                    {
                        try
                        {
                            // Adds min(current bytes, 2048), so the list doubles until it gains
                            // 512 entries at a time. 32 entries (128 bytes) become 256 bytes and
                            // 64 entries; 600 entries become 1112.
                            uint num2 = *__pexit_list_size * 4;
                            uint num3 = ((num2 >= 2048) ? 2048u : num2);
                            IntPtr other = new IntPtr((int)(num2 + num3));
                            IntPtr other2 = new IntPtr(ptr2);
                            void* pv = Marshal.ReAllocHGlobal(other2, other).ToPointer();
                            // The block may move, so the end pointer is rebuilt from the saved
                            // byte offset rather than reused.
                            ptr = (delegate*<void>*)((byte*)pv + num);
                            ptr2 = (delegate*<void>*)pv;
                            uint num4 = *__pexit_list_size;
                            uint num5 = ((num4 >= 512) ? 512u : num4);
                            *__pexit_list_size = num4 + num5;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback when the larger growth fails: retry with room for exactly 4
                            // more entries. 32 entries ask for 144 bytes and become 36.
                            IntPtr other3 = new IntPtr(*__pexit_list_size * 4 + 16);
                            IntPtr other4 = new IntPtr(ptr2);
                            void* pv = ((IntPtr)Marshal.ReAllocHGlobal(other4, other3)).ToPointer();
                            // Rebases the end pointer onto the new block by the same distance it
                            // had from the old start.
                            ptr = (delegate*<void>*)((byte*)pv - (nint)ptr2 + (nint)ptr);
                            ptr2 = (delegate*<void>*)pv;
                            *__pexit_list_size += 4;
                        }
                    }
                    *ptr = func;
                    ptr++;
                    // stored is set before re-encoding, so the return value reflects the write
                    // even though the bounds are encoded afterwards.
                    stored = true;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr2);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(ptr);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                GlobalUnlock();
            }
        }
        return stored ? 0 : (-1);
    }

    /// <summary>
    /// Starts with 128 bytes, room for 32 four-byte entries. mh and ml receive the same encoded
    /// address so the list starts empty, and mi records 32; it returns 0 if the lock cannot be
    /// obtained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (AllocGlobalLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            mh = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            ml = mh;
            mi = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup as _initatexit_m for the app-domain list, but it returns 1 whether or not the
    /// lock was obtained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (AllocGlobalLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer value is used as a metadata token, resolved against this module, and turned into
    /// a callable function address.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> GetEntryPoint(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        return (delegate*<void*>)runtimeMethodHandle.GetFunctionPointer().ToPointer();
    }
}
