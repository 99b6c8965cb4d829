// Stands in for the HSUCF host framework (HSUCF.WPF.Core): the dock item that holds a docked plugin.
using System.Windows.Controls;

namespace HSUCF.WPF.Core.Dock.Layout
{
    public partial class LayoutAnchorable
    {
        internal LayoutAnchorable(TabItem tab)
        {
            Tab = tab;
        }

        internal TabItem Tab { get; }

        /// <summary>true while the item is the shown tab of its pane.</summary>
        public bool IsSelected
        {
            get { return Tab.IsSelected; }
            set { Tab.IsSelected = value; }
        }
    }
}
