// Stands in for the HSQC option component library: the body of every component, which shows what it gets through the host's data interface.
using System.Windows.Controls;

namespace HSQC
{
    /// <summary>
    /// Lists the entrust data centre's lines (the underlyings' quotes, the user's holds) each time
    /// the component is shown, and again on each push of those quotes.
    /// </summary>
    public class OptionComponent : UserControl
    {
        public OptionComponent()
        {
            Loaded += (s, e) => Content = new ListBox { ItemsSource = HSQCContext.EntrustData.Lines() };
            HSQCContext.EntrustData.Changed += () => Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (Content is ListBox list) list.ItemsSource = HSQCContext.EntrustData.Lines();
            }));
        }
    }
}
