/*
 * Status values a debug session can report.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum DebugStatus
    {
        Ready,
        Attached,
        Detached,
        Stoped,
        Start,
        Done,
        Success,
        Error,
        /// <summary>
        /// ERROR is an alias of Error, so the two compare equal.
        /// </summary>
        ERROR = Error
    }
}
