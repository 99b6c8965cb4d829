/*
 * Derives from QryHoldVM without adding anything, so all behavior comes from the base class.
 */
using Prironor.Plugin.Trade.View.Sopt;

namespace Prironor.Plugin.Trade.ViewModel.Sopt
{
    public class OptQryHoldVM : QryHoldVM
    {
        public OptQryHoldVM()
            :base()
        {
        }
    }
}
