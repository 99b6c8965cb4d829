/*
 * Defines a serializable exception that carries a message, optionally with its cause, and exposes
 * a fixed message text about a nested exception raised after a module load failure.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class NativeModuleNestedException : Exception
    {
        /// <summary>
        /// The text ends with a newline character, so anything placed after it starts on a new
        /// line.
        /// </summary>
        public const string NestedFailureMessage =
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected NativeModuleNestedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Keeps the given exception as InnerException.
        /// </summary>
        public NativeModuleNestedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NativeModuleNestedException(string message)
            : base(message)
        {
        }
    }
}
