namespace Prironor.DataModel.Common
{
    public enum WeaveType
    {
        /// <summary>
        /// Codes jump from '1' to '6' and then to the letters 'D' and 'E'.
        /// </summary>
        BaseOrder = '0', //普通单
        ArbitOrder = '1', //套利单
        SwapOrder = '6', //互换单
        SpreadOrder = '7', //价差单
        CrossOrder = '8', //跨式报单
        OptSpanArbitrage = 'D', //跨期套利
        OptWideSpanArbitrage = 'E', //宽跨期式套利,

        // Names the display dictionary uses; the last four have no code here and get their own.
        Spread = SpreadOrder,
        Straddle = CrossOrder,
        Synthesize = 'Y', //合成
        Covered = 'V', //备兑
        Combo = 'M', //组合
        Option = 'O', //期权
    }
}
