/*
 * Routed event arguments that carry a width value as Designwidth. The constructor also assigns the
 * inherited RoutedEvent, so the arguments are ready to raise.
 */
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteTypeWidthChangedEventArgs : RoutedEventArgs
    {
        private double _Designwidth;
        public double Designwidth
        {
            get { return _Designwidth; }
            set { _Designwidth = value; }
        }

        public QuaberixQuoteTypeWidthChangedEventArgs(double designwidth,RoutedEvent routedEvent)
        {
            Designwidth = designwidth;
            RoutedEvent = routedEvent;
        }
    }
}
