/*
 * Static fund profile. Fee rates, risk, operation mode and establishment time are kept as display
 * strings, while InitialMoney and the two codes are nullable numbers and Annualization and Profit
 * nullable doubles; AssetAllocation and AnnuaDate are the only date-typed members.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IFundBaseInfo
    {
        string MainCode { get; set; }
        long? PersonalCode { get; set; }
        long? InvestAdvisorCode { get; set; }
        string Risk { get; set; }
        string TimeOfEstablishment { get; set; }
        string ModeOfOperation { get; set; }
        string InvestmentType { get; set; }
        string SubscriptionStatus { get; set; }
        decimal? InitialMoney { get; set; }
        string MaxSubscriptionRate { get; set; }
        string MaxiRedemptionRate { get; set; }
        string ManagementRate { get; set; }
        string EscrowRate { get; set; }
        string SalesServiceRate { get; set; }
        DateTime? AssetAllocation { get; set; }
        string DateType { get; set; }
        DateTime? AnnuaDate { get; set; }
        double? Annualization { get; set; }
        double? Profit { get; set; }
    }
}
