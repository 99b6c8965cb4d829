/*
 * Exposes a static CreateDataGrid factory that returns default(HsDataGrid) instead of building a
 * grid.
 */
using System  .Windows.Media;
using System.Windows;
using HSUCF.WPF.Controls;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;

namespace PELVORIO.Controls
{
    public class UIElementsHandler
    {
        public static HsDataGrid CreateDataGrid()
        {
            return default(HsDataGrid);
        }
    }
}
