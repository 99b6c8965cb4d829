/*
 * Low-level helpers that work on raw byte strings and struct memory through pointers: C-style
 * length, compare, copy, trim, character removal and nested directory creation, plus rounding and
 * integer-power math. CDate values are packed and unpacked as consecutive ints. CEvent and CThread
 * keep a Win32 handle in their first int and drive it through CreateEventW, SetEvent,
 * WaitForSingleObject, ResetEvent and CloseHandle. The std.bn routines share one layout rule: int
 * 4 holds the character count, and when int 5 is 16 or more, int 0 points to the characters;
 * otherwise the characters sit inline in the object. Each std.bn constructor zeroes ints 4 and 5
 * and calls ny before any content is copied in, and the CHSInsTraderSpi handlers at the end all
 * have empty bodies.
 */
using System;
using System.Linq;

internal partial class Module1
{
    /// <summary>
    /// Compares at most _Count bytes as unsigned values and returns -1, 0 or +1 from the first
    /// differing byte. For example, "abc" against "abd" with count 3 matches a and b, stops on c
    /// versus d, and returns -1.
    /// </summary>
    internal unsafe static int pu(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        int _Ans;
        byte _Cu1, _Cu2;
        sbyte* _Trav2;
        int _Result;
        uint _Bytes_to_go;

        // A zero count never dereferences either pointer and reports the ranges equal.
        if (_Count == 0) {
            _Ans = (0);
        } else {
            _Bytes_to_go = _Count;
            _Trav2 = (sbyte*)_First2;
            _Result = (0);
            // Each pass reloads both bytes from the advanced pointers. The loop exits either on a
            // mismatch or when the counter runs out with the current bytes still equal, which
            // yields 0.
            for (_Cu1 = *((byte*)_First1), _Cu2 = *((byte*)_First2); _Cu1 == _Cu2; _Cu1 = *((byte*)_First1), _Cu2 = *((byte*)_Trav2)) {
                _Bytes_to_go = _Bytes_to_go - 1;
                if (_Bytes_to_go == 0)
                    break;

                _Trav2++;
                _First1++;
            }
            // The casts to byte make bytes 0x80 and above compare greater than ASCII, not
            // negative.
            if (_Cu1 < _Cu2)
                _Result = (-1);
            else if (_Cu1 > _Cu2)
                _Result = (+1);
            _Ans = (_Result);
        }

        return (_Ans);
    }
    /// <summary>
    /// Returns the number of bytes before the first zero byte, so "abc" gives 3 and an empty string
    /// gives 0.
    /// </summary>
    internal unsafe static uint pv(sbyte* _First)
    {
        uint _Ans;
        sbyte* _Next;
        if (*((sbyte*)_First) == 0) {
            _Ans = (0);
        } else {
            _Next = (sbyte*)_First;
            // Pre-increment skips the first byte, which the check above already showed is nonzero.
            while (*((sbyte*)++_Next) != 0)
                ;
            _Ans = ((uint)(_Next - _First));
        }

        return (_Ans);
    }
    /// <summary>
    /// Copies at most size-1 bytes and always terminates dest at index size-1, so a 4-byte buffer
    /// given "abcdef" ends as "abc".
    /// </summary>
    internal unsafe static sbyte* hs_strncpy(sbyte* dest, sbyte* src, uint size)
    {
        sbyte* _Ans;
        if (dest == null) {
            _Ans = (null);
        } else if (src == null) {
            dest[0] = (sbyte)0;
            _Ans = (null);
        } else if (size == 0) {
            _Ans = (null);
        } else {
            _Ans = (strncpy(dest, src, size - 1));
            dest[size - 1] = (sbyte)0;
        }

        return (_Ans);
    }
    /// <summary>
    /// Reads the int stored in the slot pointed to by pRetData, passes it to aaq when nonzero, then
    /// zeroes the slot, so a second call on the same slot does nothing.
    /// </summary>
    internal unsafe static void retDataRelease(void** pRetData)
    {
        uint length;

        length = (uint)*((int*)pRetData);
        if (length != 0) {
            aaq(length);
            *((int*)pRetData) = (0);
        }
    }
    /// <summary>
    /// Creates every directory along path, one prefix at a time. For "a/b/c" it calls mkdir on "a",
    /// then "a/b", then "a/b/c". Both '\\' and '/' count as separators.
    /// </summary>
    internal unsafe static void mkdirFullPath(sbyte* path)
    {
        sbyte* sub;
        sbyte* copyPath;
        sbyte savechar;

        // Works on a heap copy because separators are overwritten with zero in place; the caller's
        // string is never modified.
        copyPath = strdup(path);
        if (copyPath[0] != 0) {
            sub = (sbyte*)copyPath;
            do {
                if (sub[0] == '\\' || sub[0] == '/') {
                    savechar = (sbyte)sub[0];
                    // Temporarily cutting the string at the separator makes copyPath name only the
                    // prefix, and the saved byte is put back before the scan continues.
                    sub[0] = (sbyte)0;
                    mkdir(copyPath);
                    sub[0] = (sbyte)savechar;
                }
                sub++;
            } while (sub[0] != 0);
        }
        // Creates the last component, which has no trailing separator to trigger it inside the
        // loop.
        mkdir(copyPath);
        free(copyPath);
    }
    /// <summary>
    /// Removes every occurrence of c in place by copying kept bytes down over removed ones: "a-b-c"
    /// with '-' becomes "abc".
    /// </summary>
    internal unsafe static void DelChar(sbyte* src, sbyte c)
    {
        sbyte ch;
        // pTmp is the write cursor and src the read cursor. The write cursor never passes the read
        // cursor, so the overlapping copy is safe.
        sbyte* pTmp = src;
        ch = (sbyte)src[0];
        if (ch != 0) {
            do {
                if (ch != c) {
                    pTmp[0] = ch;
                    pTmp++;
                }
                src++;
                ch = (sbyte)src[0];
            } while (ch != 0);
        }
        // Re-terminates at the write cursor. An empty input just gets a zero written back at its
        // first byte.
        pTmp[0] = (sbyte)'\0';
    }
    /// <summary>
    /// Maps a zero byte to 32, the space character, and returns any other byte unchanged.
    /// </summary>
    internal static sbyte IsCharNULL(sbyte val)
    {
        sbyte _Ans;
        if (val == 0) {
            _Ans = (32);
        } else {
            _Ans = (val);
        }

        return (_Ans);
    }
    /// <summary>
    /// Scales by 10^p through qy, adds 0.5 and truncates through an int cast, then scales back. For
    /// v=2.345 and p=2 this gives 234.5+0.5=235, then 2.35. The cast truncates toward zero, so
    /// -2.345 gives -234, then -2.34.
    /// </summary>
    internal static double round(double v, int p)
    {
        double _Ans;
        v = ((int)((qy(10, p) * v) + 0.5));
        _Ans = (v / qy(10, p));

        return (_Ans);
    }
    /// <summary>
    /// Returns 1 only for a non-null, non-empty string; both null and "" give 0.
    /// </summary>
    internal unsafe static int isnull(sbyte* d_str)
    {
        int _Ans;
        if (d_str == null) {
            _Ans = (0);
        } else {
            if (d_str[0] == 0) {
                _Ans = (0);
            } else {
                _Ans = (1);
            }
        }

        return (_Ans);
    }
    /// <summary>
    /// Returns -1 when either string is null or empty, and 1 when the lengths differ. Otherwise it
    /// returns 0 for equal strings, or the signed byte difference at the first mismatch.
    /// </summary>
    internal unsafe static int hs_strcmp(sbyte* d_str, sbyte* s_str)
    {
        int _Ans;
        int s_length, d_length;
        sbyte* pTmp;
        sbyte* p;
        int ir;
        int tmp_ir;

        if (d_str != null) {
            if (d_str[0] != 0 && s_str != null) {
                if (s_str[0] != 0) {
                    pTmp = d_str;
                    while (*++pTmp != 0)
                        ;
                    d_length = (int)(pTmp - d_str);
                    p = (sbyte*)s_str;
                    while (*++p != 0)
                        ;
                    s_length = (int)(p - s_str);
                    if (d_length != s_length)
                        ir = 1;
                    else {
                        // The first bytes are compared outside the loop. If they differ, that
                        // difference is the answer.
                        ir = (sbyte)(d_str[0] - s_str[0]);
                        if (ir == 0) {
                            // d_length is reused as the pointer distance from d_str to s_str, so
                            // d_str[d_length] is the s_str byte at the same position as *d_str.
                            for (d_length = (int)(s_str - d_str); ; ) {
                                tmp_ir = (int)d_str[0];
                                d_str++;
                                // Reaching the terminator with no mismatch returns the last
                                // difference, which is 0. For "abc" against "abd", the loop
                                // matches b and then breaks on c-d = -1.
                                if (tmp_ir == 0)
                                    return (ir);

                                s_length = (int)d_str[0];
                                ir = (sbyte)(s_length - (int)d_str[d_length]);
                                if (ir != 0)
                                    break;
                            }
                        }
                    }
                    _Ans = (ir);
                } else {
                    _Ans = (-1);
                }
            } else {
                _Ans = (-1);
            }
        } else {
            _Ans = (-1);
        }

        return (_Ans);
    }
    /// <summary>
    /// Strips leading and trailing spaces (only ' ') in place and returns the same pointer. Null
    /// and empty strings come back unchanged.
    /// </summary>
    internal unsafe static sbyte* trim(sbyte* str)
    {
        sbyte* _Ans;
        int count, index;
        sbyte* pTmp;

        if (str == null || str[0] == 0)
            _Ans = (str);
        else {
            pTmp = str;
            while (*++pTmp != 0)
                ;
            count = (int)(pTmp - str);
            // Walks count back over trailing spaces. For "  ab  " (length 6) it stops at 4, and
            // the terminator written below gives "  ab".
            if (str[count - 1] == ' ')
                while (count > 0) {
                    count--;
                    if (str[count - 1] != ' ')
                        break;
                }
            str[count] = (sbyte)0;
            index = (int)0;
            // Counts leading spaces into index. For "  ab" that is 2.
            if (str[0] == ' ') {
                do {
                    index++;
                } while (str[index] == ' ');
                if (index > 0)
                    memmove(str, str + index, (uint)((count - index + 1) * sizeof(sbyte)));
            }
            _Ans = (str);
        }

        return (_Ans);
    }
    /// <summary>
    /// Rounds half away from zero to n decimals: it rounds the magnitude half up, then restores the
    /// sign. A negative n returns f unchanged.
    /// </summary>
    internal static double hs_round(double f, int n)
    {
        double _Ans;
        const double EPSINON = 0.00000001;
        double a, actualEpsion, b, diff;
        int sign;

        sign = 1;
        a = 0;

        if (n < 0) {
            _Ans = (f);
        } else {
            if (f < 0)
                sign = -1;
            f = (System.Math.Abs(f));
            b = Math.Pow(10, n);
            // The nudge is 1e-8 or 1/(b*100), whichever is smaller. It lifts values stored just
            // below a half, such as 2.345 held as 2.34499..., so that 234.4999... becomes about
            // 234.500001 and rounds up to 235.
            actualEpsion = Math.Min(1 / (b * 100), EPSINON);
            f = (double)(actualEpsion + f);
            a = (double)(b * f);
            // diff is the fractional part of the scaled value minus 0.5. A fractional part of 0.5
            // or more adds 1 before the floor below, which gives rounding up.
            diff = (double)(a % 1) - 0.5;
            if (diff >= 0)
                a = a + 1;
            else if (diff + 1 < 0)
                a = a - 1;

            if (f < 0)
                a = a + 1;

            // Flooring and dividing by b completes the rounding: for -2.345 and n=2, 235/100 =
            // 2.35, and the sign makes it -2.35.
            a = System.Math.Floor((double)(a)) / b;
            _Ans = (a * sign);
        }

        return (_Ans);
    }
    /// <summary>
    /// True for characters where isalnum is nonzero, and also for '+' and '/'.
    /// </summary>
    internal static bool pz(byte c)
    {
        int _Ans;

        if (isalnum(c) != 0 || c == '+' || c == '/'){
            _Ans = (1);
        }else{
            _Ans = ((0));
        }

        return (_Ans > 0);
    }
    /// <summary>
    /// True when the string contains at least one '&amp;' byte; null and empty strings give false.
    /// </summary>
    internal unsafe static bool isArbit(sbyte* contract)
    {
        bool _Ans;
        sbyte* pTmp;

        if (contract == null) {
            _Ans = (false);
        } else {
            if (contract[0] != 0) {
                pTmp = (sbyte*)contract;
                // The '&' test runs before the pointer advances, so a string that starts with '&'
                // is detected too.
                while (pTmp[0] != '&' && *++pTmp != 0)
                    ;
                if (pTmp[0] == '&') {
                    _Ans = (true);
                } else {
                    _Ans = (false);
                }
            } else {
                _Ans = (false);
            }
        }

        return (_Ans);
    }
    /// <summary>
    /// Stores year, month and day as the first three ints of the CDate.
    /// </summary>
    internal unsafe static CDate* qa(CDate* _This, int year, int month, int day)
    {
        *((int*)_This) = year;
        *((int*)_This + 1) = month;
        *((int*)_This + 2) = day;
        return (_This);
    }
    /// <summary>
    /// Splits an eight-digit yyyymmdd integer. For 12345678: 12345678/10000 = 1234, 12345678/100 =
    /// 123456, and 123456%100 = 56, so the day is 12345678-12345600 = 78.
    /// </summary>
    internal unsafe static CDate* qa(CDate* _This, int date)
    {
        int yearMonth;

        *((int*)_This) = date / 10000;
        yearMonth = date / 100;
        *((int*)_This + 1) = yearMonth % 100;
        *((int*)_This + 2) = date - yearMonth * 100;
        return (_This);
    }
    /// <summary>
    /// Packs ints 0 to 2 back into one yyyymmdd integer, the inverse of the splitting overload of
    /// qa.
    /// </summary>
    internal unsafe static int qb(CDate* _This)
    {
        return (*((int*)_This) * 100 + *((int*)_This + 1)) * 100 + *((int*)_This + 2);
    }
    /// <summary>
    /// Uses the same base-100 packing as qb, but over ints 3 to 5.
    /// </summary>
    internal unsafe static int qc(CDate* _This)
    {
        return (*((int*)_This + 3) * 100 + *((int*)_This + 4)) * 100 + *((int*)_This + 5);
    }
    /// <summary>
    /// Combines ints 3 to 6 in base 60, 60 and then 1000. For 1, 2, 3 and 4 it gives
    /// ((1*60+2)*60+3)*1000+4 = 3723004.
    /// </summary>
    internal unsafe static int qe(CDate* _This)
    {
        return ((*((int*)_This + 3) * 60 + *((int*)_This + 4)) * 60 + *((int*)_This + 5)) * 1000 + *((int*)_This + 6);
    }
    internal static int qf()
    {
        return (int)GetCurrentProcessId();
    }
    /// <summary>
    /// Creates an unnamed auto-reset event that starts nonsignaled (manual-reset flag 0, initial
    /// state 0) and stores its handle in the first int.
    /// </summary>
    internal unsafe static CEvent* qh(CEvent* _This)
    {
        *((int*)_This) = CreateEventW(0, 0, 0, 0);
        return (_This);
    }
    internal unsafe static void qi(CEvent* _This)
    {
        SetEvent(*((int*)_This));
    }
    /// <summary>
    /// Maps WaitForSingleObject results: 0 (WAIT_OBJECT_0) is Signaled, 258 is Timeout, and any
    /// other code is Failed. A timeout of -1 becomes 0xFFFFFFFF, which waits forever.
    /// </summary>
    internal unsafe static CEvent.EventWaitState qj(CEvent* _This, int timeout)
    {
        const int WAIT_TIMEOUT = 258;
        int result;

        result = (int)WaitForSingleObject(*((int*)_This), (uint)timeout);
        if (result == 0)
            return CEvent.EventWaitState.Signaled;
        if (result != WAIT_TIMEOUT)
            return CEvent.EventWaitState.Failed;
        return CEvent.EventWaitState.Timeout;
    }
    internal unsafe static void qk(CEvent* _This)
    {
        ResetEvent(*((int*)_This));
    }
    internal unsafe static void ql(CEvent* _This)
    {
        CloseHandle(*((int*)_This));
    }
    /// <summary>
    /// When the byte at offset 12 equals 1, this first waits with no time limit (uint.MaxValue) for
    /// the handle in int 0, then closes that handle.
    /// </summary>
    internal unsafe static void qo(CThread* _This)
    {
        if (*((byte*)_This + 12) == 1)
            WaitForSingleObject(*((int*)_This), uint.MaxValue);
        CloseHandle(*((int*)_This));
    }
    /// <summary>
    /// Forwards to the six-argument qr with 0u and uint.MaxValue as the last two arguments.
    /// </summary>
    internal unsafe static std.bn* qr(std.bn* _This, uint _Off, uint _N0, std.bn* _Right)
    {
        return qr(_This, _Off, _N0, _Right, 0u, uint.MaxValue);
    }
    /// <summary>
    /// Forwards to qv with a count of 1 and the given character.
    /// </summary>
    internal unsafe static std.bn* qt(std.bn* _This, sbyte _Ch)
    {
        return qv(_This, 1u, _Ch);
    }
    /// <summary>
    /// Builds _This from an empty state, then moves the contents of _Right into it through qw.
    /// </summary>
    internal unsafe static std.bn* cem(std.bn* _This, std.bn* _Right)
    {
        std.bn* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        ny(_This, false, 0u);
        qw(_This, _Right);
        _Ans = (std.bn*)_This;
        return (_Ans);
    }
    /// <summary>
    /// Zeroes ints 4 and 5 and calls ny, then calls oa with the count and the character.
    /// </summary>
    internal unsafe static std.bn* ns(std.bn* _This, uint _Count, sbyte _Ch)
    {
        std.bn* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        ny(_This, false, 0u);
        oa(_This, _Count, _Ch);
        _Ans = (std.bn*)_This;
        return (_Ans);
    }
    /// <summary>
    /// Measures _Ptr the same way pv does, then hands the pointer and the byte count to oa.
    /// </summary>
    internal unsafe static std.bn* ns(std.bn* _This, sbyte* _Ptr)
    {
        std.bn* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        ny(_This, false, 0u);
        uint _Count;
        if (_Ptr[0] == 0)
            _Count = ((0));
        else {
            sbyte* _Ptr_;
            _Ptr_ = (sbyte*)_Ptr;
            while (*++_Ptr_ != 0)
                ;
            _Count = (uint)((sbyte*)_Ptr_ - (sbyte*)_Ptr);
        }
        oa(_This, _Ptr, _Count);
        _Ans = (std.bn*)_This;

        return (_Ans);
    }
    internal unsafe static std.bn* ns(std.bn* _This)
    {
        std.bn* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        ny(_This, false, 0u);
        _Ans = (std.bn*)_This;

        return (_Ans);
    }
    /// <summary>
    /// Only zeroes ints 4 and 5; _Al is not read.
    /// </summary>
    internal unsafe static std.df* cep(std.df* _This, std.dg* _Al)
    {
        std.df* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        _Ans =(std.df*) _This;

        return (_Ans);
    }
    /// <summary>
    /// Computes the length up to the zero byte and forwards it to the three-argument oa.
    /// </summary>
    internal unsafe static std.bn* oa(std.bn* _This, sbyte* _Ptr)
    {
        std.bn* _Ans;
        uint _Count;
        if (_Ptr[0] == 0)
            _Count = ((0));
        else {
            sbyte* _Ptr_;
            _Ptr_ = (sbyte*)_Ptr;
            while (*++_Ptr_ != 0)
                ;
            _Count = (uint)((sbyte*)_Ptr_ - (sbyte*)_Ptr);
        }

        _Ans = (std.bn*)oa(_This, _Ptr, _Count);

        return (_Ans);
    }
    /// <summary>
    /// Moves _Right's contents into _This. Inline data, where int 5 is below 16, is copied as int 4
    /// + 1 bytes. Otherwise the pointer in int 0 is taken over and cleared in _Right, so both
    /// objects never hold the same pointer.
    /// </summary>
    internal unsafe static void qw(std.bn* _This, std.bn* _Right)
    {
        uint _Count;

        if ((uint)*((int*)_Right + 5) < 16u) {
            _Count = (uint)(*((int*)_Right + 4) + 1);
            if (_Count != 0)
                memmove(_This, _Right, (uint)_Count);
        } else {
            if (_This != null)
                *((int*)_This) = (int)*((int*)_Right);
            *((int*)_Right) = (0);
        }
        *((int*)_This + 4) = *((int*)_Right + 4);
        *((int*)_This + 5) = *((int*)_Right + 5);
        // With the length and int 5 copied, _Right is passed to ny with the same arguments the
        // constructors use.
        ny(_Right, false, 0u);
    }
    internal unsafe static std.dg* ov(std.dg* _This)
    {
        return (_This);
    }
    /// <summary>
    /// True when _Ptr points inside the object's current characters, from the start of the data up
    /// to but not including data + length. The data start is the inline buffer or the pointer in
    /// int 0, chosen by the same 16 threshold as qw.
    /// </summary>
    internal unsafe static bool qx(std.bn* _This, sbyte* _Ptr)
    {
        sbyte* _Data;

        if (_Ptr != null) {
            if (16u <= (uint)*((int*)_This + 5))
                _Data = (sbyte*)*((int*)_This);
            else
                _Data = (sbyte*)_This;
            if (_Ptr >= _Data && _Data + *((int*)_This + 4) > _Ptr)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Raises _Xx to an integer power by repeated squaring and returns the reciprocal for a
    /// negative exponent. For 10^3: bit 1 gives 10, squaring gives 100, and the next bit gives
    /// 1000.
    /// </summary>
    internal static double qy(double _Xx, int _Yx)
    {
        uint _Uval;
        double _Pow;
        double _Ans;
        if (_Yx >= 0)
            _Uval = (uint)(_Yx);
        else
            _Uval = (uint)(-_Yx);

        // Each step multiplies in the current square when the low bit of the exponent is set, then
        // halves the exponent. It stops once the exponent reaches 0, which skips a final unused
        // squaring.
        for (_Pow = 1; ; ) {
            if ((_Uval & 1) != 0)
                _Pow = _Pow * _Xx;
            if ((_Uval = ((uint)(_Uval >> 1))) == 0)
                break;
            _Xx = _Xx * _Xx;
        }

        if (_Yx >= 0)
            _Ans =(double) ( _Pow);
        else
            _Ans =(double)( 1 / _Pow);

        return (_Ans);
    }

    internal static void qz()
    {
    }
    /// <summary>
    /// Raises an int base to a double power through Math.Pow.
    /// </summary>
    internal static double ra(int _Left, double _Right)
    {
        double _Ans;

        _Ans = (double)System.Math.Pow((double)_Left, (double)_Right);

        return (_Ans);
    }
    /// <summary>
    /// Returns the floating remainder, with the sign of _Left. -7.5 % 2 gives -1.5, and a divisor
    /// of 0 gives NaN.
    /// </summary>
    internal static double rb(double _Left, int _Right)
    {
        double _Ans;

        _Ans = (double)(_Left % _Right);

        return (_Ans);
    }
    /// <summary>
    /// Returns its argument unchanged; rd and rf do the same for their pointer types.
    /// </summary>
    internal unsafe static std.dd* rc(std.dd* _Arg)
    {
        std.dd* _Ans;
        _Ans = (std.dd*)_Arg;
        return (_Ans);
    }
    internal unsafe static std.bn* rd(std.bn* _Arg)
    {
        std.bn* _Ans;

        _Ans =(std.bn*)_Arg;

        return (_Ans);
    }
    /// <summary>
    /// Only zeroes ints 4 and 5; the tag and _Val1 arguments are not read.
    /// </summary>
    internal unsafe static std.du* re(std.du* _This, std._One_then_variadic_args_t _, std.dg* _Val1)
    {
        std.du* _Ans;
        *((int*)_This + 4) = 0;
        *((int*)_This + 5) = 0;
        _Ans =(std.du*) _This;

        return (_Ans);
    }
    internal unsafe static std.dg* rf(std.dg* _Arg)
    {
        std.dg* _Ans;

        _Ans = (std.dg*)_Arg;

        return (_Ans);
    }
    /// <summary>
    /// This handler and every one below it down to ti has an empty body, so each callback here does
    /// nothing with its arguments.
    /// </summary>
    internal unsafe static void rg(CHSInsTraderSpi* _This)
    {
    }
    /// <summary>
    /// nReason is accepted and ignored.
    /// </summary>
    internal unsafe static void rh(CHSInsTraderSpi* _This, int nReason)
    {
    }
    /// <summary>
    /// Every response handler takes a response record, a CHSInsRspInfoField, a request ID and an
    /// is-last flag, and none of them is read.
    /// </summary>
    internal unsafe static void ri(CHSInsTraderSpi* _This, CHSInsRspAuthenticateField* pRspAuthenticate, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rj(CHSInsTraderSpi* _This, CHSInsRspSubmitUserSystemInfoField* pRspSubmitUserSystemInfo, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rk(CHSInsTraderSpi* _This, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rl(CHSInsTraderSpi* _This, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rm(CHSInsTraderSpi* _This, CHSInsRspOperPasswordUpdateField* pRspOperPasswordUpdate, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rn(CHSInsTraderSpi* _This, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void ro(CHSInsTraderSpi* _This, CHSInsRspQryBillContentField* pRspQryBillContent, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rp(CHSInsTraderSpi* _This, CHSInsRspBillConfirmField* pRspBillConfirm, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rq(CHSInsTraderSpi* _This, CHSInsRspQueryMaxOrderVolumeField* pRspQueryMaxOrderVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rr(CHSInsTraderSpi* _This, CHSInsRspOrderInsertField* pRspOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rs(CHSInsTraderSpi* _This, CHSInsRspOrderActionField* pRspOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rt(CHSInsTraderSpi* _This, CHSInsRspQueryExerciseVolumeField* pRspQueryExerciseVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void ru(CHSInsTraderSpi* _This, CHSInsRspExerciseOrderInsertField* pRspExerciseOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rv(CHSInsTraderSpi* _This, CHSInsRspExerciseOrderActionField* pRspExerciseOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rw(CHSInsTraderSpi* _This, CHSInsRspQueryLockVolumeField* pRspQueryLockVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rx(CHSInsTraderSpi* _This, CHSInsRspLockInsertField* pRspLockInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void ry(CHSInsTraderSpi* _This, CHSInsRspQryCombVolumeField* pRspQryCombVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void rz(CHSInsTraderSpi* _This, CHSInsRspCombActionInsertField* pRspCombActionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sa(CHSInsTraderSpi* _This, CHSInsRspForQuoteInsertField* pRspForQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sb(CHSInsTraderSpi* _This, CHSInsRspQuoteInsertField* pRspQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sc(CHSInsTraderSpi* _This, CHSInsRspQuoteActionField* pRspQuoteAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sd(CHSInsTraderSpi* _This, CHSInsRspOptOffsetSetField* pRspOptOffsetSet, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void se(CHSInsTraderSpi* _This, CHSInsRspOptOffsetActionField* pRspOptOffsetAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sf(CHSInsTraderSpi* _This, CHSInsRspQryPositionField* pRspQryPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sg(CHSInsTraderSpi* _This, CHSInsRspQryTradingAccountField* pRspQryTradingAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    /// <summary>
    /// The order, trade, exercise, lock and quote query handlers take the record types directly
    /// rather than Rsp-prefixed ones, and they are empty just the same.
    /// </summary>
    internal unsafe static void sh(CHSInsTraderSpi* _This, CHSInsOrderField* pRspQryOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void si(CHSInsTraderSpi* _This, CHSInsTradeField* pRspQryTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sj(CHSInsTraderSpi* _This, CHSInsRspQryPositionDetailField* pRspQryPositionDetail, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sk(CHSInsTraderSpi* _This, CHSInsExerciseField* pRspQryExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sl(CHSInsTraderSpi* _This, CHSInsLockField* pRspQryLock, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sm(CHSInsTraderSpi* _This, CHSInsCombActionField* pRspQryCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sn(CHSInsTraderSpi* _This, CHSInsRspQryCombActionPositionField* pRspQryCombActionPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void so(CHSInsTraderSpi* _This, CHSInsQuoteField* pRspQryQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sp(CHSInsTraderSpi* _This, CHSInsQuoteExField* pRspQryQuoteEx, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sq(CHSInsTraderSpi* _This, CHSInsRspQryCoveredShortField* pRspQryCoveredShort, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sr(CHSInsTraderSpi* _This, CHSInsRspQryExerciseAssignField* pRspQryExerciseAssign, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void ss(CHSInsTraderSpi* _This, CHSInsOptOffsetSerialField* pRspQryOptOffsetSerial, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void st(CHSInsTraderSpi* _This, CHSInsRspQryOptOffsetResultField* pRspQryOptOffsetResult, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void su(CHSInsTraderSpi* _This, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sv(CHSInsTraderSpi* _This, CHSInsRspQryMarginField* pRspQryMargin, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sw(CHSInsTraderSpi* _This, CHSInsRspQryCommissionField* pRspQryCommission, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sx(CHSInsTraderSpi* _This, CHSInsRspQryExchangeRateField* pRspQryExchangeRate, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sy(CHSInsTraderSpi* _This, CHSInsDepthMarketDataField* pRspQryDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void sz(CHSInsTraderSpi* _This, CHSInsRspQryExchangeField* pRspQryExchange, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void ta(CHSInsTraderSpi* _This, CHSInsInstrumentStatusField* pRspQryInstrumentStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void tb(CHSInsTraderSpi* _This, CHSInsRspQryExchangeTimeField* pRspQryExchangeTime, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void tc(CHSInsTraderSpi* _This, CHSInsRspQryOptUnderlyField* pRspQryOptUnderly, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void td(CHSInsTraderSpi* _This, CHSInsRspQrySecuDepthMarketField* pRspQrySecuDepthMarket, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void te(CHSInsTraderSpi* _This, CHSInsRspQryCombActionInstrumentField* pRspQryCombActionInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void tf(CHSInsTraderSpi* _This, CHSInsRspTransferField* pRspTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void tg(CHSInsTraderSpi* _This, CHSInsTransferField* pRspQryTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    internal unsafe static void th(CHSInsTraderSpi* _This, CHSInsRspQueryBankBalanceField* pRspQueryBankBalance, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
    /// <summary>
    /// This is the last of the empty handlers; the bank account response is discarded like the
    /// rest.
    /// </summary>
    internal unsafe static void ti(CHSInsTraderSpi* _This, CHSInsRspQueryBankAccountField* pRspQueryBankAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, bool bIsLast)
    {
    }
}
