/*
 * Event data that carries a name, a shortcut string and an identifier of any type, each a plain
 * read-write property with no checks.
 */
namespace QUABERIX.Component.Quote
{
    using System;

    public class UserCustomShortcutUpdatedEventArgs : EventArgs
    {
        private string name;
        private string shortcut;
        /// <summary>
        /// Typed as object, so any value can serve as the identifier; all three fields stay null
        /// until set.
        /// </summary>
        private object uniqueId;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Shortcut
        {
            get
            {
                return this.shortcut;
            }
            set
            {
                this.shortcut = value;
            }
        }

        public object UniqueId
        {
            get
            {
                return this.uniqueId;
            }
            set
            {
                this.uniqueId = value;
            }
        }
    }
}
