using HSUCF.Log;

namespace QUABERIX.Component.Quote.Common
{
    /// <summary>
    /// The quote component's log: one file logger shared by all quote controls.
    /// </summary>
    public static class QuoteLogger
    {
        public static HsLogger Logger { get; } = new HsLogger(HSLogType.File);
    }
}
