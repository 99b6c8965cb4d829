/*
 * Bridges a native trading-command layer and managed adapter objects. Native structures are read
 * at fixed byte offsets into managed field objects before a managed database, market-data or trade
 * adapter is called, and native callbacks are converted the same way before they reach a managed
 * command SPI. Each adapter or SPI is reached through a GCHandle whose 32-bit value sits 4 bytes
 * into the native object, so its Alloc, Set, Get and Free helpers must run in that order. The rest
 * rebuilds C and C++ runtime pieces in managed form: P/Invoke bindings, string and allocator
 * helpers with a 32-byte-aligned layout for large blocks, rounding and power routines, packed date
 * and time arithmetic, and wrappers around Win32 event and thread handles. All pointer arithmetic
 * goes through int casts, so every layout assumes a 32-bit process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Win32 API-set functions are bound with StdCall and C runtime exports with Cdecl.
    /// SetLastError on each binding lets Marshal.GetLastWin32Error read the Win32 error code after
    /// a call reports failure.
    /// </summary>
    [DllImport("api-ms-win-core-file-l1-1-0.dll", EntryPoint = "#727", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetComputerNameA(sbyte* p0, uint* p1);
    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    [DllImport("vcruntime140.dll", EntryPoint = "strchr", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* strchr(sbyte* p0, int p1);
    [DllImport("api-ms-win-core-processthreads-l1-1-1.dll", EntryPoint = "GetCurrentProcessId", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint GetCurrentProcessId();
    [DllImport("vcruntime140.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void free(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();
    /// <summary>
    /// _mkdir comes from MSVCR100. mkdirFullPath calls it once for each path prefix and discards
    /// its return value, so a directory that already exists does not stop the walk.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "_mkdir", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int mkdir(sbyte* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, l.hh* p1);
    [DllImport("api-ms-win-core-profile-l1-1-0.dll", EntryPoint = "GetLocalTime", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void GetLocalTime(l.hk* p0);
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "ResetEvent", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ResetEvent(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("api-ms-win-core-handle-l1-1-0.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CloseHandle(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "SetEvent", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SetEvent(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    [DllImport("vcruntime140.dll", EntryPoint = "__ExceptionPtrDestroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "system", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int system(sbyte* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);
    /// <summary>
    /// CreateEventW takes security attributes, a manual-reset flag, an initial-state flag and a
    /// name. CEventConstruct passes null, 0, 0 and null, which gives an unnamed auto-reset event
    /// that starts unsignaled.
    /// </summary>
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "CreateEventW", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* CreateEventW(l.gx* p0, int p1, int p2, char* p3);
    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_copy(l.im* p0, l.im* p1);
    [DllImport("vcruntime140.dll", EntryPoint = "_mktime64", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe long _mktime64(l.bt* p0);
    /// <summary>
    /// WaitForSingleObject returns 0 when the object is signaled and 258 when the timeout runs out.
    /// CEventWait turns those two codes into its result and treats any other code as failure. A
    /// timeout of uint.MaxValue waits with no limit, and CThreadDestroy relies on that.
    /// </summary>
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);
    [DllImport("solidvarmgr.dll", EntryPoint = "?ack@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void VarMgrEntry1(sbyte* p0);
    [DllImport("solidvarmgr.dll", EntryPoint = "?acl@@YAX_J@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void VarMgrEntry2(sbyte* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__security_check_cookie", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ReportBadAllocation();
    [DllImport("vcruntime140.dll", EntryPoint = "__ExceptionPtrCopy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);
    [DllImport("MSVCR100.dll", EntryPoint = "_localtime64_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int _localtime64_s(l.bt* p0, long* p1);
    /// <summary>
    /// strdup and StrdupFree are both bound to MSVCR100, so a copy made by strdup goes back to the
    /// free of the same runtime. mkdirFullPath uses this pair and not the vcruntime140 free
    /// declared above.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "_strdup", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* strdup(sbyte* p0);
    [DllImport("MSVCR100.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    private static extern unsafe void StrdupFree(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    /// <summary>
    /// memmove works correctly when the source and destination ranges overlap, and CharTraitsMove
    /// depends on that.
    /// </summary>
    [DllImport("vcruntime140.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);
    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_destroy(l.im* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewRuntimeBlock(uint p0);
    /// <summary>
    /// atoi parses leading decimal digits and returns 0 when there are none. The order-insert and
    /// withdraw conversions use it for entrust numbers that the native structures store as text.
    /// </summary>
    [DllImport("vcruntime140.dll", EntryPoint = "atoi", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int atoi(sbyte* p0);
    [DllImport("api-ms-win-core-string-l1-1-0.dll", EntryPoint = "lstrcpyA", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* lstrcpyA(sbyte* p0, sbyte* p1);
    [DllImport("CSSTOOLFRM.dll", EntryPoint = "?GetTradeCmdFrm@@YAPAURQ@@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe l.RQ* GetTradeCmdFrm();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);
    [DllImport("vcruntime140.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();
    [DllImport("vcruntime140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __FrameUnwindFilter(l.kg* p0);
    [DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// mktime and localtime_s keep the short C names but forward to the explicit 64-bit-time CRT
    /// exports and return their results unchanged.
    /// </summary>
    internal unsafe static long mktime(l.bt* _Tm)
    {
        return _mktime64(_Tm);
    }

    internal unsafe static int localtime_s(l.bt* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }

    /// <summary>
    /// fabsl, floorl and fmodl, like fabs, floor and fmod below, map onto Math and the % operator.
    /// For doubles, C# % keeps the sign of the dividend, as C fmod does: fmod(-7.5, 2.0) gives
    /// -1.5.
    /// </summary>
    internal static double fabsl(double _X)
    {
        return Math.Abs(_X);
    }

    internal static double floorl(double _X)
    {
        return Math.Floor(_X);
    }

    internal static double fmodl(double _X, double _Y)
    {
        return _X % _Y;
    }

    /// <summary>
    /// The integer-exponent overload uses PowInt's repeated squaring rather than Math.Pow. The
    /// pow(int, double) overload further down goes to Math.Pow.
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

    internal unsafe static void DestroyExceptionPtr(l.dt* self)
    {
        __ExceptionPtrDestroy(self);
    }

    /// <summary>
    /// Forwards to the runtime's exception-pointer copy and returns self, so calls can be chained
    /// in the manner of C++ operator=.
    /// </summary>
    [SpecialName]
    internal unsafe static l.dt* Assign(l.dt* self, l.dt* _Rhs)
    {
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    /// <summary>
    /// This is the placement form of new. It allocates nothing and ignores the size, returning the
    /// caller's storage so that a constructor can run in place.
    /// </summary>
    internal unsafe static void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// With a zero count the destination is returned without calling memmove, so neither pointer is
    /// touched when there is nothing to move. Otherwise the result is memmove's return value, which
    /// is the destination.
    /// </summary>
    internal unsafe static sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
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
    /// Copies exactly one byte and writes no terminator.
    /// </summary>
    internal unsafe static void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Nothing is copied from _Other. The first 32-bit word of self is set to zero and self is
    /// returned.
    /// </summary>
    [SpecialName]
    internal unsafe static l.CA* Assign(l.CA* self, l.CA* _Other)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies the first 32-bit word of _Parent into self. A null parent leaves self as it was.
    /// </summary>
    internal unsafe static void IteratorAdopt(l.C0* self, l.CA* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)self = *(int*)_Parent;
        }
    }

    /// <summary>
    /// This Assign overload and the other empty ones below copy nothing and only return self, which
    /// keeps chained assignment calls valid.
    /// </summary>
    [SpecialName]
    internal unsafe static l.C8* Assign(l.C8* self, l.C8* _Other)
    {
        return self;
    }

    [SpecialName]
    internal unsafe static l.Cp* Assign(l.Cp* self, l.Cp* _Other)
    {
        return self;
    }

    /// <summary>
    /// hs_strncpy returns null when dest is null. When src is null it writes an empty string into
    /// dest and returns null, and when size is 0 it returns null without touching dest. In every
    /// other case dest always ends in a terminator within size bytes.
    /// </summary>
    internal unsafe static sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
    {
        if (dest == null)
        {
            return null;
        }
        else if (src == null)
        {
            *dest = 0;
            return null;
        }
        else if (size == 0u)
        {
            return null;
        }
        else
        {
            // At most size - 1 bytes are copied, and strncpy pads with zeros when src is shorter.
            // Writing dest[size - 1] terminates the result even when src is longer. With size 4
            // and src "hello", dest ends up as "hel".
            sbyte* copied = strncpy(dest, src, size - 1u);
            dest[size - 1u] = 0;
            return copied;
        }
    }

    /// <summary>
    /// The 32-bit word behind pRetData holds an array pointer. A non-zero value is released with
    /// DeleteArray and the word is then zeroed, so a second call finds zero and does nothing.
    /// </summary>
    internal unsafe static void retDataRelease(void** pRetData)
    {
        uint address = (uint)(*(int*)pRetData);
        if (address != 0u)
        {
            DeleteArray((void*)address);
            *(int*)pRetData = 0;
        }
    }

    /// <summary>
    /// Creates every directory along a path. A strdup copy is taken because each separator is
    /// briefly overwritten with a terminator, which cuts the string at that prefix for mkdir before
    /// the separator is put back. For "a/b/c", mkdir runs on "a", "a/b" and then "a/b/c". The mkdir
    /// results are ignored.
    /// </summary>
    internal unsafe static void mkdirFullPath(sbyte* path)
    {
        sbyte* copy = strdup(path);
        // For an empty path the scan is skipped and only the final mkdir runs, on the empty
        // string.
        if (*copy != 0)
        {
            sbyte* cursor = copy;
            do
            {
                sbyte current = *cursor;
                // Character codes 92 and 47 are backslash and forward slash, so either separator
                // style, or a mix of both, splits the path.
                if (current == 92 || current == 47)
                {
                    sbyte separator = current;
                    *cursor = 0;
                    mkdir(copy);
                    *cursor = separator;
                }
                cursor = cursor + 1;
            } while (*cursor != 0);
        }
        // The final call creates the last component, which has no separator after it. The copy is
        // then freed through the runtime that duplicated it.
        mkdir(copy);
        StrdupFree((void*)copy);
    }

    /// <summary>
    /// Returns the byte unchanged unless it is zero, in which case it returns 32, the space
    /// character. This lets a missing one-character flag be shown as a blank.
    /// </summary>
    internal static sbyte IsCharNULL(sbyte val)
    {
        return val != 0 ? val : (sbyte)32;
    }

    /// <summary>
    /// nTime is packed as HHMMSS and the result is seconds since midnight. For 123456: hours = 12,
    /// n/100 = 1234, (432 - 1234) * 100 = -80200; (123456 - 120000) / 100 * 60 = 2040, and 123456 +
    /// 2040 = 125496. The sum, 45296, equals 12*3600 + 34*60 + 56. The arithmetic is done in int
    /// before it is widened to long.
    /// </summary>
    internal static long IntToSeconds(int nTime)
    {
        int hours = nTime / 10000;
        return (hours * 36 - nTime / 100) * 100 + (nTime + (nTime - hours * 10000) / 100 * 60);
    }

    /// <summary>
    /// Scales by 10^p, adds 0.5 and truncates through an int cast, then scales back. For v =
    /// 3.14159 and p = 2: 314.159 + 0.5 = 314.659, truncated to 314, giving 3.14. The scaled value
    /// must fit in an int, and the cast truncates toward zero.
    /// </summary>
    internal static double round(double v, int p)
    {
        v = (int)(PowInt(10.0, p) * v + 0.5);
        return v / PowInt(10.0, p);
    }

    /// <summary>
    /// Returns 1 for a non-null string whose first byte is not zero. It returns 0 for a null
    /// pointer or an empty string.
    /// </summary>
    internal unsafe static int isnull(sbyte* d_str)
    {
        return d_str != null && *d_str != 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns -1 when either string is null or empty. It returns 1 when the lengths differ,
    /// whichever is longer. For strings of equal length it returns the signed byte difference at
    /// the first mismatch, or 0 when they are equal. "abc" against "abd" gives 'c' - 'd' = -1, and
    /// "abc" against "ab" gives 1.
    /// </summary>
    internal unsafe static int hs_strcmp(sbyte* d_str, sbyte* s_str)
    {
        int result;
        if (d_str != null)
        {
            sbyte first = *d_str;
            if (first != 0)
            {
                if (s_str != null)
                {
                    sbyte other = *s_str;
                    if (other != 0)
                    {
                        sbyte* end = d_str;
                        do
                        {
                            end = end + 1;
                        } while (*end != 0);
                        long length = end - d_str;
                        sbyte* otherEnd = s_str;
                        do
                        {
                            otherEnd = otherEnd + 1;
                        } while (*otherEnd != 0);
                        // Both lengths are measured first. Because the comparison loop only runs
                        // when the lengths match, both terminators fall at the same position and
                        // the loop cannot read past either string.
                        if (length != otherEnd - s_str)
                        {
                            result = 1;
                        }
                        else
                        {
                            sbyte diff = (sbyte)(first - other);
                            if (diff == 0)
                            {
                                // offset is the distance from d_str to s_str. As d_str advances,
                                // d_str + offset always points at the matching byte of s_str, so
                                // one cursor serves both strings.
                                long offset = s_str - d_str;
                                do
                                {
                                    sbyte current = first;
                                    d_str = d_str + 1;
                                    if (current == 0)
                                    {
                                        break;
                                    }
                                    first = *d_str;
                                    diff = (sbyte)(first - *(d_str + offset));
                                } while (diff == 0);
                            }
                            result = diff;
                        }
                        return result;
                    }
                }
            }
        }
        result = -1;
        return result;
    }

    /// <summary>
    /// Rounds half away from zero to n decimal places. A negative n returns f unchanged. The sign
    /// is taken off first and put back at the end, so -2.345 becomes -2.35 just as 2.345 becomes
    /// 2.35.
    /// </summary>
    internal static double hs_round(double f, int n)
    {
        double rounded;
        if (n < 0)
        {
            rounded = f;
        }
        else
        {
            int sign = 1;
            if (f < 0.0)
            {
                sign = -1;
            }
            f = Math.Abs(f);
            double scale = Math.Pow(10.0, (double)n);
            // epsilon is the smaller of 1/(100 * 10^n) and 1e-8. Adding it to f pushes a value
            // stored just under a half, such as 2.345 held as 2.34499..., over the half before the
            // fraction is tested.
            double epsilon = 1.0 / (scale * 100.0);
            if (epsilon > 1E-08)
            {
                epsilon = 1E-08;
            }
            f = epsilon + f;
            double scaled = scale * f;
            double fraction = scaled % 1.0;
            double delta = fraction - 0.5;
            // The fraction of the scaled value lies in [0, 1). When it is 0.5 or more, one is
            // added so that the floor below rounds up. For 2.345 with n = 2: scaled = 234.500001,
            // fraction = 0.500001, so it becomes 235.500001 and floors to 235.
            if (delta >= 0.0)
            {
                scaled += 1.0;
            }
            else if (delta + 1.0 < 0.0)
            {
                scaled -= 1.0;
            }
            if (f < 0.0)
            {
                scaled += 1.0;
            }
            // The floor drops the fraction left after the round-up step. Dividing by the scale and
            // multiplying by the saved sign gives the result, 235 / 100 * 1 = 2.35 in the example.
            rounded = Math.Floor(scaled) / scale * (double)sign;
        }
        return rounded;
    }

    /// <summary>
    /// Returns true when the string contains character code 38, the ampersand. A null or empty
    /// string, or one without it, gives false. The scan stops at the first ampersand it finds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool isArbit(sbyte* contract)
    {
        bool result;
        if (contract == null)
        {
            result = false;
        }
        else
        {
            sbyte current = *contract;
            if (current == 0)
            {
                result = false;
            }
            else
            {
                sbyte* cursor = contract;
                sbyte next;
                do
                {
                    if (current == 38)
                    {
                        result = true;
                        return result;
                    }
                    cursor = cursor + 1;
                    next = *cursor;
                    current = next;
                } while (next != 0);
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// CDate keeps 32-bit fields at fixed offsets: year at 0, month at 4 and day at 8. The getters
    /// below combine offsets 12, 16 and 20 as hours, minutes and seconds and read milliseconds at
    /// offset 24. This constructor fills only the three date fields.
    /// </summary>
    internal unsafe static CDate* CDateConstruct(CDate* self, int year, int month, int day)
    {
        *(int*)self = year;
        *(int*)((int)self + 4) = month;
        *(int*)((int)self + 8) = day;
        return self;
    }

    /// <summary>
    /// Splits a packed YYYYMMDD integer. date / 10000 gives the year, (date / 100) % 100 the month,
    /// and date minus (date / 100) * 100 the day. The time fields are left as they were.
    /// </summary>
    internal unsafe static CDate* CDateConstruct(CDate* self, int date)
    {
        *(int*)self = date / 10000;
        int yearMonth = date / 100;
        *(int*)((int)self + 4) = yearMonth % 100;
        *(int*)((int)self + 8) = date - yearMonth * 100;
        return self;
    }

    /// <summary>
    /// The inverse of the packed constructor: (year * 100 + month) * 100 + day rebuilds the
    /// YYYYMMDD integer.
    /// </summary>
    internal unsafe static int CDateGetDate(CDate* self)
    {
        return (*(int*)self * 100 + *(int*)((int)self + 4)) * 100 + *(int*)((int)self + 8);
    }

    /// <summary>
    /// Packs the time fields as HHMMSS. 9 hours, 30 minutes and 5 seconds give (9 * 100 + 30) * 100
    /// + 5 = 93005.
    /// </summary>
    internal unsafe static int CDateGetTime(CDate* self)
    {
        return (*(int*)((int)self + 12) * 100 + *(int*)((int)self + 16)) * 100 + *(int*)((int)self + 20);
    }

    /// <summary>
    /// Milliseconds since midnight. 1 hour, 0 minutes, 1 second and 5 ms give ((1 * 60 + 0) * 60 +
    /// 1) * 1000 + 5 = 3601005. A full day, 86400000, still fits in an int.
    /// </summary>
    internal unsafe static int CDateGetMilliseconds(CDate* self)
    {
        return ((*(int*)((int)self + 12) * 60 + *(int*)((int)self + 16)) * 60 + *(int*)((int)self + 20)) * 1000 + *(int*)((int)self + 24);
    }

    /// <summary>
    /// Seconds since midnight taken from the hour, minute and second fields, in the same way as the
    /// millisecond getter but without the final scaling.
    /// </summary>
    internal unsafe static int CDateGetSeconds(CDate* self)
    {
        return (*(int*)((int)self + 12) * 60 + *(int*)((int)self + 16)) * 60 + *(int*)((int)self + 20);
    }

    internal static int GetProcessId()
    {
        return (int)GetCurrentProcessId();
    }

    /// <summary>
    /// The event handle is stored in the first 32-bit word of the CEvent. The set, wait, reset and
    /// close helpers all read it from there, so construction must come first and CEventClose last.
    /// </summary>
    internal unsafe static CEvent* CEventConstruct(CEvent* self)
    {
        *(int*)self = (int)CreateEventW(null, 0, 0, null);
        return self;
    }

    internal unsafe static void CEventSet(CEvent* self)
    {
        SetEvent((void*)(*(int*)self));
    }

    /// <summary>
    /// Maps the Win32 wait result to Signaled for 0 and Timeout for 258. Every other code,
    /// including an abandoned wait or a failure, becomes Failed. A negative timeout becomes a large
    /// unsigned value when cast, and -1 becomes uint.MaxValue, which is an unlimited wait.
    /// </summary>
    internal unsafe static CEvent.Cb CEventWait(CEvent* self, int timeout)
    {
        uint waitResult = WaitForSingleObject((void*)(*(int*)self), (uint)timeout);
        if (waitResult == 0u)
        {
            return CEvent.Cb.Signaled;
        }
        CEvent.Cb result;
        if (waitResult == 258u)
        {
            result = CEvent.Cb.Timeout;
        }
        else
        {
            result = CEvent.Cb.Failed;
        }
        return result;
    }

    /// <summary>
    /// With the auto-reset event made by CEventConstruct, a successful wait already clears the
    /// signal. ResetEvent clears a pending signal that no one waited for.
    /// </summary>
    internal unsafe static void CEventReset(CEvent* self)
    {
        ResetEvent((void*)(*(int*)self));
    }

    internal unsafe static void CEventClose(CEvent* self)
    {
        CloseHandle((void*)(*(int*)self));
    }

    /// <summary>
    /// The handle is in the first word and a one-byte flag is at offset 12. When the flag is 1, the
    /// helper waits without limit for the thread to end before the handle is closed, so destroying
    /// a running thread blocks the caller. Otherwise the handle is closed at once.
    /// </summary>
    internal unsafe static void CThreadDestroy(CThread* self)
    {
        if (*(byte*)((int)self + 12) == 1)
        {
            WaitForSingleObject((void*)(*(int*)self), uint.MaxValue);
        }
        CloseHandle((void*)(*(int*)self));
    }

    internal unsafe static void StringDestroy(std.dv* self)
    {
        vt(self, true, 0u);
    }

    /// <summary>
    /// Offsets 16 and 20 are zeroed before vt and vv run. These are the same words that StringSize
    /// reads and that StringSizePtr and StringCapacityPtr expose. The method returns self so
    /// assignments can be chained.
    /// </summary>
    [SpecialName]
    internal unsafe static std.dv* StringCopy(std.dv* self, std.dv* _Right)
    {
        *(int*)((int)self + 16) = 0;
        *(int*)((int)self + 20) = 0;
        vt(self, false, 0u);
        vv(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    internal unsafe static std.ev* SelectSecond(std.ev* self, std.ev* other, l.bh _Newval)
    {
        return other;
    }

    /// <summary>
    /// All string helpers here share one layout. The character storage starts at offset 0, which is
    /// why StringBuffer and StringValue just return self reinterpreted, and 32-bit words sit at
    /// offsets 16 and 20.
    /// </summary>
    internal unsafe static uint* StringSizePtr(std.ex* self)
    {
        return (uint*)((int)self + 16);
    }

    /// <summary>
    /// Allocate and Deallocate never use the allocator pointer, so the allocator accessors only
    /// reinterpret self.
    /// </summary>
    internal unsafe static std.ev* GetStringAllocator(std.ex* self)
    {
        return (std.ev*)self;
    }

    internal unsafe static std.ev* GetStringAllocatorConst(std.ex* self)
    {
        return (std.ev*)self;
    }

    /// <summary>
    /// The allocator argument is ignored. Only the words at offsets 16 and 20 are set to zero.
    /// </summary>
    internal unsafe static std.ex* StringValConstruct(std.ex* self, l.A7* _Al)
    {
        *(int*)((int)self + 16) = 0;
        *(int*)((int)self + 20) = 0;
        return self;
    }

    internal unsafe static uint StringSize(std.dv* self)
    {
        return (uint)(*(int*)((int)self + 16));
    }

    internal unsafe static std.ev* GetPairAllocator(std.fj* self)
    {
        return (std.ev*)self;
    }

    internal unsafe static std.ev* GetPairAllocatorConst(std.fj* self)
    {
        return (std.ev*)self;
    }

    internal unsafe static l.A7* AllocatorCopy(l.A7* self, l.A7* _Right)
    {
        return self;
    }

    internal unsafe static void Deallocate(std.ev* self, sbyte* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count);
    }

    internal unsafe static std.ev* AllocatorConvert(std.ev* self, l.A7* _Right)
    {
        return self;
    }

    internal unsafe static uint* StringCapacityPtr(std.ex* self)
    {
        return (uint*)((int)self + 20);
    }

    internal unsafe static uint* StringSizePtrConst(std.ex* self)
    {
        return (uint*)((int)self + 16);
    }

    internal unsafe static std.fk._Bxty* StringBuffer(std.ex* self)
    {
        return (std.fk._Bxty*)self;
    }

    internal unsafe static std.fk* StringValue(std.ex* self)
    {
        return (std.fk*)self;
    }

    internal unsafe static std.fk* StringValueConst(std.ex* self)
    {
        return (std.fk*)self;
    }

    internal unsafe static std.fk* PairValue(std.fj* self)
    {
        return (std.fk*)self;
    }

    internal unsafe static std.fk* PairValueConst(std.fj* self)
    {
        return (std.fk*)self;
    }

    /// <summary>
    /// The limit is one below uint.MaxValue whatever string is passed, leaving room for a
    /// terminator in a count that must fit in 32 bits.
    /// </summary>
    internal unsafe static uint StringMaxSize(std.dv* self)
    {
        return uint.MaxValue - 1u;
    }

    [SpecialName]
    internal unsafe static l.AF* Assign(l.AF* self, l.AF* _Other)
    {
        return self;
    }

    internal unsafe static void Deallocate(l.A7* self, sbyte* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count);
    }

    [SpecialName]
    internal unsafe static l.A7* Assign(l.A7* self, l.A7* _Other)
    {
        return self;
    }

    /// <summary>
    /// The allocator trait limits report uint.MaxValue. The only size check that is actually made
    /// is the wrap-around test in AllocateBytes.
    /// </summary>
    internal unsafe static uint AllocatorTraitsMaxSize(std.ev* self, l.bh _Newval)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Passes true for aligned allocation, so every request of 4096 bytes or more gets the
    /// 32-byte-aligned layout. Such a block must go back through Deallocate with the same count so
    /// that DeallocateBytes takes the matching branch.
    /// </summary>
    internal unsafe static sbyte* Allocate(std.ev* self, uint _Count)
    {
        return AllocateBytes(_Count, null, true);
    }

    internal unsafe static uint AllocatorTraitsMaxSize(l.A7* _Al)
    {
        return uint.MaxValue;
    }

    internal unsafe static sbyte* Allocate(l.A7* self, uint _Count)
    {
        return AllocateBytes(_Count, null, true);
    }

    internal unsafe static uint AllocatorMaxSize(l.A7* self)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Raises to an integer power by repeated squaring: each set bit of the exponent multiplies the
    /// running product by the current square. For 10^3 (binary 11): the product becomes 10 and the
    /// base 100, then the product becomes 1000 and the exponent reaches 0. An exponent of 0 returns
    /// 1.0.
    /// </summary>
    internal static double PowInt(double _Xx, int _Yx)
    {
        uint exponent;
        if (_Yx >= 0)
        {
            exponent = (uint)_Yx;
        }
        else
        {
            // A negative exponent is made positive here. The reciprocal of the product is taken at
            // the end, so PowInt(10, -2) gives 1 / 100 = 0.01.
            exponent = (uint)(-_Yx);
        }
        double product = 1.0;
        double result;
        for (; ; )
        {
            if ((exponent & 1u) != 0u)
            {
                product *= _Xx;
            }
            exponent >>= 1;
            if (exponent == 0u)
            {
                break;
            }
            _Xx = _Xx * _Xx;
        }
        if (_Yx < 0)
        {
            result = 1.0 / product;
        }
        else
        {
            result = product;
        }
        return result;
    }

    internal static void DoNothing()
    {
    }

    /// <summary>
    /// Unlike pow(double, int) above, this overload passes the base, widened to double, and the
    /// fractional exponent straight to Math.Pow.
    /// </summary>
    internal static double pow(int _Left, double _Right)
    {
        return Math.Pow((double)_Left, _Right);
    }

    internal static double fmod(double _Left, int _Right)
    {
        return _Left % (double)_Right;
    }

    internal unsafe static l.A7* ForwardAllocator(l.A7* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Both arguments are ignored. As in StringValConstruct, only the words at offsets 16 and 20
    /// are set to zero.
    /// </summary>
    internal unsafe static std.fj* PairConstruct(std.fj* self, l.bk _Val, l.A7* _Val1)
    {
        *(int*)((int)self + 16) = 0;
        *(int*)((int)self + 20) = 0;
        return self;
    }

    /// <summary>
    /// A raw pointer needs no destruction, so this and the other Destroy overloads do nothing.
    /// </summary>
    internal unsafe static void Destroy(std.ev* self, sbyte** _Ptr)
    {
    }

    internal unsafe static sbyte* UnfancyPointer(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores the pointer value into the slot, in the manner of construction by placement new. A
    /// null slot means there is no storage, so nothing is written.
    /// </summary>
    internal unsafe static void Construct(std.ev* self, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    /// <summary>
    /// Releases memory from AllocateBytes. The count selects the branch, so it must be the same
    /// count that was used to allocate. Below 4096 bytes the pointer goes straight to delete. From
    /// 4096 bytes up, the pointer is an aligned address inside a larger block, and that block's own
    /// address is recovered first.
    /// </summary>
    internal unsafe static void DeallocateBytes(sbyte* _Ptr, uint _Count)
    {
        if (_Count > uint.MaxValue)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // Large blocks must be 32-byte aligned, must store their original block address in the 4
        // bytes just before them, must point after that address, and must sit between 4 and 35
        // bytes past it. Any other case ends in _invalid_parameter_noinfo_noreturn rather than
        // freeing the wrong address.
        if (4096u <= _Count)
        {
            if ((int)_Ptr % 32 != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            sbyte* block = (sbyte*)(*(int*)((int)_Ptr - 4));
            if ((uint)block >= (uint)_Ptr)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // AllocateBytes rounds block + 35 down to a multiple of 32, so the gap is never under
            // 4, which leaves room for the stored address, and never over 35. A block at 4096
            // gives an aligned pointer at 4128, with a gap of 32.
            uint offset = (uint)(_Ptr - block);
            if (4u > offset)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            _Ptr = block;
        }
        delete(_Ptr);
    }

    /// <summary>
    /// A zero count returns null without allocating. When aligned allocation is requested and the
    /// count is 4096 or more, 35 extra bytes are allocated and the pointer handed out is 32-byte
    /// aligned, with the real block address hidden just before it. Smaller requests come straight
    /// from new. A failed allocation ends in _invalid_parameter_noinfo_noreturn and null is not
    /// returned.
    /// </summary>
    internal unsafe static sbyte* AllocateBytes(uint _Count, sbyte* _Unused, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        sbyte* result;
        if (_Count == 0u)
        {
            result = null;
        }
        else
        {
            if (uint.MaxValue < _Count)
            {
                ReportBadAllocation();
            }
            sbyte* allocated;
            if (_Try_aligned_allocation && 4096u <= _Count)
            {
                uint block;
                // If adding 35 wraps the 32-bit count, the sum comes out not larger than the count
                // itself, and that is reported as a bad allocation.
                uint paddedSize = _Count + 35u;
                if (paddedSize <= _Count)
                {
                    ReportBadAllocation();
                }
                block = (uint)@new(paddedSize);
                if (block == 0u)
                {
                    _invalid_parameter_noinfo_noreturn();
                }
                // Adding 35 and clearing the low five bits rounds up to the next 32-byte boundary
                // at least 4 bytes into the block. For a block at 4100: 4135 rounds down to 4128,
                // and 4100 is written at 4124 for DeallocateBytes to read back.
                allocated = (sbyte*)(block + 35u & 4294967264u);
                *(int*)((int)allocated - 4) = (int)block;
            }
            else
            {
                allocated = (sbyte*)@new(_Count);
                if (allocated == null)
                {
                    _invalid_parameter_noinfo_noreturn();
                }
            }
            result = allocated;
        }
        return result;
    }

    /// <summary>
    /// Same reset as the other StringValConstruct overload: only the words at offsets 16 and 20 are
    /// cleared.
    /// </summary>
    internal unsafe static std.fk* StringValConstruct(std.fk* self)
    {
        *(int*)((int)self + 16) = 0;
        *(int*)((int)self + 20) = 0;
        return self;
    }

    [SpecialName]
    internal unsafe static l.A5* Assign(l.A5* self, l.A5* _Other)
    {
        return self;
    }

    [SpecialName]
    internal unsafe static l.AW* Assign(l.AW* self, l.AW* _Other)
    {
        return self;
    }

    internal unsafe static l.A7* MoveAllocator(l.A7* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void TraitsDestroy(l.A7* _Al, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Identity helpers like this one, ForwardPointer, MoveAllocator and ForwardAllocator return
    /// their argument unchanged. With plain pointers there is nothing to unwrap, forward or move.
    /// </summary>
    internal unsafe static sbyte* UnfancyPointer(sbyte* _Val, std.bl __unnamed001)
    {
        return _Val;
    }

    internal unsafe static sbyte** ForwardPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void TraitsConstruct(l.A7* _Al, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal unsafe static void Destroy(l.A7* self, sbyte** _Ptr)
    {
    }

    internal unsafe static void Construct(l.A7* self, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    /// <summary>
    /// The Db* wrappers find the database adapter through a GCHandle slot 4 bytes into the native
    /// object, and pass the adapter's integer status back to native code unchanged. SetDBAdapter
    /// must have given the handle a target before the first call.
    /// </summary>
    internal unsafe static int DbGetLastCmdSequence(l.ck* self, int initDate)
    {
        return GetDBAdapter((mv*)((int)self + 4)).GetLastCmdSequence(initDate);
    }

    internal unsafe static int DbGetLastCmdSerialID(l.ck* self)
    {
        return GetDBAdapter((mv*)((int)self + 4)).GetLastCmdSerialID();
    }

    internal unsafe static int DbInitDate(l.ck* self, int initDate)
    {
        return GetDBAdapter((mv*)((int)self + 4)).InitDate(initDate);
    }

    internal unsafe static int DbRestartDataReset(l.ck* self)
    {
        return GetDBAdapter((mv*)((int)self + 4)).RestartDataReset();
    }

    /// <summary>
    /// The command header and the command body are each copied into fresh managed objects before
    /// the adapter is called, so the adapter never sees native pointers apart from the ExtraParam
    /// value.
    /// </summary>
    internal unsafe static int DbTradeCmdInsert(l.ck* self, l.cu* pCmdDB, l.Rd* pCmd)
    {
        CMDBridge.CSSTCmdDBField cSSTCmdDBField = new CMDBridge.CSSTCmdDBField();
        CopyCmdDBField(self, cSSTCmdDBField, pCmdDB);
        CMDBridge.CSSTCmdField cSSTCmdField = new CMDBridge.CSSTCmdField();
        CopyCmdField(self, cSSTCmdField, pCmd);
        return GetDBAdapter((mv*)((int)self + 4)).TradeCmdInsert(cSSTCmdDBField, cSSTCmdField);
    }

    internal unsafe static int DbTradeCmdUpdate(l.ck* self, l.cu* pCmdDB, l.Rd* pCmd)
    {
        CMDBridge.CSSTCmdDBField cSSTCmdDBField = new CMDBridge.CSSTCmdDBField();
        CopyCmdDBField(self, cSSTCmdDBField, pCmdDB);
        CMDBridge.CSSTCmdField cSSTCmdField = new CMDBridge.CSSTCmdField();
        CopyCmdField(self, cSSTCmdField, pCmd);
        return GetDBAdapter((mv*)((int)self + 4)).TradeCmdUpdate(cSSTCmdDBField, cSSTCmdField);
    }

    /// <summary>
    /// On entry *reqNum is the request count passed to the adapter. On success it is overwritten
    /// with the number of records written. A non-zero status is returned as it is, and then *reqNum
    /// and the buffer are left untouched.
    /// </summary>
    internal unsafe static int DbQryTradeCmd(l.ck* self, l.cu* pCmdDB, int* reqNum, l.Rd* pRecords)
    {
        CMDBridge.CSSTCmdDBField cSSTCmdDBField = new CMDBridge.CSSTCmdDBField();
        CopyCmdDBField(self, cSSTCmdDBField, pCmdDB);
        List<CMDBridge.CSSTCmdField> list = new List<CMDBridge.CSSTCmdField>();
        int status = GetDBAdapter((mv*)((int)self + 4)).QryTradeCmd(cSSTCmdDBField, *reqNum, list);
        int result;
        if (status != 0)
        {
            result = status;
        }
        else
        {
            int count = 0;
            l.Rd* record = pRecords;
            foreach (CMDBridge.CSSTCmdField current in list)
            {
                CopyCmdFieldToNative(self, record, current);
                count++;
                // Records are written one after another, 1312 bytes apart, starting at pRecords.
                // Every returned element is written, so the buffer must hold as many records as
                // the adapter returns.
                record = (l.Rd*)((int)record + 1312);
            }
            *reqNum = count;
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Builds the order object straight from fixed offsets in the native order structure. The
    /// entrust number is stored there as text and goes through atoi, so text without digits becomes
    /// 0.
    /// </summary>
    internal unsafe static int DbTradeCmdOrderInsert(l.ck* self, l.cu* pCmdDB, l.RX* pCmdOrder)
    {
        CMDBridge.CSSTCmdDBField cSSTCmdDBField = new CMDBridge.CSSTCmdDBField();
        CopyCmdDBField(self, cSSTCmdDBField, pCmdDB);
        return GetDBAdapter((mv*)((int)self + 4)).TradeCmdOrderInsert(cSSTCmdDBField, new CMDBridge.CSSTCmdOrderField
        {
            CmdId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 99)),
            ChildCmdId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 132)),
            EntrustNo = atoi((sbyte*)((int)pCmdOrder + 282)),
            SessionNo = *(int*)((int)pCmdOrder + 316),
            EntrustReference = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 320)),
            ConfirmNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 249)),
            FundAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 230)),
            ExchangeType = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 386)),
            Code = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdOrder + 391)),
            EntrustBs = *(sbyte*)((int)pCmdOrder + 424),
            EntrustPrice = *(double*)((int)pCmdOrder + 432),
            EntrustAmount = *(int*)((int)pCmdOrder + 440),
            BusinessAmount = *(int*)((int)pCmdOrder + 448),
            WithdrawAmount = *(int*)((int)pCmdOrder + 452),
            FuturesDirection = *(sbyte*)((int)pCmdOrder + 425),
            HedgeType = *(sbyte*)((int)pCmdOrder + 426),
            EntrustStatus = *(sbyte*)((int)pCmdOrder + 444),
            InitDate = *(int*)((int)pCmdOrder + 464),
            EntrustTime = *(int*)((int)pCmdOrder + 472)
        });
    }

    /// <summary>
    /// The header layout puts UserID at offset 0, StrategyID at 33, CmdID at 66, a one-byte action
    /// at 99, the request count at 100 and the position string at 104. Any change to the native
    /// header has to be mirrored here.
    /// </summary>
    internal unsafe static void CopyCmdDBField(l.ck* self, CMDBridge.CSSTCmdDBField csCmdDB, l.cu* pCmdDB)
    {
        csCmdDB.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmdDB);
        csCmdDB.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdDB + 33));
        csCmdDB.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdDB + 66));
        csCmdDB.UpdateTradeCmdAction = *(sbyte*)((int)pCmdDB + 99);
        csCmdDB.ReqNum = *(int*)((int)pCmdDB + 100);
        csCmdDB.PositionStr = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdDB + 104));
    }

    /// <summary>
    /// The offsets used here for the command structure are the same ones used by
    /// CopyCmdFieldToNative, WrapperOnRspQryCmd, WrapperOnRtnCmd and WrapperOnRtnTradeCmdRisk, and
    /// they match the 1312-byte record stride. A change to one has to be made in all of them.
    /// </summary>
    internal unsafe static void CopyCmdField(l.ck* self, CMDBridge.CSSTCmdField csCmd, l.Rd* pCmd)
    {
        csCmd.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmd);
        csCmd.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 132));
        csCmd.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 165));
        csCmd.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 178));
        csCmd.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 197));
        csCmd.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 99));
        csCmd.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 66));
        csCmd.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 216));
        csCmd.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 221));
        csCmd.Direction = *(sbyte*)((int)pCmd + 259);
        csCmd.OffsetFlag = *(sbyte*)((int)pCmd + 260);
        csCmd.HedgeType = *(sbyte*)((int)pCmd + 261);
        csCmd.OrderVolume = *(int*)((int)pCmd + 272);
        csCmd.OrderPrice = *(double*)((int)pCmd + 264);
        csCmd.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 284));
        csCmd.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 309));
        csCmd.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 328));
        csCmd.CmdRunStatus = *(sbyte*)((int)pCmd + 960);
        csCmd.StrategyStatus = *(sbyte*)((int)pCmd + 961);
        csCmd.CmdMessage = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 962));
        csCmd.TradingDay = *(int*)((int)pCmd + 1228);
        csCmd.OrderDate = *(int*)((int)pCmd + 1220);
        csCmd.OrderTime = *(int*)((int)pCmd + 1224);
        csCmd.TradeAmount = *(int*)((int)pCmd + 1232);
        csCmd.CancelAmount = *(int*)((int)pCmd + 1236);
        csCmd.TradePrice = *(double*)((int)pCmd + 1240);
        csCmd.Remarks = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 345));
        csCmd.UpdateTime = *(int*)((int)pCmd + 1252);
        csCmd.ExtraParamLen = *(int*)((int)pCmd + 276);
        // Only the 32-bit pointer value is carried over, together with its length from offset 276.
        // The bytes it points to are not copied, and the memory stays with whoever allocated it.
        csCmd.ExtraParam = (void*)*(int*)((int)pCmd + 280);
        csCmd.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 33));
        csCmd.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 602));
    }

    /// <summary>
    /// Writes a managed command back into the native layout that CopyCmdField reads. The order of
    /// the writes does not matter, because every field has its own offset.
    /// </summary>
    internal unsafe static void CopyCmdFieldToNative(l.ck* self, l.Rd* cmdField, CMDBridge.CSSTCmdField csCmdField)
    {
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)cmdField, csCmdField.UserID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 132), csCmdField.MTSystemID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 165), csCmdField.MTBrokerID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 178), csCmdField.OperatorID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 197), csCmdField.AccountID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 99), csCmdField.CmdID);
        // PositionStr goes to offset 859. CopyCmdField does not read it back, but the query and
        // return wrappers do.
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 859), csCmdField.PositionStr);
        *(int*)((int)cmdField + 276) = csCmdField.ExtraParamLen;
        *(int*)((int)cmdField + 280) = (int)csCmdField.ExtraParam;
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 66), csCmdField.StrategyID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 284), csCmdField.TraderId);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 309), csCmdField.ProdAccount);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 216), csCmdField.ExchangeID);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 221), csCmdField.InstrumentID);
        *(sbyte*)((int)cmdField + 259) = csCmdField.Direction;
        *(sbyte*)((int)cmdField + 260) = csCmdField.OffsetFlag;
        *(sbyte*)((int)cmdField + 261) = csCmdField.HedgeType;
        *(int*)((int)cmdField + 272) = csCmdField.OrderVolume;
        *(double*)((int)cmdField + 264) = csCmdField.OrderPrice;
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 328), csCmdField.CombiNo);
        *(sbyte*)((int)cmdField + 960) = csCmdField.CmdRunStatus;
        *(sbyte*)((int)cmdField + 961) = csCmdField.StrategyStatus;
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 962), csCmdField.CmdMessage);
        *(int*)((int)cmdField + 1228) = csCmdField.TradingDay;
        *(int*)((int)cmdField + 1220) = csCmdField.OrderDate;
        *(int*)((int)cmdField + 1224) = csCmdField.OrderTime;
        *(int*)((int)cmdField + 1232) = csCmdField.TradeAmount;
        *(double*)((int)cmdField + 1240) = csCmdField.TradePrice;
        *(int*)((int)cmdField + 1236) = csCmdField.CancelAmount;
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 345), csCmdField.Remarks);
        *(int*)((int)cmdField + 1252) = csCmdField.UpdateTime;
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 33), csCmdField.StrategyKey);
        CMDBridge.CCLRTools.StringCopyToCpp((sbyte*)((int)cmdField + 602), csCmdField.StrategyInfo);
    }

    /// <summary>
    /// Reads the 32-bit handle value stored in the slot and returns the handle's target. The target
    /// is null until SetDBAdapter has run, and the slot is invalid after FreeDBAdapterHandle.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CSDBAdapter GetDBAdapter(mv* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CSDBAdapter)gCHandle.Target;
    }

    /// <summary>
    /// Frees the handle, which releases the adapter to garbage collection, and zeroes the slot so
    /// the freed value is not left behind.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static void FreeDBAdapterHandle(mv* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// A normal GCHandle is created with a null target and its value is stored as a 32-bit integer.
    /// The handle keeps whatever target is set later reachable while only native memory refers to
    /// it.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal unsafe static mv* AllocDBAdapterHandle(mv* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)value.ToPointer();
        return self;
    }

    /// <summary>
    /// The native SPI pointer is wrapped in a managed SPI object, and that object is what the
    /// market-data adapter receives.
    /// </summary>
    internal unsafe static void MdRegisterSpi(l.cV* self, l.RG* pSpi)
    {
        CMDBridge.CCLRMdAdapterSpi spi = new CMDBridge.CCLRMdAdapterSpi(pSpi);
        GetMdAdapter((mw*)((int)self + 4)).RegisterSpi(spi);
    }

    /// <summary>
    /// Walks nCount records spaced 38 bytes apart, with ExchangeID at offset 0 and InstrumentID at
    /// offset 5, and collects them into one list for a single SubscribeQuote call. When nCount is
    /// zero or negative the list stays empty and is still passed on. The method returns 0 whatever
    /// happens.
    /// </summary>
    internal unsafe static int MdSubscribeQuote(l.cV* self, l.cN* reqData, int nCount)
    {
        List<CMDBridge.TALBERIASubscribeMarketField> list = new List<CMDBridge.TALBERIASubscribeMarketField>();
        if (0 < nCount)
        {
            l.cN* ptr = reqData;
            int remaining = nCount;
            do
            {
                CMDBridge.TALBERIASubscribeMarketField item = new CMDBridge.TALBERIASubscribeMarketField();
                item.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)ptr);
                item.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)ptr + 5));
                list.Add(item);
                ptr = (l.cN*)((int)ptr + 38);
                remaining--;
            } while ((uint)remaining > 0u);
        }
        GetMdAdapter((mw*)((int)self + 4)).SubscribeQuote(list);
        return 0;
    }

    /// <summary>
    /// Makes no adapter call and always returns 0.
    /// </summary>
    internal unsafe static int MdUnsubscribeQuote(l.cV* self, l.cN* reqData, int nCount)
    {
        return 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CCLRMdAdapterApi GetMdAdapter(mw* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CCLRMdAdapterApi)gCHandle.Target;
    }

    /// <summary>
    /// Makes no adapter call and always returns 0.
    /// </summary>
    internal unsafe static int TradeReqUserLogin(l.c9* self, l.R3* pUser)
    {
        return 0;
    }

    /// <summary>
    /// The user structure has MTSystemID at offset 0, MTBrokerID at 33, OperatorID at 46 and
    /// Password at 65. The order-insert request uses the same first four offsets, and the withdraw
    /// request also has the operator at 46. The adapter's session ID result is returned unchanged.
    /// </summary>
    internal unsafe static int TradeGetUserConnectionSessionID(l.c9* self, l.R3* pUser)
    {
        CMDBridge.TALBERIAUserInfoField talbeRiaUserInfoField = new CMDBridge.TALBERIAUserInfoField();
        talbeRiaUserInfoField.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pUser + 33));
        talbeRiaUserInfoField.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pUser);
        talbeRiaUserInfoField.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pUser + 46));
        talbeRiaUserInfoField.Password = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pUser + 65));
        return GetTradeAdapter((mx*)((int)self + 4)).GetUserConnectionSessionID(talbeRiaUserInfoField);
    }

    /// <summary>
    /// As in MdRegisterSpi, the native SPI pointer is wrapped in a managed SPI before it is
    /// registered with the trade adapter.
    /// </summary>
    internal unsafe static void TradeRegisterSpi(l.c9* self, l.RS* pSpi)
    {
        CMDBridge.CCLRTradeAdapterSpi spi = new CMDBridge.CCLRTradeAdapterSpi(pSpi);
        GetTradeAdapter((mx*)((int)self + 4)).RegisterSpi(spi);
    }

    /// <summary>
    /// Only the exchange at offset 0 and the instrument at offset 5 are taken from the request, the
    /// same layout as a subscription record.
    /// </summary>
    internal unsafe static int TradeReqQryMarketData(l.c9* self, l.cG* pReqQryDepthMarketData)
    {
        CMDBridge.TALBERIAReqMarketSnapshotField talbeRiaReqMarketSnapshotField = new CMDBridge.TALBERIAReqMarketSnapshotField();
        talbeRiaReqMarketSnapshotField.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pReqQryDepthMarketData);
        talbeRiaReqMarketSnapshotField.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pReqQryDepthMarketData + 5));
        return GetTradeAdapter((mx*)((int)self + 4)).ReqQryMarketData(talbeRiaReqMarketSnapshotField);
    }

    /// <summary>
    /// Copies the insert request field by field into the managed entrust request. nRequestID is
    /// passed through so the adapter's responses can be matched to this request.
    /// </summary>
    internal unsafe static int TradeReqOrderInsert(l.c9* self, l.cS* pCmdInsert, int nRequestID)
    {
        CMDBridge.TALBERIAReqEntrustField talbeRiaReqEntrustField = new CMDBridge.TALBERIAReqEntrustField();
        talbeRiaReqEntrustField.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmdInsert);
        talbeRiaReqEntrustField.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 33));
        talbeRiaReqEntrustField.OperatorNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 46));
        talbeRiaReqEntrustField.Password = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 65));
        talbeRiaReqEntrustField.FundAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 82));
        talbeRiaReqEntrustField.ExchangeType = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 101));
        talbeRiaReqEntrustField.EntrustCode = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 106));
        talbeRiaReqEntrustField.EntrustBs = *(sbyte*)((int)pCmdInsert + 139);
        talbeRiaReqEntrustField.EntrustKp = *(sbyte*)((int)pCmdInsert + 140);
        talbeRiaReqEntrustField.EntrustAmount = *(int*)((int)pCmdInsert + 152);
        talbeRiaReqEntrustField.EntrustPrice = *(double*)((int)pCmdInsert + 144);
        talbeRiaReqEntrustField.Hedge = *(sbyte*)((int)pCmdInsert + 141);
        talbeRiaReqEntrustField.EntrustReference = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 156));
        talbeRiaReqEntrustField.StpOrderRef = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 189));
        talbeRiaReqEntrustField.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 241));
        talbeRiaReqEntrustField.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 266));
        talbeRiaReqEntrustField.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdInsert + 285));
        talbeRiaReqEntrustField.SwapOrderFlag = *(sbyte*)((int)pCmdInsert + 240);
        talbeRiaReqEntrustField.OrderCommand = *(int*)((int)pCmdInsert + 224);
        return GetTradeAdapter((mx*)((int)self + 4)).ReqOrderInsert(talbeRiaReqEntrustField, nRequestID);
    }

    /// <summary>
    /// The withdraw request reads the entrust number as text through atoi, like the order insert
    /// does, so an empty entrust-number field becomes 0.
    /// </summary>
    internal unsafe static int TradeReqOrderAction(l.c9* self, l.cQ* pCmdAction, int nRequestID)
    {
        CMDBridge.TALBERIAReqWithdrawField talbeRiaReqWithdrawField = new CMDBridge.TALBERIAReqWithdrawField();
        talbeRiaReqWithdrawField.OperatorNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 46));
        talbeRiaReqWithdrawField.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 357));
        talbeRiaReqWithdrawField.FundAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 82));
        talbeRiaReqWithdrawField.EntrustNo = atoi((sbyte*)((int)pCmdAction + 134));
        talbeRiaReqWithdrawField.ExchangeType = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 271));
        talbeRiaReqWithdrawField.EntrustCode = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 276));
        talbeRiaReqWithdrawField.ConfirmId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 101));
        talbeRiaReqWithdrawField.SessionNo = *(int*)((int)pCmdAction + 168);
        talbeRiaReqWithdrawField.EntrustReference = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 172));
        talbeRiaReqWithdrawField.StpOrderRef = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 205));
        talbeRiaReqWithdrawField.WithdrawReference = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdAction + 238));
        talbeRiaReqWithdrawField.ActionFlag = *(sbyte*)((int)pCmdAction + 324);
        talbeRiaReqWithdrawField.EntrustAmount = *(int*)((int)pCmdAction + 320);
        talbeRiaReqWithdrawField.EntrustPrice = *(double*)((int)pCmdAction + 312);
        talbeRiaReqWithdrawField.InitDate = *(int*)((int)pCmdAction + 328);
        return GetTradeAdapter((mx*)((int)self + 4)).ReqOrderAction(talbeRiaReqWithdrawField, nRequestID);
    }

    /// <summary>
    /// Same GCHandle pattern as GetDBAdapter, using the trade adapter slot 4 bytes into the native
    /// object. It gives the same result as TradeAdapterTarget.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CCLRTradeAdapterApi GetTradeAdapter(mx* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CCLRTradeAdapterApi)gCHandle.Target;
    }

    /// <summary>
    /// The Spi* callbacks are empty defaults. A callback arriving through them is ignored. The
    /// Wrapper* methods below are the ones that forward to the managed SPI.
    /// </summary>
    internal unsafe static void SpiOnRspCmdInsert(l.c8* self, l.Ry* pRspCmdInsert, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void SpiOnRspCmdAction(l.c8* self, l.Rz* pRspCmdAction, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void SpiOnRspQryCmd(l.c8* self, l.Rd* pCmd, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void SpiOnRtnCmd(l.c8* self, l.Rd* pCmd, l.Rh* pRspInfo)
    {
    }

    internal unsafe static void SpiOnRtnTradeCmdRisk(l.c8* self, l.Rd* pCmd, l.RU* pCmdRisk)
    {
    }

    internal unsafe static void SpiOnRspQryCmdStatus(l.c8* self, l.Rb* pCmdStatus, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void SpiOnRspQryCmdOrder(l.c8* self, l.RX* pCmdOrder, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void SpiOnRtnCmdOrder(l.c8* self, l.RX* pCmdOrder)
    {
    }

    /// <summary>
    /// pRspInfo is dereferenced without a null check, so native code must always supply error info.
    /// A null payload is forwarded as null together with that info, so the managed SPI still
    /// receives the error code, the request ID and the last-flag.
    /// </summary>
    internal unsafe static void WrapperOnRspCmdInsert(l.MC* self, l.Ry* pRspCmdInsert, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CMDBridge.TALBERIAAnsInfoField talbeRiaAnsInfoField = new CMDBridge.TALBERIAAnsInfoField();
        talbeRiaAnsInfoField.ErrorID = *(int*)((int)pRspInfo + 0);
        talbeRiaAnsInfoField.ErrorMsg = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));
        if (pRspCmdInsert != null)
        {
            CMDBridge.CSSTRspCmdInsertField csCmd = new CMDBridge.CSSTRspCmdInsertField();
            csCmd.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pRspCmdInsert);
            csCmd.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 132));
            csCmd.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 165));
            csCmd.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 178));
            csCmd.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 197));
            csCmd.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 99));
            csCmd.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 66));
            csCmd.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 216));
            csCmd.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 221));
            csCmd.Direction = *(sbyte*)((int)pRspCmdInsert + 259);
            csCmd.OffsetFlag = *(sbyte*)((int)pRspCmdInsert + 260);
            csCmd.HedgeType = *(sbyte*)((int)pRspCmdInsert + 261);
            csCmd.OrderPrice = *(double*)((int)pRspCmdInsert + 264);
            csCmd.OrderVolume = *(int*)((int)pRspCmdInsert + 272);
            csCmd.ExtraParamLen = *(int*)((int)pRspCmdInsert + 276);
            csCmd.ExtraParam = (void*)*(int*)((int)pRspCmdInsert + 280);
            csCmd.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 284));
            csCmd.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 309));
            csCmd.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 328));
            csCmd.Remarks = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 345));
            // This response structure has its own layout: the run status, strategy status and
            // dates sit at 859 to 872 here, not at the 960 and 1220 offsets of the full command
            // structure.
            csCmd.CmdRunStatus = *(sbyte*)((int)pRspCmdInsert + 859);
            csCmd.StrategyStatus = *(sbyte*)((int)pRspCmdInsert + 860);
            csCmd.OrderDate = *(int*)((int)pRspCmdInsert + 864);
            csCmd.OrderTime = *(int*)((int)pRspCmdInsert + 868);
            csCmd.TradingDay = *(int*)((int)pRspCmdInsert + 872);
            csCmd.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 33));
            csCmd.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdInsert + 602));
            GetCmdSpi((my*)((int)self + 4)).OnRspCmdInsert(csCmd, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((my*)((int)self + 4)).OnRspCmdInsert(null, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Follows the same pattern as WrapperOnRspCmdInsert, using the action response layout, where
    /// price, volume and extra parameters sit at 216 to 248 and the statuses at 766 and 767.
    /// </summary>
    internal unsafe static void WrapperOnRspCmdAction(l.MC* self, l.Rz* pRspCmdAction, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CMDBridge.TALBERIAAnsInfoField talbeRiaAnsInfoField = new CMDBridge.TALBERIAAnsInfoField();
        talbeRiaAnsInfoField.ErrorID = *(int*)((int)pRspInfo + 0);
        talbeRiaAnsInfoField.ErrorMsg = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));
        if (pRspCmdAction != null)
        {
            CMDBridge.CSSTRspCmdActionField csCmd = new CMDBridge.CSSTRspCmdActionField();
            csCmd.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pRspCmdAction);
            csCmd.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 66));
            csCmd.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 99));
            csCmd.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 132));
            csCmd.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 165));
            csCmd.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 178));
            csCmd.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 197));
            csCmd.OrderPrice = *(double*)((int)pRspCmdAction + 216);
            csCmd.OrderVolume = *(int*)((int)pRspCmdAction + 224);
            csCmd.ExtraParamLen = *(int*)((int)pRspCmdAction + 244);
            csCmd.ExtraParam = (void*)*(int*)((int)pRspCmdAction + 248);
            csCmd.CmdRunStatus = *(sbyte*)((int)pRspCmdAction + 766);
            csCmd.StrategyStatus = *(sbyte*)((int)pRspCmdAction + 767);
            csCmd.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 33));
            csCmd.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspCmdAction + 509));
            GetCmdSpi((my*)((int)self + 4)).OnRspCmdAction(csCmd, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((my*)((int)self + 4)).OnRspCmdAction(null, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Converts the full command layout shared with CopyCmdField, plus ProductID at offset 254 and
    /// PositionStr at 859, then forwards to OnRspQryCmd. A null command is forwarded as null.
    /// </summary>
    internal unsafe static void WrapperOnRspQryCmd(l.MC* self, l.Rd* pCmd, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CMDBridge.TALBERIAAnsInfoField talbeRiaAnsInfoField = new CMDBridge.TALBERIAAnsInfoField();
        talbeRiaAnsInfoField.ErrorID = *(int*)((int)pRspInfo + 0);
        talbeRiaAnsInfoField.ErrorMsg = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));
        if (pCmd != null)
        {
            CMDBridge.CSSTCmdField cSSTCmdField = new CMDBridge.CSSTCmdField();
            cSSTCmdField.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmd);
            cSSTCmdField.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 132));
            cSSTCmdField.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 165));
            cSSTCmdField.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 178));
            cSSTCmdField.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 197));
            cSSTCmdField.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 99));
            cSSTCmdField.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 66));
            cSSTCmdField.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 216));
            cSSTCmdField.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 221));
            cSSTCmdField.ProductID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 254));
            cSSTCmdField.Direction = *(sbyte*)((int)pCmd + 259);
            cSSTCmdField.OffsetFlag = *(sbyte*)((int)pCmd + 260);
            cSSTCmdField.HedgeType = *(sbyte*)((int)pCmd + 261);
            cSSTCmdField.OrderPrice = *(double*)((int)pCmd + 264);
            cSSTCmdField.OrderVolume = *(int*)((int)pCmd + 272);
            cSSTCmdField.ExtraParamLen = *(int*)((int)pCmd + 276);
            cSSTCmdField.ExtraParam = (void*)*(int*)((int)pCmd + 280);
            cSSTCmdField.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 284));
            cSSTCmdField.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 309));
            cSSTCmdField.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 328));
            cSSTCmdField.PositionStr = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 859));
            cSSTCmdField.CmdRunStatus = *(sbyte*)((int)pCmd + 960);
            cSSTCmdField.StrategyStatus = *(sbyte*)((int)pCmd + 961);
            cSSTCmdField.CmdMessage = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 962));
            cSSTCmdField.OrderDate = *(int*)((int)pCmd + 1220);
            cSSTCmdField.OrderTime = *(int*)((int)pCmd + 1224);
            cSSTCmdField.TradingDay = *(int*)((int)pCmd + 1228);
            cSSTCmdField.TradeAmount = *(int*)((int)pCmd + 1232);
            cSSTCmdField.CancelAmount = *(int*)((int)pCmd + 1236);
            cSSTCmdField.TradePrice = *(double*)((int)pCmd + 1240);
            cSSTCmdField.Remarks = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 345));
            cSSTCmdField.UpdateTime = *(int*)((int)pCmd + 1252);
            cSSTCmdField.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 33));
            cSSTCmdField.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 602));
            GetCmdSpi((my*)((int)self + 4)).OnRspQryCmd(cSSTCmdField, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((my*)((int)self + 4)).OnRspQryCmd(null, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// Neither pCmd nor pRspInfo is checked for null, so both must point to valid structures. The
    /// command is converted with the full command layout before OnRtnCmd is called.
    /// </summary>
    internal unsafe static void WrapperOnRtnCmd(l.MC* self, l.Rd* pCmd, l.Rh* pRspInfo)
    {
        CMDBridge.TALBERIAAnsInfoField talbeRiaAnsInfoField = new CMDBridge.TALBERIAAnsInfoField();
        talbeRiaAnsInfoField.ErrorID = *(int*)((int)pRspInfo + 0);
        talbeRiaAnsInfoField.ErrorMsg = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));
        CMDBridge.CSSTCmdField cmd = new CMDBridge.CSSTCmdField();
        cmd.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmd);
        cmd.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 132));
        cmd.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 165));
        cmd.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 178));
        cmd.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 197));
        cmd.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 99));
        cmd.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 66));
        cmd.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 216));
        cmd.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 221));
        cmd.Direction = *(sbyte*)((int)pCmd + 259);
        cmd.OffsetFlag = *(sbyte*)((int)pCmd + 260);
        cmd.HedgeType = *(sbyte*)((int)pCmd + 261);
        cmd.OrderPrice = *(double*)((int)pCmd + 264);
        cmd.OrderVolume = *(int*)((int)pCmd + 272);
        cmd.ExtraParamLen = *(int*)((int)pCmd + 276);
        cmd.ExtraParam = (void*)*(int*)((int)pCmd + 280);
        cmd.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 284));
        cmd.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 309));
        cmd.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 328));
        cmd.PositionStr = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 859));
        cmd.CmdRunStatus = *(sbyte*)((int)pCmd + 960);
        cmd.StrategyStatus = *(sbyte*)((int)pCmd + 961);
        cmd.CmdMessage = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 962));
        cmd.OrderDate = *(int*)((int)pCmd + 1220);
        cmd.OrderTime = *(int*)((int)pCmd + 1224);
        cmd.TradingDay = *(int*)((int)pCmd + 1228);
        cmd.TradeAmount = *(int*)((int)pCmd + 1232);
        cmd.CancelAmount = *(int*)((int)pCmd + 1236);
        cmd.TradePrice = *(double*)((int)pCmd + 1240);
        cmd.Remarks = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 345));
        cmd.UpdateTime = *(int*)((int)pCmd + 1252);
        cmd.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 33));
        cmd.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 602));
        GetCmdSpi((my*)((int)self + 4)).OnRtnCmd(cmd, talbeRiaAnsInfoField);
    }

    /// <summary>
    /// The risk record has a one-byte type at offset 0, an integer ID at 4 and text at 8. The
    /// command is converted with the full command layout, and both go to OnRtnTradeCmdRisk.
    /// </summary>
    internal unsafe static void WrapperOnRtnTradeCmdRisk(l.MC* self, l.Rd* pCmd, l.RU* pCmdRisk)
    {
        CMDBridge.TALBERIACmdRiskField talbeRiaCmdRiskField = new CMDBridge.TALBERIACmdRiskField();
        talbeRiaCmdRiskField.RiskType = *(sbyte*)((int)pCmdRisk + 0);
        talbeRiaCmdRiskField.RiskID = *(int*)((int)pCmdRisk + 4);
        talbeRiaCmdRiskField.RiskContent = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmdRisk + 8));
        CMDBridge.CSSTCmdField cmd = new CMDBridge.CSSTCmdField();
        cmd.UserID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)pCmd);
        cmd.MTSystemID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 132));
        cmd.MTBrokerID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 165));
        cmd.OperatorID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 178));
        cmd.AccountID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 197));
        cmd.CmdID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 99));
        cmd.StrategyID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 66));
        cmd.ExchangeID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 216));
        cmd.InstrumentID = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 221));
        cmd.Direction = *(sbyte*)((int)pCmd + 259);
        cmd.OffsetFlag = *(sbyte*)((int)pCmd + 260);
        cmd.HedgeType = *(sbyte*)((int)pCmd + 261);
        cmd.OrderPrice = *(double*)((int)pCmd + 264);
        cmd.OrderVolume = *(int*)((int)pCmd + 272);
        cmd.ExtraParamLen = *(int*)((int)pCmd + 276);
        cmd.ExtraParam = (void*)*(int*)((int)pCmd + 280);
        cmd.TraderId = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 284));
        cmd.ProdAccount = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 309));
        cmd.CombiNo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 328));
        cmd.PositionStr = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 859));
        cmd.CmdRunStatus = *(sbyte*)((int)pCmd + 960);
        cmd.StrategyStatus = *(sbyte*)((int)pCmd + 961);
        cmd.CmdMessage = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 962));
        cmd.OrderDate = *(int*)((int)pCmd + 1220);
        cmd.OrderTime = *(int*)((int)pCmd + 1224);
        cmd.TradingDay = *(int*)((int)pCmd + 1228);
        cmd.TradeAmount = *(int*)((int)pCmd + 1232);
        cmd.CancelAmount = *(int*)((int)pCmd + 1236);
        cmd.TradePrice = *(double*)((int)pCmd + 1240);
        cmd.StrategyKey = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 33));
        cmd.StrategyInfo = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pCmd + 602));
        GetCmdSpi((my*)((int)self + 4)).OnRtnTradeCmdRisk(cmd, talbeRiaCmdRiskField);
    }

    /// <summary>
    /// Empty, so status-query responses are not forwarded to the managed SPI.
    /// </summary>
    internal unsafe static void WrapperOnRspQryCmdStatus(l.MC* self, l.Rb* pCmdStatus, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    /// <summary>
    /// The order structure is converted by CCLRTools.STOrderFieldToTALBERIAEntrust and not field by
    /// field here. A null order is forwarded as null together with the error info.
    /// </summary>
    internal unsafe static void WrapperOnRspQryCmdOrder(l.MC* self, l.RX* pCmdOrder, l.Rh* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CMDBridge.TALBERIAAnsInfoField talbeRiaAnsInfoField = new CMDBridge.TALBERIAAnsInfoField();
        talbeRiaAnsInfoField.ErrorID = *(int*)((int)pRspInfo + 0);
        talbeRiaAnsInfoField.ErrorMsg = CMDBridge.CCLRTools.PtrCharToString((sbyte*)((int)pRspInfo + 4));
        if (pCmdOrder != null)
        {
            GetCmdSpi((my*)((int)self + 4)).OnRspQryCmdOrder(CMDBridge.CCLRTools.STOrderFieldToTALBERIAEntrust(pCmdOrder), talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
        else
        {
            GetCmdSpi((my*)((int)self + 4)).OnRspQryCmdOrder(null, talbeRiaAnsInfoField, nRequestID, bIsLast);
        }
    }

    /// <summary>
    /// pCmdOrder is passed to the converter without a null check, so every order notification must
    /// carry an order.
    /// </summary>
    internal unsafe static void WrapperOnRtnCmdOrder(l.MC* self, l.RX* pCmdOrder)
    {
        GetCmdSpi((my*)((int)self + 4)).OnRtnCmdOrder(CMDBridge.CCLRTools.STOrderFieldToTALBERIAEntrust(pCmdOrder));
    }

    /// <summary>
    /// Same GCHandle pattern as the adapter getters, using the command SPI slot 4 bytes into the
    /// native wrapper. The target is null until SetCmdSpi has run.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CSCMDSpi GetCmdSpi(my* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CSCMDSpi)gCHandle.Target;
    }

    /// <summary>
    /// Frees the SPI handle and zeroes the slot, so the SPI can be garbage collected once no
    /// managed code refers to it.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static void FreeCmdSpiHandle(my* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Creates a normal handle with a null target and stores its value as a 32-bit integer.
    /// SetCmdSpi must run before any Wrapper* callback arrives.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal unsafe static my* AllocCmdSpiHandle(my* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)value.ToPointer();
        return self;
    }

    /// <summary>
    /// Memory returned by StringToAnsi is unmanaged and must be released with FreeAnsi, which calls
    /// FreeHGlobal, the release that matches StringToHGlobalAnsi.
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
    /// zo always runs first. Bit 0 of __flags decides whether the object's 8 bytes are then
    /// released. With the bit clear, the storage stays allocated. self is returned either way.
    /// </summary>
    internal unsafe static void* TradeAdapterDeletingDestructor(l.c9* self, uint __flags)
    {
        zo(self);
        if ((__flags & 1u) != 0u)
        {
            delete(self, 8u);
        }
        return self;
    }

    /// <summary>
    /// Same pattern as the trade adapter version, with zr running first and bit 0 of __flags
    /// deciding whether the 8 bytes are released.
    /// </summary>
    internal unsafe static void* MdAdapterDeletingDestructor(l.cV* self, uint __flags)
    {
        zr(self);
        if ((__flags & 1u) != 0u)
        {
            delete(self, 8u);
        }
        return self;
    }

    /// <summary>
    /// Same read as GetMdAdapter: the 32-bit slot value is turned back into a GCHandle and its
    /// target is cast to the market-data adapter type.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CCLRMdAdapterApi MdAdapterTarget(mw* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CCLRMdAdapterApi)gCHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle instead of allocating a new one, so
    /// AllocMdAdapterHandle must already have filled the slot. Returns self so calls can be
    /// chained.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static mw* SetMdAdapter(mw* self, CMDBridge.CCLRMdAdapterApi t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the market-data adapter handle and clears the slot. Calling GetMdAdapter after this is
    /// not valid.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static void FreeMdAdapterHandle(mw* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Allocates the market-data adapter handle with a null target. SetMdAdapter then fills in the
    /// adapter, and MdRegisterSpi and MdSubscribeQuote read it.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal unsafe static mw* AllocMdAdapterHandle(mw* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)value.ToPointer();
        return self;
    }

    /// <summary>
    /// Same read as GetTradeAdapter, for the trade adapter slot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CMDBridge.CCLRTradeAdapterApi TradeAdapterTarget(mx* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (CMDBridge.CCLRTradeAdapterApi)gCHandle.Target;
    }

    /// <summary>
    /// Sets the trade adapter as the target of the handle that AllocTradeAdapterHandle created. The
    /// Trade* wrappers depend on this having been done first.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static mx* SetTradeAdapter(mx* self, CMDBridge.CCLRTradeAdapterApi t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the trade adapter handle and clears the slot.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static void FreeTradeAdapterHandle(mx* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Allocates the trade adapter handle with a null target. SetTradeAdapter must follow before
    /// any Trade* wrapper is called.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal unsafe static mx* AllocTradeAdapterHandle(mx* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)value.ToPointer();
        return self;
    }

    /// <summary>
    /// Sets the database adapter as the target of the handle from AllocDBAdapterHandle. The Db*
    /// wrappers read it through GetDBAdapter.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static mv* SetDBAdapter(mv* self, CMDBridge.CSDBAdapter t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Sets the managed command SPI as the target of the handle from AllocCmdSpiHandle. Every
    /// forwarding Wrapper* callback reaches it through GetCmdSpi.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal unsafe static my* SetCmdSpi(my* self, CMDBridge.CSCMDSpi t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }
}
