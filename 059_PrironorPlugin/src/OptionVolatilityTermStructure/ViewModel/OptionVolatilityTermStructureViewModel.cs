namespace Prironor.Plugin.OptionVolatilityTermStructure.ViewModel
{
    using HSQC.OptionVolatilityTermStructure;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionVolatilityTermStructureViewModel : ViewModelBase
    {
    }

}
