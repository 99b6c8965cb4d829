/*
 * Order lifecycle states.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum OrderStatus
    {
        New,
        Submitted,
        PartiallyFilled,
        Filled,
        /// <summary>
        /// Canceled is fixed at 5, so no member has value 4; None, Invalid and CancelPending follow
        /// as 6, 7 and 8.
        /// </summary>
        Canceled = 5,
        None,
        Invalid,
        CancelPending
    }
}
