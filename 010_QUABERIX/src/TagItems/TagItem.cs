/*
 * Wraps one native tagged field and forwards each typed read and write, by element index, straight
 * to it. Count, Shift and IsDouble expose item metadata. First and Next turn native int results
 * into bools, and the address helpers pass IPv4, IPv6 and MAC text through unchanged. No index or
 * type is validated here, so out-of-range or mismatched access behaves as the native item decides.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace TagItems
{
    internal class TagItem : Alnonex.H5.SDK.IHsCommTagItem, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; Dispose releases it.
        /// </summary>
        private h5sdkCSharp.CH5IHsCommTagItem nativeItem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TagItem(h5sdkCSharp.CH5IHsCommTagItem item)
        {

            nativeItem = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            nativeItem.Dispose();
        }

        /// <summary>
        /// Count and Shift read exactly what the GetCount and GetShift methods below read.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nativeItem.GetCount();
            }
        }

        public int Shift
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nativeItem.GetShift();
            }
        }

        public bool IsDouble
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nativeItem.IsDouble();
            }
        }

        /// <summary>
        /// Integer getters and setters use unsigned C# types end to end (byte, ushort, uint,
        /// ulong), with no conversion here. Storing -1 as a 32-bit value therefore means passing
        /// unchecked((uint)-1), which is 4294967295.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte GetInt8(int index)
        {
            return nativeItem.GetInt8(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ushort GetInt16(int index)
        {
            return nativeItem.GetInt16(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetInt32(int index)
        {
            return nativeItem.GetInt32(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ulong GetInt64(int index)
        {
            return nativeItem.GetInt64(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDouble(int index)
        {
            return nativeItem.GetDouble(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetString(int index)
        {
            return nativeItem.GetString(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRawDataLen(int index)
        {
            // Length of the raw bytes at this index, available before calling GetRawData.
            return nativeItem.GetRawDataLen(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetRawData(int index)
        {
            return nativeItem.GetRawData(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInt8(byte value, int index)
        {
            nativeItem.SetInt8(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInt16(ushort value, int index)
        {
            nativeItem.SetInt16(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInt32(uint value, int index)
        {
            nativeItem.SetInt32(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInt64(ulong value, int index)
        {
            nativeItem.SetInt64(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDouble(double value, int index)
        {
            nativeItem.SetDouble(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetString(string value, int index)
        {
            nativeItem.SetString(value, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRawData(byte[] value, int index)
        {
            // The whole array is written with its Length as the byte count, so a null array throws
            // NullReferenceException before reaching the native item.
            nativeItem.SetRawData(value, value.Length, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool First()
        {
            // First and Next report success as a native int; any non-zero value becomes true.
            return nativeItem.First() != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Next()
        {
            return nativeItem.Next() != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIPV4(string address)
        {
            // The address setters and getters hand text through as is; any parsing or formatting
            // happens natively.
            nativeItem.SetIPV4(address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIPV6(string address)
        {
            nativeItem.SetIPV6(address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMac(string address)
        {
            nativeItem.SetMac(address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetIPV4()
        {
            return nativeItem.GetIPV4();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetIPV6()
        {
            return nativeItem.GetIPV6();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMac()
        {
            return nativeItem.GetMac();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("建议使用Count属性获得数组内成员个数")]
        public int GetCount()
        {
            return nativeItem.GetCount();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("建议使用Shift属性获取在模板里定义的小数位数")]
        public int GetShift()
        {
            return nativeItem.GetShift();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExist(int index)
        {
            // Takes an element index within this item, not a field tag as Record.IsExist does.
            return nativeItem.IsExist(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetValueType(int index)
        {
            // Returns the native value-type code for that element without mapping it to a C# type.
            return nativeItem.GetValueType(index);
        }
    }
}
