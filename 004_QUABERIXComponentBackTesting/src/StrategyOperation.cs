/*
 * Defines operation kinds and a delegate that passes one kind with an untyped message object.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum StrategyOperation
    {
        /// <summary>
        /// None is 0, the default value.
        /// </summary>
        None,
        BackTesting,

        Monitor,
        Order,
        OrderPublish,
        Add,
        Edit,
        Delete,
        EntrustReport,

        Error,
        StrategySelectedChanged,
        Info,

        AllEntrustReport,

        DeleteMonitor,
    }
    public delegate void NotifyEventHandler(StrategyOperation operation, object message);
}
