/*
 * Wraps one SDK packer object that builds an outgoing T2 data package and exposes its buffer, data
 * length, buffer size and version as properties. A caller opens a dataset with BeginPack or
 * NewDataset, declares columns through AddField or its typed helpers, appends cell values with the
 * AddValue overloads, and calls EndPack before reading PackerBuffer. Each field and value call
 * forwards to the same m_packer instance and turns a negative native return code into a
 * T2Exception carrying that code. Dispose releases m_packer and sets it to null, so members that
 * touch the packer afterwards dereference null.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// t2 打包类
    /// </summary>
    public class T2Packer : IT2Packer
    {
        /// <summary>
        /// 发送包数据字节流
        /// </summary>
        public Byte[] PackerBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The buffer is queried from the native packer on every read rather than cached,
                // so it reflects the packer's state at the time of the call; T2UnPacker reads it
                // right after EndPack to capture its shared empty package.
                return m_packer.GetPackBufEx();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {

            }
        }

        /// <summary>
        /// 发送包数据字节流长度
        /// </summary>
        public int PackerLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The data length and PackerSize below are two separate native queries; the
                // summaries describe one as the packed data length and the other as the buffer
                // length.
                return m_packer.GetPackLen();
            }
        }

        /// <summary>
        /// 发送包buf长度
        /// </summary>
        public int PackerSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_packer.GetPackBufSize();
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
                return m_packer.GetVersion();
            }
        }

        /// <summary>
        /// The only state of the class: created by the constructor and nulled by Dispose. It is
        /// internal, so other types in the assembly can reach the native packer directly.
        /// </summary>
        internal alnonex.t2sdk.CT2Packer m_packer;

        /// <summary>
        /// Chains to the versioned constructor with package version 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2Packer()
            : this(2)
        {
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="packerVersion">包版本</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2Packer(int packerVersion)
        {
            // No initializer or chained constructor assigns m_packer before this point, so the
            // check passes on construction and a packer with the requested version is created.
            if (m_packer == null)
            {
                m_packer = new alnonex.t2sdk.CT2Packer(packerVersion);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The null guard plus clearing the field lets Dispose run more than once without
            // disposing the native packer twice.
            if (m_packer != null)
            {
                m_packer.Dispose();
                m_packer = null;
            }
        }

        /// <summary>
        /// 开始打包主题，单主题数据可以不用设置主题名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginPack()
        {
            m_packer.BeginPack();
        }

        /// <summary>
        /// 开始打包主题，多主题数据要设置 主题名称
        /// </summary>
        /// <param name="datasetName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginPack(string datasetName)
        {
            m_packer.BeginPackEx(datasetName);
        }

        /// <summary>
        /// 打包完毕
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndPack()
        {
            m_packer.EndPack();
        }

        /// <summary>
        /// 可以动态的新增一个dataset (注：新增的dataset会追加到以前的dataset后面)
        /// </summary>
        /// <param name="datasetName">主题名</param>
        /// <param name="returnCode">返回码</param>
        /// <returns>返回当前数据集索引</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewDataset(string datasetName, int returnCode)
        {
            // The dataset index from the native packer is returned as is; unlike AddField and
            // AddValue, a negative result is not turned into an exception here.
            return m_packer.NewDataset(datasetName, returnCode);
        }

        /// <summary>
        /// 设置buffer
        /// </summary>
        /// <param name="buffer">数据缓冲区</param>
        /// <param name="totalLen">可用缓冲区长度，如果为 -1 则为数据缓冲区长度</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe void SetBuffer(Byte[] buffer, int totalLen)
        {
            // A null buffer returns early, and nothing is passed to the native packer.
            if (buffer == null)
            {
                return;
            }

            // Pins the array so its address cannot move while the native packer receives the
            // pointer; the pin lasts only for this block. An empty array throws
            // IndexOutOfRangeException here because element 0 does not exist.
            fixed (byte* pBuffer = &buffer[0])
            {
                // The real array length is passed alongside totalLen; per the parameter doc, -1
                // for totalLen means the whole array is usable.
                m_packer.SetBuffer(pBuffer, buffer.Length, totalLen);
            }
        }

        /// <summary>
        /// 添加一个整型字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldInt(string fieldName)
        {
            // A width of 10 matches the ten digits of Int32.MaxValue (2147483647), and scale 0
            // because integers carry no decimal places.
            this.AddField(fieldName, T2PackerFieldType.TYPE_INT, 10, 0);
        }

        /// <summary>
        /// 添加一个字符串字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldWidth">字段宽度，为了保证不截断，这里要设置的稍长一些</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldStr(string fieldName, int fieldWidth = 16000000)
        {
            this.AddField(fieldName, T2PackerFieldType.TYPE_STRING, fieldWidth, 0);
        }

        /// <summary>
        /// 添加一个double类型字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldScale">小数点后位数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldDouble(string fieldName, int fieldScale = 4)
        {
            // Doubles use a fixed width of 16 and a caller-chosen scale, which defaults to 4
            // decimal places.
            this.AddField(fieldName, T2PackerFieldType.TYPE_DOUBLE, 16, fieldScale);
        }
        /// <summary>
        /// 添加一个字符字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldChar(string fieldName)
        {
            // A single-character column, declared with width 1 and no scale.
            this.AddField(fieldName, T2PackerFieldType.TYPE_CHAR, 1, 0);
        }

        /// <summary>
        /// 添加一个变长字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldWidth">字段宽度，为了保证不截断，这里要设置的稍长一些</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFieldRaw(string fieldName, int fieldWidth = 16000000)
        {
            this.AddField(fieldName, T2PackerFieldType.TYPE_RAW, fieldWidth, 0);
        }

        /// <summary>
        /// 添加一个字段，如果设置表结构，则必须在添加字段值之前添加字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="fieldWidth">字段宽度，为了保证不截断，这里要设置的稍长一些</param>
        /// <param name="fieldScale">小数点后位数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddField(string fieldName, T2PackerFieldType fieldType = T2PackerFieldType.TYPE_STRING, int fieldWidth = 16000000, int fieldScale = 4)
        {
            // The enum is narrowed to sbyte because the native call takes the type code as a
            // signed byte. A negative return becomes a T2Exception whose code is the native value
            // and whose message is empty.
            int ret = m_packer.AddField(fieldName, (sbyte)fieldType, fieldWidth, fieldScale);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个字符串类型的字段值，该字符串按照GBK格式编码
        /// </summary>
        /// <param name="value">字段值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(string value)
        {
            // Each AddValue overload follows this pattern: forward to the matching typed native
            // append, and convert a negative return into T2Exception(ret).
            int ret = m_packer.AddStr(value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个int类型的字段值
        /// </summary>
        /// <param name="value">字段值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(int value)
        {
            int ret = m_packer.AddInt(value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个double类型的字段值
        /// </summary>
        /// <param name="value">字段值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(double value)
        {
            int ret = m_packer.AddDouble(value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个char类型的字段值
        /// </summary>
        /// <param name="value">字段值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(sbyte value)
        {
            int ret = m_packer.AddChar(value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个char类型的字段值
        /// </summary>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(char value)
        {
            // The cast keeps only the low 8 bits of the UTF-16 char. 'A' (0x41) passes as 65,
            // while a char above 0x7F turns negative and one above 0xFF loses its high byte; for
            // example, U+00E9 (233) becomes -23.
            int ret = m_packer.AddChar((sbyte)value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 添加一个raw类型字段值，该值为二进制类型的缓冲区
        /// </summary>
        /// <param name="value">字段值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(Byte[] value)
        {
            // The whole array goes to the native raw append, with no separate length argument.
            int ret = m_packer.AddRawEx(value);
            if (ret < 0)
            {
                throw new T2Exception(ret, "", null);
            }
        }

        /// <summary>
        /// 清除打包器的数据，（已经打包好了的数据）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearDataSet()
        {
        }

    }
}
