using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// The MenuInfo class here is used to add a menu, and it is related to the window assembly information in the DB.
    /// </summary>
    public class MenuInfo
    {
        public ICommand ItemCommand { get; set; }
        /// <summary>
        /// Children starts as an empty list, so callers can add submenus without a null check;
        /// setting it to null brings that check back.
        /// </summary>
        public List<MenuInfo> Children { get; set; }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Header { get; set; }
        public string EnglishHeader { get; set; }
        public string IconResourceKey { get; set; }

        /// <summary>
        /// DllSource and ClassName together name the assembly and the type to load when the entry
        /// opens a window.
        /// </summary>
        public string DllSource { get; set; }
        public string ClassName { get; set; }
        public int IsFloat { get; set; }
        public bool IsWindow { get; set; }

        public string Icon { get; set; }
        public string SysTypes { get; set; }

        /// <summary>
        /// 1. Single window, WindowType window
        /// 2. Single window, UserControl
        /// 3. Multiple window switch, both UserControl, not WindowType
        /// </summary>
        public int MenuType { get; set; }

        public bool IsHSQC { get; set; }

        public MenuInfo()
        {
            // Submenus can be added right after construction; a leaf entry keeps an empty list
            // rather than null.
            Children = new List<MenuInfo>();
        }
    }
}
