using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Writes a managed request record into the vendor's native record: the public properties in
    /// declaration order, with the 32-bit layout of this API's headers (strings as fixed-width
    /// zero-terminated ANSI buffers, one-byte codes, numbers aligned to at most 4 bytes, as the
    /// reply offsets Module1 reads show).
    /// </summary>
    internal static class NativeRecord
    {
        /// <summary>
        /// Widths of the character fields, taken from the reply offsets Module1 reads; passwords and
        /// addresses follow the vendor's login record.
        /// </summary>
        private static readonly Dictionary<string, int> Widths = new Dictionary<string, int>
        {
            { "AccountID", 19 },
            { "ExchangeID", 5 },
            { "InstrumentID", 32 },
            { "UnderlyingInstrID", 32 },
            { "OrderSysID", 32 },
            { "LockOrderSysID", 32 },
            { "CombOrderSysID", 32 },
            { "CombPositionID", 32 },
            { "CombStrategyID", 9 },
            { "BankID", 8 },
            { "AppID", 32 },
            { "AuthCode", 128 },
            { "Password", 41 },
            { "NewPassword", 41 },
            { "FundPassword", 41 },
            { "BankPassword", 41 },
            { "UserApplicationInfo", 32 },
            { "MacAddress", 32 },
            { "IPAddress", 33 },
        };

        /// <summary>Width of a character field that the table does not name.</summary>
        internal const int DefaultWidth = 33;

        internal static int WidthOf(string name)
        {
            int width;
            return Widths.TryGetValue(name, out width) ? width : DefaultWidth;
        }

        private static PropertyInfo[] Fields(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead)
                .OrderBy(p => p.MetadataToken)
                .ToArray();
        }

        private static int SizeOf(PropertyInfo p, out int align)
        {
            Type t = p.PropertyType;
            if (t == typeof(string))
            {
                align = 1;
                return WidthOf(p.Name);
            }
            if (t == typeof(double) || t == typeof(long))
            {
                align = 4;
                return 8;
            }
            if (t == typeof(int) || t == typeof(float))
            {
                align = 4;
                return 4;
            }
            align = 1;
            return 1;
        }

        /// <summary>
        /// Size of the native record of the given request type.
        /// </summary>
        internal static int Size(Type type)
        {
            int offset = 0;
            int maxAlign = 1;
            foreach (PropertyInfo p in Fields(type))
            {
                int align;
                int size = SizeOf(p, out align);
                offset = (offset + align - 1) / align * align + size;
                maxAlign = Math.Max(maxAlign, align);
            }
            return Math.Max(1, (offset + maxAlign - 1) / maxAlign * maxAlign);
        }

        /// <summary>
        /// Writes the record at target, which must hold Size(record's type) bytes; strings longer
        /// than their field are cut so that the terminator fits, and null strings stay empty.
        /// </summary>
        internal static unsafe void Write(object record, byte* target)
        {
            int total = Size(record.GetType());
            for (int i = 0; i < total; i++)
            {
                target[i] = 0;
            }
            int offset = 0;
            foreach (PropertyInfo p in Fields(record.GetType()))
            {
                int align;
                int size = SizeOf(p, out align);
                offset = (offset + align - 1) / align * align;
                object value = p.GetValue(record, null);
                byte* field = target + offset;
                if (value is string text)
                {
                    global::Module1.CopyStringToNative((sbyte*)field, size, text);
                }
                else if (value is double number)
                {
                    *(double*)field = number;
                }
                else if (value is float single)
                {
                    *(float*)field = single;
                }
                else if (size == 8)
                {
                    *(long*)field = (long)value;
                }
                else if (size == 4)
                {
                    *(int*)field = (int)value;
                }
                else if (value is bool flag)
                {
                    *field = flag ? (byte)1 : (byte)0;
                }
                else if (value != null)
                {
                    *field = unchecked((byte)Convert.ToInt64(value));
                }
                offset += size;
            }
        }

        /// <summary>
        /// Writes the record into a block of its own; the caller frees it with Marshal.FreeHGlobal.
        /// </summary>
        internal static unsafe IntPtr Alloc(object record)
        {
            IntPtr block = Marshal.AllocHGlobal(Size(record.GetType()));
            Write(record, (byte*)block);
            return block;
        }
    }
}
