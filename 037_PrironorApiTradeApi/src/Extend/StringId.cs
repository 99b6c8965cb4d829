namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Texts used to read option contract names (call/put markers, month, adjusted-contract flag)
    /// and the resource key of the adjustment warning.
    /// </summary>
    public static class StringId
    {
        public const string c_glang_stock_call_op = "购";
        public const string c_glang_stock_put_op = "沽";
        public const string c_glang_stock_month = "月";
        public const string c_glang_stock_a_op = "A";
        public const string c_glang_stock_postfix_a = "A";
        public const string c_glang_stock_buy = "认购";
        public const string c_glang_stock_sale = "认沽";
        public const string c_glang_stock_instrument_updated_status_warn = "c_glang_stock_instrument_updated_status_warn";
    }
}
