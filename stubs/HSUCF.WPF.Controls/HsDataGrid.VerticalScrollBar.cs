// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the data grid's vertical scroll bar.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HSUCF.WPF.Controls
{
    public partial class HsDataGrid
    {
        /// <summary>
        /// The vertical scroll bar of the grid's scroll viewer (Value: rows scrolled past); null
        /// until the templates are applied.
        /// </summary>
        public ScrollBar VerticalScrollBar
        {
            get
            {
                var viewer = Template?.FindName("DG_ScrollViewer", this) as ScrollViewer;
                return viewer?.Template?.FindName("PART_VerticalScrollBar", viewer) as ScrollBar;
            }
        }
    }
}
