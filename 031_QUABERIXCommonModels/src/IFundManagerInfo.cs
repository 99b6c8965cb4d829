/*
 * Profile of one fund manager: biography and expertise as text, past and in-office fund counts as
 * nullable longs, and managed scale as a nullable double.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundManagerInfo
    {
        string Name { get; set; }
        string PersonalData { get; set; }
        string Resume { get; set; }
        string NowLengthOfService { get; set; }
        long? PastFund { get; set; }
        long? InOfficeFund { get; set; }
        double? ScaleUnderManage { get; set; }
        string AreasOfExpertise { get; set; }
        string LongestFund { get; set; }
        string BestFund { get; set; }
        string LargestFund { get; set; }
    }
}
