/*
 * EventArgs subclass carrying a single read-write boolean flag.
 */
namespace QUABERIX.Component.Quote
{
    using System;

    public class KeyboardWizardTriggerEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false, the bool default, until a handler sets it.
        /// </summary>
        private bool handled;

        public bool Handled
        {
            get
            {
                return this.handled;
            }
            set
            {
                this.handled = value;
            }
        }
    }
}
