/*
 * Declares the handler signature for events that carry ContextMenuCreatedEventArgs.
 */
namespace QUABERIX.Component.BackTesting
{
    public delegate void ContextMenuCreatedEventHandler(object sender, ContextMenuCreatedEventArgs e);
}
