namespace Prironor.Plugin.OptionTOfferManger.ViewModel
{
using HSQC.OptionTOfferManger;
    using HSUCF.WPF.Core;

    /// <summary>
    /// Declares no members, so all its behaviour comes from ViewModelBase.
    /// </summary>
    public class OptionTOfferMangerViewModel : ViewModelBase
    {
    }

}
