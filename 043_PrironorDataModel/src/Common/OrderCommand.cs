/*
 * Order price and fill commands with explicit integer codes. HSUFX_OC_NONE is 0, so an unset field
 * reads as unspecified. Taken together the codes run from 0 to 22 without gaps, even though the
 * zero member is declared between 20 and 21.
 */
namespace Prironor.DataModel.Common
{
    public enum OrderCommand
    {
        Limit = 1,
        LimitFOK = 2,
        LimitFAK = 3,
        LimitStopLoss = 4,
        LimitStopProfit = 5,
        Market = 6,
        MarketFOK = 7,
        MarketFAK = 8,
        MarketFAKV = 9,
        MarketStopLoss = 10, //止损
        MarketStopProfit = 11, //止盈
        //市价转限价
        MarketToLimit = 12, //对应五档即时成交剩余转限价追撤
        Market5FAK = 13, //五档市价剩余撤销
        Market5ToLimit = 14, //五档市价转限价
        Market1ToLimit = 15, //一档市价转限价
        Market1FAK = 16, //一档市价剩余撤销
        Market1FOK = 17, //一档市价剩余撤销
        MarketSelfToLimit = 18, //最优转限价
        CounterPartyBest = 19, //对手方最优
        LimitFAKV = 20,
        /// <summary>
        /// Its value is set explicitly, so declaring it here does not shift StandardConditional and
        /// FINAL away from 21 and 22.
        /// </summary>
        HSUFX_OC_NONE = 0, //未指定
        StandardConditional = 21, //标准条件单
        FINAL = 22 //港股期权竞价限价盘
    }
}
