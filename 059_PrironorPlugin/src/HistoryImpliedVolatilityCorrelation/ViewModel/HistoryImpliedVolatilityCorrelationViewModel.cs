namespace Prironor.Plugin.HistoryImpliedVolatilityCorrelation.ViewModel
{
    using HSUCF.WPF.Core;
    using System.Windows.Threading;
using HSQC.HistoryImpliedVolatilityCorrelation;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class HistoryImpliedVolatilityCorrelationViewModel : ViewModelBase
    {
    }
}
