// Stands in for the HSQC option component library (HSQC.OptionCompositeBuildMonitor): the OptionCompositeBuildMonitor control.
using System.Windows.Controls;

namespace HSQC.OptionCompositeBuildMonitor
{
    public class OptionCompositeBuildMonitor : OptionComponent
    {
    }
}
