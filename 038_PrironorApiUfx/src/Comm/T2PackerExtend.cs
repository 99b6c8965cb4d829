namespace Prironor.Api.Ufx
{
    using Prironor.Api.Ufx.Comm;

    /// <summary>
    /// 按字段编号打包
    /// </summary>
    public static class T2PackerExtend
    {
        /// <summary>
        /// 添加一个字段，字段名取字段编号对应的名称
        /// </summary>
        public static void AddField(this IT2Packer packer, int fieldId, T2PackerFieldType fieldType = T2PackerFieldType.TYPE_STRING, int fieldWidth = 16000000, int fieldScale = 4)
        {
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(fieldId), fieldType, fieldWidth, fieldScale);
        }
    }
}
