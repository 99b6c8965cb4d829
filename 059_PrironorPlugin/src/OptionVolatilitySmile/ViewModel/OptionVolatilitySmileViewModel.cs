namespace Prironor.Plugin.OptionVolatilitySmile.ViewModel
{
    using HSQC.OptionVolatilitySmile;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionVolatilitySmileViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }
}
