using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 字段类型
    /// </summary>
    public enum T2PackerFieldType : sbyte
    {
        TYPE_INT = (sbyte)'I',
        TYPE_CHAR = (sbyte)'C',
        TYPE_STRING = (sbyte)'S',
        TYPE_DOUBLE = (sbyte)'F',
        TYPE_FLOAT = (sbyte)'D',
        TYPE_LONG = (sbyte)'L',
        TYPE_PCHAR = (sbyte)'P',
        TYPE_RAW = (sbyte)'R',
    }

    /// <summary>
    /// t2 打包器
    /// </summary>
    public interface IT2Packer : IDisposable
    {
        Byte[] PackerBuffer { get; }
        void BeginPack();
        void EndPack();
        void AddField(string fieldName, T2PackerFieldType fieldType = T2PackerFieldType.TYPE_STRING, int fieldWidth = 16000000, int fieldScale = 4);
        void AddFieldRaw(string fieldName, int fieldWidth = 16000000);
        void AddValue(string value);
        void AddValue(int value);
        void AddValue(double value);
        void AddValue(sbyte value);
        void AddValue(char value);
        void AddValue(Byte[] value);
    }
}
