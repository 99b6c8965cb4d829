/*
 * Securities variant of the order-book view model, adding nothing to its base.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    public class SecuQryGuaDanVM : OptionQryGuaDanVM
    {
        public SecuQryGuaDanVM() : base()
        {

        }
    }
}
