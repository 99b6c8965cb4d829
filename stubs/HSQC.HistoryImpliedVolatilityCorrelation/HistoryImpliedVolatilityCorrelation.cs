// Stands in for the HSQC option component library (HSQC.HistoryImpliedVolatilityCorrelation): the HistoryImpliedVolatilityCorrelation control.
using System.Windows.Controls;

namespace HSQC.HistoryImpliedVolatilityCorrelation
{
    public class HistoryImpliedVolatilityCorrelation : OptionComponent
    {
    }
}
