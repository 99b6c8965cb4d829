// Stands in for the HSQC option component library (HSQC.OptionVolatilitySmile): the OptionVolatilitySmile3D control.
using System.Windows.Controls;

namespace HSQC.OptionVolatilitySmile
{
    public class OptionVolatilitySmile3D : OptionComponent
    {
    }
}
