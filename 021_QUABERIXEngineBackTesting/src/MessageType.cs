/*
 * Kinds of engine message, read through IMessage.Type; Unknown comes last.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum MessageType
    {
        Debug,
        Log,
        Error,
        Result,
        Order,
        Progress,
        Detail,
        Profiler,
        Unknown
    }
}
