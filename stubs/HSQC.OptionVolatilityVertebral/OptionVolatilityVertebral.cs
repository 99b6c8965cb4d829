// Stands in for the HSQC option component library (HSQC.OptionVolatilityVertebral): the OptionVolatilityVertebral control.
using System.Windows.Controls;

namespace HSQC.OptionVolatilityVertebral
{
    public class OptionVolatilityVertebral : OptionComponent
    {
    }
}
