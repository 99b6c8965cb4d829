namespace Prironor.Plugin.OptionAnalysisControl.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionStatisticsDataRegionViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
