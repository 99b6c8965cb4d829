namespace Prironor.Plugin.Trade.Engine
{
    /// <summary>
    /// Fixed texts that order confirmations and option checks are built from.
    /// </summary>
    public static class PublicMessageDefine
    {
        /// <summary>Between a caption and its value.</summary>
        public const string COLON = "：";

        /// <summary>Between two items of a confirmation.</summary>
        public const string SEPARATOR_COMMA = "，";

        /// <summary>Entrust property of an ordinary order (买卖).</summary>
        public const string GENERAL_ORDER = "0";

        /// <summary>Trade status text marking a contract under adjustment (合约调整).</summary>
        public const string CONTRACT_CORRECTION_STATUS = "调整";

        /// <summary>Trade status text of a contract trading normally.</summary>
        public const string CONTRACT_CORRECTION_NORMAL = "正常";
    }
}
