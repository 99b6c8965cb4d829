/*
 * One past fund of a manager: service length, return, ranking text, and nullable begin and end
 * dates.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IFundPastInfo
    {
        int? LengthOfService { get; set; }
        decimal? ReturnOnService { get; set; }
        string ReturnRanking { get; set; }
        DateTime? BeginDate { get; set; }
        DateTime? EndDate { get; set; }
        string PastFundName { get; set; }
    }
}
