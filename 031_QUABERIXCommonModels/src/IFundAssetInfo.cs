/*
 * One asset type with its nullable share ratio in a fund.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundAssetInfo
    {
        string AssetType { get; set; }
        decimal? AssetRatio { get; set; }
    }
}
