/*
 * Wraps one SDK unpacker that reads a received T2 package as one or more datasets of rows with
 * typed columns. The byte-array constructor substitutes a shared empty package for null or short
 * input, and it logs the buffer bytes if the native constructor throws. The pointer constructor
 * creates the unpacker only for a non-null pointer and a nonzero length. Readers pick a dataset
 * with SetCurrentDataset or SetCurrentDatasetByIndex, move the row cursor with First, Next, Go or
 * Last, and fetch columns in three styles: checked by index (throws code 10200), defaulted by
 * index or name, or looked up by name.
 */
using Prironor.Api.Ufx;
using Prironor.Log;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// t2 解包类
    /// </summary>
    public class T2UnPacker : IT2UnPacker
    {
        /// <summary>
        /// 列数，只读，取决于当前接收到的数据集的列数
        /// </summary>
        public int ColumnCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This property is null-safe. With no unpacker it reports 0 columns, which makes
                // AssertColumnIndex reject every index and makes the defaulted by-index getters
                // return their default.
                return m_unpacker?.GetColCount() ?? 0;
            }
        }

        /// <summary>
        /// 字段值是否为空（服务端返回dataset 没有数据时）
        /// </summary>
        public bool WasNull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With no unpacker, WasNull, IsEOF and IsEmpty all report true, so a loop that
                // stops on IsEOF ends at once.
                if (m_unpacker == null)
                {
                    return true;
                }
                return m_unpacker.WasNull() == 0;
            }
        }
        /// <summary>
        /// 是否已读完结果集EOF。
        /// </summary>
        public bool IsEOF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_unpacker == null)
                {
                    return true;
                }
                return m_unpacker.IsEOF() == 1;
            }
        }

        /// <summary>
        /// 结果集是否为空（服务端返回dataset 有数据时，当前表结构也不为空）
        /// </summary>
        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_unpacker == null)
                {
                    return true;
                }
                return m_unpacker.IsEmpty() == 1;
            }
        }

        /// <summary>
        /// 返回当前的DatasetName 主题名
        /// </summary>
        public string DatasetName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the null-guarded properties, this property and DatasetCount, RowCount and
                // ColCount dereference m_unpacker directly and throw NullReferenceException when
                // it is null.
                return m_unpacker.GetDatasetName();
            }
        }

        /// <summary>
        /// 发送包数据字节流
        /// </summary>
        public Byte[] PackerBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read builds a fresh managed array from the native buffer, or returns null
                // when there is no unpacker or no native buffer.
                return GetPackBufBy();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {

            }
        }
        /// <summary>
        /// 发送包数据字节流长度
        /// </summary>
        public uint PackerLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_unpacker?.GetPackLen() ?? 0;
            }
        }

        /// <summary>
        /// 包版本
        /// </summary>
        public int PackerVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_unpacker?.GetVersion() ?? 0;
            }
        }

        /// <summary>
        /// 包含主题数量
        /// </summary>
        public int DatasetCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_unpacker.GetDatasetCount();
            }
        }

        /// <summary>
        /// 当前数据集行数
        /// </summary>
        public uint RowCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_unpacker.GetRowCount();
            }
        }

        /// <summary>
        /// 当前数据集列数
        /// </summary>
        public int ColCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This returns the same native value as ColumnCount; only ColumnCount tolerates a
                // null unpacker.
                return m_unpacker.GetColCount();
            }
        }

        /// <summary>
        /// The single native reader. It is null after Dispose, after the pointer constructor got a
        /// null pointer or zero length, or after the array constructor's native call threw.
        /// </summary>
        internal alnonex.t2sdk.CT2UnPacker m_unpacker;
        /// <summary>
        /// Shared by all instances and built lazily the first time a null or short buffer arrives;
        /// later instances reuse the same array.
        /// </summary>
        private static byte[] s_emptyPack;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="buffer">解包缓冲区</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2UnPacker(byte[] buffer)
        {
            // Buffers under 20 bytes are replaced by the empty package instead of being passed to
            // the native parser. For example, a 12-byte array yields an unpacker over the empty
            // package rather than a parse attempt.
            if (buffer == null || buffer.Length < 20)
            {
                // 使用一个空包
                if (s_emptyPack == null)
                {
                    // The empty package comes from a default version-2 packer. PackerBuffer is
                    // read before Dispose because it queries m_packer, which Dispose sets to null.
                    var packer = new T2Packer();
                    packer.BeginPack();
                    packer.EndPack();
                    s_emptyPack = packer.PackerBuffer;
                    packer.Dispose();
                }

                buffer = s_emptyPack;
            }

            try
            {
                m_unpacker = new alnonex.t2sdk.CT2UnPacker(buffer);
            }
            catch(Exception ex)
            {
                // After a failure the exception is only logged and m_unpacker stays null, so
                // construction still completes and the null-guarded members report their fallback
                // values.
                NLogger.LogSysError(ex.ToString());
                if (buffer == null)
                {
                    NLogger.LogSysError("T2UnPacker 传入解包buffer为null");
                }
                else
                {
                    // Each byte is written as its decimal value followed by a comma, so bytes {1,
                    // 2, 255} log as "1,2,255," with a trailing comma.
                    string bufferstr = string.Empty;
                    for(int i = 0; i < buffer.Length; i++)
                    {
                        bufferstr += $"{buffer[i]},";
                    }
                    NLogger.LogSysError($"解包错误buffer:{bufferstr}");
                }
            }
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="buffer">解包缓冲区</param>
        /// <param name="length">缓冲区长度</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe T2UnPacker(void* buffer, uint length)
        {
            // A null pointer or zero length leaves m_unpacker null, and the native constructor is
            // never called.
            if ((IntPtr)buffer != IntPtr.Zero && length != 0)
            {
                m_unpacker = new alnonex.t2sdk.CT2UnPacker(buffer, length);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Same pattern as T2Packer.Dispose: the native unpacker is released once, and repeated
            // calls do nothing.
            if (m_unpacker != null)
            {
                m_unpacker.Dispose();
                m_unpacker = null;
            }
        }

        /// <summary>
        /// 接包
        /// </summary>
        /// <param name="buffer">解包缓冲区</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Open(Byte[] buffer)
        {
            // With no unpacker, Open does nothing and raises no error.
            if (m_unpacker != null)
            {
                // A native result of 0 means success and moves the cursor to the first row, so
                // reads start there. Any other result throws T2Exception with the fixed code
                // 10202.
                if (m_unpacker.Open(buffer) == 0)
                {
                    m_unpacker.First();
                }
                else
                {
                    string strMsg = "调用CT2Unpacker#Open失败";
                    throw new T2Exception(10202, strMsg, null);
                }
            }
        }

        /// <summary>
        /// 打印解包器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintUnPacker()
        {
            // Writes a header for the current dataset and then one line per column of the current
            // row, choosing the getter by column type. FLOAT and DOUBLE both read through
            // GetDoubleByIndex, INT and LONG through GetIntByIndex, and PCHAR and RAW print a
            // fixed placeholder instead of their data.
            int colCount = this.ColCount;

            Console.WriteLine("-----------------------------------");
            Console.WriteLine(string.Format("table name=%s column count==%d", DatasetName ?? "", colCount));

            for (int i = 0; i < colCount; i++)
            {
                string name = GetColName(i);
                sbyte type = GetColType(i);
                if (type == (sbyte)T2PackerFieldType.TYPE_INT)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%d", name, GetIntByIndex(i)));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_CHAR)
                {
                    char value = GetCharByIndex(i);
                    // A NUL character is replaced with a space before formatting.
                    Console.WriteLine(string.Format("name=%-20s,value=%c", name, (value == '\0') ? ' ' : value));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_DOUBLE)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%.3f", name, GetDoubleByIndex(i)));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_FLOAT)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%.3f", name, GetDoubleByIndex(i)));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_LONG)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%d", name, GetIntByIndex(i)));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_STRING)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%s", name, GetStrByIndex(i)));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_PCHAR)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%scaned", name, "[map]"));
                }
                else if (type == (sbyte)T2PackerFieldType.TYPE_RAW)
                {
                    Console.WriteLine(string.Format("name=%-20s,value=%scaned", name, "[map]"));
                }
            }

            Console.WriteLine("-----------------------------------");
        }

        /// <summary>
        /// 获取数据包的数据
        /// </summary>
        /// <returns>数组</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe byte[] GetPackBufBy()
        {
            if (m_unpacker == null)
            {
                return null;
            }
            void* tempBuf = m_unpacker.GetPackBuf();
            if ((IntPtr)tempBuf == IntPtr.Zero)
            {
                return null;
            }
            // The length comes from the native package length, and exactly that many bytes are
            // copied from the native buffer into the new array.
            int totalLength = (int)m_unpacker.GetPackLen();
            Byte[] buffer = new Byte[totalLength];
            Marshal.Copy(new IntPtr(tempBuf), buffer, 0, totalLength);
            return buffer;
        }

        /// <summary>
        /// 跳转到第一行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void First()
        {
            // The cursor methods forward directly to the native unpacker. Open already calls
            // First, so reading right after Open needs no explicit First.
            m_unpacker.First();
        }

        /// <summary>
        /// 跳转到最后一行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Last()
        {
            m_unpacker.Last();
        }

        /// <summary>
        /// 跳到指定的行
        /// </summary>
        /// <param name="row">行号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Go(int row)
        {
            m_unpacker.Go(row);
        }

        /// <summary>
        /// 跳到下一行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Next()
        {
            m_unpacker.Next();
        }

        /// <summary>
        /// 取得指定列名的索引
        /// </summary>
        /// <param name="columnName">字段名</param>
        /// <returns>索引位置</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindColIndex(string columnName)
        {
            // A negative native index means there is no such column. It throws T2Exception 10200,
            // the same code AssertColumnIndex uses.
            int value = m_unpacker.FindColIndex(columnName);
            if (value >= 0)
            {
                return value;
            }
            string strMsg = string.Format("%s[%s]不存在!", "columnName", columnName);
            throw new T2Exception(10200, strMsg, null);
        }

        /// <summary>
        /// 不合法列索引判断
        /// </summary>
        /// <param name="index">索引位置</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssertColumnIndex(int index)
        {
            // Valid indexes run from 0 to ColumnCount-1; with 5 columns, both -1 and 5 throw code
            // 10200. ColumnCount is 0 without an unpacker, so every index fails in that case.
            if ((index < 0) || (index >= ColumnCount))
            {
                string tipMessage = "列索引错误! ";
                string strMsg = string.Format("%s个数=%d,输入位置=%d", tipMessage, ColumnCount, index);
                throw new T2Exception(10200, strMsg, null);
            }
        }

        /// <summary>
        /// 根据指定的字段名取值，没有取到则返回DefaultValue
        /// </summary>
        /// <param name="columnName">字段名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetInt(string columnName, int defaultValue)
        {
            // The name-plus-default getters skip FindColIndex's exception: a missing column
            // (negative index) returns defaultValue. An existing column's value is returned
            // without any WasNull check.
            int index = m_unpacker.FindColIndex(columnName);
            if (index >= 0)
            {
                return m_unpacker.GetIntByIndex(index);
            }
            return defaultValue;
        }

        /// <summary>
        /// 根据指定的字段名取值，没有取到则返回DefaultValue
        /// </summary>
        /// <param name="columnName">字段名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public char GetChar(string columnName, char defaultValue)
        {
            int index = m_unpacker.FindColIndex(columnName);
            if (index >= 0)
            {
                return (char)m_unpacker.GetCharByIndex(index);
            }
            return defaultValue;
        }

        /// <summary>
        /// 根据指定的字段名取值，没有取到则返回DefaultValue
        /// </summary>
        /// <param name="columnName">字段名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStr(string columnName, string defaultValue)
        {
            int index = m_unpacker.FindColIndex(columnName);
            if (index >= 0)
            {
                return m_unpacker.GetStrByIndex(index);
            }
            return defaultValue;
        }

        /// <summary>
        /// 根据指定的字段名取值，没有取到则返回DefaultValue
        /// </summary>
        /// <param name="columnName">字段名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDouble(string columnName, double defaultValue)
        {
            int index = m_unpacker.FindColIndex(columnName);
            if (index >= 0)
            {
                return m_unpacker.GetDoubleByIndex(index);
            }
            return defaultValue;
        }

        /// <summary>
        /// 根据指定的字段名取值，没有取到则返回DefaultValue
        /// </summary>
        /// <param name="columnName">列名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] GetRaw(string columnName, byte[] defaultValue)
        {
            int index = m_unpacker.FindColIndex(columnName);
            if (index >= 0)
            {
                return m_unpacker.GetRawByIndexEx(index);
            }
            return defaultValue;
        }

        /// <summary>
        /// 设置当前数据集名字
        /// </summary>
        /// <param name="datasetName">主题的名字</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentDataset(string datasetName)
        {
            // The native call signals an unknown name with 0, and the thrown T2Exception carries
            // that 0 as its code.
            int ret = m_unpacker.SetCurrentDataset(datasetName);
            if (ret == 0)
            {
                string tipMessage = "当前数据集名不存在!";
                string strMsg = string.Format(tipMessage + ",[name=%s]", datasetName);
                throw new T2Exception(ret, strMsg, null);
            }
        }

        /// <summary>
        /// 获取列名
        /// </summary>
        /// <param name="columnNo">列索引</param>
        /// <returns>列名</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetColName(int columnNo)
        {
            // The column metadata getters pass the index straight through without
            // AssertColumnIndex, so range handling is left to the native unpacker.
            return m_unpacker.GetColName(columnNo);
        }

        /// <summary>
        /// 获取列类型
        /// </summary>
        /// <param name="columnNo">列索引</param>
        /// <returns>列类型</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sbyte GetColType(int columnNo)
        {
            return m_unpacker.GetColType(columnNo);
        }

        /// <summary>
        /// 获取列小数位长度
        /// </summary>
        /// <param name="columnNo">列索引</param>
        /// <returns>小数位数</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetColScale(int columnNo)
        {
            return m_unpacker.GetColScale(columnNo);
        }

        /// <summary>
        /// 获取列宽度
        /// </summary>
        /// <param name="columnNo">列索引</param>
        /// <returns>列宽度</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetColWidth(int columnNo)
        {
            return m_unpacker.GetColWidth(columnNo);
        }

        /// <summary>
        /// Integer  获得值
        /// </summary>
        /// <param name="columnNo">列序号(从0开始)</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetIntByIndex(int columnNo)
        {
            // Checked getter: an out-of-range index is rejected with T2Exception 10200 before the
            // native read.
            AssertColumnIndex(columnNo);
            return m_unpacker.GetIntByIndex(columnNo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetInt(string columnName)
        {
            // Name-only getter: an unknown name throws from FindColIndex, so the native read only
            // receives an index that was found.
            int index = FindColIndex(columnName);
            return m_unpacker.GetIntByIndex(index);
        }

        /// <summary>
        /// Integer 获得值
        /// </summary>
        /// <param name="columnNo">列序号(从0开始)</param>
        /// <param name="defaultValue">取值为空时的返回值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetIntByIndex(int columnNo, int defaultValue)
        {
            // Defaulted getter: an out-of-range index returns defaultValue instead of throwing,
            // and in-range reads go to the native call without a WasNull check.
            if ((columnNo >= 0) && (columnNo < ColumnCount))
            {
                return m_unpacker.GetIntByIndex(columnNo);
            }
            return defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public char GetCharByIndex(int columnNo)
        {
            AssertColumnIndex(columnNo);
            return (char)m_unpacker.GetCharByIndex(columnNo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public char GetChar(string columnName)
        {
            int index = FindColIndex(columnName);
            return (char)m_unpacker.GetCharByIndex(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public char GetCharByIndex(int columnNo, char defaultValue)
        {
            if ((columnNo >= 0) && (columnNo < ColumnCount))
            {
                return (char)m_unpacker.GetCharByIndex(columnNo);
            }
            return defaultValue;
        }

        /// <summary>
        /// 获得值
        /// </summary>
        /// <param name="columnNo">列序号(从0开始)</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStrByIndex(int columnNo)
        {
            AssertColumnIndex(columnNo);
            return m_unpacker.GetStrByIndex(columnNo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStr(string columnName)
        {
            int index = FindColIndex(columnName);
            return m_unpacker.GetStrByIndex(index);
        }

        /// <summary>
        /// 获得值
        /// </summary>
        /// <param name="columnNo">列序号(从0开始)</param>
        /// <param name="defaultValue">取值为空时的返回值</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStrByIndex(int columnNo, string defaultValue)
        {
            if ((columnNo >= 0) && (columnNo < ColumnCount))
            {
                return m_unpacker.GetStrByIndex(columnNo);
            }
            return defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDoubleByIndex(int columnNo)
        {
            AssertColumnIndex(columnNo);
            return m_unpacker.GetDoubleByIndex(columnNo);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDouble(string columnName)
        {
            int index = FindColIndex(columnName);
            return m_unpacker.GetDoubleByIndex(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDoubleByIndex(int columnNo, double defaultValue)
        {
            if ((columnNo >= 0) && (columnNo < ColumnCount))
            {
                return m_unpacker.GetDoubleByIndex(columnNo);
            }
            return defaultValue;
        }

        /// <summary>
        /// Raw columns come back from the native Ex call as a byte array, the read-side counterpart
        /// of T2Packer.AddValue(byte[]).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] GetRawByIndex(int columnNo)
        {
            AssertColumnIndex(columnNo);
            return m_unpacker.GetRawByIndexEx(columnNo);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] GetRaw(string columnName)
        {
            int index = FindColIndex(columnName);
            return m_unpacker.GetRawByIndexEx(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] GetRawByIndex(int columnNo, Byte[] defaultValue)
        {
            if ((columnNo >= 0) && (columnNo < ColumnCount))
            {
                return m_unpacker.GetRawByIndexEx(columnNo);
            }
            return defaultValue;
        }

        /// <summary>
        /// 设置当前数据集索引
        /// </summary>
        /// <param name="index">当前数据集索引</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentDatasetByIndex(int index)
        {
            // With no unpacker the result falls back to 0, so the call throws the same T2Exception
            // as an unknown index rather than a NullReferenceException; 0 is also the code the
            // exception carries.
            int ret = m_unpacker?.SetCurrentDatasetByIndex(index) ?? 0;
            if (ret == 0)
            {
                string tipMessage = "当前数据集名不存在!";
                string strMsg = string.Format(tipMessage + ",[index=%d]", index);
                throw new T2Exception(ret, strMsg, null);
            }
        }
    }
}
