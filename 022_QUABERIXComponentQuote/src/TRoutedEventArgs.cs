/*
 * Extends WPF RoutedEventArgs with public Type and SelectData fields carried to the event's
 * handlers.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;

    public class TRoutedEventArgs : RoutedEventArgs
    {
        public object SelectData;
        public QUABERIX.Component.Quote.TOptionType Type;

        /// <summary>
        /// Only the four-argument constructor sets them; the others leave Type at its default and
        /// SelectData null.
        /// </summary>
        public TRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public TRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public TRoutedEventArgs(RoutedEvent routedEvent, object source, QUABERIX.Component.Quote.TOptionType type, object selectData) : base(routedEvent, source)
        {
            this.Type = type;
            this.SelectData = selectData;
        }
    }
}
