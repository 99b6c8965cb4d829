/*
 * Fund type full name paired with its non-nullable integer code.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundType
    {
        //基金类型全称
        string Fundtype { get; set; }
        //基金类型代码
        int Fundtypecode { get; set; }
    }
}
