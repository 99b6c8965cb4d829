namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// 隐藏字符串：返回参数的文本
    /// </summary>
    internal static class Parser
    {
        internal enum COR
        {
            USER,
            GAUD,
            GVRP
        }

        internal static string NCXU(COR value)
        {
            return value.ToString();
        }
    }
}
