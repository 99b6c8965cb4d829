/*
 * Fund scale at a quarter, with both date and amount nullable.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface IFundScaleInfo
    {
        DateTime? QuarterlyDate { get; set; }
        decimal? QuarterlyScale { get; set; }
    }
}
