/*
 * Wraps a native tag item whose values are addressed by index, forwarding typed getters and
 * setters for integers, doubles, strings, raw bytes and IPv4, IPv6 and MAC text. Count, Shift and
 * IsDouble read properties of the item, and First and Next step through it natively. The obsolete
 * GetCount and GetShift return the same native values as the Count and Shift properties.
 */
using System;
using System.Text;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class HsCommTagItem : IHsCommTagItem
    {
        private CH5IHsCommTagItem _mgrHsCommTagItem;

        internal HsCommTagItem(CH5IHsCommTagItem mgrHsCommTagItem)
        {
            _mgrHsCommTagItem = mgrHsCommTagItem;
        }

        public void Dispose()
        {
            _mgrHsCommTagItem.Dispose();
        }


        public Int32 Count
        { get { return _mgrHsCommTagItem.GetCount(); } }

        public Int32 Shift
        { get { return _mgrHsCommTagItem.GetShift(); } }

        public Boolean IsDouble
        { get { return _mgrHsCommTagItem.IsDouble(); } }

        /// <summary>
        /// Integer getters return unsigned types, so a caller expecting signed values must
        /// reinterpret them; for example, the 16-bit pattern 0xFFFF reads back as 65535, not -1.
        /// </summary>
        public Byte GetInt8(Int32 index)
        {
            return _mgrHsCommTagItem.GetInt8(index);
        }

        public UInt16 GetInt16(Int32 index)
        {
            return _mgrHsCommTagItem.GetInt16(index);

        }

        public UInt32 GetInt32(Int32 index)
        {
            return _mgrHsCommTagItem.GetInt32(index);
        }

        public UInt64 GetInt64(Int32 index)
        {
            return _mgrHsCommTagItem.GetInt64(index);
        }

        public double GetDouble(Int32 index)
        {
            return _mgrHsCommTagItem.GetDouble(index);
        }

        public String GetString(Int32 index)
        {
            return (String)_mgrHsCommTagItem.GetString(index);
        }

        public Int32 GetRawDataLen(Int32 index)
        {
            return _mgrHsCommTagItem.GetRawDataLen(index);
        }

        public byte[] GetRawData(Int32 index)
        {
            return _mgrHsCommTagItem.GetRawData(index);
        }

        /// <summary>
        /// Every setter takes the value first and the element index second.
        /// </summary>
        public void SetInt8(Byte value, Int32 index)
        {
            _mgrHsCommTagItem.SetInt8(value, index);
        }

        public void SetInt16(UInt16 value, Int32 index)
        {
            _mgrHsCommTagItem.SetInt16(value, index);
        }

        public void SetInt32(UInt32 value, Int32 index)
        {
            _mgrHsCommTagItem.SetInt32(value, index);
        }

        public void SetInt64(UInt64 value, Int32 index)
        {
            _mgrHsCommTagItem.SetInt64(value, index);
        }

        public void SetDouble(double value, Int32 index)
        {
            _mgrHsCommTagItem.SetDouble(value, index);
        }

        public void SetString(String value, Int32 index)
        {
            _mgrHsCommTagItem.SetString(value, index);
        }

        public void SetRawData(byte[] value, Int32 index)
        {
            // The length is taken from the array itself, so the whole array is written; a null
            // array throws NullReferenceException before reaching native code.
            _mgrHsCommTagItem.SetRawData(value, value.Length, index);
        }

        /// <summary>
        /// The native call returns an integer, and any nonzero value counts as true, here and in
        /// Next.
        /// </summary>
        public Boolean First()
        {
            return _mgrHsCommTagItem.First() != 0;
        }

        public Boolean Next()
        {
            return _mgrHsCommTagItem.Next() != 0;
        }

        public void SetIPV4(string value)
        {
            _mgrHsCommTagItem.SetIPV4(value);
        }

        /// <summary>
        /// Passes the value to the native SetIPV6.
        /// </summary>
        public void SetIPV6(string value)
        {
            _mgrHsCommTagItem.SetIPV6(value);
        }

        /// <summary>
        /// Passes the value to the native SetMac.
        /// </summary>
        public void SetMac(string value)
        {
            _mgrHsCommTagItem.SetMac(value);
        }

        public string GetIPV4()
        {
            return _mgrHsCommTagItem.GetIPV4();
        }

        public string GetIPV6()
        {
            return _mgrHsCommTagItem.GetIPV6();
        }

        public string GetMac()
        {
            return _mgrHsCommTagItem.GetMac();
        }

        /// <summary>
        /// Returns the same native value as Count; the Obsolete attribute steers callers to that
        /// property.
        /// </summary>
        [Obsolete("建议使用Count属性获得数组内成员个数")]
        public int GetCount()
        {
            return _mgrHsCommTagItem.GetCount();
        }

        /// <summary>
        /// Same value as the Shift property, which the Obsolete attribute points to.
        /// </summary>
        [Obsolete("建议使用Shift属性获取在模板里定义的小数位数")]
        public int GetShift()
        {
            return _mgrHsCommTagItem.GetShift();
        }

        /// <summary>
        /// The native call already returns bool here, unlike First and Next, so no integer
        /// conversion is needed.
        /// </summary>
        public bool IsExist(int index)
        {
            return _mgrHsCommTagItem.IsExist(index);
        }



        public int GetValueType(int index)
        {
            return _mgrHsCommTagItem.GetValueType(index);
        }
    }
}
