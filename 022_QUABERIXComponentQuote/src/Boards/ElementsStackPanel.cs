using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Items panel of the auto-shrink list: the shown items in one row (the list itself moves the
    /// items that do not fit to its "more" popup).
    /// </summary>
    public class ElementsStackPanel : StackPanel
    {
        public ElementsStackPanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
