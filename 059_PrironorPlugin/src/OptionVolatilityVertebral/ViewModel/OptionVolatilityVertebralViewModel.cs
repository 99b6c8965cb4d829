namespace Prironor.Plugin.OptionVolatilityVertebral.ViewModel
{
    using HSQC.OptionVolatilityVertebral;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionVolatilityVertebralViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
