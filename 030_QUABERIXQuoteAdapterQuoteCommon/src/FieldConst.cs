namespace QUABERIX.QuoteAdapter.QuoteCommon
{
    /// <summary>
    /// 行情缓存键的拼接符
    /// </summary>
    public static class FieldConst
    {
        /// <summary>
        /// 单一合约键：代码与市场之间的分隔符，与行情适配器调用 UpdateTypeCode 时拼接的键一致（如 "600000.XSHG"）
        /// </summary>
        public const string LogoUnderLine = ".";
    }
}
