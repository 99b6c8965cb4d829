/*
 * Shareholder name paired with a nullable decimal Rate.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundShareholderInfo
    {
        string Name { get; set; }
        decimal? Rate { get; set; }
    }
}
