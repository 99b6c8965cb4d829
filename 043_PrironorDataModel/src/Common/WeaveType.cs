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
    }
}
