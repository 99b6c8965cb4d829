/*
 * Three bond categories numbered from one, so zero matches no member.
 */
namespace QUABERIX.Common.Models
{
    public enum BondTypeEnum
    {
        NationalDebt = 1, 
        NationalIsDevelopment = 2, 
        NationalNotDevelopment = 3
    }
}
