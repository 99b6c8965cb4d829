namespace Prironor.Plugin.OptionAnalysisControl.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows;
    using HSQC.OptionAnalysisControl;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionProbabilityCalculatorControlViewModel : ViewModelBase
    {
    }

}
