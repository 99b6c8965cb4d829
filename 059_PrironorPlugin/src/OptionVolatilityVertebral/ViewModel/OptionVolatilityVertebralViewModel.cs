namespace Prironor.Plugin.OptionVolatilityVertebral.ViewModel
{
    using HSQC.OptionVolatilityVertebral;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionVolatilityVertebralViewModel : ViewModelBase
    {
    }

}
