/*
 * Application exception that carries a settable numeric code and a text detail.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    public class StrategyException : ApplicationException
    {
        public int ExceptionNo { get; set; }
        public String ExceptionInfo { get; set; }
    }
}
