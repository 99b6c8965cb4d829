namespace QUABERIX.Adapter.Quote.Data
{
    /// <summary>
    /// 适配器常量
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 沪深行情适配器的库文件名(类 QUABERIX.QuoteAdapter.HSQC.HSQCAdapter)
        /// </summary>
        public const string adapterAssembly = "QUABERIX.QuoteAdapter.HSQC.dll";
    }
}
