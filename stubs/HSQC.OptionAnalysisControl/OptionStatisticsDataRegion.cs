// Stands in for the HSQC option component library (HSQC.OptionAnalysisControl): the OptionStatisticsDataRegion control.
using System.Windows.Controls;

namespace HSQC.OptionAnalysisControl
{
    public class OptionStatisticsDataRegion : OptionComponent
    {
    }
}
