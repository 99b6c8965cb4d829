/*
 * Forwards Lean log output to a caller-supplied callback, appending CRLF to each line; debug,
 * error and trace text are treated alike, and with the parameterless constructor all output is
 * dropped.
 */
using System;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class QuaberixLogHandler : QuantConnect.Logging.ILogHandler
    {
        private Action<string> _report;

        public QuaberixLogHandler()
        {

        }

        public QuaberixLogHandler(Action<string> report)
        {
            _report = report;
        }

        public void Debug(string text)
        {
            _report?.Invoke(text + "\r\n");
        }

        public void Dispose()
        {
            
        }

        public void Error(string text)
        {
            _report?.Invoke(text + "\r\n");
        }

        public void Trace(string text)
        {
            _report?.Invoke(text + "\r\n");
        }
    }
}
