// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): dropping the check groups of a whole menu.
using System.Linq;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public static partial class MenuItemExtension
    {
        /// <summary>Clears the group name of every item of the menu and of their sub items.</summary>
        public static void ClearGroupName(this ItemsControl menu)
        {
            if (menu == null) return;
            foreach (MenuItem item in menu.Items.OfType<MenuItem>())
            {
                ClearGroupName(item);
                ClearGroupName((ItemsControl)item);
            }
        }
    }
}
