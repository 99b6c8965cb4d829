// Stands in for the HSQC option component library (HSQC.OptionAnalysisControl): the OptionProbabilityCalculatorControl control.
using System.Windows.Controls;

namespace HSQC.OptionAnalysisControl
{
    public class OptionProbabilityCalculatorControl : OptionComponent
    {
    }
}
