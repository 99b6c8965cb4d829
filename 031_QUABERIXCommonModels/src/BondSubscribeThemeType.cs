namespace QUABERIX.Common.Models
{
	
    /// <summary>
    /// Topic ids share a number space with BankSubscribeThemeType: 101 to 108 here and 109 upward
    /// there, so a new id must be checked against both enums. Value 102 is skipped.
    /// </summary>
    public enum BondSubscribeThemeType
    {
        /// <summary>
        /// 成交订单相关的主题 
        /// </summary>
        RESULT_XYJY_ORDER = 101,

        /// <summary>
        /// 成分券-偿还期限结构
        /// </summary>
        RESULT_NqFgksbxx = 103,

        /// <summary>
        /// 存量券-期限结构
        /// </summary>
        RESULT_QqZsxjHq = 104,

        /// <summary>
        /// 分支机构和主体成分券期限结构
        /// </summary>
        RESULT_RemainAmount = 105,

        /// <summary>
        /// 主体成分券收益率行情
        /// </summary>
        RESULT_ZrtzqcjHq = 106,

        /// <summary>
        /// 上证所成交排行
        /// </summary>
        RESULT_SzSpjPHDJHQ = 107,

        /// <summary>
        /// 上证所成交笔数排行
        /// </summary>
        RESULT_SzCjlPHDJHQ = 108,
   
        /// <summary>
        /// Value 153 falls past the bank topic range and must stay clear of ids used there.
        /// </summary>
        RESULT_GS_QDBJHQ = 153
    }
}
