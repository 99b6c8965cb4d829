namespace Prironor.Plugin.OptionCompositeBuildMonitor.ViewModel
{
    using HSUCF.WPF.Core;
using HSQC.OptionCompositeBuildMonitor;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionCompositeBuildMonitorViewModel : ViewModelBase
    {
    }
}
