// Stands in for the HSQC option component library (HSQC.OptionVolatilitySmile): the OptionVolatilitySmile control.
using System.Windows.Controls;

namespace HSQC.OptionVolatilitySmile
{
    public class OptionVolatilitySmile : OptionComponent
    {
    }
}
