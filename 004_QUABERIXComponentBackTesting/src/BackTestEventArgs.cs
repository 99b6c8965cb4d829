/*
 * Routed event data that pairs a StrategyEntity with a message object of any type, plus a layout
 * element that callers assign after construction.
 */
namespace QUABERIX.Component.BackTesting
{
    using System.Windows;

    using QUABERIX.Core.LayoutManager;

    public class BackTestEventArgs : RoutedEventArgs
    {
        #region Properties

        public StrategyEntity StrategyEntity { get; set; }

        public object Message { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null unless assigned through the property.
        /// </summary>
        public ILayoutElement LayoutElement { get; set; }

        #endregion

        #region Constructors and Destructors

        public BackTestEventArgs() {}

        /// <summary>
        /// RoutedEvent stays null here and must be assigned before these args are raised.
        /// </summary>
        public BackTestEventArgs(StrategyEntity entity, object message)
        {
            this.StrategyEntity = entity;
            this.Message = message;
        }

        /// <summary>
        /// Hands the routed event to the base class, so these args can be raised as soon as they
        /// are built.
        /// </summary>
        public BackTestEventArgs(StrategyEntity entity, object message, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.StrategyEntity = entity;
            this.Message = message;
        }

        #endregion
    }
}
