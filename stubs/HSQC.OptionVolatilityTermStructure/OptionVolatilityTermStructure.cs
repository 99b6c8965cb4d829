// Stands in for the HSQC option component library (HSQC.OptionVolatilityTermStructure): the OptionVolatilityTermStructure control.
using System.Windows.Controls;

namespace HSQC.OptionVolatilityTermStructure
{
    public class OptionVolatilityTermStructure : OptionComponent
    {
    }
}
