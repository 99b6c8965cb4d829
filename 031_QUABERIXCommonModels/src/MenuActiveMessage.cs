/*
 * Message object pairing the id of a menu being activated with accompanying text. The property
 * Messagge reads and writes the _message field, and code binding by property name must use that
 * spelling.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
   public class MenuActiveMessage
    {
        private string _activeMenuId;
        public string ActiveMenuId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _activeMenuId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _activeMenuId = value; }
        }
        private string _message;
        public string Messagge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _message; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _message = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuActiveMessage()
        {
        }
    }
}
