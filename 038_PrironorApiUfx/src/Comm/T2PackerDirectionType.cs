namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 字段方向
    /// </summary>
    public static class T2PackerDirectionType
    {
        /// <summary>输入字段</summary>
        public const int DRT_INPUT = 0;
    }
}
