namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Keys of Lang\Strings.txt used by the login and data loading steps; each value is its own name.
    /// </summary>
    public static partial class ResourceKey
    {
        public const string even_trade = "even_trade";
        public const string load_acct_relation = "load_acct_relation";
        public const string load_cmd = "load_cmd";
        public const string load_combi_code = "load_combi_code";
        public const string load_confirm = "load_confirm";
        public const string load_exchange_status = "load_exchange_status";
        public const string load_exchange_time = "load_exchange_time";
        public const string load_fund_info = "load_fund_info";
        public const string load_holds_detail = "load_holds_detail";
        public const string load_instrument = "load_instrument";
        public const string load_order = "load_order";
        public const string load_risk = "load_risk";
        public const string load_strategy = "load_strategy";
        public const string load_subscribe = "load_subscribe";
        public const string load_trader_strategy = "load_trader_strategy";
        public const string load_tradexxx = "load_tradexxx";
        public const string password_is_lapse = "password_is_lapse";
    }
}
