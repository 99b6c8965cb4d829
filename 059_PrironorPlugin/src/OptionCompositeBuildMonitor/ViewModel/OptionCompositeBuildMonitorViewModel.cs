namespace Prironor.Plugin.OptionCompositeBuildMonitor.ViewModel
{
    using HSUCF.WPF.Core;
using HSQC.OptionCompositeBuildMonitor;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionCompositeBuildMonitorViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }
}
