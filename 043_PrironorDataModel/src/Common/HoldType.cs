namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 持仓类型
    /// </summary>
    public enum HoldType
    {
        Hold = '0', //持仓
        Freeze = '1', //冻结
        MarketHold = '2', //做市持仓
        MarketFreeze = '3' //做市冻结
    }
}
