namespace Prironor.Plugin.Trade
{
    public static partial class MtConsts
    {
        /// <summary>
        /// Layouts (UserLoginMgr.SystemVersion) that keep the standard balance panel for NEEQ block trading.
        /// </summary>
        public const string Layout_TraderHD_V3 = "TraderHD_V3";
        public const string Layout_TraderLHGT2 = "TraderLHGT2";
    }
}
