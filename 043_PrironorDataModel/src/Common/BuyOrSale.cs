namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 买卖方向 (codes of the display dictionary; they must not be the digits 1 to 9)
    /// </summary>
    public enum BuyOrSale
    {
        BuyOrder = 'B', //买入
        SaleOrder = 'S' //卖出
    }
}
