/*
 * Contract for engine messages: a settable timestamp and a read-only MessageType kind.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    public interface IMessage
    {
        DateTime Time { get; set; }

        MessageType Type { get; }
    }
}
