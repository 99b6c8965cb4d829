namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Exchange codes of the option offset (hedging) settings.
    /// </summary>
    public static partial class Const_Define
    {
        /// <summary>
        /// 港交所 / 美国: the exchanges whose offsets may also be entrusted.
        /// </summary>
        public const string EXCHG_HKG = "HK";
        public const string EXCHG_USA = "US";

        /// <summary>
        /// Index markets (Hang Seng, US): their quotes are no contracts to offset.
        /// </summary>
        public const string EXCHG_HSIT = "HSIT";
        public const string EXCHG_UQIT = "UQIT";
    }
}
