using HSUCF.WPF.Controls;

namespace Prironor.Plugin.KLines
{
    /// <summary>
    /// IUV行情: the QUABERIX 沪深 quote board in a window of its own.
    /// </summary>
    public partial class HQFromQUABERIX : HsWindow
    {
        public HQFromQUABERIX()
        {
            InitializeComponent();
        }
    }
}
