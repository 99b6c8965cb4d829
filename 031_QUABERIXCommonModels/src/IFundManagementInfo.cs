/*
 * Company management record: a nullable date with manager, asset total, fund count and net value,
 * plus contact and address fields kept as free strings.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IFundManagementInfo
    {
        DateTime? Date { get; set; }
        string Manager { get; set; }
        string Corporation { get; set; }
        decimal? Asset { get; set; }
        int? Number { get; set; }
        decimal? NetValue { get; set; }
        string Contact { get; set; }
        string Phone { get; set; }
        string Fax { get; set; }
        string Email { get; set; }
        string Url { get; set; }
        string Address { get; set; }
        string CompanyName { get; set; }
    }
}
