namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Each value is a numeric subscription topic id in the 109 to 151 range plus 166; the numbers
    /// are sent as ids, so changing one breaks the mapping to its topic. The BondSubscribeThemeType
    /// values sit alongside them, including 153, so a new number here must not reuse one already
    /// taken there. Several names group by market prefix (IBO, CR, OR, CBT, BFD, SL, FRA, IRS) and
    /// by view (two-way quote, market order, statistics, top and depth of book).
    /// </summary>
    public enum BankSubscribeThemeType
    {
        /// <summary>
        /// RESULT_IBO_双边行情
        /// </summary>
        RESULT_IBO_TwoWayQuote = 109,

        /// <summary>
        /// RESULT_IBO_市场报价
        /// </summary>
        RESULT_IBO_MarketOrder = 110,

        /// <summary>
        /// RESULT_IBO_产品统计
        /// </summary>
        RESULT_IBO_ProductStatics = 111,

        /// <summary>
        /// RESULT_IBO_成交机构统计
        /// </summary>
        RESULT_IBO_SavingInsititution = 112,

        /// <summary>
        /// RESULT_IBO_分期限统计
        /// </summary>
        RESULT_IBO_IntradayStatistics = 113,

        /// <summary>
        /// RESULT_CR_双边行情
        /// </summary>
        RESULT_CR_TwoWayQuote = 114,

        /// <summary>
        /// RESULT_CR_市场报价
        /// </summary>
        RESULT_CR_MarketOrder = 115,

        /// <summary>
        /// RESULT_CR_质押利率统计
        /// </summary>
        RESULT_CR_RepoRateStatistics = 116,

        /// <summary>
        /// RESULT_CR_成交机构统计
        /// </summary>
        RESULT_CR_SavingInsititution = 117,

        /// <summary>
        /// RESULT_CR_分期限统计
        /// </summary>
        RESULT_CR_IntradayStatistics = 118,

        /// <summary>
        /// RESULT_OR_市场报价
        /// </summary>
        RESULT_OR_MarketOrder = 119,

        /// <summary>
        /// RESULT_OR_质押利率统计
        /// </summary>        
        RESULT_OR_RepoRateStatistics = 120,

        /// <summary>
        /// RESULT_CBT_便捷做市
        /// </summary>
        RESULT_CBT_MarketMaking = 121,

        /// <summary>
        /// RESULT_CBT_市场概况，双边报价市场报价识别/monref/{tag}/result/CBT/5
        /// </summary>
        RESULT_CBT_MarketOrder = 122,

        /// <summary>
        /// RESULT_CBT_产品统计
        /// </summary>
        RESULT_CBT_ProductStatics = 123,

        /// <summary>
        /// RESULT_CBT_专区统计(剔除极值)
        /// </summary>
        RESULT_CBT_ExcludingAbnormal = 124,
        
        /// <summary>
        /// RESULT_BFD_市场报价
        /// </summary>
        RESULT_BFD_MarketOrder = 125,

        /// <summary>
        /// RESULT_BFD_产品统计
        /// </summary>
        RESULT_BFD_ProductStatics = 126,

        /// <summary>
        /// RESULT_SL_市场报价
        /// </summary>
        RESULT_SL_MarketOrder = 127,

        /// <summary>
        /// RESULT_SL_债券市场统计
        /// </summary>
        RESULT_SL_BondMarketStatistics = 128,

        /// <summary>
        /// RESULT_SL_产品统计
        /// </summary>
        RESULT_SL_ProductStatics = 129,

        /// <summary>
        /// RESULT_FRA_点击报价
        /// </summary>
        RESULT_FRA_ClickDealQuote = 130,

        /// <summary>
        /// RESULT_FRA_双边行情
        /// </summary>
        RESULT_FRA_TwoWayQuote = 131,

        /// <summary>
        /// RESULT_FRA_市场报价
        /// </summary>
        RESULT_FRA_MarketOrder = 132,

        /// <summary>
        /// RESULT_FRA_市场统计
        /// </summary>
        RESULT_FRA_DealMarketStatistics = 133,

        /// <summary>
        /// RESULT_FRA_双边行情市场统计
        /// </summary>
        RESULT_FRA_TwoWayQtMktStat = 134,

        /// <summary>
        /// 点击报价RESULT_IRS_ClickFixFloat
        /// </summary>
        RESULT_IRS_ClickFixFloat = 135,

        /// <summary>
        /// 双边行情RESULT_IRS_TwoWayQuoteFixFloat
        /// </summary>
        RESULT_IRS_TwoWayQuoteFixFloat = 136,

        /// <summary>
        /// 市场报价RESULT_IRS_MarketOrderFixFloat
        /// </summary>
        RESULT_IRS_MarketOrderFixFloat = 137,

        /// <summary>
        /// 市场统计RESULT_IRS_MktStaFixFloat
        /// </summary>
        RESULT_IRS_MktStaFixFloat = 138,

        /// <summary>
        /// 双边行情市场统计RESULT_IRS_TwoWayQtMktStaFixFloat
        /// </summary>
        RESULT_IRS_TwoWayQtMktStaFixFloat = 139,

        /// <summary>
        /// 点击报价RESULT_IRS_ClickFloatFloat
        /// </summary>
        RESULT_IRS_ClickFloatFloat = 140,

        /// <summary>
        /// 双边行情RESULT_IRS_TwoWayQuoteFloatFloat
        /// </summary>
        RESULT_IRS_TwoWayQuoteFloatFloat = 141,

        /// <summary>
        /// 市场报价RESULT_IRS_MarketOrderFloatFloat
        /// </summary>
        RESULT_IRS_MarketOrderFloatFloat = 142,

        /// <summary>
        /// 市场统计RESULT_IRS_MktStaFloatFloat
        /// </summary>
        RESULT_IRS_MktStaFloatFloat = 143,

        /// <summary>
        /// 双边行情市场统计RESULT_IRS_TwoWayQtMktStaFloatFloat
        /// </summary>
        RESULT_IRS_TwoWayQtMktStaFloatFloat = 144,

        /// <summary>
        /// 每日的各时点的观察盘口position:result:CBT:5
        /// </summary>
        RESULT_CBT_TopofBook = 145, 

        /// <summary>
        /// 每日的各时点的观察盘口position:result:CBT:6
        /// </summary>
        RESULT_CBT_DepthofBook = 146,

        /// <summary>
        /// 每日的各时点的观察盘口position:result:IRS:5
        /// </summary>
        RESULT_IRS_TopofBook = 147, 

        /// <summary>
        /// 每日的各时点的观察盘口position:result:IRS:6
        /// </summary>
        RESULT_IRS_DepthofBook = 148,

        /// <summary>
        /// RESULT_CBT_新便捷做市
        /// </summary>
        RESULT_CBT_NewMarketMaking = 149,

        /// <summary>
        /// 市场统计results/sumscope_udc/result:CBT:17:-1
        /// </summary>
        RESULT_CBT_SumscopeTwoWayQuote = 150,

        /// <summary>
        /// RESULT_CBT_维度画像
        /// </summary>
        RESULT_CBT_WDHB = 151,

        /// <summary>
        /// This value jumps past the 152 to 165 range, so those numbers may already be taken
        /// elsewhere and should not be assumed free.
        /// </summary>
        RESULT_CBT_BrokerOrder = 166
    }
}
