// Stands in for the HSQC option component library (HSQC.OptionUnderlyingVolatility): the OptionUnderlyingVolatility control.
using System.Windows.Controls;

namespace HSQC.OptionUnderlyingVolatility
{
    public class OptionUnderlyingVolatility : OptionComponent
    {
    }
}
