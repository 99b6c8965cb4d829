namespace QUABERIX.Common.Models
{  
    /// <summary>
    /// 标的物类型
    /// </summary>
    public enum UnderlyingType
    {
        /// <summary>
        /// A股
        /// </summary>
        A,
        /// <summary>
        /// B股
        /// </summary>
        B,
        /// <summary>
        /// 港股
        /// </summary>
        H,
        /// <summary>
        /// 期货/商品合约
        /// </summary>
        F,
        /// <summary>
        /// 期权
        /// </summary>
        OPT,
        /// <summary>
        /// 港股衍生权证认购
        /// </summary>
        DW_C,
        /// <summary>
        /// 港股衍生权证认沽
        /// </summary>
        DW_P,
        /// <summary>
        /// 港股牛熊证认购
        /// </summary>
        CBBC_C,
        /// <summary>
        /// 港股牛熊证认沽
        /// </summary>
        CBBC_P,
        /// <summary>
        /// 行内权证
        /// </summary>
        INLINE_WARRANT,
        /// <summary>
        /// 涨跌无幅 
        /// </summary>
        UK,
        /// <summary>
        /// 美股
        /// </summary>
        US,
        /// <summary>
        /// 美股衍生权证认购
        /// </summary>
        EW_C,
        /// <summary>
        /// 美股衍生权证认沽
        /// </summary>
        EW_P,
        /// <summary>
        /// 上交所可转债
        /// </summary>
        CB_F,
        /// <summary>
        /// 上交所可退债
        /// </summary>
        CB_R,
        /// <summary>
        /// 京交所存量摘牌公司股票
        /// </summary>
        BJSE_DELIST,
        /// <summary>
        /// 退市整理期
        /// </summary>
        BJSE_DELIST_R
    }
}
