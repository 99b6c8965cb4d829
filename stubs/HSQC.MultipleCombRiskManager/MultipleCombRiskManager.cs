// Stands in for the HSQC option component library (HSQC.MultipleCombRiskManager): the MultipleCombRiskManager control.
using System.Windows.Controls;

namespace HSQC.MultipleCombRiskManager
{
    public class MultipleCombRiskManager : OptionComponent
    {
    }
}
