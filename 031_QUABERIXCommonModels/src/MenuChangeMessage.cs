/*
 * Message object describing a menu change by its MenuItemType and a group name. It carries no
 * behaviour, and nothing is validated, so GroupName may be null.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
  public class MenuChangeMessage
    {
        private MenuItemType _menuItemType;
        public MenuItemType MenuItemType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _menuItemType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _menuItemType = value; }
        }
        private string _groupName;
        public string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _groupName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _groupName = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuChangeMessage()
        {
        }
    }
}
