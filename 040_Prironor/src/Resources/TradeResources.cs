using Prironor.Common.Utilities;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Display texts of the trade services, from Lang\Strings.txt (a key missing there is shown as written).
    /// </summary>
    public static class ResourcesModuleTradeBusiness
    {
        public static string T_HQApi_LogHQRspMsg_17 => "T_HQApi_LogHQRspMsg_17".LoadString();
        public static string T_InitWithdrawTimerConfig => "T_InitWithdrawTimerConfig".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWitdrawByOrder_StockCode => "T_WithdrawOrderTimerService_EntrustWitdrawByOrder_StockCode".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawSucceed => "T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawSucceed".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawTimerEntrustNoSuccess => "T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawTimerEntrustNoSuccess".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWithdraw_Errorwithdrawingcancellationorder => "T_WithdrawOrderTimerService_EntrustWithdraw_Errorwithdrawingcancellationorder".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWithdraw_ExeCancellationForTheFollowingEntrusts => "T_WithdrawOrderTimerService_EntrustWithdraw_ExeCancellationForTheFollowingEntrusts".LoadString();
        public static string T_WithdrawOrderTimerService_EntrustWithdraw_PendingOrders => "T_WithdrawOrderTimerService_EntrustWithdraw_PendingOrders".LoadString();
        public static string T_WithdrawOrderTimerService_InitTimerTask_Cancelinit => "T_WithdrawOrderTimerService_InitTimerTask_Cancelinit".LoadString();
        public static string T_WithdrawOrderTimerService_InitTimerTask_Error => "T_WithdrawOrderTimerService_InitTimerTask_Error".LoadString();
        public static string T_WithdrawOrderTimerService_RspWithdrawRecv_Orderwithdrawalfailed => "T_WithdrawOrderTimerService_RspWithdrawRecv_Orderwithdrawalfailed".LoadString();
        public static string T_WithdrawOrderTimerService_TimerCallback_ExecisWithdraw => "T_WithdrawOrderTimerService_TimerCallback_ExecisWithdraw".LoadString();
        public static string T_WithdrawOrderTimerService_TimerCallback_SettingWithdrawTimer => "T_WithdrawOrderTimerService_TimerCallback_SettingWithdrawTimer".LoadString();
        public static string T_WithdrawOrderTimerService_TimerCallback_WithdrawerrorCannotFindRespondingWithdrawConfigurationItem => "T_WithdrawOrderTimerService_TimerCallback_WithdrawerrorCannotFindRespondingWithdrawConfigurationItem".LoadString();
    }

    /// <summary>
    /// Keys of Lang\Strings.txt; each value is its own name.
    /// </summary>
    public static class StringKeys
    {
        public const string QUOTE_INFO_BUY_MESSAGE = "QUOTE_INFO_BUY_MESSAGE";
        public const string QUOTE_INFO_SELL_MESSAGE = "QUOTE_INFO_SELL_MESSAGE";
    }

    public static class StringResourceKeys
    {
        public const string STR_SysLoginReq = "STR_SysLoginReq";
        public const string STR_sb_TradeThread = "STR_sb_TradeThread";
        public const string STR_sb_NoTradeThread = "STR_sb_NoTradeThread";
    }
}

namespace Prironor.I18N
{
    public static class TradeI18N
    {
        /// <summary>
        /// Key the risk-warning reply finishes its start-up query with.
        /// </summary>
        public const string riskWarnning = "QryRiskWarnningInfo";

        public const string riskWarnningCacheWorkThreadName = "RiskWarnningCacheWork";

        /// <summary>
        /// Keys of Lang\Strings.txt.
        /// </summary>
        public const string isLinkage = "isLinkage";
        public const string rptAnalysisLoadDataReady = "rptAnalysisLoadDataReady";
    }
}

namespace StringTable
{
    /// <summary>
    /// Hidden string lookup: hands back the text of the entry number it is given.
    /// </summary>
    public static class StringLookup
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }

        public static string iyTiU2nRbJ(int id)
        {
            return id.ToString();
        }
    }
}
