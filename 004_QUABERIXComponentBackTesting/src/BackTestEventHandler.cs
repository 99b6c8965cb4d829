/*
 * Declares the handler signature for events that carry BackTestEventArgs.
 */
namespace QUABERIX.Component.BackTesting
{
    public delegate void PublishEventHandler(object sender, BackTestEventArgs e);
}
