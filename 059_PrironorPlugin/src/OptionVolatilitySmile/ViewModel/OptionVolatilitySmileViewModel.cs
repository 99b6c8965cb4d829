namespace Prironor.Plugin.OptionVolatilitySmile.ViewModel
{
    using HSQC.OptionVolatilitySmile;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionVolatilitySmileViewModel : ViewModelBase
    {
    }
}
