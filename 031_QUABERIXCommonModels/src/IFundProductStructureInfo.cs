/*
 * One product line's name with nullable count and scale.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundProductStructureInfo
    {
        string Name { get; set; }
        int? Number { get; set; }
        decimal? Scale { get; set; }
    }
}
