namespace Prironor.Plugin.OptionVolatilitySmile3D.ViewModel
{
using HSQC.OptionVolatilitySmile;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionVolatilitySmile3DViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }
}
