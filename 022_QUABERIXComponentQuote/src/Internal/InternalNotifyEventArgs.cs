using System;

namespace QUABERIX.Component.Quote.Internal
{
    /// <summary>
    /// Arguments of an internal notification; the sender tells what changed.
    /// </summary>
    internal class InternalNotifyEventArgs : EventArgs
    {
    }
}
