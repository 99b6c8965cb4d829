namespace Prironor.Plugin.HistoryImpliedVolatilityCorrelation.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows.Threading;
using HSQC.HistoryImpliedVolatilityCorrelation;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class HistoryImpliedVolatilityCorrelationViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }
}
