/*
 * Defines a serializable exception type with a parameterless constructor and the protected
 * constructor that rebuilds it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class NativeCallException : Exception
    {
        protected NativeCallException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public NativeCallException()
        {
        }
    }
}
