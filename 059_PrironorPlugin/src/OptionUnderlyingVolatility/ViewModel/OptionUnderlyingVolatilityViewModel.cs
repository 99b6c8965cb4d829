namespace Prironor.Plugin.OptionUnderlyingVolatility.ViewModel
{
    using HSQC.OptionUnderlyingVolatility;
    using HSUCF.WPF.Core;
    using System.Windows;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionUnderlyingVolatilityViewModel : ViewModelBase
    {
    }

}
