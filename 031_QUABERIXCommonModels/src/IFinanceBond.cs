using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Most figures are text, including coupon, balance and ratio, so they must be parsed before
    /// arithmetic; only the two dates and Remaining are typed. The member names must stay exactly
    /// as spelled.
    /// </summary>
    public interface IFinanceBond
    {
        /// <summary>
        /// 期限
        /// </summary>
        string Term { get; set; }

        /// <summary>
        /// 票面利率:
        /// </summary>
        string CurrentCoupon { get; set; }

        /// <summary>
        /// 余额:
        /// </summary>
        string BondBalance { get; set; }

        /// <summary>
        /// 转换价值:
        /// </summary>
        string ConverttoStockPrice { get; set; }

        /// <summary>
        /// 利率类型:
        /// </summary>
        string InterestRateType { get; set; }

        /// <summary>
        /// 交易市场:
        /// </summary>
        string Market { get; set; }

        /// <summary>
        /// 应计利息:
        /// </summary>
        string AccruediInterest { get; set; }

        /// <summary>
        /// 特殊条款:
        /// </summary>
        string SpecialTerms { get; set; }

        /// <summary>
        /// 约定购回代码:
        /// </summary>
        string ConvertSecuCode{ get; set; }

        /// <summary>
        /// 转股开始日
        /// </summary>
        DateTime? StockExchStartDate{ get; set; }

        /// <summary>
        /// 待偿期:  
        /// </summary>
        DateTime? DelistingDay { get; set; }

        /// <summary>
        /// 剩余规模
        /// </summary>
        decimal? Remaining { get; set; }

        /// <summary>
        /// 无担保
        /// </summary>
        string IsGuarantee { get; set; }
        
        /// <summary>
        /// 转股比例
        /// </summary>
        string ConvertRatio { get; set; }
        
        /// <summary>
        /// 净负债规模
        /// </summary>
        string NetDebtValue { get; set; }

        /// <summary>
        /// 主体评级
        /// </summary>
        string Subjectrating { get; set; }
        
        /// <summary>
        /// 评级
        /// </summary>
        string BondRating { get; set; }
    }
}
