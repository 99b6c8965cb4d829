namespace Prironor.Plugin.OptionUnderlyingVolatility.ViewModel
{
    using HSQC.OptionUnderlyingVolatility;
    using HSUCF.WPF.Core;
    using System.Windows;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionUnderlyingVolatilityViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
