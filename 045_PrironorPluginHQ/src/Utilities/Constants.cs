namespace Prironor.Plugin.HQ.Utilities
{
    /// <summary>
    /// 自选设置窗口用到的常量与提示
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// 合并各交易所的"全部"项的交易所代码
        /// </summary>
        public const string HsllName = "ALL";

        /// <summary>
        /// "全部"的资源键
        /// </summary>
        public const string CommonLanAll = "CommonLanAll";

        public const string PluginName = "自选设置: ";

        public const string PleaseChooseItemNotice = "请选择要添加的合约";

        public const string UnselectPromptNoChooseItemNotice = "请选择要移除的合约";

        public const string MoveUpPromptNoChooseItemNotice = "请选择要上移的合约";

        public const string MoveUpPromtMoreChooseItemNotice = "只能选择一个合约上移";

        public const string FirstItemMoveUpNotice = "已经是第一个，不能上移";

        public const string MoveDownNoChooseItemNotice = "请选择要下移的合约";

        public const string MoveDownPromptMoreChooseItemNotice = "只能选择一个合约下移";

        public const string LastItemMoveDownNotice = "已经是最后一个，不能下移";
    }
}
