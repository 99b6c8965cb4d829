/*
 * Bridges native C++ records and managed adapter objects. Most methods read fields at fixed byte
 * offsets out of native command, order, quote, user and response records and copy them into
 * managed field objects. They then forward those objects to a DB adapter, market-data API, trade
 * API or command callback object. That object is reached through a GCHandle stored as a 32-bit int
 * inside the native object. CopyCmdFieldToNative runs the other way, writing managed query results
 * back into the same native layout. Alongside sit C-runtime-style helpers (bounded copy, compare,
 * rounding, packed dates, aligned allocation, Win32 events) and module start-up and shutdown code:
 * a reference-counted lock, an encoded at-exit list that grows under that lock, and app-domain
 * unload handling guarded by Interlocked flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;
using CMDBridge;

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one fixed address, so native code
    /// can hold a pointer to it. ResetInitProgress1 puts this one back to Progress.NotLoaded.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProgress1;

    /// <summary>
    /// DomainUnload switches this from 0 to 1 with Interlocked.Exchange, so only the first of
    /// several concurrent unload calls does the work. ResetUninitStarted clears it again.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitStarted;

    /// <summary>
    /// ResetInitProgress2 puts this back to Progress.NotLoaded.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProgress2;

    /// <summary>
    /// While this is 0, DomainUnload returns at once. ResetInitialized writes 0 here.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// ResetInitProgress3 puts this back to Progress.NotLoaded.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProgress3;

    /// <summary>
    /// ResetNativeFlag writes false here.
    /// </summary>
    [FixedAddressValueType]
    internal static bool nativeFlag;

    /// <summary>
    /// ResetInitProgress4 puts this back to Progress.NotLoaded.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress initProgress4;

    /// <summary>
    /// Encoded pointer one past the last used slot of the app-domain exit list.
    /// _initatexit_app_domain sets it equal to __onexitbegin_app_domain, so an empty list has begin
    /// equal to end.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// When non-null, GetLockHandle turns this value into a GCHandle. SetLockObject clears it
    /// before handing the new lock object to xl.
    /// </summary>
    [FixedAddressValueType]
    internal static void* lockHandle;

    /// <summary>
    /// Counts AddLockRef calls not yet matched by ReleaseLockRef. It uses plain ++ and --, not
    /// Interlocked, so calls that change it have to be serialized by their callers.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list in 4-byte entries: 32 after _initatexit_app_domain,
    /// raised by _atexit_helper when the list fills.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Encoded pointer to the first slot of the app-domain exit list. It must go through
    /// DecodePointer before use, and any new value goes through EncodePointer before it is stored.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// DecodePointer and EncodePointer are used as a pair. Exit-list pointers are kept only in
    /// encoded form, decoded to read or write slots, and re-encoded before being stored back, as
    /// _atexit_helper does.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical, SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(void* _Ptr);

    [SecurityCritical, DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// The ANSI computer-name call fills the buffer and updates the length passed through p1.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameA", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int GetComputerNameA(sbyte* p0, uint* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Returns a pointer to the first occurrence of p1 in the terminated string p0, or null when it
    /// does not occur.
    /// </summary>
    [DllImport("vcruntime140.dll", EntryPoint = "strchr", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern sbyte* strchr(sbyte* p0, int p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint GetCurrentProcessId();

    [DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void free(void* p0);

    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// Bound to _mkdir, which returns 0 on success and -1 on failure. mkdirFullPath ignores the
    /// result.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_mkdir", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int mkdir(sbyte* p0);

    /// <summary>
    /// Raises a native C++ exception described by p1; it does not return to the caller.
    /// </summary>
    [DllImport("vcruntime140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void GetLocalTime(_SYSTEMTIME* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "ResetEvent", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern int ResetEvent(void* p0);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
    internal static extern int CloseHandle(void* p0);

    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("KERNEL32.dll", EntryPoint = "SetEvent", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
    internal static extern int SetEvent(void* p0);

    /// <summary>
    /// Standard strncpy does not terminate dest when src has at least p2 bytes, which is why
    /// hs_strncpy writes its own terminator after calling it.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("msvcp140.dll", EntryPoint = "__ExceptionPtrDestroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// Hands the terminated command string to the C runtime command processor and returns its
    /// status.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("ucrtbase.dll", EntryPoint = "system", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern int system(sbyte* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void delete(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void delete(void* p0);

    /// <summary>
    /// EventConstruct calls this with no security attributes, auto-reset, initially non-signalled
    /// and no name.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity, DllImport("KERNEL32.dll", EntryPoint = "CreateEventW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_mktime64", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern long _mktime64(tm* p0);

    /// <summary>
    /// Returns 0 when the object is signalled and 258 when the timeout runs out; EventWait maps
    /// these two values and treats every other result as an error.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint WaitForSingleObject(void* p0, uint p1);

    /// <summary>
    /// ThrowLengthError and ThrowOutOfRange bind to the standard library throw helpers by their
    /// mangled names. Each raises a C++ exception and does not return.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xlength_error@std@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowLengthError(sbyte* p0);

    [DllImport("msvcp140.dll", EntryPoint = "?_Xout_of_range@std@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Bound to the _Xbad_alloc helper, whatever its managed name says. Allocate calls it when
    /// _Count * _Sz would overflow 32 bits, or when the padded size wraps.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowBadArrayLength();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcp140.dll", EntryPoint = "__ExceptionPtrCopy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void __ExceptionPtrCopy(void* p0, void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void* @new(uint p0);

    /// <summary>
    /// Fills p0 from the 64-bit time at p1; returns 0 on success and an error code otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("ucrtbase.dll", EntryPoint = "_localtime64_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern int _localtime64_s(tm* p0, long* p1);

    /// <summary>
    /// The copy is allocated by the C runtime and must be released with free, as mkdirFullPath
    /// does.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, DllImport("ucrtbase.dll", EntryPoint = "_strdup", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern sbyte* strdup(sbyte* p0);

    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("vcruntime140.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memmove(void* p0, void* p1, uint p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void deleteArray(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void deleteArray(void* p0);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void __std_exception_destroy(__std_exception_data* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void* newArray(uint p0);

    /// <summary>
    /// atoi returns 0 when the text does not start with digits, so an empty field and a literal "0"
    /// give the same result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("ucrtbase.dll", EntryPoint = "atoi", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    internal static extern int atoi(sbyte* p0);

    [SuppressUnmanagedCodeSecurity, DllImport("KERNEL32.dll", EntryPoint = "lstrcpyA", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("CSSTOOLFRM.dll", EntryPoint = "?GetTradeCmdFrm@@YAPAURQ@@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern CTradeCmdFrm* GetTradeCmdFrm();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity, DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    /// <summary>
    /// Blocks the calling thread for p0 milliseconds.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity, DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// mktime and localtime_s forward to the _mktime64 and _localtime64_s entry points, so the long
    /// arguments and results always carry 64-bit seconds.
    /// </summary>
    internal static long mktime(tm* _Tm) => _mktime64(_Tm);

    internal static int localtime_s(tm* _Tm, long* _Time) => _localtime64_s(_Tm, _Time);

    /// <summary>
    /// fabsl, floorl and fmodl work on double. The C# % operator keeps the sign of the dividend
    /// like C fmod, so -7 % 3 gives -1.
    /// </summary>
    internal static double fabsl(double _X) => Math.Abs(_X);

    internal static double floorl(double _X) => Math.Floor(_X);

    internal static double fmodl(double _X, double _Y) => _X % _Y;

    /// <summary>
    /// Uses IntPower, which squares and multiplies, instead of Math.Pow. Small integer exponents
    /// therefore come out as exact repeated products, e.g. pow(3, 4) = 81.
    /// </summary>
    internal static double pow(double _Xx, int _Yx) => IntPower(_Xx, _Yx);

    internal static double fabs(double _Xx) => Math.Abs(_Xx);

    internal static double floor(double _Xx) => Math.Floor(_Xx);

    internal static double fmod(double _Xx, double _Yx) => _Xx % _Yx;

    /// <summary>
    /// Releases the exception reference held at self through the C++ runtime.
    /// </summary>
    internal static void ExceptionPtrDestroy(std.exception_ptr* self) => __ExceptionPtrDestroy(self);

    /// <summary>
    /// Copies the exception reference from _Rhs into the storage at self through the C++ runtime,
    /// then returns self so the result can be used like a constructed object.
    /// </summary>
    [SpecialName]
    internal static std.exception_ptr* CopyConstruct(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    /// <summary>
    /// Placement form: no memory is allocated, _Size is ignored and _Where comes back unchanged.
    /// </summary>
    internal static void* @new(uint _Size, void* _Where) => _Where;

    /// <summary>
    /// memmove copes with overlapping source and destination. A zero count returns _First1 without
    /// calling memmove, so empty moves may pass null pointers.
    /// </summary>
    internal static sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result;
        if (_Count == 0u)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)memmove(_First1, _First2, _Count);
        }
        return result;
    }

    /// <summary>
    /// Copies exactly one byte from _Right to _Left.
    /// </summary>
    internal static void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Writes 0 into the first 32-bit word of self and ignores other, so nothing from other's first
    /// word is carried into the copy.
    /// </summary>
    [SpecialName]
    internal static std._Container_base12* CopyConstruct(std._Container_base12* self, std._Container_base12* other)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies the first 32-bit word of _Parent into self. A null _Parent leaves self untouched.
    /// </summary>
    internal static void IteratorAdopt(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)self = *(int*)_Parent;
        }
    }

    /// <summary>
    /// Allocates _Count elements of _Sz bytes each; a zero count returns null without allocating.
    /// With _Try_aligned_allocation set and at least 4096 bytes requested, it over-allocates by 35
    /// bytes and returns a 32-byte-aligned address with the raw block pointer stored in the 4 bytes
    /// just below it. Deallocate relies on that stored pointer to find the real block.
    /// </summary>
    internal static void* Allocate(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        if (_Count == 0u)
        {
            return null;
        }
        // Overflow guard: with _Sz = 8 and _Count = 600000000, uint.MaxValue / 8 is 536870911,
        // which is below _Count. The product would wrap, so the call throws instead.
        if (uint.MaxValue / _Sz < _Count)
        {
            ThrowBadArrayLength();
        }
        void* result;
        uint size = _Count * _Sz;
        // Deallocate chooses its path by the same 4096-byte test but has no alignment flag. Any
        // block of that size later freed through Deallocate must therefore have come from this
        // aligned branch.
        if (_Try_aligned_allocation && 4096u <= size)
        {
            uint padded = size + 35u;
            // If size + 35 wraps past uint.MaxValue, the sum ends up smaller than size, and this
            // comparison catches it.
            if (padded <= size)
            {
                ThrowBadArrayLength();
            }
            // The raw pointer is handled as a 32-bit uint here and stored as an int below, so this
            // path assumes 32-bit addresses.
            uint raw = (uint)@new(padded);
            if (raw == 0u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Adding 35 and clearing the low five bits rounds up to a 32-byte boundary 4 to 35
            // bytes past raw. Raw 4096 gives 4131, masked to 4128 (offset 32); raw 4100 gives
            // 4135, also masked to 4128 (offset 28). The next line then stores raw in the 4 bytes
            // just below result.
            result = (void*)((raw + 35u) & 4294967264u);
            *(int*)((nint)result - 4) = (int)raw;
        }
        else
        {
            // Small or unaligned requests use the plain allocator. A null result ends in
            // _invalid_parameter_noinfo_noreturn rather than being returned.
            result = @new(size);
            if (result == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return result;
    }

    /// <summary>
    /// Reverses Allocate. _Count and _Sz must equal the values given to Allocate, because the size
    /// test alone decides whether _Ptr has a back pointer in front of it.
    /// </summary>
    internal static void Deallocate(void* _Ptr, uint _Count, uint _Sz)
    {
        // Same overflow test as in Allocate, so an impossible count stops here instead of
        // computing a wrapped size.
        if (_Count > uint.MaxValue / _Sz)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // Blocks of 4096 bytes or more are taken to be aligned blocks, each carrying the raw
        // pointer in the word below.
        if (4096u <= _Count * _Sz)
        {
            // An aligned block always starts on a 32-byte boundary; any address with one of the
            // low five bits set cannot have come from the aligned branch.
            if (((nint)_Ptr & 31) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Reads back the raw block pointer that Allocate wrote just below the returned
            // address.
            uint raw = (uint)(*(int*)((nint)_Ptr - 4));
            if (!(raw < (nuint)(nint)_Ptr))
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Allocate always leaves 4 to 35 bytes between the raw block and the returned address.
            // The two checks below reject any offset outside that range, since such a word was not
            // written by Allocate.
            uint offset = (uint)(int)((nint)_Ptr - (int)raw);
            if (4u > offset)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // From here on the raw block is freed, not the adjusted address handed to callers.
            _Ptr = (void*)raw;
        }
        delete(_Ptr);
    }

    [SpecialName]
    internal static std.bk* CopyConstruct(std.bk* self, std.bk* other) => self;

    [SpecialName]
    internal static std.bu* CopyConstruct(std.bu* self, std.bu* other) => self;

    /// <summary>
    /// Bounded copy that always leaves a terminator when it copies: at most size - 1 bytes come
    /// from src, and dest[size - 1] is set to 0. With size 8 and src "ABCDEFGHIJ", dest gets
    /// "ABCDEFG" and a 0 at index 7. A null dest, a null src or size 0 all return null; only the
    /// null-src case writes, leaving an empty string in dest.
    /// </summary>
    internal static sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
    {
        if (dest == null)
        {
            return null;
        }
        if (src == null)
        {
            *dest = 0;
            return null;
        }
        if (size == 0u)
        {
            return null;
        }
        // strncpy pads with zeros when src is shorter than size - 1, so every byte of dest up to
        // size - 1 is written. On this path the return value is dest.
        sbyte* result = strncpy(dest, src, size - 1u);
        *(sbyte*)((int)size + (nint)dest - 1) = 0;
        return result;
    }

    /// <summary>
    /// Frees the array whose address is held as a 32-bit word at pRetData, then zeroes that word. A
    /// second call therefore sees 0 and does nothing.
    /// </summary>
    internal static void retDataRelease(void** pRetData)
    {
        uint data = (uint)(*(int*)pRetData);
        if (data != 0u)
        {
            deleteArray((void*)data);
            *(int*)pRetData = 0;
        }
    }

    /// <summary>
    /// Creates every directory along path. For a\b\c it calls mkdir on "a", then "a\b", then the
    /// full string. It works on a strdup copy because it writes temporary terminators into the
    /// buffer. mkdir results are ignored, so an existing directory or a failed step does not stop
    /// the walk.
    /// </summary>
    internal static void mkdirFullPath(sbyte* path)
    {
        sbyte* copy = strdup(path);
        if (*copy != 0)
        {
            sbyte* cursor = copy;
            do
            {
                sbyte ch = *cursor;
                // 92 and 47 are the ASCII backslash and forward slash, so both separator styles
                // are accepted. Each separator becomes 0 just long enough for mkdir to see the
                // prefix, then is put back.
                if (ch == 92 || ch == 47)
                {
                    *cursor = 0;
                    mkdir(copy);
                    *cursor = ch;
                }
                cursor++;
            } while (*cursor != 0);
        }
        // The last call covers the final component, which has no separator after it. When path
        // ends in a separator, this repeats the previous mkdir.
        mkdir(copy);
        // The buffer came from strdup, so it is released with the C runtime free.
        free(copy);
    }

    /// <summary>
    /// Returns 32, the ASCII space, for a zero byte and any other value unchanged.
    /// </summary>
    internal static sbyte IsCharNULL(sbyte val)
    {
        sbyte result;
        if (val != 0)
        {
            result = val;
        }
        else
        {
            result = 32;
        }
        return result;
    }

    /// <summary>
    /// Converts a packed HHMMSS integer to seconds since midnight. For 123456: hours = 12,
    /// hoursMinutes = 1234, negativeBase = 432 - 1234 = -802, minuteSeconds = 34 * 60 = 2040. The
    /// result is -80200 + 123456 + 2040 = 45296, which equals 12*3600 + 34*60 + 56. The negative
    /// term removes the decimal weights of hours and minutes and leaves 3600 per hour.
    /// </summary>
    internal static long IntToSeconds(int nTime)
    {
        int hours = nTime / 10000;
        int hoursMinutes = nTime / 100;
        int negativeBase = hours * 36 - nTime / 100;
        int minuteSeconds = (hoursMinutes - hours * 100) * 60;
        return negativeBase * 100 + (nTime + minuteSeconds);
    }

    /// <summary>
    /// Scales by 10^p, adds 0.5, truncates with the int cast, then scales back. For v = 3.14159 and
    /// p = 2: 314.159 + 0.5 = 314.659, truncated to 314, giving 3.14. The cast truncates toward
    /// zero, and the scaled value must fit in an int.
    /// </summary>
    internal static double round(double v, int p)
    {
        double d = IntPower((double)10, p) * v;
        v = (double)((int)(d + (double).5));
        return v / IntPower((double)10, p);
    }

    /// <summary>
    /// Returns 1 when d_str is non-null and has at least one character, and 0 for null or empty,
    /// whatever the name suggests.
    /// </summary>
    internal static int isnull(sbyte* d_str)
    {
        if (d_str != null && *d_str != 0)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns -1 when either string is null or empty, and 1 when the lengths differ. Otherwise it
    /// returns the signed byte difference at the first mismatch, or 0 for equal strings. "abc"
    /// against "abd" gives 'c' - 'd' = -1, the same value as the null or empty case, so callers
    /// should test only for 0 versus nonzero.
    /// </summary>
    internal static int hs_strcmp(sbyte* d_str, sbyte* s_str)
    {
        if (d_str != null)
        {
            sbyte d = *d_str;
            if (d != 0 && s_str != null)
            {
                sbyte s = *s_str;
                if (s != 0)
                {
                    sbyte* dEnd = d_str;
                    do
                    {
                        dEnd++;
                    } while (*dEnd != 0);
                    // The do-while loops start one byte in, which works because the first bytes
                    // were already checked to be nonzero.
                    int dLength = (int)(dEnd - d_str);
                    sbyte* sEnd = s_str;
                    do
                    {
                        sEnd++;
                    } while (*sEnd != 0);
                    int sLength = (int)(sEnd - s_str);
                    // Unequal lengths return 1 whichever string would sort first, so the result's
                    // sign means something only for strings of equal length.
                    if (dLength != sLength)
                    {
                        return 1;
                    }
                    sbyte diff = (sbyte)(d - s);
                    if (diff == 0)
                    {
                        // distance lets one pointer walk both strings: the byte of s_str at the
                        // same index is read as d_str + distance.
                        nint distance = (nint)s_str - (nint)d_str;
                        do
                        {
                            d_str++;
                            // d still holds the byte just compared. If it was the terminator, both
                            // strings ended together, because their lengths are equal, so diff is
                            // 0 and the loop ends.
                            if (d == 0)
                            {
                                break;
                            }
                            d = *d_str;
                            diff = (sbyte)(d - *(sbyte*)(distance + (nint)d_str));
                        } while (diff == 0);
                    }
                    return diff;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Rounds half away from zero to digits decimal places and returns value unchanged when digits
    /// is negative. For 2.345 with 2 digits: the nudged value 2.34500001 scales to 234.500001. Its
    /// fraction minus 0.5 is not negative, so 1 is added, and floor(235.500001) / 100 gives 2.35.
    /// For 2.344 the scaled 234.400001 gets no increment and ends as 2.34. The sign taken at the
    /// start is applied to the result, so -2.345 gives -2.35.
    /// </summary>
    internal static double hs_round(double value, int digits)
    {
        int sign = 1;
        if (digits < 0)
        {
            return value;
        }
        if (value < (double)0)
        {
            sign = -1;
        }
        value = Math.Abs(value);
        double scale = Math.Pow(10.0, (double)digits);
        // With digits up to 6, 1 / (scale * 100) is at least 1e-8, so epsilon ends up as 1e-8.
        // Only from 7 digits on is it smaller, e.g. 1e-9 at 7 digits.
        double epsilon = (double)1 / (scale * (double)100);
        if (epsilon > 1E-08d)
        {
            epsilon = 1E-08d;
        }
        // The nudge lifts values meant to end in exactly 5 but stored just below it, such as 2.345
        // held as 2.3449999..., over the halfway point.
        value = epsilon + value;
        double scaled = scale * value;
        // excess is the scaled fraction minus 0.5. For the non-negative scaled values here it lies
        // in [-0.5, 0.5), and reaching 0 means the fraction is at least one half.
        double excess = scaled % (double)1 - 0.5;
        if (excess >= (double)0)
        {
            scaled = scaled + (double)1;
        }
        else if (excess + (double)1 < (double)0)
        {
            scaled = scaled - (double)1;
        }
        if (value < (double)0)
        {
            scaled = scaled + (double)1;
        }
        // Floor drops the remaining fraction after any increment, then the result is scaled back
        // and the original sign reapplied.
        return Math.Floor(scaled) / scale * sign;
    }

    /// <summary>
    /// Returns true when contract contains the byte 38, ASCII '&amp;', and false for null, empty or
    /// any string without it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isArbit(sbyte* contract)
    {
        if (contract == null)
        {
            return false;
        }
        for (sbyte* cursor = contract; *cursor != 0; cursor++)
        {
            if (*cursor == 38)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The object is laid out as 32-bit ints: year at 0, month at 4, day at 8, then hour, minute,
    /// second and millisecond at 12, 16, 20 and 24, as the Get methods below read them. This
    /// constructor sets only the date part.
    /// </summary>
    internal static CDate* CDateConstruct(CDate* self, int year, int month, int day)
    {
        *(int*)self = year;
        *(int*)((nint)self + 4) = month;
        *(int*)((nint)self + 8) = day;
        return self;
    }

    /// <summary>
    /// Splits a packed YYYYMMDD value: date / 10000 gives YYYY, date / 100 gives YYYYMM, YYYYMM %
    /// 100 gives MM, and date minus YYYYMM * 100 gives DD. Time fields are left as they were.
    /// </summary>
    internal static CDate* CDateConstruct(CDate* self, int date)
    {
        *(int*)self = date / 10000;
        int yearMonth = date / 100;
        *(int*)((nint)self + 4) = yearMonth % 100;
        *(int*)((nint)self + 8) = date - yearMonth * 100;
        return self;
    }

    /// <summary>
    /// Repacks year, month and day into YYYYMMDD, the inverse of the single-int constructor.
    /// </summary>
    internal static int GetDateInt(CDate* self) => (*(int*)self * 100 + *(int*)((nint)self + 4)) * 100 + *(int*)((nint)self + 8);

    /// <summary>
    /// Packs hour, minute and second as HHMMSS: 9, 30 and 5 give (9*100 + 30)*100 + 5 = 93005.
    /// </summary>
    internal static int GetTimeInt(CDate* self) => (*(int*)((nint)self + 12) * 100 + *(int*)((nint)self + 16)) * 100 + *(int*)((nint)self + 20);

    /// <summary>
    /// Milliseconds since midnight: 9:30:05 with 250 ms gives ((9*60 + 30)*60 + 5)*1000 + 250 =
    /// 34205250. The int result stays below 86400000 for valid times.
    /// </summary>
    internal static int GetTimeMilliseconds(CDate* self) => ((*(int*)((nint)self + 12) * 60 + *(int*)((nint)self + 16)) * 60 + *(int*)((nint)self + 20)) * 1000 + *(int*)((nint)self + 24);

    /// <summary>
    /// Seconds since midnight from the unpacked fields: 9:30:05 gives (9*60 + 30)*60 + 5 = 34205.
    /// </summary>
    internal static int GetTimeSeconds(CDate* self) => (*(int*)((nint)self + 12) * 60 + *(int*)((nint)self + 16)) * 60 + *(int*)((nint)self + 20);

    /// <summary>
    /// The DWORD process id is cast to int unchanged.
    /// </summary>
    internal static int GetPid()
    {
        return (int)GetCurrentProcessId();
    }

    /// <summary>
    /// Creates an unnamed auto-reset event that starts non-signalled and stores its handle, as a
    /// 32-bit int, in the first word of self. A failed create leaves 0 there.
    /// </summary>
    internal static CEvent* EventConstruct(CEvent* self)
    {
        *(int*)self = (int)CreateEventW(null, 0, 0, null);
        return self;
    }

    /// <summary>
    /// With an auto-reset event, one waiting thread is released and the event resets itself.
    /// </summary>
    internal static void EventSet(CEvent* self)
    {
        SetEvent((void*)*(int*)self);
    }

    /// <summary>
    /// The int timeout is passed as uint, so -1 becomes 0xFFFFFFFF, the infinite wait.
    /// </summary>
    internal static CEvent.EventWaitState EventWait(CEvent* self, int timeout)
    {
        uint result = WaitForSingleObject((void*)*(int*)self, (uint)timeout);
        if (result == 0u)
        {
            return CEvent.EventWaitState.Signalled;
        }
        // 258 is the Win32 wait-timeout code. Every other non-zero result, including a failed or
        // abandoned wait, is reported as Error.
        if (result != 258u)
        {
            return CEvent.EventWaitState.Error;
        }
        return CEvent.EventWaitState.TimedOut;
    }

    /// <summary>
    /// Puts the event back to non-signalled; only needed when a signal should be dropped before
    /// anyone waits.
    /// </summary>
    internal static void EventReset(CEvent* self)
    {
        ResetEvent((void*)*(int*)self);
    }

    /// <summary>
    /// Closes the handle but leaves the old value in self, so no other Event method may use self
    /// afterwards.
    /// </summary>
    internal static void EventClose(CEvent* self)
    {
        CloseHandle((void*)*(int*)self);
    }

    /// <summary>
    /// When the byte at offset 12 is 1, it waits without a time limit on the handle in the first
    /// word before closing it. Otherwise it just closes the handle.
    /// </summary>
    internal static void ThreadDestroy(CThread* self)
    {
        if (*(byte*)((nint)self + 12) == 1)
        {
            WaitForSingleObject((void*)*(int*)self, uint.MaxValue);
        }
        CloseHandle((void*)*(int*)self);
    }

    internal static void ListDestroy(std.bl* self) => rj(self, true, 0u);

    /// <summary>
    /// Zeroes the words at offsets 16 and 20 (ListSize reads offset 16) before rj and rl run. rl
    /// receives _Right with the range 0 to uint.MaxValue.
    /// </summary>
    [SpecialName]
    internal static std.bl* ListCopyConstruct(std.bl* self, std.bl* _Right)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        rj(self, false, 0u);
        rl(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    internal static std.dc* PickNode(std.dc* self, std.dc* node, std._Nil unused) => node;

    /// <summary>
    /// SizeField and SizeFieldConst point at offset 16, ReservedField at offset 20. RootConstruct,
    /// PairConstruct and StringValConstruct zero those same two words.
    /// </summary>
    internal static uint* SizeField(std.de* self) => (uint*)((nint)self + 16);

    internal static std.dc* GetPair(std.de* self) => (std.dc*)self;

    internal static std.dc* GetPairConst(std.de* self) => (std.dc*)self;

    internal static std.de* RootConstruct(std.de* self, std.df* _Al)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        return self;
    }

    /// <summary>
    /// Returns the 32-bit word at offset 16, the word ListCopyConstruct zeroes first.
    /// </summary>
    internal static uint ListSize(std.bl* self) => (uint)(*(int*)((nint)self + 16));

    internal static std.dc* GetPair(std.dt* self) => (std.dc*)self;

    internal static std.dc* GetPairConst(std.dt* self) => (std.dc*)self;

    internal static std.df* RebindAllocator(std.df* self, std.df* _Al) => self;

    /// <summary>
    /// Element size is 1, so _Count is a byte count. It must match the count given to AllocateChars
    /// so that Deallocate takes the same aligned or plain path.
    /// </summary>
    internal static void DeallocateChars(std.dc* self, sbyte* _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count, 1u);
    }

    internal static std.dc* PairConstruct(std.dc* self, std.df* _Right) => self;

    internal static uint* ReservedField(std.de* self) => (uint*)((nint)self + 20);

    internal static uint* SizeFieldConst(std.de* self) => (uint*)((nint)self + 16);

    internal static std.du._Bxty* GetBuffer(std.de* self) => (std.du._Bxty*)self;

    internal static std.du* GetStringVal(std.de* self) => (std.du*)self;

    internal static std.du* GetStringValConst(std.de* self) => (std.du*)self;

    internal static std.du* GetStringVal(std.dt* self) => (std.du*)self;

    internal static std.du* GetStringValConst(std.dt* self) => (std.du*)self;

    /// <summary>
    /// Fixed limit of uint.MaxValue - 1.
    /// </summary>
    internal static uint MaxSize(std.bl* self) => 4294967294u;

    [SpecialName]
    internal static std.db* CopyConstruct(std.db* self, std.db* other) => self;

    internal static void DeallocateChars(std.df* self, sbyte* _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count, 1u);
    }

    [SpecialName]
    internal static std.df* CopyConstruct(std.df* self, std.df* other) => self;

    internal static uint MaxSize(std.dc* self, std._Nil unused) => uint.MaxValue;

    /// <summary>
    /// Always asks for the aligned path, so character buffers of 4096 bytes or more carry the back
    /// pointer that Deallocate expects.
    /// </summary>
    internal static sbyte* AllocateChars(std.dc* self, uint _Count)
    {
        return (sbyte*)Allocate(_Count, 1u, _Try_aligned_allocation: true);
    }

    internal static uint MaxSize(std.df* _Al) => uint.MaxValue;

    internal static sbyte* AllocateChars(std.df* self, uint _Count)
    {
        return (sbyte*)Allocate(_Count, 1u, _Try_aligned_allocation: true);
    }

    internal static uint MaxAllocSize(std.df* self) => uint.MaxValue;

    /// <summary>
    /// Raises _Xx to _Yx by squaring. For 2^5: 5 is 101 in binary; bit 1 gives product 2 and _Xx
    /// becomes 4, bit 0 skips while _Xx becomes 16, and bit 1 gives 32. Exponent 0 leaves product
    /// at 1, and a negative exponent returns the reciprocal, so 2^-2 is 0.25.
    /// </summary>
    internal static double IntPower(double _Xx, int _Yx)
    {
        // For int.MinValue the negation wraps back to int.MinValue, but the uint cast still gives
        // 2147483648, the right magnitude.
        uint remaining = ((_Yx < 0) ? ((uint)(-_Yx)) : ((uint)_Yx));
        double product = (double)1;
        while (true)
        {
            if ((remaining & 1u) != 0u)
            {
                product *= _Xx;
            }
            remaining = remaining >> 1;
            if (remaining == 0u)
            {
                break;
            }
            // Squaring happens only while bits remain, so no extra multiply follows the last bit.
            _Xx *= _Xx;
        }
        double result;
        if (_Yx < 0)
        {
            // 0 raised to a negative power gives 1 / 0, which is positive infinity in double
            // arithmetic, not an exception.
            result = (double)1 / product;
        }
        else
        {
            result = product;
        }
        return result;
    }

    internal static void NoOp()
    {
    }

    /// <summary>
    /// Unlike pow, the exponent here is a double, so it goes through Math.Pow.
    /// </summary>
    internal static double Power(int _Left, double _Right) => Math.Pow((double)_Left, _Right);

    /// <summary>
    /// Same sign rule as fmod: the result keeps the sign of _Left.
    /// </summary>
    internal static double Modulo(double _Left, int _Right) => _Left % _Right;

    internal static std.df* Forward(std.df* _Arg) => _Arg;

    /// <summary>
    /// Only the words at offsets 16 and 20 are written; the tag and allocator arguments are not
    /// used.
    /// </summary>
    internal static std.dt* PairConstruct(std.dt* self, std._One_then_variadic_args_t tag, std.df* _Val1)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        return self;
    }

    internal static void DestroyPtr(std.dc* self, sbyte** _Ptr)
    {
    }

    internal static sbyte* Forward(sbyte* _Val) => _Val;

    /// <summary>
    /// Copies the 32-bit pointer value from value into the slot at _Ptr. A null slot leaves
    /// everything untouched.
    /// </summary>
    internal static void ConstructPtr(std.dc* self, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    /// <summary>
    /// Zeroes the words at offsets 16 and 20 and leaves the rest of self as it was.
    /// </summary>
    internal static std.du* StringValConstruct(std.du* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        return self;
    }

    [SpecialName]
    internal static std.cx* CopyConstruct(std.cx* self, std.cx* other) => self;

    [SpecialName]
    internal static std.cz* CopyConstruct(std.cz* self, std.cz* other) => self;

    internal static std.df* Identity(std.df* _Arg) => _Arg;

    internal static void DestroyPtr(std.df* _Al, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// The tag only selects this overload; the pointer comes back unchanged.
    /// </summary>
    internal static sbyte* Unfancy(sbyte* _Val, std.al tag) => _Val;

    internal static sbyte** Forward(sbyte** _Arg) => _Arg;

    internal static void ConstructPtr(std.df* _Al, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static void DestroyPtrAt(std.df* self, sbyte** _Ptr)
    {
    }

    internal static void ConstructPtrAt(std.df* self, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    /// <summary>
    /// Every CCLRDBOperator method reads the handle word at byte offset 4 of the native object and
    /// calls the CSDBAdapter that GetDBAdapter returns for it. SetDBAdapter must have filled that
    /// handle first.
    /// </summary>
    internal static int GetLastCmdSequence(CCLRDBOperator* self, int initDate) => GetDBAdapter((gw*)((nint)self + 4)).GetLastCmdSequence(initDate);

    internal static int GetLastCmdSerialID(CCLRDBOperator* self) => GetDBAdapter((gw*)((nint)self + 4)).GetLastCmdSerialID();

    internal static int InitDate(CCLRDBOperator* self, int initDate) => GetDBAdapter((gw*)((nint)self + 4)).InitDate(initDate);

    internal static int RestartDataReset(CCLRDBOperator* self) => GetDBAdapter((gw*)((nint)self + 4)).RestartDataReset();

    /// <summary>
    /// Copies both native records into fresh managed objects before the call, so the adapter never
    /// sees the native memory, except through the extra-parameter pointers CopyCmdField copies as
    /// raw addresses.
    /// </summary>
    internal static int TradeCmdInsert(CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdField* pCmd)
    {
        CSSTCmdDBField csCmdDB = new CSSTCmdDBField();
        CopyCmdDBField(self, csCmdDB, pCmdDB);
        CSSTCmdField csCmd = new CSSTCmdField();
        CopyCmdField(self, csCmd, pCmd);
        return GetDBAdapter((gw*)((nint)self + 4)).TradeCmdInsert(csCmdDB, csCmd);
    }

    /// <summary>
    /// Same copy sequence as TradeCmdInsert, sent to the adapter's update call. The adapter's
    /// return code is passed back unchanged.
    /// </summary>
    internal static int TradeCmdUpdate(CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdField* pCmd)
    {
        CSSTCmdDBField csCmdDB = new CSSTCmdDBField();
        CopyCmdDBField(self, csCmdDB, pCmdDB);
        CSSTCmdField csCmd = new CSSTCmdField();
        CopyCmdField(self, csCmd, pCmd);
        return GetDBAdapter((gw*)((nint)self + 4)).TradeCmdUpdate(csCmdDB, csCmd);
    }

    /// <summary>
    /// Queries commands through the adapter and writes the results into the caller's pRecords
    /// array. *reqNum goes in as the requested count and comes back as the number of records
    /// written.
    /// </summary>
    internal static int QryTradeCmd(CCLRDBOperator* self, CSTCmdDBField* pCmdDB, int* reqNum, CSTCmdField* pRecords)
    {
        CSSTCmdDBField csCmdDB = new CSSTCmdDBField();
        CopyCmdDBField(self, csCmdDB, pCmdDB);
        List<CSSTCmdField> list = new List<CSSTCmdField>();
        int result = GetDBAdapter((gw*)((nint)self + 4)).QryTradeCmd(csCmdDB, *reqNum, list);
        // A non-zero adapter result is returned at once, leaving pRecords and *reqNum as they
        // were.
        if (result != 0)
        {
            return result;
        }
        int count = 0;
        CSTCmdField* record = pRecords;
        foreach (CSSTCmdField current in list)
        {
            CopyCmdFieldToNative(self, record, current);
            count++;
            // Native CSTCmdField records are 1304 bytes apart. Every list entry is written without
            // comparing against the incoming *reqNum, so the buffer has to hold as many records as
            // the adapter can return.
            record = (CSTCmdField*)((nint)record + 1304);
        }
        *reqNum = count;
        return 0;
    }

    /// <summary>
    /// Fills a managed order object from fixed offsets in the native order record and inserts it
    /// with the command key. EntrustNo is kept as text in the native record and parsed with atoi,
    /// so a non-numeric value becomes 0.
    /// </summary>
    internal static int TradeCmdOrderInsert(CCLRDBOperator* self, CSTCmdDBField* pCmdDB, CSTCmdOrderField* pCmdOrder)
    {
        CSSTCmdDBField csCmdDB = new CSSTCmdDBField();
        CopyCmdDBField(self, csCmdDB, pCmdDB);
        CSSTCmdOrderField cSSTCmdOrderField = new CSSTCmdOrderField();
        cSSTCmdOrderField.CmdId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 99));
        cSSTCmdOrderField.ChildCmdId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 132));
        cSSTCmdOrderField.EntrustNo = atoi((sbyte*)((nint)pCmdOrder + 282));
        cSSTCmdOrderField.SessionNo = *(int*)((nint)pCmdOrder + 316);
        cSSTCmdOrderField.EntrustReference = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 320));
        cSSTCmdOrderField.ConfirmNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 249));
        cSSTCmdOrderField.FundAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 230));
        cSSTCmdOrderField.ExchangeType = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 386));
        cSSTCmdOrderField.Code = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdOrder + 391));
        cSSTCmdOrderField.EntrustBs = *(sbyte*)((nint)pCmdOrder + 424);
        cSSTCmdOrderField.EntrustPrice = *(double*)((nint)pCmdOrder + 432);
        cSSTCmdOrderField.EntrustAmount = *(int*)((nint)pCmdOrder + 440);
        cSSTCmdOrderField.BusinessAmount = *(int*)((nint)pCmdOrder + 448);
        cSSTCmdOrderField.WithdrawAmount = *(int*)((nint)pCmdOrder + 452);
        cSSTCmdOrderField.FuturesDirection = *(sbyte*)((nint)pCmdOrder + 425);
        cSSTCmdOrderField.HedgeType = *(sbyte*)((nint)pCmdOrder + 426);
        cSSTCmdOrderField.EntrustStatus = *(sbyte*)((nint)pCmdOrder + 444);
        cSSTCmdOrderField.InitDate = *(int*)((nint)pCmdOrder + 464);
        cSSTCmdOrderField.EntrustTime = *(int*)((nint)pCmdOrder + 472);
        return GetDBAdapter((gw*)((nint)self + 4)).TradeCmdOrderInsert(csCmdDB, cSSTCmdOrderField);
    }

    /// <summary>
    /// Command key layout: UserID at 0, StrategyID at 33, CmdID at 66, a one-byte action at 99, a
    /// 32-bit ReqNum at 100 and PositionStr from 104. Strings are converted with
    /// CCLRTools.PtrCharToString.
    /// </summary>
    internal static void CopyCmdDBField(CCLRDBOperator* self, CSSTCmdDBField csCmdDB, CSTCmdDBField* pCmdDB)
    {
        csCmdDB.UserID = CCLRTools.PtrCharToString((sbyte*)pCmdDB);
        csCmdDB.StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 33));
        csCmdDB.CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 66));
        csCmdDB.UpdateTradeCmdAction = *(sbyte*)((nint)pCmdDB + 99);
        csCmdDB.ReqNum = *(int*)((nint)pCmdDB + 100);
        csCmdDB.PositionStr = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdDB + 104));
    }

    /// <summary>
    /// Reads the CSTCmdField layout that CopyCmdFieldToNative, OnRspQryCmd, OnRtnCmd and
    /// OnRtnTradeCmdRisk also use: one-byte flags at 254 to 256 and 960 to 961, ints and doubles
    /// from 264 and from 1220, StrategyID at 1256. ExtraParam and TriggerExtraParam are copied as
    /// raw 32-bit addresses with their lengths; the bytes they point to stay in native memory owned
    /// by the caller.
    /// </summary>
    internal static void CopyCmdField(CCLRDBOperator* self, CSSTCmdField csCmd, CSTCmdField* pCmd)
    {
        csCmd.UserID = CCLRTools.PtrCharToString((sbyte*)pCmd);
        csCmd.MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 165));
        csCmd.MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 132));
        csCmd.OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 178));
        csCmd.AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 197));
        csCmd.CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 99));
        csCmd.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 216));
        csCmd.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 221));
        csCmd.Direction = *(sbyte*)((nint)pCmd + 254);
        csCmd.OffsetFlag = *(sbyte*)((nint)pCmd + 255);
        csCmd.HedgeType = *(sbyte*)((nint)pCmd + 256);
        csCmd.OrderVolume = *(int*)((nint)pCmd + 272);
        csCmd.OrderPrice = *(double*)((nint)pCmd + 264);
        csCmd.TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 66));
        csCmd.TriggerExtraParamLen = *(int*)((nint)pCmd + 276);
        csCmd.TriggerExtraParam = (void*)*(int*)((nint)pCmd + 280);
        csCmd.StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 1256));
        csCmd.ExtraParamLen = *(int*)((nint)pCmd + 1292);
        csCmd.ExtraParam = (void*)*(int*)((nint)pCmd + 1296);
        csCmd.TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 284));
        csCmd.ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 309));
        csCmd.CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 328));
        csCmd.CmdRunStatus = *(sbyte*)((nint)pCmd + 960);
        csCmd.StrategyStatus = *(sbyte*)((nint)pCmd + 961);
        csCmd.CmdMessage = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 962));
        csCmd.TradingDay = *(int*)((nint)pCmd + 1228);
        csCmd.OrderDate = *(int*)((nint)pCmd + 1220);
        csCmd.OrderTime = *(int*)((nint)pCmd + 1224);
        csCmd.TradeAmount = *(int*)((nint)pCmd + 1232);
        csCmd.CancelAmount = *(int*)((nint)pCmd + 1236);
        csCmd.TradePrice = *(double*)((nint)pCmd + 1240);
        csCmd.Remarks = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 345));
        csCmd.UpdateTime = *(int*)((nint)pCmd + 1252);
        csCmd.StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 33));
        csCmd.StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 602));
    }

    /// <summary>
    /// Writes a managed command back at the same offsets CopyCmdField reads, plus PositionStr at
    /// 859. Strings go through CCLRTools.StringCopyToCpp, and the two extra-parameter pointers are
    /// written back as 32-bit ints.
    /// </summary>
    internal static void CopyCmdFieldToNative(CCLRDBOperator* self, CSTCmdField* cmdField, CSSTCmdField csCmdField)
    {
        CCLRTools.StringCopyToCpp((sbyte*)cmdField, csCmdField.UserID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 165), csCmdField.MTBrokerID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 132), csCmdField.MTSystemID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 178), csCmdField.OperatorID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 197), csCmdField.AccountID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 99), csCmdField.CmdID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 859), csCmdField.PositionStr);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 66), csCmdField.TriggerID);
        *(int*)((nint)cmdField + 276) = csCmdField.TriggerExtraParamLen;
        *(int*)((nint)cmdField + 280) = (int)csCmdField.TriggerExtraParam;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 1256), csCmdField.StrategyID);
        *(int*)((nint)cmdField + 1292) = csCmdField.ExtraParamLen;
        *(int*)((nint)cmdField + 1296) = (int)csCmdField.ExtraParam;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 284), csCmdField.TraderId);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 309), csCmdField.ProdAccount);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 216), csCmdField.ExchangeID);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 221), csCmdField.InstrumentID);
        *(sbyte*)((nint)cmdField + 254) = csCmdField.Direction;
        *(sbyte*)((nint)cmdField + 255) = csCmdField.OffsetFlag;
        *(sbyte*)((nint)cmdField + 256) = csCmdField.HedgeType;
        *(int*)((nint)cmdField + 272) = csCmdField.OrderVolume;
        *(double*)((nint)cmdField + 264) = csCmdField.OrderPrice;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 328), csCmdField.CombiNo);
        *(sbyte*)((nint)cmdField + 960) = csCmdField.CmdRunStatus;
        *(sbyte*)((nint)cmdField + 961) = csCmdField.StrategyStatus;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 962), csCmdField.CmdMessage);
        *(int*)((nint)cmdField + 1228) = csCmdField.TradingDay;
        *(int*)((nint)cmdField + 1220) = csCmdField.OrderDate;
        *(int*)((nint)cmdField + 1224) = csCmdField.OrderTime;
        *(int*)((nint)cmdField + 1232) = csCmdField.TradeAmount;
        *(double*)((nint)cmdField + 1240) = csCmdField.TradePrice;
        *(int*)((nint)cmdField + 1236) = csCmdField.CancelAmount;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 345), csCmdField.Remarks);
        *(int*)((nint)cmdField + 1252) = csCmdField.UpdateTime;
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 33), csCmdField.StrategyKey);
        CCLRTools.StringCopyToCpp((sbyte*)((nint)cmdField + 602), csCmdField.StrategyInfo);
    }

    /// <summary>
    /// Treats the first 32-bit word at self as a GCHandle and returns its Target as CSDBAdapter.
    /// The word must come from AllocDBAdapterHandle and must not have been freed, since
    /// FreeDBAdapterHandle zeroes it.
    /// </summary>
    [SecuritySafeCritical]
    internal static CSDBAdapter GetDBAdapter(gw* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CSDBAdapter)handle.Target;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot. After that the adapter is no longer held by
    /// this handle, and Get and Set calls on this slot are not allowed.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeDBAdapterHandle(gw* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target yet; SetDBAdapter fills it in
    /// later. The handle value is stored narrowed to 32 bits, matching the reads in the Get and Set
    /// methods.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static gw* AllocDBAdapterHandle(gw* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Wraps the native callback pointer in a new CCLRMdAdapterSpi and registers it with the
    /// market-data API reached through the handle at byte offset 4.
    /// </summary>
    internal static void MdRegisterSpi(CCLRMdAdapterApi_impl* self, CMdAdapterSpi* pSpi)
    {
        CCLRMdAdapterSpi spi = new CCLRMdAdapterSpi(pSpi);
        GetMdAdapterApi((hh*)((nint)self + 4)).RegisterSpi(spi);
    }

    /// <summary>
    /// Turns nCount native quote requests into a managed list and subscribes them all in one call.
    /// Each record has the exchange id at offset 0 and the instrument id at offset 5. The method
    /// returns 0 whatever the API does.
    /// </summary>
    internal static int MdSubscribeQuote(CCLRMdAdapterApi_impl* self, CSTReqDepthMarketDataField* reqData, int nCount)
    {
        List<TALBERIASubscribeMarketField> list = new List<TALBERIASubscribeMarketField>();
        if (0 < nCount)
        {
            int remaining = nCount;
            CSTReqDepthMarketDataField* ptr = reqData;
            do
            {
                TALBERIASubscribeMarketField talbeRiaSubscribeMarketField = new TALBERIASubscribeMarketField
                {
                    ExchangeID = CCLRTools.PtrCharToString((sbyte*)ptr),
                    InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)ptr + 5))
                };
                list.Add(talbeRiaSubscribeMarketField);
                // Request records are 38 bytes apart.
                ptr = (CSTReqDepthMarketDataField*)((nint)ptr + 38);
                remaining--;
            } while ((uint)remaining > 0u);
        }
        GetMdAdapterApi((hh*)((nint)self + 4)).SubscribeQuote(list);
        return 0;
    }

    internal static int MdUnsubscribeQuote(CCLRMdAdapterApi_impl* self, CSTReqDepthMarketDataField* reqData, int nCount) => 0;

    /// <summary>
    /// Same handle read as GetDBAdapter, cast to CCLRMdAdapterApi; SetMdAdapterApi must have stored
    /// the target.
    /// </summary>
    [SecuritySafeCritical]
    internal static CCLRMdAdapterApi GetMdAdapterApi(hh* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CCLRMdAdapterApi)handle.Target;
    }

    internal static int TradeUserInfoNoop(CCLRTradeAdapterApi_impl* self, CSTUserInfoField* pUser) => 0;

    /// <summary>
    /// Native user record layout: MTSystemID at 0, MTBrokerID at 33, OperatorID at 46, Password at
    /// 65. The session id from the trade API is returned unchanged.
    /// </summary>
    internal static int GetUserConnectionSessionID(CCLRTradeAdapterApi_impl* self, CSTUserInfoField* pUser)
    {
        TALBERIAUserInfoField csUser = new TALBERIAUserInfoField
        {
            MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pUser + 33)),
            MTSystemID = CCLRTools.PtrCharToString((sbyte*)pUser),
            OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pUser + 46)),
            Password = CCLRTools.PtrCharToString((sbyte*)((nint)pUser + 65))
        };
        return GetTradeAdapterApi((hx*)((nint)self + 4)).GetUserConnectionSessionID(csUser);
    }

    /// <summary>
    /// Wraps the native trade callback pointer in a new CCLRTradeAdapterSpi and registers it with
    /// the trade API reached through the handle at byte offset 4.
    /// </summary>
    internal static void TradeRegisterSpi(CCLRTradeAdapterApi_impl* self, CTradeAdapterSpi* pSpi)
    {
        CCLRTradeAdapterSpi spi = new CCLRTradeAdapterSpi(pSpi);
        GetTradeAdapterApi((hx*)((nint)self + 4)).RegisterSpi(spi);
    }

    /// <summary>
    /// Uses the same exchange-at-0, instrument-at-5 layout as the quote subscription records and
    /// returns the trade API's result.
    /// </summary>
    internal static int TradeReqQryMarketData(CCLRTradeAdapterApi_impl* self, CSTReqQryDepthMarketDataField* pReqQryDepthMarketData)
    {
        TALBERIAReqMarketSnapshotField talbeRiaReqMarketSnapshotField = new TALBERIAReqMarketSnapshotField();
        talbeRiaReqMarketSnapshotField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pReqQryDepthMarketData);
        talbeRiaReqMarketSnapshotField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pReqQryDepthMarketData + 5));
        return GetTradeAdapterApi((hx*)((nint)self + 4)).ReqQryMarketData(talbeRiaReqMarketSnapshotField);
    }

    /// <summary>
    /// Fills a managed entrust request from fixed offsets in the native insert record: strings up
    /// to 106, one-byte flags at 139 to 141 and 240, price at 144, amount at 152 and command at
    /// 224. nRequestID is passed through unchanged.
    /// </summary>
    internal static int TradeReqOrderInsert(CCLRTradeAdapterApi_impl* self, CSTCmdInsertField* pCmdInsert, int nRequestID)
    {
        TALBERIAReqEntrustField csCmd = new TALBERIAReqEntrustField
        {
            MTSystemID = CCLRTools.PtrCharToString((sbyte*)pCmdInsert),
            MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 33)),
            OperatorNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 46)),
            Password = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 65)),
            FundAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 82)),
            ExchangeType = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 101)),
            EntrustCode = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 106)),
            EntrustBs = *(sbyte*)((nint)pCmdInsert + 139),
            EntrustKp = *(sbyte*)((nint)pCmdInsert + 140),
            EntrustAmount = *(int*)((nint)pCmdInsert + 152),
            EntrustPrice = *(double*)((nint)pCmdInsert + 144),
            Hedge = *(sbyte*)((nint)pCmdInsert + 141),
            EntrustReference = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 156)),
            StpOrderRef = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 189)),
            TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 241)),
            ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 266)),
            CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdInsert + 285)),
            SwapOrderFlag = *(sbyte*)((nint)pCmdInsert + 240),
            OrderCommand = *(int*)((nint)pCmdInsert + 224)
        };
        return GetTradeAdapterApi((hx*)((nint)self + 4)).ReqOrderInsert(csCmd, nRequestID);
    }

    /// <summary>
    /// Builds a withdraw request from the native action record. EntrustNo is parsed from text at
    /// offset 134 with atoi, so a non-numeric value becomes 0; the remaining fields are copied
    /// directly.
    /// </summary>
    internal static int TradeReqOrderAction(CCLRTradeAdapterApi_impl* self, CSTCmdActionField* pCmdAction, int nRequestID)
    {
        TALBERIAReqWithdrawField csCmd = new TALBERIAReqWithdrawField
        {
            OperatorNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 46)),
            ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 357)),
            FundAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 82)),
            EntrustNo = atoi((sbyte*)((nint)pCmdAction + 134)),
            ExchangeType = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 271)),
            EntrustCode = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 276)),
            ConfirmId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 101)),
            SessionNo = *(int*)((nint)pCmdAction + 168),
            EntrustReference = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 172)),
            StpOrderRef = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 205)),
            WithdrawReference = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdAction + 238)),
            ActionFlag = *(sbyte*)((nint)pCmdAction + 324),
            EntrustAmount = *(int*)((nint)pCmdAction + 320),
            EntrustPrice = *(double*)((nint)pCmdAction + 312),
            InitDate = *(int*)((nint)pCmdAction + 328)
        };
        return GetTradeAdapterApi((hx*)((nint)self + 4)).ReqOrderAction(csCmd, nRequestID);
    }

    /// <summary>
    /// Same handle read as GetDBAdapter, cast to CCLRTradeAdapterApi.
    /// </summary>
    [SecuritySafeCritical]
    internal static CCLRTradeAdapterApi GetTradeAdapterApi(hx* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CCLRTradeAdapterApi)handle.Target;
    }

    internal static void OnRspCmdInsert(CTradeCmdFrmSpi* self, CSTRspCmdInsertField* pRspCmdInsert, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static void OnRspCmdAction(CTradeCmdFrmSpi* self, CSTRspCmdActionField* pRspCmdAction, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static void OnRspQryCmd(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static void OnRtnCmd(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo)
    {
    }

    internal static void OnRtnTradeCmdRisk(CTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTCmdRiskField* pCmdRisk)
    {
    }

    internal static void OnRspQryCmdStatus(CTradeCmdFrmSpi* self, CSTCmdStatusField* pCmdStatus, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static void OnRspQryCmdOrder(CTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal static void OnRtnCmdOrder(CTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder)
    {
    }

    /// <summary>
    /// pRspInfo is read before any check, so native code must always pass it; error id at 0,
    /// message from 4. Only the payload may be null, in which case the callback gets null with the
    /// same info, request id and last flag. From offset 859 on this record uses its own offsets
    /// (status at 859, dates at 864 to 872, StrategyID at 876), unlike CSTCmdField.
    /// </summary>
    internal static void OnRspCmdInsert(CCLRTradeCmdFrmSpi* self, CSTRspCmdInsertField* pRspCmdInsert, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAAnsInfoField csInfo = new TALBERIAAnsInfoField
        {
            ErrorID = *(int*)pRspInfo,
            ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4))
        };
        if (pRspCmdInsert != null)
        {
            CSSTRspCmdInsertField csRsp = new CSSTRspCmdInsertField
            {
                UserID = CCLRTools.PtrCharToString((sbyte*)pRspCmdInsert),
                MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 165)),
                MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 132)),
                OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 178)),
                AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 197)),
                CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 99)),
                ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 216)),
                InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 221)),
                Direction = *(sbyte*)((nint)pRspCmdInsert + 254),
                OffsetFlag = *(sbyte*)((nint)pRspCmdInsert + 255),
                HedgeType = *(sbyte*)((nint)pRspCmdInsert + 256),
                OrderPrice = *(double*)((nint)pRspCmdInsert + 264),
                OrderVolume = *(int*)((nint)pRspCmdInsert + 272),
                TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 284)),
                ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 309)),
                CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 328)),
                Remarks = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 345)),
                CmdRunStatus = *(sbyte*)((nint)pRspCmdInsert + 859),
                StrategyStatus = *(sbyte*)((nint)pRspCmdInsert + 860),
                OrderDate = *(int*)((nint)pRspCmdInsert + 864),
                OrderTime = *(int*)((nint)pRspCmdInsert + 868),
                TradingDay = *(int*)((nint)pRspCmdInsert + 872),
                StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 876)),
                ExtraParamLen = *(int*)((nint)pRspCmdInsert + 912),
                ExtraParam = (void*)*(int*)((nint)pRspCmdInsert + 916),
                TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 66)),
                TriggerExtraParamLen = *(int*)((nint)pRspCmdInsert + 276),
                TriggerExtraParam = (void*)*(int*)((nint)pRspCmdInsert + 280),
                StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 33)),
                StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdInsert + 602))
            };
            // Forwards to the command callback object found through the handle at byte offset 4 of
            // self.
            GetCmdSpi((iq*)((nint)self + 4)).OnRspCmdInsert(csRsp, csInfo, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((iq*)((nint)self + 4)).OnRspCmdInsert(null, csInfo, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Same null handling as OnRspCmdAction's insert counterpart. The action record places price at
    /// 256, volume at 264, trigger length and pointer at 268 and 272, status bytes at 790 and 791,
    /// StrategyID at 792 and StrategyInfo at 533.
    /// </summary>
    internal static void OnRspCmdAction(CCLRTradeCmdFrmSpi* self, CSTRspCmdActionField* pRspCmdAction, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAAnsInfoField csInfo = new TALBERIAAnsInfoField
        {
            ErrorID = *(int*)pRspInfo,
            ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4))
        };
        if (pRspCmdAction != null)
        {
            CSSTRspCmdActionField csRsp = new CSSTRspCmdActionField
            {
                UserID = CCLRTools.PtrCharToString((sbyte*)pRspCmdAction),
                CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 99)),
                MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 165)),
                MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 132)),
                OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 178)),
                AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 197)),
                ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 216)),
                InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 221)),
                OrderPrice = *(double*)((nint)pRspCmdAction + 256),
                OrderVolume = *(int*)((nint)pRspCmdAction + 264),
                StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 792)),
                ExtraParamLen = *(int*)((nint)pRspCmdAction + 828),
                ExtraParam = (void*)*(int*)((nint)pRspCmdAction + 832),
                TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 66)),
                TriggerExtraParamLen = *(int*)((nint)pRspCmdAction + 268),
                TriggerExtraParam = (void*)*(int*)((nint)pRspCmdAction + 272),
                CmdRunStatus = *(sbyte*)((nint)pRspCmdAction + 790),
                StrategyStatus = *(sbyte*)((nint)pRspCmdAction + 791),
                StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 33)),
                StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pRspCmdAction + 533))
            };
            GetCmdSpi((iq*)((nint)self + 4)).OnRspCmdAction(csRsp, csInfo, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((iq*)((nint)self + 4)).OnRspCmdAction(null, csInfo, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Uses the CSTCmdField offsets of CopyCmdField plus PositionStr at 859. A null pCmd forwards
    /// null so the callback still sees the info and bIsLast.
    /// </summary>
    internal static void OnRspQryCmd(CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAAnsInfoField csInfo = new TALBERIAAnsInfoField
        {
            ErrorID = *(int*)pRspInfo,
            ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4))
        };
        if (pCmd != null)
        {
            CSSTCmdField csRsp = new CSSTCmdField
            {
                UserID = CCLRTools.PtrCharToString((sbyte*)pCmd),
                MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 165)),
                MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 132)),
                OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 178)),
                AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 197)),
                CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 99)),
                ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 216)),
                InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 221)),
                Direction = *(sbyte*)((nint)pCmd + 254),
                OffsetFlag = *(sbyte*)((nint)pCmd + 255),
                HedgeType = *(sbyte*)((nint)pCmd + 256),
                OrderPrice = *(double*)((nint)pCmd + 264),
                OrderVolume = *(int*)((nint)pCmd + 272),
                StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 1256)),
                ExtraParamLen = *(int*)((nint)pCmd + 1292),
                ExtraParam = (void*)*(int*)((nint)pCmd + 1296),
                TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 66)),
                TriggerExtraParamLen = *(int*)((nint)pCmd + 276),
                TriggerExtraParam = (void*)*(int*)((nint)pCmd + 280),
                TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 284)),
                ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 309)),
                CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 328)),
                PositionStr = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 859)),
                CmdRunStatus = *(sbyte*)((nint)pCmd + 960),
                StrategyStatus = *(sbyte*)((nint)pCmd + 961),
                CmdMessage = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 962)),
                OrderDate = *(int*)((nint)pCmd + 1220),
                OrderTime = *(int*)((nint)pCmd + 1224),
                TradingDay = *(int*)((nint)pCmd + 1228),
                TradeAmount = *(int*)((nint)pCmd + 1232),
                CancelAmount = *(int*)((nint)pCmd + 1236),
                TradePrice = *(double*)((nint)pCmd + 1240),
                Remarks = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 345)),
                UpdateTime = *(int*)((nint)pCmd + 1252),
                StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 33)),
                StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 602))
            };
            GetCmdSpi((iq*)((nint)self + 4)).OnRspQryCmd(csRsp, csInfo, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((iq*)((nint)self + 4)).OnRspQryCmd(null, csInfo, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Both pointers are read without a null check, so native code must pass valid records for
    /// every call.
    /// </summary>
    internal static void OnRtnCmd(CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTRspInfoField* pRspInfo)
    {
        TALBERIAAnsInfoField csInfo = new TALBERIAAnsInfoField
        {
            ErrorID = *(int*)pRspInfo,
            ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4))
        };
        CSSTCmdField csCmd = new CSSTCmdField
        {
            UserID = CCLRTools.PtrCharToString((sbyte*)pCmd),
            MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 165)),
            MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 132)),
            OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 178)),
            AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 197)),
            CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 99)),
            ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 216)),
            InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 221)),
            Direction = *(sbyte*)((nint)pCmd + 254),
            OrderPrice = *(double*)((nint)pCmd + 264),
            OrderVolume = *(int*)((nint)pCmd + 272),
            StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 1256)),
            ExtraParamLen = *(int*)((nint)pCmd + 1292),
            ExtraParam = (void*)*(int*)((nint)pCmd + 1296),
            TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 66)),
            TriggerExtraParamLen = *(int*)((nint)pCmd + 276),
            TriggerExtraParam = (void*)*(int*)((nint)pCmd + 280),
            TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 284)),
            ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 309)),
            CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 328)),
            PositionStr = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 859)),
            CmdRunStatus = *(sbyte*)((nint)pCmd + 960),
            StrategyStatus = *(sbyte*)((nint)pCmd + 961),
            CmdMessage = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 962)),
            OrderDate = *(int*)((nint)pCmd + 1220),
            OrderTime = *(int*)((nint)pCmd + 1224),
            TradingDay = *(int*)((nint)pCmd + 1228),
            TradeAmount = *(int*)((nint)pCmd + 1232),
            CancelAmount = *(int*)((nint)pCmd + 1236),
            TradePrice = *(double*)((nint)pCmd + 1240),
            Remarks = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 345)),
            UpdateTime = *(int*)((nint)pCmd + 1252),
            StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 33)),
            StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 602))
        };
        GetCmdSpi((iq*)((nint)self + 4)).OnRtnCmd(csCmd, csInfo);
    }

    /// <summary>
    /// Risk record layout: a one-byte type at 0, a 32-bit id at 4 and text from 8. No response info
    /// goes with this callback.
    /// </summary>
    internal static void OnRtnTradeCmdRisk(CCLRTradeCmdFrmSpi* self, CSTCmdField* pCmd, CSTCmdRiskField* pCmdRisk)
    {
        TALBERIACmdRiskField talbeRiaCmdRiskField = new TALBERIACmdRiskField
        {
            RiskType = *(sbyte*)pCmdRisk,
            RiskID = *(int*)((nint)pCmdRisk + 4),
            RiskContent = CCLRTools.PtrCharToString((sbyte*)((nint)pCmdRisk + 8))
        };
        CSSTCmdField csCmd = new CSSTCmdField
        {
            UserID = CCLRTools.PtrCharToString((sbyte*)pCmd),
            MTBrokerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 165)),
            MTSystemID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 132)),
            OperatorID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 178)),
            AccountID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 197)),
            CmdID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 99)),
            ExchangeID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 216)),
            InstrumentID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 221)),
            Direction = *(sbyte*)((nint)pCmd + 254),
            OrderPrice = *(double*)((nint)pCmd + 264),
            OrderVolume = *(int*)((nint)pCmd + 272),
            StrategyID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 1256)),
            ExtraParamLen = *(int*)((nint)pCmd + 1292),
            ExtraParam = (void*)*(int*)((nint)pCmd + 1296),
            TriggerID = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 66)),
            TriggerExtraParamLen = *(int*)((nint)pCmd + 276),
            TriggerExtraParam = (void*)*(int*)((nint)pCmd + 280),
            TraderId = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 284)),
            ProdAccount = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 309)),
            CombiNo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 328)),
            PositionStr = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 859)),
            CmdRunStatus = *(sbyte*)((nint)pCmd + 960),
            StrategyStatus = *(sbyte*)((nint)pCmd + 961),
            CmdMessage = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 962)),
            OrderDate = *(int*)((nint)pCmd + 1220),
            OrderTime = *(int*)((nint)pCmd + 1224),
            TradingDay = *(int*)((nint)pCmd + 1228),
            TradeAmount = *(int*)((nint)pCmd + 1232),
            CancelAmount = *(int*)((nint)pCmd + 1236),
            TradePrice = *(double*)((nint)pCmd + 1240),
            StrategyKey = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 33)),
            StrategyInfo = CCLRTools.PtrCharToString((sbyte*)((nint)pCmd + 602))
        };
        GetCmdSpi((iq*)((nint)self + 4)).OnRtnTradeCmdRisk(csCmd, talbeRiaCmdRiskField);
    }

    internal static void OnRspQryCmdStatus(CCLRTradeCmdFrmSpi* self, CSTCmdStatusField* pCmdStatus, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    /// <summary>
    /// Order conversion is done by CCLRTools.STOrderFieldToTALBERIAEntrust; a null pCmdOrder
    /// forwards null with the info and bIsLast.
    /// </summary>
    internal static void OnRspQryCmdOrder(CCLRTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder, CSTRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAAnsInfoField talbeRiaAnsInfoField = new TALBERIAAnsInfoField
        {
            ErrorID = *(int*)pRspInfo,
            ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((nint)pRspInfo + 4))
        };
        if (pCmdOrder != null)
        {
            GetCmdSpi((iq*)((nint)self + 4)).OnRspQryCmdOrder(CCLRTools.STOrderFieldToTALBERIAEntrust(pCmdOrder), talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((iq*)((nint)self + 4)).OnRspQryCmdOrder(null, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Unlike the query callback, pCmdOrder is converted without a null check.
    /// </summary>
    internal static void OnRtnCmdOrder(CCLRTradeCmdFrmSpi* self, CSTCmdOrderField* pCmdOrder)
    {
        GetCmdSpi((iq*)((nint)self + 4)).OnRtnCmdOrder(CCLRTools.STOrderFieldToTALBERIAEntrust(pCmdOrder));
    }

    /// <summary>
    /// Same handle read as GetDBAdapter, cast to CSCMDSpi; SetCmdSpi must have stored the target.
    /// </summary>
    [SecuritySafeCritical]
    internal static CSCMDSpi GetCmdSpi(iq* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CSCMDSpi)handle.Target;
    }

    /// <summary>
    /// Frees the callback handle and zeroes the slot, so GetCmdSpi must not run on this object
    /// afterwards.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeCmdSpiHandle(iq* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static iq* AllocCmdSpiHandle(iq* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// The ANSI copy lives in unmanaged HGlobal memory and stays there until FreeAnsi releases it.
    /// </summary>
    internal static IntPtr StringToAnsi(string src)
    {
        return Marshal.StringToHGlobalAnsi(src);
    }

    internal static void FreeAnsi(IntPtr src)
    {
        Marshal.FreeHGlobal(src);
    }

    /// <summary>
    /// vd runs first, then bit 0 of flags decides whether the object's 8 bytes are released with
    /// sized delete. self is returned either way; with bit 0 set it no longer points to live
    /// memory.
    /// </summary>
    internal static void* TradeAdapterDeletingDestructor(CCLRTradeAdapterApi_impl* self, uint flags)
    {
        vd(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 8u);
        }
        return self;
    }

    /// <summary>
    /// Same pattern as TradeAdapterDeletingDestructor with vg: bit 0 of flags controls the 8-byte
    /// sized delete.
    /// </summary>
    internal static void* MdAdapterDeletingDestructor(CCLRMdAdapterApi_impl* self, uint flags)
    {
        vg(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 8u);
        }
        return self;
    }

    /// <summary>
    /// Same handle read as GetMdAdapterApi.
    /// </summary>
    [SecuritySafeCritical]
    internal static CCLRMdAdapterApi GetMdAdapterApiTarget(hh* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CCLRMdAdapterApi)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle. AllocMdAdapterHandle must have put a handle in
    /// the slot first.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static hh* SetMdAdapterApi(hh* self, CCLRMdAdapterApi api)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = api;
        return self;
    }

    /// <summary>
    /// Frees the market-data handle and zeroes the slot; the API object is then no longer held by
    /// it.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeMdAdapterHandle(hh* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Creates a normal handle with no target; SetMdAdapterApi fills it in later.
    /// </summary>
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static hh* AllocMdAdapterHandle(hh* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static CCLRTradeAdapterApi GetTradeAdapterApiTarget(hx* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (CCLRTradeAdapterApi)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the handle created by AllocTradeAdapterHandle.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static hx* SetTradeAdapterApi(hx* self, CCLRTradeAdapterApi api)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = api;
        return self;
    }

    /// <summary>
    /// Frees the trade handle and zeroes the slot; later Get or Set calls on it are not allowed.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static void FreeTradeAdapterHandle(hx* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static hx* AllocTradeAdapterHandle(hx* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Stores the adapter as the target of the handle from AllocDBAdapterHandle; every
    /// CCLRDBOperator call after this reaches that adapter.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static gw* SetDBAdapter(gw* self, CSDBAdapter adapter)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = adapter;
        return self;
    }

    /// <summary>
    /// Stores the callback object that every CCLRTradeCmdFrmSpi method forwards to.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static iq* SetCmdSpi(iq* self, CSCMDSpi spi)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = spi;
        return self;
    }

    /// <summary>
    /// Keeps both the exception that caused the load failure and the one raised during cleanup
    /// inside a single ModuleLoadExceptionHandlerException.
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

    /// <summary>
    /// Adds handler to the module uninitializer; InitializeUninitializer registers DomainUnload
    /// this way.
    /// </summary>
    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the standard GUID layout: a 32-bit Data1 at 0, 16-bit Data2 and Data3 at 4 and 6, and
    /// eight single bytes from 8 to 15.
    /// </summary>
    [SecuritySafeCritical]
    internal static Guid ToGuid(_GUID* guid)
    {
        return new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    /// <summary>
    /// Returns true only when __scrt_native_dllmain_reason is greater than 1; the values 0 and 1
    /// give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int num = ((__scrt_native_dllmain_reason > 1u) ? 1 : 0);
        return num != 0;
    }

    /// <summary>
    /// Does no work apart from a GC.KeepAlive call and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static int DoNothingCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when wd() holds and of is false, or when we() holds, om is false and the native startup
    /// state is 0; false otherwise.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitializeNative()
    {
        int result;
        if ((wd() && !of) || (we() && !om && (int)__scrt_current_native_startup_state == 0))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetDomainFlag() => od;

    /// <summary>
    /// After this, DomainUnload returns immediately until initialized becomes nonzero again.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    /// <summary>
    /// Clearing this lets the next DomainUnload get past its Interlocked.Exchange check again.
    /// </summary>
    internal static void ResetUninitStarted()
    {
        uninitStarted = 0;
    }

    internal static void ResetNativeFlag()
    {
        nativeFlag = false;
    }

    internal static void ResetInitProgress4()
    {
        initProgress4 = Progress.NotLoaded;
    }

    internal static void ResetInitProgress3()
    {
        initProgress3 = Progress.NotLoaded;
    }

    internal static void ResetInitProgress1()
    {
        initProgress1 = Progress.NotLoaded;
    }

    internal static void ResetInitProgress2()
    {
        initProgress2 = Progress.NotLoaded;
    }

    /// <summary>
    /// The message is set before wh() runs, so if wh() throws, Initialize's catch reports this
    /// text.
    /// </summary>
    [SecuritySafeCritical]
    internal static void InitializeDefaultDomain(LanguageSupport* self)
    {
        SetErrorMessage((jl*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        wh();
    }

    /// <summary>
    /// The message is set first so that a failure while registering is reported with it;
    /// DomainUnload is then attached as the unload handler.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void InitializeUninitializer(LanguageSupport* self)
    {
        SetErrorMessage((jl*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears of. Only when oj is set does it also run _cexit, mark the
    /// native startup state uninitialized and clear oj. om is cleared last and 0 is returned.
    /// </summary>
    [SecurityCritical]
    internal static int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        of = false;
        if (oj)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            oj = false;
        }
        om = false;
        return 0;
    }

    /// <summary>
    /// Runs only if initialized is nonzero and this call is the first to switch uninitStarted from
    /// 0 to 1. It decrements og, runs the app exit callback, and only when og reached 0 goes on to
    /// wy().
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod, SecurityCritical]
    internal static void DomainUnload(object sender, EventArgs e)
    {
        if (initialized != 0 && Interlocked.Exchange(ref uninitStarted, 1) == 0)
        {
            // The decrement happens before the callback, so exactly one caller sees the count
            // reach 0, whatever the callback does.
            bool last = Interlocked.Decrement(ref og) == 0;
            RunAppExitCallback();
            if (last)
            {
                wy();
            }
        }
    }

    /// <summary>
    /// Undoes the og increment from Initialize in the same order as DomainUnload. Any exception
    /// raised here is wrapped together with innerException and thrown.
    /// </summary>
    [SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), DebuggerStepThrough]
    internal static void Cleanup(LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool last = Interlocked.Decrement(ref og) == 0;
            RunAppExitCallback();
            if (last)
            {
                wy();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }

    /// <summary>
    /// Creates the message handle; it must exist before any SetErrorMessage call on this object.
    /// </summary>
    [SecurityCritical]
    internal static LanguageSupport* LanguageSupportConstruct(LanguageSupport* self)
    {
        AllocMessageHandle((jl*)self);
        return self;
    }

    /// <summary>
    /// Frees the message handle; GetErrorMessage and SetErrorMessage must not be used afterwards.
    /// </summary>
    [SecurityCritical]
    internal static void LanguageSupportDestroy(LanguageSupport* self)
    {
        FreeMessageHandle((jl*)self);
    }

    /// <summary>
    /// Sets a default failure message, increments og, then runs wv. On any exception it undoes the
    /// increment through Cleanup, if it happened, and throws ModuleLoadException with the most
    /// recent message.
    /// </summary>
    [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    internal static void Initialize(LanguageSupport* self)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((jl*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The empty try with the work in finally, inside a constrained region, lets the
            // increment and counted = true finish even if the thread is aborted. The catch can
            // then rely on counted.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref og);
                counted = true;
            }
            wv(self);
        }
        catch (Exception innerException)
        {
            if (counted)
            {
                Cleanup(self, innerException);
            }
            // The message text is whatever the last SetErrorMessage call stored, for example the
            // default-domain text when that step failed.
            ThrowModuleLoadException(GetErrorMessage((jl*)self), innerException);
        }
    }

    /// <summary>
    /// Returns the string target of the message handle; null if no message has been set.
    /// </summary>
    [SecuritySafeCritical]
    internal static string GetErrorMessage(jl* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        return (string)handle.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static jl* SetErrorMessage(jl* self, string errorMessage)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = errorMessage;
        return self;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void FreeMessageHandle(jl* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static jl* AllocMessageHandle(jl* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Passes count on as uint to the uint overload; a negative count becomes a very large uint.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    internal static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
    {
        __ehvec_dtor(ptr, size, (uint)count, destructor);
    }

    /// <summary>
    /// Returns the lock handle boxed as a ValueType, or null while lockHandle is null.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            IntPtr intPtr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle first, then passes the new object to xl.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static void SetLockObject(object value)
    {
        lockHandle = null;
        xl(value);
    }

    /// <summary>
    /// True when xm() returns a non-null lock object.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        int result;
        if (xm() != null)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// Creates the lock object on first use and starts the count at 0. Each call then adds one, so
    /// the first call leaves lockRefCount at 1.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount++;
    }

    /// <summary>
    /// When the count drops to 0, xn() runs; every call has to be matched by an earlier AddLockRef.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        int remaining = --lockRefCount;
        if (remaining == 0)
        {
            xn();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object from xm(), so the lock must already exist; TryEnterLock checks
    /// that first.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(xm());
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(xm());
    }

    /// <summary>
    /// Returns false without entering when no lock exists. Callers then skip both the guarded work
    /// and TryExitLock's release.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns false without exiting when no lock exists; otherwise it releases the monitor
    /// TryEnterLock took.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock if needed, and reports whether a lock object exists
    /// afterwards.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AddRefAndCheck()
    {
        AddLockRef();
        return IsLockCreated();
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void RemoveRef()
    {
        ReleaseLockRef();
    }

    /// <summary>
    /// Appends func to an exit list whose begin, end and capacity are passed by pointer. Returns 0
    /// when stored and -1 when func is null, no lock exists, or memory runs out. It works under the
    /// module lock and keeps begin and end encoded outside the lock.
    /// </summary>
    [SecurityCritical]
    internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        if (func == null)
        {
            return -1;
        }
        delegate*<void> registered = null;
        if (TryEnterLock())
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*(int*)__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*(int*)__ponexitend_e);
                    int used = (int)((nint)end - (nint)begin);
                    // Entries in use are used / 4. The list is full when that count reaches the
                    // capacity: with capacity 32 and 128 bytes used, 31 < 32, so it grows.
                    if ((uint)(*(int*)__pexit_list_size - 1) < ((uint)used >> 2))
                    {
                        try
                        {
                            // Grows by at most 2048 bytes and 512 entries at a time. Capacity 32
                            // becomes 256 bytes and 64 entries; capacity 600 becomes 2400 + 2048 =
                            // 4448 bytes and 1112 entries. Bytes and entries stay consistent.
                            uint bytes = (uint)(*(int*)__pexit_list_size * 4);
                            uint grow = ((bytes < 2048u) ? bytes : 2048u);
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(bytes + grow)));
                            end = (delegate*<void>*)((nint)block.ToPointer() + used);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint size = (uint)(*(int*)__pexit_list_size);
                            uint step = ((512u < size) ? 512u : size);
                            *(int*)__pexit_list_size = (int)(size + step);
                        }
                        catch (OutOfMemoryException)
                        {
                            // If the large growth runs out of memory, it retries with room for
                            // just four more entries (16 bytes) and moves end by the same offset
                            // into the new block.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr(*(int*)__pexit_list_size * 4 + 16));
                            end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)block.ToPointer();
                            *(int*)__pexit_list_size = *(int*)__pexit_list_size + 4;
                        }
                    }
                    *(int*)end = (int)(void*)func;
                    end = (delegate*<void>*)((nint)end + 4);
                    registered = func;
                    *(int*)__ponexitbegin_e = (int)EncodePointer(begin);
                    *(int*)__ponexitend_e = (int)EncodePointer(end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Releases the lock even when an out-of-memory exception escaped the inner catch.
                TryExitLock();
            }
        }
        // registered is set only after the slot is written, so any failure before that returns -1.
        return (registered != null) ? 0 : -1;
    }

    /// <summary>
    /// Allocates a 128-byte list of 32 four-byte entries and stores it encoded in oy and pc, with
    /// 32 in oz. Unlike _initatexit_app_domain, it returns 0 when no lock object exists.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int result = 0;
        if (AddRefAndCheck())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            oy = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            pc = oy;
            oz = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Sets up the app-domain exit list with 128 bytes, 32 entries of 4 bytes, and begin equal to
    /// end. It returns 1 even when the lock check fails and nothing is allocated.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        if (AddRefAndCheck())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Uses the module that contains ThisModule, which the method tokens below are resolved
    /// against.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata method token in this module, resolves it to a method
    /// handle, and returns that method's native entry point as a function pointer.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
