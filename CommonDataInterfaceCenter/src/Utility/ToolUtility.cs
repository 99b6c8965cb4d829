using System;
using CommonDataInterfaceCenter.Model;
using HSUCF.WPF.Core;
using Prironor.Log;

namespace CommonDataInterfaceCenter.Utility
{
    /// <summary>
    /// Messages between the option screens and their log.
    /// </summary>
    public class ToolUtility
    {
        private static readonly ToolUtility instance = new ToolUtility();

        public static ToolUtility getToolInstance()
        {
            return instance;
        }

        /// <summary>
        /// Hands the event to every screen that handles QuoteEvents.
        /// </summary>
        public void PublishMessage(QuoteEvents quoteEvent)
        {
            UcfContext.EventAggregator.Publish(quoteEvent);
        }

        public void LogSysWarn(Exception ex, string source)
        {
            NLogger.LogSysWarn(ex, source);
        }

        public void LogSysError(Exception ex, string source)
        {
            NLogger.LogSysError(ex, source);
        }
    }
}
