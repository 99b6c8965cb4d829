namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情组件的界面文字：与 QuoteKeys 一样，每个键的文字就是键本身
    /// </summary>
    internal static class ConfigManager
    {
        public static string QuoteString(string key)
        {
            return key;
        }
    }
}
