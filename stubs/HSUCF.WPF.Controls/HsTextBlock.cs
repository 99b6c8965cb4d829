// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's text block.
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public partial class HsTextBlock : TextBlock
    {
    }
}
