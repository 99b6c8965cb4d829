using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 工具界面文字: text of the language keys of the watchlist windows; an unknown key is its own text.
    /// </summary>
    internal static class ToolLanguage
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "LID_ClockWindow_NoInstrumentInformation", "无合约信息" },
            { "LID_Quote_IndividualGroupMgt_Export", "导出自选股" },
            { "LID_Information", "提示" },
        };

        public static string GetString(string key)
        {
            string text;
            return key != null && Texts.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// 行情界面文字: text of the language keys of the watchlist windows; an unknown key is its own text.
    /// </summary>
    internal static class QuoteAdapterLanguage
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "a125", "提示" },
            // 导出文件类型, the first entry gives xls and the second xlsx
            { "a530", "Excel 2003文件|*.xls|Excel 2007文件|*.xlsx" },
            { "RemoveIndiviualGroupConfirm", "确定删除选中的分组吗？" },
            { "RemoveIndiviualStockConfirm_ClearGroup", "确定清空选中分组中的品种吗？" },
            { "ExportStockMessage_Success", "导出成功！" },
            { "ExportExcel", "导出失败：{0}" },
            { "ImportStockMessage_Success", "导入成功{0}条，失败{1}条。" },
        };

        public static string GetString(string key)
        {
            string text;
            return key != null && Texts.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// 自选股行为记录的事件名与键值
    /// </summary>
    internal static class QuaberixQuoteBehavior
    {
        public const string QuaberixQuoteBehaviorEvent = "QuaberixQuote";
        public const string QuaberixQuoteActionKey = "Action";
        public const string QuaberixQuoteWatchListParamKey = "WatchList";
        /// <summary>分组名的分隔符</summary>
        public const string RadarWatchListDelimiter = ",";
        public const string RemoveWatchListSecurityValue = "RemoveWatchList";
        public const string RemoveWatchListProdValue = "RemoveWatchListProd";
        public const string ClearWatchListValue = "ClearWatchList";
        public const string MoveTopWatchListProdValue = "MoveTopWatchListProd";
        public const string MoveBottomWatchListProdValue = "MoveBottomWatchListProd";
        public const string ExportWatchListValue = "ExportWatchList";
    }

    /// <summary>
    /// 新三板等行情市场代码
    /// </summary>
    public static class HsMarketCode
    {
        /// <summary>新三板 (全国股转系统)</summary>
        public const string MarketANewThird = QUABERIX.Common.Models.MarketCodeConstant.NEEQ;
    }
}
