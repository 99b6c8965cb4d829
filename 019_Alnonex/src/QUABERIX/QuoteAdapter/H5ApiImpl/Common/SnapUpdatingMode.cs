/*
 * Declares an internal enum of three snapshot-updating modes with explicit, non-contiguous integer
 * values.
 */
namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    internal enum SnapUpdatingMode
    {
        All = 0,
        OnlySimpleQuote = 3,
        OnlyBidOff = 5
    }
}
