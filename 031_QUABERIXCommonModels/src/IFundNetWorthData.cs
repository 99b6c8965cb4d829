/*
 * One row of a net worth table, identified by GilCode and ProdCode. Latest price, change and every
 * period return are nullable doubles, unlike the decimals IFundBasicData uses for similar periods.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundNetWorthData
    {
        string GilCode { get; set; }
        string ProdCode { get; set; }
        string Name { get; set; }
        double? LastPrice { get; set; }
        double? Change { get; set; }
        double? ChangePct { get; set; }
        double? LastOneWeek { get; set; }
        double? LastOneMonth { get; set; }
        double? LastThreeMonth { get; set; }
        double? LastSixMonth { get; set; }
        double? LastOneYear { get; set; }
        double? LastThreeYear { get; set; }
        double? LastFiveYear { get; set; }
        double? SinceThisYear { get; set; }
        double? SinceInception { get; set; }
        double? AnnualizedReturn { get; set; }
    }
}
