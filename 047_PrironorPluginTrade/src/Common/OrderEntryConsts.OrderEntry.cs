namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 期权最新状态 (RspQryHQSnapshot.OptionUpdatedStatus)
    /// </summary>
    public static class OptionUpdatedStatusType
    {
        /// <summary>
        /// 正常 (no change to report)
        /// </summary>
        public const char MARKING = 'M';
    }

    /// <summary>
    /// 期权交易状态标志 (parts of RspQryHQSnapshot.TradeStatus)
    /// </summary>
    public static class OptionTradeRefreeFlag
    {
        public const string Settlement = "6";
        public const string Free = "8";
    }

    /// <summary>
    /// 下单面板的格式
    /// </summary>
    public static class ConstKey
    {
        public const string DATE_FORMAT = "yyyyMMdd";

        /// <summary>
        /// 提示, 说明, 百分数
        /// </summary>
        public const string FORMAT_NOTICEINFO = "{0}：{1}{2}%\n";

        /// <summary>
        /// 标题, then six name/value pairs, then the shift mark.
        /// </summary>
        public const string FORMAT_ENTRUST_INFO = "{0} {1}:{2},{3}:{4},{5}:{6},{7}:{8},{9}:{10},{11}:{12} {13}";
    }

    /// <summary>
    /// 系统版本 (UserLoginMgr.SystemVersion)
    /// </summary>
    public static class VersionKey
    {
        public const string YSV = "YSV";
    }

    /// <summary>
    /// 本地指令
    /// </summary>
    public static class CmdConst
    {
        /// <summary>
        /// The local command version (ServerXmlConfig.LocalCmd.Version) under which algorithmic orders are offered.
        /// </summary>
        public const string LocalCmdSupportVersion = "ALGO";
    }

    /// <summary>
    /// 确认框的排版
    /// </summary>
    public static class CoreConstDefine
    {
        public const string ConfirmMessageBoxLine = "\n";
        public const string ConfirmMessageBoxSeparator = "  ";
    }
}
