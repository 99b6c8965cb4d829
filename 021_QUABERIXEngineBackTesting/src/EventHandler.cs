/*
 * Unconstrained event delegate; code inside this namespace finds it before
 * System.EventHandler<TEventArgs>.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    public delegate void EventHandler<TEventArgs>(object sender, TEventArgs e);
}
