/*
 * Securities order query view model reusing the option version's behavior unchanged.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    public class SecuQryOrderVM : OptionQryOrderVM
    {
        public SecuQryOrderVM() : base()
        {

        }
    }
}
