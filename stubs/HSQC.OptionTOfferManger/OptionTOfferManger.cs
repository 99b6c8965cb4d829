// Stands in for the HSQC option component library (HSQC.OptionTOfferManger): the OptionTOfferManger control.
using System.Windows.Controls;

namespace HSQC.OptionTOfferManger
{
    public class OptionTOfferManger : OptionComponent
    {
    }
}
