namespace StringLookup
{
    /// <summary>
    /// 隐藏字符串表：按编号取字符串，返回编号本身的文本
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString();
        }

        public static string KHaOy7hMPs(int id)
        {
            return id.ToString();
        }
    }
}
