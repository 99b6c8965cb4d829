namespace Prironor.Common.Public
{
    /// <summary>
    /// 全局常量: market (exchange type) codes and paths shared by the quote and trade services.
    /// </summary>
    public static partial class GlobalConstants
    {
        /// <summary>
        /// 自定义组合行情的市场
        /// </summary>
        public const string USERCOMBTYPE = "USERCOMB";

        /// <summary>
        /// 上海期货 (a market only shown, never queried)
        /// </summary>
        public const string SHFUTEX = "SHFUT";

        /// <summary>
        /// 上交所/深交所股票期权 (trade side codes)
        /// </summary>
        public const string SHSEOPTEX = "SHO";
        public const string SZSEOPTEX = "SZO";

        /// <summary>
        /// 上交所/深交所股票期权 (quote side codes, mapped to SHSEOPTEX/SZSEOPTEX)
        /// </summary>
        public const string SSEEXOPTEX = "XSHO";
        public const string SZSEEXOPTEX = "XSZO";

        /// <summary>
        /// 期货期权市场
        /// </summary>
        public const string SGEEXOPTEX = "SHFO";
        public const string CFFEXOPTEX = "CFFO";
        public const string CZCEOPTEX = "CZCO";
        public const string DCEOPTEX = "DCEO";
        public const string DEMOEXOPTEX = "DEMO";

        /// <summary>
        /// 港股通商品
        /// </summary>
        public const string HKEXGBAUTEX = "HKGB";

        /// <summary>
        /// 港股开放基金
        /// </summary>
        public const string OPENFUND_HK_20CODETYPE = "HKOF";

        /// <summary>
        /// 白银代码标识
        /// </summary>
        public const string SILVERSIGNNAME = "AG";
        public const string OLDSILVERSIGNNAME = "SILVER";

        /// <summary>
        /// 行情分类: 上市期权, 标的证券, 通用
        /// </summary>
        public const string HQTYPECODE_LISTEDOPTION = "OPT";
        public const string HQTYPECODE_UNDERLYINGSTOCK = "STK";
        public const string COMMONCODETYPE = "ALL";

        /// <summary>
        /// Folder of downloaded code files under the working folder, and the sub-folder for user files.
        /// </summary>
        public const string FILEPATH = "\\CodeInfo";
        public const string USERPATH = "\\";

        public const string DOWNLOADCODEINFO_ERROR = "下载合约文件失败:";
    }
}
