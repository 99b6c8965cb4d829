/*
 * Unsubscribe categories; members take the default values 0 through 4 in declared order.
 */
namespace QUABERIX.QuoteAdapter.UTApiImpl.Common
{
    public enum UTUnsubType
    {
        ut_all_sub,
        ut_snapshot_sub,
        ut_transaction_sub,
        ut_order_sub,
        ut_order_queue_sub
    }
}
