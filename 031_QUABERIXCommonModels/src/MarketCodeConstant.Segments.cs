namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 细分市场标识
    /// </summary>
    public partial class MarketCodeConstant
    {
        #region 货币市场
        /// <summary>
        /// 货币市场报价类型
        /// </summary>
        public const string MMCFESSDRATE = "MMCFES.SDRATE";
        /// <summary>
        /// 货币市场报价类型
        /// </summary>
        public const string MMCFESSHIBOR = "MMCFES.SHIBOR";
        /// <summary>
        /// 货币市场报价类型
        /// </summary>
        public const string MMCFESSLR = "MMCFES.SLR";
        /// <summary>
        /// 货币市场报价类型
        /// </summary>
        public const string MMCFESSDR = "MMCFES.SDR";
        /// <summary>
        /// 货币市场成交类型
        /// </summary>
        public const string MMCFESSDOR = "MMCFES.SDOR";
        /// <summary>
        /// 货币市场成交类型
        /// </summary>
        public const string MMCFESSDREPO = "MMCFES.SDREPO";
        /// <summary>
        /// 货币市场成交类型
        /// </summary>
        public const string MMCFESSLOR = "MMCFES.SLOR";
        /// <summary>
        /// 货币市场成交类型
        /// </summary>
        public const string MMCFESSLENDOR = "MMCFES.SLENDOR";
        /// <summary>
        /// 货币市场成交类型
        /// </summary>
        public const string MMCFESSDRepo = "MMCFES.SDRepo";
        #endregion

        #region 银行间债券
        /// <summary>
        /// bond类型样类
        /// </summary>
        public const string BONDCFESINDEXYTM = "BONDCFES.BCBI.YTM";
        /// <summary>
        /// bond类型样类
        /// </summary>
        public const string BONDCFESINDEXDURATION = "BONDCFES.BCBI.DURATION";
        /// <summary>
        /// 单一债券远期
        /// </summary>
        public const string BondOutrightForward = "BONDCFES.BOF";
        /// <summary>
        /// 单一债券远期
        /// </summary>
        public const string BondForward = "BONDCFES.BF";
        /// <summary>
        /// 单一债券远期（特殊）
        /// </summary>
        public const string BondForwardForSpecial = "BONDCFES.BFS";
        #endregion

        /// <summary>
        /// 指数交易所市场
        /// </summary>
        public const string CNESEI = "CNESEI";
        /// <summary>
        /// 普通债券
        /// </summary>
        public const string XBEE = "XBEE";
        /// <summary>
        /// 普通债券
        /// </summary>
        public const string XSHP = "XSHP";
        /// <summary>
        /// 上交所银证转债
        /// </summary>
        public const string XSHGWO = "XSHGWO";
        /// <summary>
        /// 深交所银证转债
        /// </summary>
        public const string XSHEWO = "XSHEWO";
        /// <summary>
        /// 北交所
        /// </summary>
        public const string XBSE = "XBSE";
        /// <summary>
        /// 其他
        /// </summary>
        public const string XUCO = "XUCO";
        /// <summary>
        /// 其他
        /// </summary>
        public const string XUBB = "XUBB";
        /// <summary>
        /// 保证金市场
        /// </summary>
        public const string XUBZ = "XUBZ";
        /// <summary>
        /// 全国股转系统
        /// </summary>
        public const string NEEQ = "NEEQ";
        /// <summary>
        /// 科创板
        /// </summary>
        public const string XKS = "XKS";
    }
}
