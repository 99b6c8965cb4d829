namespace Prironor.Plugin.OptionTOfferManger.ViewModel
{
using HSQC.OptionTOfferManger;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members: OptionAnalysisViewModel hands the components the logged-in user's data.
    /// </summary>
    public class OptionTOfferMangerViewModel : Prironor.Plugin.OptionAnalysis.ViewModel.OptionAnalysisViewModel
    {
    }

}
