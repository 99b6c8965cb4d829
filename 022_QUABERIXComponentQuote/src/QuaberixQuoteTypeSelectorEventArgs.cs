/*
 * Routed event arguments that carry one ItemType node. The constructor stores the node and sets
 * the inherited RoutedEvent, so the arguments are ready to raise after one call.
 */
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteTypeSelectorEventArgs : RoutedEventArgs
    {
        private ItemType _selectedItem;

        public ItemType SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
            }
        }

        public QuaberixQuoteTypeSelectorEventArgs(ItemType item,RoutedEvent routedEvent)
        {
            SelectedItem = item;
            RoutedEvent = routedEvent;
        }
    }
}
