using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CLRHSInsMdApi
{
    /// <summary>
    /// Writes a managed request record into the vendor's native record: the public properties in
    /// declaration order, with the 32-bit layout rules of the vendor headers (strings as fixed-width
    /// zero-terminated ANSI buffers, numbers aligned to their size).
    /// </summary>
    internal static class NativeRecord
    {
        /// <summary>
        /// Widths of the vendor's character fields, taken from the offsets the callback readers use.
        /// </summary>
        private static readonly Dictionary<string, int> Widths = new Dictionary<string, int>
        {
            { "ExchangeID", 5 },
            { "InstrumentID", 81 },
            { "UnderlyingInstrID", 81 },
            { "BrokerID", 11 },
            { "OperatorID", 19 },
            { "AccountID", 19 },
            { "Password", 41 },
            { "NewPassword", 41 },
            { "UserName", 33 },
            { "UserApplicationInfo", 32 },
            { "MacAddress", 32 },
            { "IPAddress", 33 },
            { "ConfigPath", 256 },
            { "LicenseFile", 256 },
            { "CertFile", 256 },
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
            Type t = p.PropertyType.IsEnum ? Enum.GetUnderlyingType(p.PropertyType) : p.PropertyType;
            if (t == typeof(string))
            {
                align = 1;
                return WidthOf(p.Name);
            }
            if (t == typeof(double) || t == typeof(long) || t == typeof(ulong))
            {
                align = 8;
                return 8;
            }
            if (t == typeof(int) || t == typeof(uint) || t == typeof(float))
            {
                align = 4;
                return 4;
            }
            if (t == typeof(short) || t == typeof(ushort))
            {
                align = 2;
                return 2;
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
            Type type = record.GetType();
            int total = Size(type);
            for (int i = 0; i < total; i++)
            {
                target[i] = 0;
            }
            int offset = 0;
            foreach (PropertyInfo p in Fields(type))
            {
                int align;
                int size = SizeOf(p, out align);
                offset = (offset + align - 1) / align * align;
                object value = p.GetValue(record, null);
                byte* field = target + offset;
                Type t = p.PropertyType.IsEnum ? Enum.GetUnderlyingType(p.PropertyType) : p.PropertyType;
                if (t == typeof(string))
                {
                    if (value != null)
                    {
                        byte[] text = System.Text.Encoding.Default.GetBytes((string)value);
                        int count = Math.Min(text.Length, size - 1);
                        Marshal.Copy(text, 0, (IntPtr)field, count);
                    }
                }
                else if (t == typeof(double))
                {
                    *(double*)field = (double)value;
                }
                else if (t == typeof(float))
                {
                    *(float*)field = (float)value;
                }
                else if (size == 8)
                {
                    *(long*)field = Convert.ToInt64(value);
                }
                else if (size == 4)
                {
                    *(int*)field = unchecked((int)Convert.ToInt64(value));
                }
                else if (size == 2)
                {
                    *(short*)field = unchecked((short)Convert.ToInt64(value));
                }
                else if (t == typeof(bool))
                {
                    *field = (bool)value ? (byte)1 : (byte)0;
                }
                else
                {
                    *field = unchecked((byte)Convert.ToInt64(value));
                }
                offset += size;
            }
        }

        /// <summary>
        /// Writes the records one after another into a block of their own; the caller frees it with
        /// Marshal.FreeHGlobal.
        /// </summary>
        internal static unsafe IntPtr Alloc(Type type, params object[] records)
        {
            int size = Size(type);
            IntPtr block = Marshal.AllocHGlobal(Math.Max(1, size * records.Length));
            for (int i = 0; i < records.Length; i++)
            {
                Write(records[i], (byte*)block + i * size);
            }
            return block;
        }
    }

    /// <summary>
    /// Calls into a native C++ object through its virtual table.
    /// </summary>
    internal static unsafe class NativeObject
    {
        /// <summary>
        /// The function in the given virtual table slot of obj.
        /// </summary>
        internal static void* Slot(void* obj, int slot)
        {
            return (*(void***)obj)[slot];
        }
    }
}
