/*
 * A quarterly report label as string with its nullable asset value.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundNetWorthInfo
    {
        string QuarterlyReport { get; set; }
        decimal? Asset { get; set; }
    }
}
