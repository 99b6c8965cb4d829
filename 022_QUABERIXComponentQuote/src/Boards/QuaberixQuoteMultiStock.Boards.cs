namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteMultiStock
    {
        /// <summary>F5: 切换K线周期 (topic and description of the hot key).</summary>
        private const string BASEKEY_MULTISTOCK_NORMSTKTYPE = nameof(BASEKEY_MULTISTOCK_NORMSTKTYPE);
        private const string QUOTEKEY_MULTISTOCK_NORMSTKTYPE_DESC = nameof(QUOTEKEY_MULTISTOCK_NORMSTKTYPE_DESC);

        /// <summary>F8: 多日/单日分时切换 (topic and description of the hot key).</summary>
        private const string BASEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY = nameof(BASEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY);
        private const string QUOTEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY_DESC = nameof(QUOTEKEY_MULTISTOCK_MULTIDAY_SINGLEDAY_DESC);
    }
}
