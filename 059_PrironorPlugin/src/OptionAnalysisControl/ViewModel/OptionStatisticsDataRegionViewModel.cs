namespace Prironor.Plugin.OptionAnalysisControl.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionStatisticsDataRegionViewModel : ViewModelBase
    {
    }

}
