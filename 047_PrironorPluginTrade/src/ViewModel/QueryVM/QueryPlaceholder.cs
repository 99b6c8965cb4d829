/*
 * Declares an empty internal class with only a default constructor.
 */
namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    internal class QueryPlaceholder
    {
        public QueryPlaceholder()
        {
        }
    }
}
