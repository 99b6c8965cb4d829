namespace Prironor.Plugin.OptionAnalysisControl.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows;
    using HSQC.OptionAnalysisControl;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionProbabilityCalculatorControlViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
