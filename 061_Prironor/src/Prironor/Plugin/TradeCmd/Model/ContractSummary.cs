namespace Prironor.Plugin.TradeCmd.Model;

/// <summary>
/// Traded amounts of one contract over the summarised orders: bought, sold, their average prices
/// and the net position they leave.
/// </summary>
public class ContractSummary
{
    public string ContractCode { get; set; }
    public int BuyAmount { get; set; }
    public double BuyPrice { get; set; }
    public int SellAmount { get; set; }
    public double SellPrice { get; set; }

    public int NetAmount
    {
        get { return BuyAmount - SellAmount; }
    }
}
