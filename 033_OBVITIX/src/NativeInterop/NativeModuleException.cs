/*
 * Defines a serializable exception that carries a message and, through one constructor, the
 * exception that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class NativeModuleException : Exception
    {
        /// <summary>
        /// Used only when rebuilding the exception from serialized data, which is why it is
        /// protected.
        /// </summary>
        protected NativeModuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public NativeModuleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NativeModuleException(string message)
            : base(message)
        {
        }
    }
}
