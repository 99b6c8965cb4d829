namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 开平标志 (codes of the display dictionary; they must differ from BuyOrSale)
    /// </summary>
    public enum OpenCloseFlag
    {
        OpenPosition = 'O', //开仓
        CloseHold = 'P', //平仓
        ForceClose = 'F' //强平
    }
}
