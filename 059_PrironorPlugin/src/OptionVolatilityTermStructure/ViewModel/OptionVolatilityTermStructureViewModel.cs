namespace Prironor.Plugin.OptionVolatilityTermStructure.ViewModel
{
    using HSQC.OptionVolatilityTermStructure;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionVolatilityTermStructureViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
